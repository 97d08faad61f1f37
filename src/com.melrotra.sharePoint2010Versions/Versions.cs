/*
 * Asks a SharePoint site's versions web service, over SOAP, for the versions of one file and
 * returns the reply as an XML node, with no parsing of its own.
 */
namespace Melrotra.Sync.com.melrotra.sharePoint2010Versions
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// SOAP client of a SharePoint site's versions.asmx; the result is the &lt;results&gt; element.
    /// </summary>
    [WebServiceBinding(Name = "VersionsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class Versions : SoapHttpClientProtocol
    {
        /// <summary>
        /// The action URI and both namespaces must match the service's WSDL, or the server will not
        /// recognise the request.
        /// </summary>
        [SoapDocumentMethod("http://schemas.microsoft.com/sharepoint/soap/GetVersions", RequestNamespace = "http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace = "http://schemas.microsoft.com/sharepoint/soap/")]
        public XmlNode GetVersions(string fileName)
        {
            // Invoke returns the reply's values as an array whose first item is the method's
            // return value.
            return (XmlNode)Invoke("GetVersions", new object[] { fileName })[0];
        }
    }
}
