namespace Melrotra.Sync
{
    /// <summary>
    /// Runs the sync with its status dialog and reports how it ended.
    /// </summary>
    public interface ISynchronizer
    {
        SyncStatus SyncStatus { get; }

        void Synchronize();
    }
}
