namespace Melrotra.Sync.SharePointSync
{
    using System;
    using Melrotra.Common;

    /// <summary>
    /// One row of a SharePoint list: a file or a folder.
    /// </summary>
    public interface ISharePointListItem
    {
        DateTime ModifiedDate { get; set; }

        string FileReference { get; set; }

        FileOrFolderType FileSystemObjectType { get; set; }

        string DownloadFileReference { get; set; }
    }
}
