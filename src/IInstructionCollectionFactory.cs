/*
 * Produces a new ISynchronizationInstructionProvider, the collector that path sets add their
 * instructions to.
 */
namespace Melrotra.Sync
{
    public interface IInstructionCollectionFactory
    {
        ISynchronizationInstructionProvider CreateInstructionCollection();
    }

}
