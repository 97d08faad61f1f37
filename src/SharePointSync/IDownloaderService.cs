namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution.DataItemContainer;

    /// <summary>
    /// Downloads one described file from a location, signed in its own way.
    /// </summary>
    public interface IDownloaderService
    {
        void Download(ISynchronizationDescription synchronizationDescription, ISharePointLocation location);
    }
}
