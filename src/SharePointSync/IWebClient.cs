namespace Melrotra.Sync.SharePointSync
{
    /// <summary>
    /// Fetches the bytes at a URL.
    /// </summary>
    public interface IWebClient
    {
        byte[] Download(string url);
    }
}
