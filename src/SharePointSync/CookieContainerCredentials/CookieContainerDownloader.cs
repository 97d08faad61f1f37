/*
 * Downloads a SharePoint location using cookie-based authentication. It gets the authentication
 * for the location, copies its cookies for the location URL into a new cookie-aware web client,
 * and passes that client, wrapped in WebClientProxy, to the shared downloader.
 */
using Melrotra.Solution.DataItemContainer;

namespace Melrotra.Sync.SharePointSync.CookieContainerCredentials
{
    public class CookieContainerDownloader : IDownloaderService
    {
        private readonly IDownloader downloader;
        private readonly IAuthentificationHelper authentificationHelper;

        public CookieContainerDownloader(IDownloader downloader, IAuthentificationHelper authentificationHelper)
        {
            this.downloader = downloader;
            this.authentificationHelper = authentificationHelper;
        }

        public void Download(ISynchronizationDescription synchronizationDescription, ISharePointLocation location)
        {
            var authentication = authentificationHelper.GetCookieContainerAuthentication(location);
            var cookieContainerWebClient = new CookieContainerWebClient();
            // Only cookies that apply to AbsoluteUrl are copied; the new client then sends them
            // with each HTTP request it makes.
            cookieContainerWebClient.Cookies.Add(location.AbsoluteUrl, authentication.CookieContainer.GetCookies(location.AbsoluteUrl));
            var webClient = new WebClientProxy(cookieContainerWebClient);

            this.downloader.Download(location, webClient, synchronizationDescription);
        }
    }
}
