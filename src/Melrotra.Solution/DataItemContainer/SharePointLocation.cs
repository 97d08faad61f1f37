namespace Melrotra.Solution.DataItemContainer
{
    using System;

    /// <summary>
    /// PathFromDataItemLocation is the sub path, with "/" and the file name when there is one;
    /// AbsoluteUrl is SiteUrl/List followed by that path.
    /// </summary>
    public abstract class SharePointLocation : ISharePointLocation
    {
        protected SharePointLocation(
            string siteUrl,
            string sharePointList,
            string pathFromDataItemLocation,
            string username,
            string password,
            bool syncMajorVersionsOnly,
            RootConnectorConnectionAuthenticationType authenticationType)
        {
            this.SiteUrl = siteUrl;
            this.SharePointList = sharePointList;
            this.PathFromDataItemLocation = pathFromDataItemLocation;
            this.Username = username;
            this.Password = password;
            this.SyncMajorVersionsOnly = syncMajorVersionsOnly;
            this.AuthenticationType = authenticationType;
            this.AbsoluteUrl = new Uri(siteUrl + "/" + sharePointList + pathFromDataItemLocation);
        }

        public string PathFromDataItemLocation { get; private set; }

        public bool Synchronizable
        {
            get { return true; }
        }

        public string SiteUrl { get; private set; }

        public Uri AbsoluteUrl { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }

        public string SharePointList { get; private set; }

        public bool SyncMajorVersionsOnly { get; private set; }

        public RootConnectorConnectionAuthenticationType AuthenticationType { get; private set; }
    }
}
