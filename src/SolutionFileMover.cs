/*
 * Moves the temporary solution file onto the primary solution location reported by
 * ISolutionInformationProvider. Any file already at that location is overwritten through
 * IFileSystemHandler.
 */
using Melrotra.Common;

namespace Melrotra.Sync
{
    public class SolutionFileMover : ISolutionFileMover
    {
        private readonly IFileSystemHandler fileSystemHandler;
        private readonly ISolutionInformationProvider solutionInformationProvider;

        public SolutionFileMover(
            IFileSystemHandler fileSystemHandler,
            ISolutionInformationProvider solutionInformationProvider)
        {
            this.fileSystemHandler = fileSystemHandler;
            this.solutionInformationProvider = solutionInformationProvider;
        }

        public void MoveTemporarySolutionFileToPrimarySolution(string temporarySolutionFilePath)
        {
            // The target is looked up on every call rather than stored. This keeps it the same
            // path that SolutionLoader and SynchronizationNeededDecider read.
            var primarySolutionLocation = this.solutionInformationProvider.GetPrimarySolutionLocation();
            this.fileSystemHandler.FileMoveWithOverwriteAllowed(
                temporarySolutionFilePath,
                primarySolutionLocation);
        }
    }
}
