namespace Melrotra.Sync
{
    /// <summary>
    /// Done comes first: when no sync is needed the completion never runs, and the default must
    /// still map to exit code 0.
    /// </summary>
    public enum SyncStatus
    {
        Done,
        Error
    }
}
