namespace Melrotra.Sync
{
    /// <summary>
    /// Whether the main thread shows the status dialog.
    /// </summary>
    public enum ShowDialog
    {
        Show,
        DoNotShow
    }
}
