/*
 * Deletes a folder through the file-system handler, but only when it is empty; the path is set by
 * Initialize after construction.
 */
using Melrotra.Common;
using System;

namespace Melrotra.Sync.PostProcessing
{
    public class DeleteFolderIfEmptyPostProcessingAction
        : IPostProcessingAction
    {
        private readonly IFileSystemHandler fileSystemHandler;

        public DeleteFolderIfEmptyPostProcessingAction(
            IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }

        /// <summary>
        /// Public so that PostProcessingActionsComparer can order delete actions by their path.
        /// </summary>
        public String AbsoluteFolderPath { get; private set; }

        public void Initialize(String absoluteFolderPath)
        {
            this.AbsoluteFolderPath = absoluteFolderPath;
        }

        public void Execute()
        {
            this.fileSystemHandler.DirectoryDeleteIfEmpty(this.AbsoluteFolderPath);
        }
    }
}
