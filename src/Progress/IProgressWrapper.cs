namespace Melrotra.Sync.Progress
{
    /// <summary>
    /// Passes the sync's progress to the status dialog.
    /// </summary>
    public interface IProgressWrapper
    {
    }
}
