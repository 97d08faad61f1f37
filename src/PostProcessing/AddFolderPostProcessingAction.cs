/*
 * Creates a folder if it is missing and then sets its last write time in UTC through the
 * file-system handler. The path and time come from Initialize, which runs after construction.
 */
using Melrotra.Common;
using System;

namespace Melrotra.Sync.PostProcessing
{
    public class AddFolderPostProcessingAction
        : IPostProcessingAction
    {
        private readonly IFileSystemHandler fileSystemHandler;
        private String target;
        private DateTime dateTime;

        public AddFolderPostProcessingAction(IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }
        /// <summary>
        /// Must run before Execute; PostProcessingActionFactory calls it right after resolving the
        /// instance.
        /// </summary>
        public void Initialize(String absoluteFolderPath, DateTime modificationDateTime)
        {
            this.target = absoluteFolderPath;
            this.dateTime = modificationDateTime;
        }

        public void Execute()
        {
            this.fileSystemHandler.DirectoryCreateIfNotExists(target);
            // Runs after the creation step because a time can only be set on a folder that exists.
            this.fileSystemHandler.DirectorySetLastWriteTimeUtc(target, this.dateTime);
        }
    }
}
