/*
 * Runs the collected post-processing actions; PostProcessor implements it alongside
 * IPostProcessorActionHolder.
 */
namespace Melrotra.Sync
{
    public interface IPostProcessor
    {
        void Execute();
    }
}
