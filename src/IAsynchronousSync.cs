/*
 * Declares one parameterless Sync operation with no result.
 */
namespace Melrotra.Sync
{
    public interface IAsynchronousSync
    {
        void Sync();
    }
}
