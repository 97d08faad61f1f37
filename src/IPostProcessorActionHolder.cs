/*
 * Collects post-processing actions; Ninject binds it with IPostProcessor to one singleton
 * PostProcessor.
 */
namespace Melrotra.Sync
{
    public interface IPostProcessorActionHolder
    {
        void AddAction(IPostProcessingAction action);
    }
}
