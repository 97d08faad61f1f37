/*
 * Sync path sets report their planned work through this collector, and each instruction keeps the
 * path set description it came from, so its source location stays reachable.
 */
using System;
using System.Collections.Generic;
using Melrotra.Common;

namespace Melrotra.Sync
{
    /// <summary>
    /// Collects the download and delete instructions of a sync.
    /// </summary>
    public interface ISynchronizationInstructionProvider
    {
        IEnumerable<ISynchronizationInstruction> SynchronizationInstructions { get; }

        /// <summary>
        /// The source type and modified date travel with the download URL and destination path.
        /// </summary>
        void AddDownloadSynchronisationInstruction(FileOrFolderType fileOrFolderType, string downloadUrl, string destinationAbsoluteFilePath, DateTime modifiedDate, ISyncPathSetDescription syncPathSet);

        void AddDeleteSynchronizationInstruction(string absoluteFilePath, ISyncPathSetDescription syncPathSet);
    }
}
