/*
 * Builds a Lists web-service client for the location's site that uses the current user's default
 * credentials; no stored user name or password is involved.
 */
using System.Net;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.com.melrotra.sharePoint2010Lists;

namespace Melrotra.Sync.SharePointSync.DefaultNetworkCredentials
{
    public class DefaultNetworkCredentialListProvider : IListProvider
    {
        public Lists GetSharePointList(ISharePointLocation location)
        {
            return new Lists
                       {
                           Url = location.SiteUrl + SharePointConstants.ListsPath,
                           Credentials = CredentialCache.DefaultCredentials
                       };
        }
    }
}
