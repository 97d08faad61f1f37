namespace Melrotra.Common
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Reads appSettings from the application's configuration file on every call. Not through
    /// ConfigurationManager.AppSettings: under Mono that comes back empty in a secondary application
    /// domain (such as a test runner's) once a web service client has run.
    /// </summary>
    public static class ApplicationSettings
    {
        public static string Get(string key)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            var setting = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }
    }
}
