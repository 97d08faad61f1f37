/*
 * Copies a local primary solution file into a target folder and returns the copy's path. The
 * source path must be set through Initialize before GetTo is called, and Put throws
 * NotSupportedException.
 */
namespace Melrotra.Sync.SolutionTransporters
{
    using System;
    using Melrotra.Common;

    public class PrimarySolutionTransporter : ISolutionTransporter
    {
        private readonly IFileSystemHandler fileSystemHandler;

        private string primarySolutionFilePath;
        private string temporarySolutionFilePath;

        public PrimarySolutionTransporter(IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }

        public void Initialize(string primarySolutionFilePath)
        {
            this.primarySolutionFilePath = primarySolutionFilePath;
        }

        public string GetTo(string targetFolderPath)
        {
            // Example: C:\sol\a.sln with target D:\tmp gives D:\tmp\a.sln.
            this.temporarySolutionFilePath = this.fileSystemHandler.PathCombine(targetFolderPath, this.fileSystemHandler.GetFileName(this.primarySolutionFilePath));
            // Any file already at the target path is removed before the copy, so the copy replaces
            // it.
            this.fileSystemHandler.FileDeleteIfExists(this.temporarySolutionFilePath);
            this.fileSystemHandler.FileCopy(this.primarySolutionFilePath, this.temporarySolutionFilePath);
            return this.temporarySolutionFilePath;
        }

        public void Put()
        {
            throw new NotSupportedException();
        }
    }
}
