/*
 * A SOAP proxy for a site's lists web service. Each method passes its arguments to
 * SoapHttpClientProtocol.Invoke under the named SOAP action and returns the first element of the
 * result array as an XmlNode.
 */
namespace Melrotra.Sync.com.melrotra.sharePoint2010Lists
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// SOAP client of a SharePoint site's lists.asmx; results are the &lt;Lists&gt; and &lt;listitems&gt; elements.
    /// </summary>
    [WebServiceBinding(Name = "ListsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class Lists : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://schemas.microsoft.com/sharepoint/soap/GetListCollection", RequestNamespace = "http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace = "http://schemas.microsoft.com/sharepoint/soap/")]
        public XmlNode GetListCollection()
        {
            // The operation takes no parameters, so an empty argument array is sent.
            return (XmlNode)Invoke("GetListCollection", new object[0])[0];
        }

        [SoapDocumentMethod("http://schemas.microsoft.com/sharepoint/soap/GetListItems", RequestNamespace = "http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace = "http://schemas.microsoft.com/sharepoint/soap/")]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string webID)
        {
            // Invoke matches these values to the method's parameters by position, so the array
            // must keep the signature's order.
            return (XmlNode)Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, webID })[0];
        }
    }
}
