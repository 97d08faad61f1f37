/*
 * Downloads a SharePoint location with a WebClient whose credentials the authentication helper
 * builds from the location's stored user name and password. The client is wrapped in
 * WebClientProxy and passed to the shared downloader.
 */
using System.Net;
using Melrotra.Solution.DataItemContainer;

namespace Melrotra.Sync.SharePointSync.NetworkCredentials
{
    public class NetworkCredentialDownloader : IDownloaderService
    {
        private readonly IDownloader downloader;
        private readonly IAuthentificationHelper authentificationHelper;

        public NetworkCredentialDownloader(IDownloader downloader, IAuthentificationHelper authentificationHelper)
        {
            this.downloader = downloader;
            this.authentificationHelper = authentificationHelper;
        }

        public void Download(ISynchronizationDescription synchronizationDescription, ISharePointLocation location)
        {
            // The credentials are built again from Username and Password on each call; nothing is
            // cached here.
            var credentials = authentificationHelper.GetNetworkCredentialAuthentication(location.Username, location.Password);

            var webClient = new WebClientProxy(new WebClient {Credentials = credentials});

            this.downloader.Download(location, webClient, synchronizationDescription);
        }
    }
}
