/*
 * Holds one SharePoint list entry: its modification date, its reference strings, and whether it is
 * a file or folder.
 */
namespace Melrotra.Sync.SharePointSync
{
    using System;
    using Melrotra.Common;

    public class SharePointListItem : ISharePointListItem
    {
        /// <summary>
        /// References start as empty strings rather than null.
        /// </summary>
        public SharePointListItem()
        {
            FileReference = string.Empty;
            DownloadFileReference = string.Empty;
        }

        public DateTime ModifiedDate { get; set; }

        public string FileReference { get; set; }

        public FileOrFolderType FileSystemObjectType { get; set; }

        public string DownloadFileReference { get; set; }
    }
}
