namespace Melrotra.Sync
{
    /// <summary>
    /// Reports the phases of a solution sync.
    /// </summary>
    public interface ISolutionSynchronizationProgressNotifier
    {
        void NotifySynchronizationStart();
        void NotifySolutionFileAcquisition();
        void NotifySynchronizationNeeded();
        void NotifySynchronizationNotNeeded();
        void NotifySolutionFileSynchronization();
        void NotifySynchronizationCompletion();
    }
}
