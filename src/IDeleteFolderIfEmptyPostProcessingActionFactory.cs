/*
 * Creates a post-processing action for one folder path; PostProcessingActionFactory implements it.
 */
namespace Melrotra.Sync
{
    public interface IDeleteFolderIfEmptyPostProcessingActionFactory
    {
        IPostProcessingAction CreateDeleteFolderIfEmptyPostProcessingAction(string absoluteFolderPath);
    }
}
