namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.com.melrotra.sharePoint2010Lists;

    /// <summary>
    /// Builds a Lists service client for a location's site.
    /// </summary>
    public interface IListProvider
    {
        Lists GetSharePointList(ISharePointLocation location);
    }
}
