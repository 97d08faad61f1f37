/*
 * Builds a Versions web-service client for the location's site, authenticating with network
 * credentials made from the location's stored user name and password.
 */
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Versions;

namespace Melrotra.Sync.SharePointSync.NetworkCredentials
{
    public class NetworkCredentialVersionProvider : IVersionProvider
    {
        private readonly IAuthentificationHelper authentificationHelper;

        public NetworkCredentialVersionProvider(IAuthentificationHelper authentificationHelper)
        {
            this.authentificationHelper = authentificationHelper;
        }

        public Versions GetSharePointVersion(ISharePointLocation location)
        {
            // The credentials are built again on each call, and Url is SiteUrl with VersionsPath
            // appended directly.
            var credentials = this.authentificationHelper.GetNetworkCredentialAuthentication(location.Username, location.Password);

            return new Versions
                       {
                           Url = location.SiteUrl + SharePointConstants.VersionsPath,
                           Credentials = credentials
                       };
        }
    }
}
