/*
 * Extends WebClient so that every HTTP request it creates uses one CookieContainer held by the
 * client. This lets callers load cookies before any download.
 */
using System.Net;

namespace Melrotra.Sync.SharePointSync.CookieContainerCredentials
{
    public class CookieContainerWebClient : WebClient
    {
        public CookieContainerWebClient()
        {
            Cookies = new CookieContainer();
        }

        public CookieContainer Cookies { get; private set; }

        protected override WebRequest GetWebRequest(System.Uri address)
        {
            var request = base.GetWebRequest(address);
            // The exact-type check leaves requests that are not HTTP, such as file requests,
            // without a cookie container.
            if (request != null && request.GetType() == typeof(HttpWebRequest))
            {
                ((HttpWebRequest)request).CookieContainer = Cookies;
            }
            return request;
        }
    }
}
