namespace Melrotra.Solution.DataItemContainer
{
    using System;

    /// <summary>
    /// PathFromDataItemLocation is the sub path, with "/" and the file name when there is one;
    /// AbsoluteUrl is SiteUrl/List followed by that path.
    /// </summary>
    public abstract class SharePointLocation : ISharePointLocation
    {
        public string PathFromDataItemLocation { get; set; }

        public bool Synchronizable
        {
            get { return true; }
        }

        public string SiteUrl { get; set; }

        public Uri AbsoluteUrl
        {
            get { return new Uri(this.SiteUrl + "/" + this.SharePointList + this.PathFromDataItemLocation); }
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public string SharePointList { get; set; }

        public bool SyncMajorVersionsOnly { get; set; }

        public RootConnectorConnectionAuthenticationType AuthenticationType { get; set; }
    }
}
