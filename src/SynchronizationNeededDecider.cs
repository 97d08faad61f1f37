/*
 * Decides whether synchronization should run according to the configured SyncType. IgnoreVersion
 * always runs and CheckVersion compares versions. Any other value never runs. For CheckVersion, a
 * missing primary solution file means sync is needed. Otherwise the Version element of the primary
 * file on disk is compared with the one in the temporary solution already held by
 * ISolutionXmlFile.
 */
using System.Xml.Linq;
using Melrotra.Common;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public class SynchronizationNeededDecider : ISynchronizationNeededDecider
    {
        private readonly ISyncParameters syncParameters;
        private readonly ISolutionInformationProvider solutionInformationProvider;
        private readonly IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler;
        private readonly ISolutionXmlFile solutionXmlFile;
        private readonly IFileSystemHandler fileSystemHandler;

        public SynchronizationNeededDecider(
            ISyncParameters syncParameters,
            ISolutionInformationProvider solutionInformationProvider,
            IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler,
            ISolutionXmlFile solutionXmlFile,
            IFileSystemHandler fileSystemHandler)
        {
            this.syncParameters = syncParameters;
            this.solutionInformationProvider = solutionInformationProvider;
            this.xmlDocumentFromFileSystemHandler = xmlDocumentFromFileSystemHandler;
            this.solutionXmlFile = solutionXmlFile;
            this.fileSystemHandler = fileSystemHandler;
        }

        public bool IsSynchronizationNeeded()
        {
            switch (this.syncParameters.SyncType)
            {
                case SyncType.CheckVersion:
                    return this.NewerVersionExists();
                case SyncType.IgnoreVersion:
                    return true;
                default:
                    return false;
            }
        }

        private static string ReadVersion(XDocument solutionFile)
        {
            // Reads the Version child of the root element as a string. The value is not parsed as
            // a version number.
            return solutionFile.Root.GetChildElementValueAsString("Version");
        }

        private bool ExistsPrimarySolutionFile(string primarySolutionFilePath)
        {
            return fileSystemHandler.FileExists(primarySolutionFilePath);
        }

        private bool NewerVersionExists()
        {
            var primarySolutionFilePath = this.solutionInformationProvider.GetPrimarySolutionLocation();
            if (!ExistsPrimarySolutionFile(primarySolutionFilePath))
            {
                return true;
            }
            var primarySolutionFile = xmlDocumentFromFileSystemHandler.Load(primarySolutionFilePath);
            // solutionXmlFile.File must already hold the temporary solution, as SolutionLoader
            // sets it. Sync is needed whenever the two versions differ, whether the temporary one
            // is higher or lower.
            return !AreVersionsSame(primarySolutionFile, solutionXmlFile.File);
        }

        private bool AreVersionsSame(XDocument primarySolutionFile, XDocument temporarySolutionFile)
        {
            var temporarySolutionVersion = ReadVersion(temporarySolutionFile);
            var primarySolutionVersion = ReadVersion(primarySolutionFile);
            // Versions are compared as text with EqualsIgnoringCaseCultureInvariant. For example,
            // "1.10" and "1.1" count as different and lead to a sync.
            return temporarySolutionVersion.EqualsIgnoringCaseCultureInvariant(primarySolutionVersion);
        }
    }
}
