namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.com.melrotra.sharePoint2010Versions;

    /// <summary>
    /// Builds a Versions service client for a location's site.
    /// </summary>
    public interface IVersionProvider
    {
        Versions GetSharePointVersion(ISharePointLocation location);
    }
}
