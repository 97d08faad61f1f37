/*
 * Computes synchronization instructions for one SharePoint location against its local copy. The
 * subclass supplies the local entries, and ISharePointLists supplies the remote list items. Each
 * list item removes its matching local entry and queues a download when the subclass includes it
 * and it needs syncing. Local entries that no item matched are then queued for deletion.
 * Subclasses decide the local paths, which items are included and which local files exist.
 */
using Melrotra.Common;
using Melrotra.Solution.DataItemContainer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Sync.SharePointSync.SyncPathSets
{
    public abstract class SharePointSyncPathSet : SyncPathSet, ISharePointSyncPathSet
    {
        private readonly ISharePointLists sharePointLists;
        private readonly IFileSystemHandler fileSystemHandler;

        protected SharePointSyncPathSet(ISharePointLists sharePointLists, IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
            this.sharePointLists = sharePointLists;
        }

        /// <summary>
        /// Hides the base SourceLocation with a SharePoint-typed view of the same location.
        /// </summary>
        public ISharePointLocation SourceLocation
        {
            get { return base.SourceLocation.CastTo<ISharePointLocation>(); }
        }

        public override void DetermineSynchronizationInstructions(ISynchronizationInstructionProvider synchronizationInstructionProvider)
        {
            // ToList copies the local entries into a list that the matching loop shrinks; whatever
            // remains drives the delete instructions.
            var fileSystemEntries = GetLocalFileSystemEntries().ToList();
            var listItems = this.sharePointLists.GetListItems(SourceLocation);

            CreateInstructionsForLocalFileSystemEntriesAndRemoteSharePointListItemsDifferences(synchronizationInstructionProvider, fileSystemEntries, listItems);
        }

        private static bool ListItemIsFileOrFolder(ISharePointListItem listItem)
        {
            return listItem.FileSystemObjectType == FileOrFolderType.File
                || listItem.FileSystemObjectType == FileOrFolderType.Folder;
        }

        private void CreateInstructionsForLocalFileSystemEntriesAndRemoteSharePointListItemsDifferences(ISynchronizationInstructionProvider synchronizationInstructionProvider,
                                                                                                      List<IFileSystemFile> fileSystemEntries,
                                                                                                      IEnumerable<ISharePointListItem> listItems)
        {
            foreach (var listItem in listItems)
            {
                var destinationAbsoluteFilePath = GetDestinationAbsoluteFilePath(listItem);

                // Every list item claims its local file, including items that DoesInclude later
                // skips and Web or Unknown items, so those files are never deleted. When nothing
                // matches, nothing is removed. Two local paths that differ only in case make
                // SingleOrDefault throw.
                fileSystemEntries.Remove(
                    fileSystemEntries.Where(e => e.AbsolutePath.EqualsIgnoringCaseCultureInvariant(destinationAbsoluteFilePath))
                        .SingleOrDefault());

                AddDownloadInstructionsForRemotelyChangedFiles(listItem, synchronizationInstructionProvider);
            }

            // Runs only after every list item has claimed its file, so a file is deleted only when
            // no remote item maps to it.
            AddDeleteInstructionsForLocallyObsoleteFiles(synchronizationInstructionProvider, fileSystemEntries);
        }

        private void AddDeleteInstructionsForLocallyObsoleteFiles(ISynchronizationInstructionProvider synchronizationInstructionProvider,
            List<IFileSystemFile> fileSystemEntries)
        {
            foreach (var fileSystemEntry in fileSystemEntries)
            {
                // Each delete instruction receives the absolute path together with this path set.
                synchronizationInstructionProvider.AddDeleteSynchronizationInstruction(fileSystemEntry.AbsolutePath, this);
            }
        }

        private void AddDownloadInstructionsForRemotelyChangedFiles(ISharePointListItem listItem, ISynchronizationInstructionProvider instructionProvider)
        {
            var destinationAbsoluteFilePath = GetDestinationAbsoluteFilePath(listItem);

            // The inclusion check comes after the local entry has been claimed, so excluded items
            // get no download.
            if (!this.DoesInclude(listItem))
                return;

            if (ItemHasToBeSynced(listItem))
            {
                // The instruction carries ModifiedDate, the value ListItemHasChanged compares
                // against, together with the file-or-folder type.
                instructionProvider.AddDownloadSynchronisationInstruction(listItem.FileSystemObjectType,
                            listItem.DownloadFileReference, destinationAbsoluteFilePath, listItem.ModifiedDate, this);
            }
        }
        private bool ItemHasToBeSynced(ISharePointListItem listItem)
        {
            // A download is queued when sync is forced or the timestamps differ, and only for files
            // and folders.
            return (this.SyncIsForced || this.ListItemHasChanged(listItem)) && ListItemIsFileOrFolder(listItem);
        }

        private bool ListItemHasChanged(ISharePointListItem listItem)
        {
            // The comparison needs an exact match. A remote time of 10:00:00.5 against a local
            // 10:00:00 counts as changed, and what the handler returns for a missing file decides
            // whether a new file downloads.
            return this.fileSystemHandler.GetLastWriteTimeUtc(GetDestinationAbsoluteFilePath(listItem)) != listItem.ModifiedDate;
        }

        protected abstract IEnumerable<IFileSystemFile> GetLocalFileSystemEntries();

        protected abstract string GetDestinationAbsoluteFilePath(ISharePointListItem listItem);

        protected abstract bool DoesInclude(ISharePointListItem listItem);

        /// <summary>
        /// Local entries are known only by their absolute path; they are matched to list items by a
        /// culture-invariant comparison that ignores case.
        /// </summary>
        protected interface IFileSystemFile
        {
            String AbsolutePath { get; }
        }

        protected class FileSystemFile : IFileSystemFile
        {
            public FileSystemFile(string absolutePath)
            {
                this.AbsolutePath = absolutePath;
            }

            public string AbsolutePath { get; private set; }
        }
    }
}
