/*
 * Collects the instructions for a synchronization run in the order they are added. The injected
 * factory turns each download or delete request into a concrete instruction. Each instruction is
 * filled with URL, destination, date and path set, then appended to one list that callers
 * enumerate and execute afterwards.
 */
namespace Melrotra.Sync.SynchronizationInstructions
{
    using System;
    using System.Collections.Generic;
    using Common;

    public class SynchronizationInstructionProvider : ISynchronizationInstructionProvider
    {
        /// <summary>
        /// The property hands out this list itself, not a copy, so adding an instruction while a
        /// caller is iterating it throws InvalidOperationException.
        /// </summary>
        private readonly List<ISynchronizationInstruction> synchronizationInstructions;
        private readonly IDownloadInstructionFactory downloadInstructionFactory;

        public SynchronizationInstructionProvider(
            IDownloadInstructionFactory downloadInstructionFactory)
        {
            this.downloadInstructionFactory = downloadInstructionFactory;
            this.synchronizationInstructions = new List<ISynchronizationInstruction>();
        }

        public IEnumerable<ISynchronizationInstruction> SynchronizationInstructions
        {
            get
            {
                return this.synchronizationInstructions;
            }
        }

        public void AddDownloadSynchronisationInstruction(FileOrFolderType fileOrFolderType, string downloadUrl, string destinationAbsoluteFilePath, DateTime modifiedDate, ISyncPathSetDescription syncPathSet)
        {
            // The instruction is created first and appended only once fully set, so an exception
            // from the factory leaves the list unchanged.
            var downloadInstruction = this.downloadInstructionFactory.CreateDownloadInstruction(fileOrFolderType);

            downloadInstruction.ModifiedDateOnSource = modifiedDate;
            downloadInstruction.DestinationAbsolutePath = destinationAbsoluteFilePath;
            downloadInstruction.Url = downloadUrl;
            downloadInstruction.SyncPathSet = syncPathSet;

            this.synchronizationInstructions.Add(downloadInstruction);
        }

        public void AddDeleteSynchronizationInstruction(string absoluteFilePath, ISyncPathSetDescription syncPathSet)
        {
            // Deletes are always requested as files, so the folder type never reaches the factory
            // from here.
            this.AddDeleteInstruction(absoluteFilePath, syncPathSet, FileOrFolderType.File);
        }

        private void AddDeleteInstruction(string absoluteFilePath, ISyncPathSetDescription syncPathSet, FileOrFolderType fileOrFolderType)
        {
            var deleteInstruction = this.downloadInstructionFactory.CreateDeleteInstruction(fileOrFolderType);

            deleteInstruction.DestinationAbsolutePath = absoluteFilePath;
            deleteInstruction.SyncPathSet = syncPathSet;

            this.synchronizationInstructions.Add(deleteInstruction);
        }
    }
}
