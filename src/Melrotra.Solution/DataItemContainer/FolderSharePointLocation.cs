namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// A folder in a SharePoint document library, synchronized with everything below it.
    /// </summary>
    public class FolderSharePointLocation : SharePointLocation
    {
        public FolderSharePointLocation(
            string siteUrl,
            string sharePointList,
            string pathFromDataItemLocation,
            string username,
            string password,
            bool syncMajorVersionsOnly,
            RootConnectorConnectionAuthenticationType authenticationType)
            : base(siteUrl, sharePointList, pathFromDataItemLocation, username, password, syncMajorVersionsOnly, authenticationType)
        {
        }
    }
}
