/*
 * Returns a new SharePoint sync provider on every call; no instance is cached.
 */
namespace Melrotra.Sync
{
    using Melrotra.Sync.SharePointSync;

    public class SyncProviderFactory : ISyncProviderFactory
    {
        public ISyncProvider GetProvider()
        {
            return new SharePointSyncProvider();
        }
    }
}
