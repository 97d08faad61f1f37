namespace Melrotra.Sync
{
    /// <summary>
    /// Creates the provider that pushes files to a master location.
    /// </summary>
    public interface ISyncProviderFactory
    {
        ISyncProvider GetProvider();
    }
}
