namespace Melrotra.Common
{
    /// <summary>
    /// Tells where the local (primary) solution file is.
    /// </summary>
    public interface ISolutionInformationProvider
    {
        string GetPrimarySolutionLocation();
    }
}
