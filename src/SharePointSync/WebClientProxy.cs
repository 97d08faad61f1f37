/*
 * Adapts a System.Net.WebClient to IWebClient; Download returns the whole response body at the URL
 * as a byte array.
 */
namespace Melrotra.Sync.SharePointSync
{
    using System.Net;

    public class WebClientProxy : IWebClient
    {
        private readonly WebClient webClient;

        public WebClientProxy(WebClient webClient)
        {
            this.webClient = webClient;
        }

        public byte[] Download(string url)
        {
            return this.webClient.DownloadData(url);
        }
    }
}
