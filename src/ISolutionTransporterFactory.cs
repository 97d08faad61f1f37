using Melrotra.Solution;

namespace Melrotra.Sync
{
    /// <summary>
    /// Creates the transporter for a master location or for the primary solution file.
    /// </summary>
    public interface ISolutionTransporterFactory
    {
        ISolutionTransporter CreateMasterSolutionTransporter(ILocation location);

        ISolutionTransporter CreatePrimarySolutionTransporter(string primarySolutionFilePath);
    }
}
