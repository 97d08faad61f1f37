namespace Melrotra.Sync.SharePointSync
{
    using System.Net;
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.com.melrotra.sharePoint2010Authentication;

    /// <summary>
    /// Signs in to a site by forms login or by network credentials.
    /// </summary>
    public interface IAuthentificationHelper
    {
        Authentication GetCookieContainerAuthentication(ISharePointLocation location);

        ICredentials GetNetworkCredentialAuthentication(string username, string password);
    }
}
