/*
 * Creates SyncPathSet objects by resolving the concrete class from Ninject, with the location
 * attached as a SyncPathSetBindingParameter. Each object is then initialized before it is
 * returned. The master solution file is initialized as forced under the fixed id
 * "MasterSolutionFile", and a data item as not forced under its own id.
 */
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public class SyncPathSetsFactory : ISyncPathSetsFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public SyncPathSetsFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public ISyncPathSet CreateSyncPathSetForMasterSolutionFile(ILocation location, string destinationPath)
        {
            // Resolution must be followed by an Initialize call. The resolved object receives its
            // id, location and destination only there.
            var syncPathSet = resolutionRoot.Get<SyncPathSet>(new SyncPathSetBindingParameter(location));
            syncPathSet.InitializeAsForced("MasterSolutionFile", location, destinationPath);
            return syncPathSet;
        }

        public ISyncPathSet CreateSyncPathSetForDataItem(
            ILocation location,
            string dataItemId,
            string destinationPath)
        {
            var syncPathSet = resolutionRoot.Get<SyncPathSet>(new SyncPathSetBindingParameter(location));
            syncPathSet.InitializeAsNotForced(dataItemId, location, destinationPath);
            return syncPathSet;
        }
    }
}
