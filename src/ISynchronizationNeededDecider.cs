namespace Melrotra.Sync
{
    /// <summary>
    /// Decides whether the loaded solution needs a sync.
    /// </summary>
    public interface ISynchronizationNeededDecider
    {
        bool IsSynchronizationNeeded();
    }
}
