/*
 * Handles a source folder without touching the disk itself. It builds an add-folder action from
 * the destination path and the source modification date, then queues it on the shared
 * post-processor holder to be carried out later.
 */
namespace Melrotra.Sync.SynchronizationInstructions
{
    public class FolderSynchronizationInstruction : SynchronizationInstruction
    {
        private readonly IPostProcessorActionHolder postProcessorActionHolder;
        private readonly IAddFolderPostProcessingActionFactory postProcessingActionFactory;

        public FolderSynchronizationInstruction(
            IPostProcessorActionHolder postProcessorActionHolder,
            IAddFolderPostProcessingActionFactory postProcessingActionFactory)
        {
            this.postProcessorActionHolder = postProcessorActionHolder;
            this.postProcessingActionFactory = postProcessingActionFactory;
        }

        public override void Execute()
        {
            var postProcessingAction = this.postProcessingActionFactory.CreateAddFolderPostProcessingAction(this.DestinationAbsolutePath, this.ModifiedDateOnSource);

            this.postProcessorActionHolder.AddAction(postProcessingAction);
        }
    }
}
