/*
 * Builds a Lists web-service client for a location's site that authenticates with the cookie
 * container from the authentication helper.
 */
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Authentication;
using Melrotra.Sync.com.melrotra.sharePoint2010Lists;

namespace Melrotra.Sync.SharePointSync.CookieContainerCredentials
{
    public class CookieContainerListProvider : IListProvider
    {
        private readonly IAuthentificationHelper authentificationHelper;

        public CookieContainerListProvider(IAuthentificationHelper authentificationHelper)
        {
            this.authentificationHelper = authentificationHelper;
        }

        public Lists GetSharePointList(ISharePointLocation location)
        {
            var authentication = authentificationHelper.GetCookieContainerAuthentication(location);
            // When no authentication is available the method returns null instead of a client, so
            // callers must check for it.
            if (authentication == null)
                return null;

            // The Url is SiteUrl with ListsPath appended by plain string concatenation, with no
            // separator added.
            return new Lists
                       {
                           Url = location.SiteUrl + SharePointConstants.ListsPath,
                           CookieContainer = authentication.CookieContainer
                       };
        }
    }
}
