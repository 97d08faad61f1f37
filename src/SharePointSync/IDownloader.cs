namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution.DataItemContainer;

    /// <summary>
    /// Downloads one described file through a prepared web client and saves it.
    /// </summary>
    public interface IDownloader
    {
        void Download(ISharePointLocation location, IWebClient webClient, ISynchronizationDescription synchronizationDescription);
    }
}
