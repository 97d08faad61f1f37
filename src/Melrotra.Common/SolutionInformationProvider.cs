namespace Melrotra.Common
{
    /// <summary>
    /// Reads the PrimarySolutionLocation setting on every call.
    /// </summary>
    public class SolutionInformationProvider : ISolutionInformationProvider
    {
        public string GetPrimarySolutionLocation()
        {
            return ApplicationSettings.Get("PrimarySolutionLocation");
        }
    }
}
