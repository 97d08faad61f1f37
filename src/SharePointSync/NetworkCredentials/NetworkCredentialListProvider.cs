/*
 * Builds a Lists web-service client for the location's site, authenticating with network
 * credentials made from the location's stored user name and password.
 */
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Lists;
using Melrotra.Sync.com.melrotra.sharePoint2010Versions;

namespace Melrotra.Sync.SharePointSync.NetworkCredentials
{
    public class NetworkCredentialListProvider : IListProvider
    {
        private readonly IAuthentificationHelper authentificationHelper;

        public NetworkCredentialListProvider(IAuthentificationHelper authentificationHelper)
        {
            this.authentificationHelper = authentificationHelper;
        }

        public Lists GetSharePointList(ISharePointLocation location)
        {
            // The credentials are built again on each call, and Url is SiteUrl with ListsPath
            // appended directly.
            var credentials = this.authentificationHelper.GetNetworkCredentialAuthentication(location.Username, location.Password);

            return new Lists
                       {
                           Url = location.SiteUrl + SharePointConstants.ListsPath,
                           Credentials = credentials
                       };
        }
    }
}
