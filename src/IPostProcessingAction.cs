/*
 * One deferred step that PostProcessor runs through Execute; the add-folder and delete-if-empty
 * actions implement it.
 */
namespace Melrotra.Sync
{
    public interface IPostProcessingAction
    {
        void Execute();
    }
}
