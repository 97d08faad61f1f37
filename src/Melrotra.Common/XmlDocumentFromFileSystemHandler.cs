/*
 * Checks and normalizes the path through IFileSystemHandler before XDocument reads it, so
 * existence and loading see the same path.
 */
namespace Melrotra.Common
{
    using System.Xml.Linq;

    public class XmlDocumentFromFileSystemHandler : IXmlDocumentFromFileSystemHandler
    {
        private readonly IFileSystemHandler fileSystemHandler;

        public XmlDocumentFromFileSystemHandler(IFileSystemHandler fileSystemHandler)
        {
            this.fileSystemHandler = fileSystemHandler;
        }

        public XDocument Load(string path)
        {
            // A null or empty path returns null without touching the disk, as does a missing file.
            if (string.IsNullOrEmpty(path) || !this.fileSystemHandler.FileExists(path))
            {
                return null;
            }

            // PathCombine turns a path's '\' into the platform's separator.
            return XDocument.Load(this.fileSystemHandler.PathCombine(path, string.Empty));
        }
    }
}
