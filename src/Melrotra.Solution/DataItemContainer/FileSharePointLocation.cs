namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// One file in a SharePoint document library.
    /// </summary>
    public class FileSharePointLocation : SharePointLocation
    {
        public FileSharePointLocation(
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
