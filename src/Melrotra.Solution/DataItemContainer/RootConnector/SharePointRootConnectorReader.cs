namespace Melrotra.Solution.DataItemContainer.RootConnector
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Reads a SharePoint root connector: SiteUrl, List, AuthenticationType (an unknown name is
    /// Network), Username, Password and SyncMajorVersionsOnly.
    /// </summary>
    public class SharePointRootConnectorReader : IRootConnectorReader
    {
        public const string TypeName = "SharePoint";

        public ILocation GetLocation(XElement connector, string subPath, string filename)
        {
            var path = (subPath ?? string.Empty) + (string.IsNullOrEmpty(filename) ? string.Empty : "/" + filename);
            RootConnectorConnectionAuthenticationType authenticationType;
            if (!Enum.TryParse((string)connector.Attribute("AuthenticationType"), out authenticationType))
            {
                authenticationType = RootConnectorConnectionAuthenticationType.Network;
            }

            var siteUrl = (string)connector.Attribute("SiteUrl");
            var list = (string)connector.Attribute("List");
            var username = (string)connector.Attribute("Username");
            var password = (string)connector.Attribute("Password");
            var syncMajorVersionsOnly = (string)connector.Attribute("SyncMajorVersionsOnly") == "true";
            if (string.IsNullOrEmpty(filename))
            {
                return new FolderSharePointLocation(siteUrl, list, path, username, password, syncMajorVersionsOnly, authenticationType);
            }

            return new FileSharePointLocation(siteUrl, list, path, username, password, syncMajorVersionsOnly, authenticationType);
        }
    }
}
