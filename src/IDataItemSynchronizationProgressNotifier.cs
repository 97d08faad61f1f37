/*
 * Receives progress calls for two phases, preparing and executing synchronization instructions,
 * each with a current value, a count and the path set or instruction.
 */
namespace Melrotra.Sync
{
    public interface IDataItemSynchronizationProgressNotifier
    {
        void NotifySynchronizationInstructionPreparation();
        void NotifySynchronizationInstructionExecution();
        void NotifyProgressOnSynchronizationInstructionPreparation(int current, int count, ISyncPathSet syncItem);
        void NotifyProgressOnSynchronizationInstructionExecution(int current, int count, ISynchronizationInstruction instruction);
    }
}
