namespace Melrotra.Sync
{
    /// <summary>
    /// The parameters Sync.exe was started with.
    /// </summary>
    public interface ISyncParameters
    {
        SyncType SyncType { get; }
    }
}
