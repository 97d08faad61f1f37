/*
 * Builds a Versions web-service client for a location's site that authenticates with the cookie
 * container from the authentication helper.
 */
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Authentication;
using Melrotra.Sync.com.melrotra.sharePoint2010Versions;

namespace Melrotra.Sync.SharePointSync.CookieContainerCredentials
{
    public class CookieContainerVersionProvider : IVersionProvider
    {
        private readonly IAuthentificationHelper authentificationHelper;

        public CookieContainerVersionProvider(IAuthentificationHelper authentificationHelper)
        {
            this.authentificationHelper = authentificationHelper;
        }

        public Versions GetSharePointVersion(ISharePointLocation location)
        {
            var authentication = authentificationHelper.GetCookieContainerAuthentication(location);
            // When no authentication is available the method returns null instead of a client, so
            // callers must check for it.
            if (authentication == null)
                return null;

            // The Url is SiteUrl with VersionsPath appended directly, with no separator added.
            return new Versions
                       {
                           Url = location.SiteUrl + SharePointConstants.VersionsPath,
                           CookieContainer = authentication.CookieContainer
                       };
        }
    }
}
