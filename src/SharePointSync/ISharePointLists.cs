namespace Melrotra.Sync.SharePointSync
{
    using System.Collections.Generic;
    using Melrotra.Solution.DataItemContainer;

    /// <summary>
    /// Reads the list items below a SharePoint location.
    /// </summary>
    public interface ISharePointLists
    {
        IList<ISharePointListItem> GetListItems(ISharePointLocation location);
    }
}
