/*
 * Maps the items of a SharePoint folder location to paths under a local destination folder and
 * lists the local files already there. These are the three hooks the base path set uses to compare
 * remote and local state. A remote path loses the location's URL path prefix and becomes a
 * relative Windows path. Items whose resulting path would fall outside the destination are
 * excluded.
 */
using Melrotra.Common;
using Melrotra.Solution.DataItemContainer;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melrotra.Sync.SharePointSync.SyncPathSets
{
    public class FolderSharePointSyncPathSet : SharePointSyncPathSet
    {
        private readonly IFileSystemHandler fileSystemHandler;

        public FolderSharePointSyncPathSet(ISharePointLists sharePointLists, IFileSystemHandler fileSystemHandler)
            : base(sharePointLists, fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }

        /// <summary>
        /// Example: FileReference /sites/a/Docs/x/y.txt with location path /sites/a/Docs becomes
        /// /x/y.txt, then x\y.txt, then DestinationPath\x\y.txt. A reference without that prefix
        /// keeps its whole path below the destination.
        /// </summary>
        protected override string GetDestinationAbsoluteFilePath(ISharePointListItem listItem)
        {
            var uriFilePath = listItem.FileReference;
            if (uriFilePath.StartsWith(this.SourceLocation.AbsoluteUrl.LocalPath))
                uriFilePath = CropUriFilePath(this.SourceLocation, uriFilePath);

            var destinationRelativeFilePath = uriFilePath.Replace('/', '\\').TrimStart('\\');

            return this.fileSystemHandler.PathCombine(this.DestinationPath, destinationRelativeFilePath);
        }

        protected override bool DoesInclude(ISharePointListItem listItem)
        {
            // Computes the destination path and keeps the item only if that path resolves inside
            // DestinationPath, so a reference with .. segments that climbs out is skipped.
            return IsInsideDestinationPath(GetDestinationAbsoluteFilePath(listItem));
        }

        private bool IsInsideDestinationPath(string path)
        {
            // Both paths end with exactly one separator, so C:\dest2\f does not pass as inside
            // C:\dest. An empty destination means the current directory, and case is ignored in
            // the comparison.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(this.DestinationPath) ? "." : this.DestinationPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        protected override IEnumerable<IFileSystemFile> GetLocalFileSystemEntries()
        {
            // A missing destination yields no local entries, so the base class issues no delete
            // instructions.
            if (!this.fileSystemHandler.DirectoryExists(DestinationPath))
                return new IFileSystemFile[] { };

            var entries = new List<IFileSystemFile>();
            // Walks the whole tree breadth first. Only files become entries; folders themselves
            // never do, so no folder receives a delete instruction from here.
            var directories = new Queue<String>();

            directories.Enqueue(DestinationPath);
            while (directories.Count > 0)
            {
                var directoryPath = directories.Dequeue();

                AddSubDirectoriesToQueue(directories, directoryPath);
                AddFilesOfDirectoryToEntries(entries, directoryPath);
            }
            return entries;
        }

        private static string CropUriFilePath(ISharePointLocation sourceLocation, string uriFilePath)
        {
            // Called only after a StartsWith check, so the substring length never exceeds the
            // reference's length.
            return uriFilePath.Substring(sourceLocation.AbsoluteUrl.LocalPath.Length);
        }

        private void AddSubDirectoriesToQueue(Queue<String> directories, string directoryPath)
        {
            // Names returned by the handler are joined with their parent here, so the queue holds
            // full paths.
            var subDirectoryPaths = this.fileSystemHandler.GetDirectoryList(directoryPath);
            foreach (var subDirectoryPath in subDirectoryPaths)
            {
                var path = this.fileSystemHandler.PathCombine(directoryPath, subDirectoryPath);
                directories.Enqueue(path);
            }
        }

        private void AddFilesOfDirectoryToEntries(List<IFileSystemFile> entries, string directoryPath)
        {
            var filePaths = this.fileSystemHandler.GetFileList(directoryPath);
            foreach (var filePath in filePaths)
            {
                var path = this.fileSystemHandler.PathCombine(directoryPath, filePath);
                entries.Add(new FileSystemFile(path));
            }
        }
    }
}
