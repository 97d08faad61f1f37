namespace Melrotra.Sync.com.melrotra.sharePoint2010Authentication
{
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of a SharePoint site's authentication.asmx (forms login; set a CookieContainer to keep the cookie).
    /// </summary>
    [WebServiceBinding(Name = "AuthenticationSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class Authentication : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://schemas.microsoft.com/sharepoint/soap/Login", RequestNamespace = "http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace = "http://schemas.microsoft.com/sharepoint/soap/")]
        public LoginResult Login(string username, string password)
        {
            return (LoginResult)Invoke("Login", new object[] { username, password })[0];
        }
    }
}
