/*
 * Handles the solution file outside of synchronization. LoadSourceSolutionFromTemporaryLocation
 * reads a temporary copy into the shared solution XML but points its save path at the primary
 * location. MoveTemporarySolutionFileToOriginLocation then puts the file in place: it pushes the
 * file to the master location through a sync provider when read information is set, and otherwise
 * moves the tracked temporary file onto the primary solution. In both cases it tries to delete the
 * tracked temporary file afterwards, even when that step fails.
 */
namespace Melrotra.Sync
{
    using System;

    using Melrotra.Common;
    using Melrotra.Solution;
    using Melrotra.Localization;

    using Path = System.IO.Path;
    using IOException = System.IO.IOException;

    /// <summary>
    /// Used for downloading and updating the solution.
    /// This should only be used for download and update/delete operations, not sync.
    /// Use <code>SyncSolutionReader</code> for sync operations.
    /// </summary>
    public class SolutionReader : ISolutionReader
    {
        #region Constructors and Destructors

        public SolutionReader(
            ISyncProviderFactory syncProviderFactory,
            ISolutionInformationProvider solutionInformationProvider,
            IFileSystemHandler fileSystemHandler,
            ISolutionXmlFile solutionXmlFile,
            IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler
            )
        {
            this.syncProviderFactory = syncProviderFactory;
            this.solutionInformationProvider = solutionInformationProvider;
            this.fileSystemHandler = fileSystemHandler;
            this.solutionXmlFile = solutionXmlFile;
            this.xmlDocumentFromFileSystemHandler = xmlDocumentFromFileSystemHandler;

            // Empty means no temporary file is tracked, so DeleteTemporarySolutionFile does
            // nothing until a path is stored here.
            this.temporarySolutionFilePath = string.Empty;
            // Null selects the local move branch in MoveTemporarySolutionFileToOriginLocation
            // instead of the upload to the master location.
            this.solutionReadInformation = null;
        }

        #endregion

        #region Public Properties

        public string TemporarySolutionFilePath
        {
            get
            {
                return this.temporarySolutionFilePath;
            }
        }

        #endregion

        #region Public Methods

        public void LoadSourceSolutionFromTemporaryLocation(string temporarySolutionFilePath)
        {
            // The XML content comes from the temporary path, but FilePath is set to the primary
            // location, so later saves through solutionXmlFile go to the primary solution and not
            // to the temporary copy.
            this.solutionXmlFile.File = this.xmlDocumentFromFileSystemHandler.Load(temporarySolutionFilePath);
            this.solutionXmlFile.FilePath = this.solutionInformationProvider.GetPrimarySolutionLocation();
        }

        public void MoveTemporarySolutionFileToOriginLocation()
        {
            try
            {
                if (this.solutionReadInformation != null)
                {
                    this.WriteSolutionToMasterLocation();
                }
                else
                {
                    this.MoveTemporarySolutionFileToPrimarySolution(this.temporarySolutionFilePath);
                }
            }
            finally
            {
                // Runs even when the upload or move throws, so the temporary file does not linger.
                // A successful move has usually consumed the file already, which is why the delete
                // is of the if-exists kind.
                this.DeleteTemporarySolutionFile();
            }
        }

        public void MoveTemporarySolutionFileToPrimarySolution(string temporarySolutionFilePath)
        {
            // FileMove reports failure by returning false. Turning that into an IOException makes
            // the caller's finally block run and the failure propagate.
            if (
                !this.fileSystemHandler.FileMove(
                    temporarySolutionFilePath, this.solutionInformationProvider.GetPrimarySolutionLocation()))
            {
                throw new IOException("Could not move solution file from temporary to primary location.");
            }
        }

        public void DeleteTemporarySolutionFile()
        {
            if (!string.IsNullOrWhiteSpace(this.temporarySolutionFilePath))
            {
                this.fileSystemHandler.FileDeleteIfExists(this.temporarySolutionFilePath);
            }
        }

        /// <summary>
        /// Returns the text after the last '/', e.g. "sites/a/Solution.xml" gives "Solution.xml".
        /// With no '/' at all, LastIndexOf gives -1 and the whole path is returned.
        /// </summary>
        private static string GetFilenameFromUrl(ILocation location)
        {
            return location.PathFromDataItemLocation.Substring(
                location.PathFromDataItemLocation.LastIndexOf("/") + 1);
        }

        private void WriteSolutionToMasterLocation()
        {
            UploadPathSet pathSet = new UploadPathSet();
            pathSet.DestinationLocation = this.solutionReadInformation.SolutionLocation;
            pathSet.DataItemId = "MasterSolutionFile";
            // The local source is the temporary directory joined with the remote file name, so the
            // file must sit there under the same name it has at the master location.
            pathSet.SourcePath = Path.Combine(
                this.solutionReadInformation.TemporaryDirectory, 
                GetFilenameFromUrl(this.solutionReadInformation.SolutionLocation));
            pathSet.TypeName = "MasterSolutionFile";
            // Each push obtains a fresh provider from the factory rather than reusing one.
            this.syncProviderFactory.GetProvider().PushFileSystemObject(pathSet);
        }

        #endregion

        #region Fields

        private SolutionReadInformation solutionReadInformation;

        private readonly ISolutionInformationProvider solutionInformationProvider;
        private readonly IFileSystemHandler fileSystemHandler;
        private readonly ISolutionXmlFile solutionXmlFile;
        private readonly IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler;
        private readonly ISyncProviderFactory syncProviderFactory;

        private string temporarySolutionFilePath;

        #endregion

        /// <summary>
        /// Pairs the remote master solution location with the local directory that holds the copy
        /// to upload.
        /// </summary>
        public class SolutionReadInformation
        {
            #region Public Properties
            public ILocation SolutionLocation { get; set; }

            public string TemporaryDirectory { get; set; }
            #endregion
        }
    }
}
