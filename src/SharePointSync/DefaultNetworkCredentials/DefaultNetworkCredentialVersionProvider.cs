/*
 * Builds a Versions web-service client for the location's site that uses the current user's
 * default credentials; no stored user name or password is involved.
 */
using System.Net;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Versions;

namespace Melrotra.Sync.SharePointSync.DefaultNetworkCredentials
{
    public class DefaultNetworkCredentialVersionProvider : IVersionProvider
    {
        public Versions GetSharePointVersion(ISharePointLocation location)
        {
            return new Versions
                       {
                           Url = location.SiteUrl + SharePointConstants.VersionsPath,
                           Credentials = CredentialCache.DefaultCredentials
                       };
        }
    }
}
