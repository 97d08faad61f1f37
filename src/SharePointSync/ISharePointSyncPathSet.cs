namespace Melrotra.Sync.SharePointSync
{
    using Melrotra.Solution.DataItemContainer;

    /// <summary>
    /// A path set whose source is a SharePoint location.
    /// </summary>
    public interface ISharePointSyncPathSet
    {
        ISharePointLocation SourceLocation { get; }
    }
}
