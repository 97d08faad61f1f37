namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution;

    /// <summary>
    /// Gives the services that fit a root connector's authentication type.
    /// </summary>
    public interface ISharePointFactory
    {
        ISharePointListItem CreateSharePointListItem();

        IDownloaderService GetDownloader(RootConnectorConnectionAuthenticationType type);

        IListProvider GetListProvider(RootConnectorConnectionAuthenticationType type);

        IVersionProvider GetVersionProvider(RootConnectorConnectionAuthenticationType type);
    }
}
