/*
 * Copies the solution file used for synchronization into a local temp directory and later deletes
 * that copy. The source is chosen by trying three strategies in a fixed order: a master location
 * from the user properties, a master location recorded in the primary solution, then the primary
 * solution file itself. The first strategy that yields a transporter is used. The resulting path
 * is stored on the instance, so DeleteTemporarySolutionFile works only on the same instance and
 * after AcquireSolutionFileUsedForSync.
 */
namespace Melrotra.Sync
{
    using System;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using Melrotra.Common;

    /// <summary>
    /// The solution file to acquire can be found through 3 different ways.
    /// A master location found in the user properties.
    /// A master location found in the primary solution file.
    /// The primary solution file.
    /// </summary>
    public class SyncSolutionFileAcquirer : ISyncSolutionFileAcquirer
    {
        public const string CannotDetermineStrategyToAcquireSolutionFileExceptionMessage =
            "Cannot determine strategy to acquire solution file used for synchronization.";

        #region Fields

        private readonly IFileSystemHandler fileSystemHandler;
        private readonly ISolutionTransporterFactory solutionTransporterFactory;
        private readonly IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler;
        private readonly ILocationCreator locationCreator;
        private readonly ISolutionInformationProvider solutionInformationProvider;
        private readonly IMasterInformationProvider masterInformationProvider;

        /// <summary>
        /// Null until an acquisition succeeds; DeleteTemporarySolutionFile does nothing while it is
        /// null or blank.
        /// </summary>
        private string temporarySolutionFilePath;

        #endregion

        #region Public Methods

        public SyncSolutionFileAcquirer(
            IFileSystemHandler fileSystemHandler, ISolutionTransporterFactory solutionTransporterFactory,
            IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler,
            ILocationCreator locationCreator, ISolutionInformationProvider solutionInformationProvider,
            IMasterInformationProvider masterInformationProvider)
        {
            this.fileSystemHandler = fileSystemHandler;
            this.solutionTransporterFactory = solutionTransporterFactory;
            this.xmlDocumentFromFileSystemHandler = xmlDocumentFromFileSystemHandler;
            this.locationCreator = locationCreator;
            this.solutionInformationProvider = solutionInformationProvider;
            this.masterInformationProvider = masterInformationProvider;
        }

        public string AcquireSolutionFileUsedForSync()
        {
            string melrotraTempDirectoryPath = CreateMelrotraTempDirectoryPath();

            ISolutionTransporter solutionTransporter = DetermineSolutionTransporter();

            // Assigned only after GetTo returns, so if copying throws, no path is recorded and a
            // later delete removes nothing.
            this.temporarySolutionFilePath = solutionTransporter.GetTo(melrotraTempDirectoryPath);

            return this.temporarySolutionFilePath;
        }

        /// <summary>
        /// The field is not cleared afterwards, so repeated calls target the same path.
        /// </summary>
        public void DeleteTemporarySolutionFile()
        {
            if (!string.IsNullOrWhiteSpace(this.temporarySolutionFilePath))
            {
                this.fileSystemHandler.FileDeleteIfExists(this.temporarySolutionFilePath);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a temporary directory on the local disk.
        /// </summary>
        /// <returns>Returns the path to the temporary directory that was created.</returns>
        private string CreateMelrotraTempDirectoryPath()
        {
            // Gives "<temp>\melrotra". An existing directory is reused rather than recreated.
            string temporaryDirectoryPath =
                this.fileSystemHandler.PathCombine(
                    this.fileSystemHandler.GetTempPath(), "melrotra");
            this.fileSystemHandler.DirectoryCreateIfNotExists(temporaryDirectoryPath);
            return temporaryDirectoryPath;
        }

        private ISolutionTransporter DetermineSolutionTransporter()
        {
            // The array order is the priority order, and a strategy returns null to pass to the
            // next one. For example, with no master in the user properties but a MasterLocation in
            // the primary file, the second entry builds a master transporter.
            foreach (
                Func<ISolutionTransporter> simplifiedTryMethod in
                    new Func<ISolutionTransporter>[]
                        {
                            this.MasterLocationIsDefinedInUserProperties, 
                            this.MasterLocationIsDefinedInPrimarySolution, 
                            this.PrimarySolutionIsAvailable
                        })
            {
                ISolutionTransporter solutionTransporter = simplifiedTryMethod();
                if (solutionTransporter != null)
                {
                    return solutionTransporter;
                }
            }

            // Reached only when no strategy produced a transporter: no complete master data in the
            // user properties or the primary solution, and no primary solution file on disk.
            throw new SyncException(CannotDetermineStrategyToAcquireSolutionFileExceptionMessage);
        }

        private ISolutionTransporter MasterLocationIsDefinedInUserProperties()
        {
            XElement rootConnector = this.masterInformationProvider.GetMasterRootConnectors();
            XElement location = this.masterInformationProvider.GetMasterLocation();

            // Building a location needs both the root connectors and the location, so if either is
            // missing this strategy passes to the next.
            if (rootConnector == null || location == null)
            {
                return null;
            }

            return this.solutionTransporterFactory.CreateMasterSolutionTransporter(
                this.locationCreator.CreateLocation(rootConnector, location));
        }

        private ISolutionTransporter MasterLocationIsDefinedInPrimarySolution()
        {
            XDocument primarySolutionFile =
                this.xmlDocumentFromFileSystemHandler.Load(
                    this.solutionInformationProvider.GetPrimarySolutionLocation());

            // A null document passes to the next strategy.
            if (primarySolutionFile == null)
            {
                return null;
            }

            // The paths match any root element name: Location is nested under MasterLocation,
            // while RootConnectors sits directly under the root.
            XElement location = primarySolutionFile.XPathSelectElement("/*/MasterLocation/Location");
            XElement rootConnectors = primarySolutionFile.XPathSelectElement("/*/RootConnectors");

            if (rootConnectors == null || location == null)
            {
                return null;
            }

            return this.solutionTransporterFactory.CreateMasterSolutionTransporter(
                this.locationCreator.CreateLocation(rootConnectors, location));
        }

        private ISolutionTransporter PrimarySolutionIsAvailable()
        {
            string primarySolutionPath = this.solutionInformationProvider.GetPrimarySolutionLocation();
            // Only the file's existence is checked here; copying it is left to the primary
            // transporter.
            if (!this.fileSystemHandler.FileExists(primarySolutionPath))
            {
                return null;
            }

            return this.solutionTransporterFactory.CreatePrimarySolutionTransporter(primarySolutionPath);
        }

        #endregion
    }
}
