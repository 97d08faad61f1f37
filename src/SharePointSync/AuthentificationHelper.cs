/*
 * Produces credentials for reaching a SharePoint site, either as a forms-login session kept in a
 * cookie container or as a plain network credential. The forms path logs in through the site's
 * authentication web service. A password mismatch, or a site not in forms mode, is logged and
 * turned into a SyncException; any other result returns the Authentication object.
 */
namespace Melrotra.Sync.SharePointSync
{
    using System.Net;
    using Melrotra.Common;
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.com.melrotra.sharePoint2010Authentication;


    public class AuthentificationHelper : IAuthentificationHelper
    {
        private readonly ILegacyLogger logger;
        
        public AuthentificationHelper(ILegacyLogger logger)
        {
            this.logger = logger;
        }

        public Authentication GetCookieContainerAuthentication(ISharePointLocation location)
        {
            // A new cookie container holds the session cookie set by the login, so the returned
            // object carries that session.
            var authentication = new Authentication
            {
                Url = location.SiteUrl + SharePointConstants.AuthenticationPath,
                CookieContainer = new CookieContainer(),
                AllowAutoRedirect = true
            };
            var result = authentication.Login(location.Username, location.Password);

            if (result.ErrorCode == LoginErrorCode.PasswordNotMatch)
            {
                this.logger.LogPasswordMismatch(location.SiteUrl, location.Username);

                throw new SyncException();
            }

            if (result.ErrorCode == LoginErrorCode.NotInFormsAuthenticationMode)
            {
                this.logger.LogSiteDoesNotSupportFormsAuthentication(location.SiteUrl);

                throw new SyncException();
            }

            return authentication;
        }

        public ICredentials GetNetworkCredentialAuthentication(string username, string password)
        {
            return new NetworkCredential(username, password);
        }
    }
}
