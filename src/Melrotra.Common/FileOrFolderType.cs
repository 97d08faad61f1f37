namespace Melrotra.Common
{
    /// <summary>
    /// The kind of a file system object on a source.
    /// </summary>
    public enum FileOrFolderType
    {
        File,
        Folder,
        Web,
        Unknown
    }
}
