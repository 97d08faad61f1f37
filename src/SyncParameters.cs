/*
 * Turns the process command line into a SyncType, which defaults to CheckVersion. Initialize logs
 * the raw command line and then parses each argument after the program name. Only arguments of the
 * form "--TYP:<value>" are accepted, and any other argument throws.
 */
namespace Melrotra.Sync
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Melrotra.Common;

    /// <summary>
    /// Parses and stores sync parameters as passed into Sync.exe
    /// </summary>
    public class SyncParameters : ISyncParameters
    {
        #region Fields

        private const string SyncTypeParameter = @"--TYP:";

        private readonly ILegacyLogger logger;

        #endregion

        #region Public Properties
        public SyncType SyncType { get; private set; }

        #endregion
        #region Public Methods

        public SyncParameters(ILegacyLogger logger)
        {
            this.logger = logger;
            // Kept when no --TYP: argument is given; with several such arguments, the last valid
            // one wins.
            this.SyncType = SyncType.CheckVersion;
        }

        public void Initialize()
        {
            this.logger.LogCommandLine(Environment.CommandLine);

            this.LoadCommandLineParams(Environment.GetCommandLineArgs());
        }

        #endregion

        #region Methods

        private static void ThrowCommandLineParameterException(string message, string param)
        {
            // The message is built with the offending argument, echoed to the console, and thrown
            // with that argument as ParamName.
            string excMessage = string.Format(message, param);
            Console.WriteLine(excMessage);
            throw new ArgumentException(excMessage, param);
        }

        private void LoadCommandLineParams(string[] commandLineParams)
        {
            // Starts at 1 because element 0 of GetCommandLineArgs is the program itself.
            for (int i = 1; i < commandLineParams.Length; i++)
            {
                string commandLineParam = commandLineParams[i];

                // The prefix match ignores case, so "--typ:ignoreversion" is accepted as well.
                if (commandLineParam.ToLower().StartsWith(SyncTypeParameter.ToLower()))
                {
                    SyncType syncType;
                    // The value after the prefix is parsed ignoring case, e.g.
                    // "--TYP:IgnoreVersion" gives SyncType.IgnoreVersion. An unknown value falls
                    // through to the exception below.
                    if (Enum.TryParse(commandLineParam.Substring(SyncTypeParameter.Length), true, out syncType))
                    {
                        this.SyncType = syncType;
                        continue;
                    }

                    ThrowCommandLineParameterException(
                        "Invalid command line parameter {0}", commandLineParam);
                }
                else
                {
                    ThrowCommandLineParameterException(
                        "Invalid command line argument {0}", commandLineParam);
                }
            }
        }

        #endregion
    }
}
