/*
 * Creates download or delete synchronization instructions for a file-or-folder type;
 * SharePointSyncModule binds it to SharePointSynchronizationInstructionFactory.
 */
using Melrotra.Common;

namespace Melrotra.Sync
{
    public interface IDownloadInstructionFactory
    {
        ISynchronizationInstruction CreateDownloadInstruction(FileOrFolderType type);
        ISynchronizationInstruction CreateDeleteInstruction(FileOrFolderType type);
    }
}
