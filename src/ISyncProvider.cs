namespace Melrotra.Sync
{
    /// <summary>
    /// Pushes a local file system object to its destination location.
    /// </summary>
    public interface ISyncProvider
    {
        void PushFileSystemObject(UploadPathSet uploadPathSet);
    }
}
