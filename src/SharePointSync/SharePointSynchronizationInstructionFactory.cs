/*
 * Builds instructions for SharePoint-sourced synchronization by resolving them from the Ninject
 * kernel, so each one gets its dependencies injected. A download becomes a SharePoint file
 * instruction or a folder instruction, chosen by type.
 */
namespace Melrotra.Sync.SharePointSync
{
    using Ninject;
    using Ninject.Syntax;
    using Melrotra.Common;
    using Melrotra.Sync.SynchronizationInstructions;
    using System;

    public class SharePointSynchronizationInstructionFactory : IDownloadInstructionFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public SharePointSynchronizationInstructionFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public ISynchronizationInstruction CreateDownloadInstruction(FileOrFolderType type)
        {
            switch (type)
            {
                case FileOrFolderType.File:
                    return this.resolutionRoot.Get<SharePointFileSynchronizationInstruction>();
                case FileOrFolderType.Folder:
                    return this.resolutionRoot.Get<FolderSynchronizationInstruction>();
                // Any other FileOrFolderType value has no download instruction and raises
                // InvalidOperationException.
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The type is ignored, so files and folders get the same delete instruction.
        /// </summary>
        public ISynchronizationInstruction CreateDeleteInstruction(FileOrFolderType type)
        {
            return this.resolutionRoot.Get<DeleteSynchronizationInstruction>();
        }
    }
}
