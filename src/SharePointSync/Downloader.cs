/*
 * Fetches one file from a SharePoint server and writes it to local disk, stamped with the source's
 * modification date. The instruction's server-relative URL is joined to the scheme-and-host part
 * of the location's absolute URL, and the bytes come from the supplied web client. If the save
 * fails, SyncException is raised.
 */
namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Common;
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.SynchronizationInstructions;

    using System;

    public class Downloader : IDownloader
    {
        private readonly IFileSystemHandler fileSystemHandler;

        public Downloader(IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }

        public void Download(ISharePointLocation location, IWebClient webClient, ISynchronizationDescription synchronizationDescription)
        {
            var urlRoot = GetUrlRoot(location.AbsoluteUrl);
            var url = urlRoot + synchronizationDescription.Url;
            var data = webClient.Download(url);

            var result = this.fileSystemHandler.FileSaveFromStream(synchronizationDescription.DestinationAbsolutePath, data, synchronizationDescription.ModifiedDateOnSource);

            if (!result)
            {
                throw new SyncException();
            }
        }

        private static string GetUrlRoot(Uri absoluteUrl)
        {
            return absoluteUrl.GetLeftPart(UriPartial.Authority);
        }
    }
}
