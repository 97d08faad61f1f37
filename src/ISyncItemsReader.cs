using System.Collections.Generic;

namespace Melrotra.Sync
{
    /// <summary>
    /// Reads the data items of the loaded solution as path sets.
    /// </summary>
    public interface ISyncItemsReader
    {
        IEnumerable<ISyncPathSet> GetSyncItems();
    }
}
