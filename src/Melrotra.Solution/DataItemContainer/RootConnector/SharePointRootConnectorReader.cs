/*
 * Turns a SharePoint root connector element, a data item's sub path and an optional file name into
 * a SharePoint location. It builds a file location when a file name is given and a folder location
 * otherwise, then copies the connector's attributes onto it.
 */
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
            RootConnectorConnectionAuthenticationType authenticationType;
            // A missing attribute gives null, which fails to parse and falls back to Network. Any
            // other name that is not an enum member also falls back to Network.
            if (!Enum.TryParse((string)connector.Attribute("AuthenticationType"), out authenticationType))
            {
                authenticationType = RootConnectorConnectionAuthenticationType.Network;
            }

            // The cast gives both branches of the conditional one common type.
            var location = string.IsNullOrEmpty(filename) ? new FolderSharePointLocation() : (SharePointLocation)new FileSharePointLocation();
            // For example, subPath "Docs/A" with filename "x.xlsx" gives "Docs/A/x.xlsx", while a
            // null subPath with no file name gives an empty path.
            location.PathFromDataItemLocation = (subPath ?? string.Empty) + (string.IsNullOrEmpty(filename) ? string.Empty : "/" + filename);
            location.SiteUrl = (string)connector.Attribute("SiteUrl");
            location.SharePointList = (string)connector.Attribute("List");
            location.Username = (string)connector.Attribute("Username");
            location.Password = (string)connector.Attribute("Password");
            // Only the exact lowercase "true" turns this on; "True" or a missing attribute gives
            // false.
            location.SyncMajorVersionsOnly = (string)connector.Attribute("SyncMajorVersionsOnly") == "true";
            location.AuthenticationType = authenticationType;
            return location;
        }
    }
}
