namespace Melrotra.Common
{
    using System.Configuration;

    /// <summary>
    /// Reads the PrimarySolutionLocation setting on every call.
    /// </summary>
    public class SolutionInformationProvider : ISolutionInformationProvider
    {
        public string GetPrimarySolutionLocation()
        {
            return ConfigurationManager.AppSettings["PrimarySolutionLocation"];
        }
    }
}
