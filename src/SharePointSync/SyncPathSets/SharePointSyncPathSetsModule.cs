/*
 * Registers the SharePoint path sets, so a request for SyncPathSet resolves to the folder or file
 * variant according to the location the request carries.
 */
using Ninject.Modules;
using Melrotra.Common;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Sync.SharePointSync.SyncPathSets;
using System.Linq;

namespace Melrotra.Sync.SharePointSync.SyncPathSets
{
    public class SharePointSyncPathSetsModule : NinjectModule
    {
        public override void Load()
        {
            // Folders.
            this.Bind<FolderSharePointSyncPathSet>().ToSelf();
            this.Bind<SyncPathSet>().To<FolderSharePointSyncPathSet>()
                .When(MatchesLocation<FolderSharePointLocation>());

            // Files.
            this.Bind<FileSharePointSyncPathSet>().ToSelf();
            this.Bind<SyncPathSet>().To<FileSharePointSyncPathSet>()
                .When(MatchesLocation<FileSharePointLocation>());
        }
        /// <summary>
        /// Matches when any request parameter is a SyncPathSetBindingParameter whose Location is of
        /// type T; all other parameters are ignored.
        /// </summary>
        private static System.Func<Ninject.Activation.IRequest, bool> MatchesLocation<T>()
        {
            return request => request.Parameters.Any(parameter =>
            {
                var pathSetParameter = parameter as SyncPathSetBindingParameter;
                return pathSetParameter != null && pathSetParameter.Location is T;
            });
        }
    }
}
