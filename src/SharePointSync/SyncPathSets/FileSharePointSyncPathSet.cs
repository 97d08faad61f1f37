/*
 * Syncs a single SharePoint file: one list item is matched by path and written straight to the
 * destination path, which is also the only local entry compared.
 */
using System.Collections.Generic;
using Melrotra.Common;

namespace Melrotra.Sync.SharePointSync.SyncPathSets
{
    public class FileSharePointSyncPathSet : SharePointSyncPathSet
    {
        public FileSharePointSyncPathSet(ISharePointLists sharePointLists, IFileSystemHandler fileSystemHandler) : base(sharePointLists, fileSystemHandler) { }

        /// <summary>
        /// Every included item maps to DestinationPath itself, so that path names the target file
        /// rather than a folder.
        /// </summary>
        protected override string GetDestinationAbsoluteFilePath(ISharePointListItem listItem) => DestinationPath;

        protected override bool DoesInclude(ISharePointListItem listItem) => SourceLocation.AbsoluteUrl.LocalPath == listItem.FileReference;

        protected override IEnumerable<IFileSystemFile> GetLocalFileSystemEntries()
        {
            // Exactly one local entry is reported, the destination file, so nothing else in its
            // folder is considered.
            return new[] { new FileSystemFile(DestinationPath) };
        }
    }
}
