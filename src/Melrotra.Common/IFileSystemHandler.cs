/*
 * Disk access goes through this seam: FileSystemHandler implements it, and
 * XmlDocumentFromFileSystemHandler builds on it for its existence check and path handling.
 */
namespace Melrotra.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The file system operations of the program. Paths built with '\' work on every platform.
    /// </summary>
    public interface IFileSystemHandler
    {
        string PathCombine(string path1, string path2);

        string GetFileName(string path);

        string GetDirectoryPathFromPath(string path);

        string GetTempPath();

        bool FileExists(string path);

        void FileCopy(string sourcePath, string destinationPath);

        /// <summary>
        /// FileSystemHandler returns false on an IOException instead of throwing; any other
        /// exception still propagates.
        /// </summary>
        bool FileMove(string sourcePath, string destinationPath);

        /// <summary>
        /// Deletes an existing destination first, so moving onto an existing file succeeds.
        /// </summary>
        void FileMoveWithOverwriteAllowed(string sourcePath, string destinationPath);

        void FileDeleteIfExists(string path);

        /// <summary>
        /// False only for IO or access errors; the missing folder is created first.
        /// </summary>
        bool FileSaveFromStream(string path, byte[] data, DateTime modifiedUtc);

        DateTime GetLastWriteTimeUtc(string path);

        bool DirectoryExists(string path);

        void DirectoryCreateIfNotExists(string path);

        void DirectoryDeleteIfEmpty(string path);

        void DirectorySetLastWriteTimeUtc(string path, DateTime lastWriteTimeUtc);

        IEnumerable<string> GetDirectoryList(string path);

        IEnumerable<string> GetFileList(string path);
    }
}
