/*
 * Removes a local file that should no longer exist and queues a later check on its folder. After
 * deleting the destination file, it builds a delete-folder-if-empty action for the containing
 * directory. That action goes to the shared post-processor holder, so folder cleanup is deferred
 * rather than done inside the instruction run.
 */
namespace Melrotra.Sync.SynchronizationInstructions
{
    using Melrotra.Common;

    public class DeleteSynchronizationInstruction : SynchronizationInstruction
    {
        private readonly IFileSystemHandler fileSystemHandler;
        private readonly IPostProcessorActionHolder postProcessorActionHolder;
        private readonly IDeleteFolderIfEmptyPostProcessingActionFactory postProcessingActionFactory;

        public DeleteSynchronizationInstruction(
            IFileSystemHandler fileSystemHandler,
            IPostProcessorActionHolder postProcessorActionHolder,
            IDeleteFolderIfEmptyPostProcessingActionFactory postProcessingActionFactory)
        {
            this.fileSystemHandler = fileSystemHandler;
            this.postProcessorActionHolder = postProcessorActionHolder;
            this.postProcessingActionFactory = postProcessingActionFactory;
        }

        public override void Execute()
        {
            this.fileSystemHandler.FileDeleteIfExists(this.DestinationAbsolutePath);

            // The folder action is queued only after the delete returns, so the emptiness check
            // runs with the file already gone.
            this.AddDeleteFolderIfEmptyPostProcessingAction();
        }

        private void AddDeleteFolderIfEmptyPostProcessingAction()
        {
            var containingFolderPath = fileSystemHandler.GetDirectoryPathFromPath(this.DestinationAbsolutePath);
            var postProcessingAction = postProcessingActionFactory.CreateDeleteFolderIfEmptyPostProcessingAction(containingFolderPath);

            postProcessorActionHolder.AddAction(postProcessingAction);
        }
    }
}
