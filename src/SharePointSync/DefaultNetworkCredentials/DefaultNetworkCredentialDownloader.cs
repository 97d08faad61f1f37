/*
 * Downloads a SharePoint location with a plain WebClient that authenticates as the current process
 * user through CredentialCache.DefaultCredentials. The client is wrapped in WebClientProxy and
 * passed to the shared downloader.
 */
using System.Net;
using Melrotra.Solution.DataItemContainer;

namespace Melrotra.Sync.SharePointSync.DefaultNetworkCredentials
{
    public class DefaultNetworkCredentialDownloader : IDownloaderService
    {
        private readonly IDownloader downloader;

        public DefaultNetworkCredentialDownloader(IDownloader downloader)
        {
            this.downloader = downloader;
        }

        public void Download(ISynchronizationDescription synchronizationDescription, ISharePointLocation location)
        {
            var webClient = new WebClientProxy(new WebClient { Credentials = CredentialCache.DefaultCredentials });
            this.downloader.Download(location, webClient, synchronizationDescription);
        }
    }
}
