using Melrotra.Solution;

namespace Melrotra.Sync
{
    /// <summary>
    /// Creates the path set that fits the type of the source location.
    /// </summary>
    public interface ISyncPathSetsFactory
    {
        ISyncPathSet CreateSyncPathSetForMasterSolutionFile(ILocation location, string destinationPath);

        ISyncPathSet CreateSyncPathSetForDataItem(ILocation location, string dataItemId, string destinationPath);
    }
}
