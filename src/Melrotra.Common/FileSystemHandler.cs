namespace Melrotra.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Works on the local disk. Every path has its '\' turned into the platform's separator first.
    /// </summary>
    public class FileSystemHandler : IFileSystemHandler
    {
        public string PathCombine(string path1, string path2)
        {
            return Path.Combine(Local(path1), Local(path2));
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(Local(path));
        }

        public string GetDirectoryPathFromPath(string path)
        {
            return Path.GetDirectoryName(Local(path));
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }

        public bool FileExists(string path)
        {
            return File.Exists(Local(path));
        }

        public void FileCopy(string sourcePath, string destinationPath)
        {
            File.Copy(Local(sourcePath), Local(destinationPath));
        }

        /// <summary>
        /// False when the file could not be moved, for example because the destination exists.
        /// </summary>
        public bool FileMove(string sourcePath, string destinationPath)
        {
            try
            {
                File.Move(Local(sourcePath), Local(destinationPath));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void FileMoveWithOverwriteAllowed(string sourcePath, string destinationPath)
        {
            this.FileDeleteIfExists(destinationPath);
            File.Move(Local(sourcePath), Local(destinationPath));
        }

        public void FileDeleteIfExists(string path)
        {
            if (this.FileExists(path))
            {
                File.Delete(Local(path));
            }
        }

        /// <summary>
        /// Creates the folder, writes the data and stamps the file with the given time. False when
        /// the file could not be written.
        /// </summary>
        public bool FileSaveFromStream(string path, byte[] data, DateTime modifiedUtc)
        {
            try
            {
                this.DirectoryCreateIfNotExists(this.GetDirectoryPathFromPath(path));
                File.WriteAllBytes(Local(path), data);
                File.SetLastWriteTimeUtc(Local(path), modifiedUtc);
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public DateTime GetLastWriteTimeUtc(string path)
        {
            return File.GetLastWriteTimeUtc(Local(path));
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(Local(path));
        }

        public void DirectoryCreateIfNotExists(string path)
        {
            Directory.CreateDirectory(Local(path));
        }

        public void DirectoryDeleteIfEmpty(string path)
        {
            if (this.DirectoryExists(path) && !Directory.EnumerateFileSystemEntries(Local(path)).Any())
            {
                Directory.Delete(Local(path));
            }
        }

        public void DirectorySetLastWriteTimeUtc(string path, DateTime lastWriteTimeUtc)
        {
            Directory.SetLastWriteTimeUtc(Local(path), lastWriteTimeUtc);
        }

        /// <summary>
        /// The names of the subfolders, without their path.
        /// </summary>
        public IEnumerable<string> GetDirectoryList(string path)
        {
            return Directory.GetDirectories(Local(path)).Select(Path.GetFileName);
        }

        /// <summary>
        /// The names of the files, without their path.
        /// </summary>
        public IEnumerable<string> GetFileList(string path)
        {
            return Directory.GetFiles(Local(path)).Select(Path.GetFileName);
        }

        private static string Local(string path)
        {
            return path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
