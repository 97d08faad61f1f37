/*
 * Fills the shared ISolutionXmlFile with the XML of the temporary solution file while setting its
 * FilePath to the primary solution location. As a result, later readers see the downloaded
 * contents under the primary path.
 */
using Melrotra.Common;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public class SolutionLoader : ISolutionLoader
    {
        private readonly ISolutionXmlFile solutionXmlFile;
        private readonly IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler;
        private readonly ISolutionInformationProvider solutionInformationProvider;

        public SolutionLoader(
            ISolutionXmlFile solutionXmlFile,
            IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler,
            ISolutionInformationProvider solutionInformationProvider)
        {
            this.solutionXmlFile = solutionXmlFile;
            this.xmlDocumentFromFileSystemHandler = xmlDocumentFromFileSystemHandler;
            this.solutionInformationProvider = solutionInformationProvider;
        }

        public void LoadSolutionFile(string temporarySolutionFilePath)
        {
            // SyncItemsReader and SynchronizationNeededDecider read solutionXmlFile.File. They see
            // the temporary file's contents only if this load runs before them.
            this.solutionXmlFile.File = this.xmlDocumentFromFileSystemHandler.Load(temporarySolutionFilePath);
            this.solutionXmlFile.FilePath = solutionInformationProvider.GetPrimarySolutionLocation();
        }
    }
}
