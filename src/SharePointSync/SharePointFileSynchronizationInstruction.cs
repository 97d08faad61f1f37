/*
 * Downloads one SharePoint file. It first reduces an absolute Url to its path. It then asks the
 * factory for the downloader matching the source location's authentication type and passes itself
 * as the description of what to fetch.
 */
namespace Melrotra.Sync.SharePointSync
{
    using System;
    using Melrotra.Common;
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.SynchronizationInstructions;

    public class SharePointFileSynchronizationInstruction : SynchronizationInstruction
    {
        private readonly ISharePointFactory sharePointFactory;

        public SharePointFileSynchronizationInstruction(ISharePointFactory sharePointFactory)
        {
            this.sharePointFactory = sharePointFactory;
        }

        public new ISharePointSyncPathSet SyncPathSet
        {
            // Reads the same base value, viewed as ISharePointSyncPathSet.
            get { return base.SyncPathSet.CastTo<ISharePointSyncPathSet>(); }
        }

        public override void Execute()
        {
            Uri absoluteUrl;

            if (Uri.TryCreate(Url, UriKind.Absolute, out absoluteUrl))
            {
                Url = absoluteUrl.AbsolutePath;
            }

            var sharePointLocation = this.SyncPathSet.SourceLocation;

            var downloader = this.sharePointFactory.GetDownloader(sharePointLocation.AuthenticationType);

            downloader.Download(this, sharePointLocation);
        }
    }
}
