/*
 * Declares a single parameterless Synchronize operation with no result.
 */
namespace Melrotra.Sync
{
    public interface IDataItemSynchronizer
    {
        void Synchronize();
    }
}
