/*
 * Both lookups load the user properties document anew on every call and select one element by
 * XPath, so edits to that file show up at once.
 */
namespace Melrotra.Common
{
    using System.Xml.Linq;
    using System.Xml.XPath;

    /// <summary>
    /// Reads the user properties file named by the UserPropertiesLocation setting.
    /// </summary>
    public class MasterInformationProvider : IMasterInformationProvider
    {
        /// <summary>
        /// Returns null for a missing or empty path, which becomes a null result here.
        /// </summary>
        private readonly IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler;

        public MasterInformationProvider(IXmlDocumentFromFileSystemHandler xmlDocumentFromFileSystemHandler)
        {
            this.xmlDocumentFromFileSystemHandler = xmlDocumentFromFileSystemHandler;
        }

        public XElement GetMasterRootConnectors()
        {
            return this.SelectFromUserProperties("/*/RootConnectors");
        }

        public XElement GetMasterLocation()
        {
            return this.SelectFromUserProperties("/*/MasterLocation/Location");
        }

        private XElement SelectFromUserProperties(string xpath)
        {
            var userProperties = this.xmlDocumentFromFileSystemHandler.Load(
                ApplicationSettings.Get("UserPropertiesLocation"));
            // Null when the setting is absent, the file is missing or nothing matches.
            return userProperties == null ? null : userProperties.XPathSelectElement(xpath);
        }
    }
}
