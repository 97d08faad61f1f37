/*
 * Registers the SharePoint synchronization services with Ninject. The download service, the Lists
 * client provider and the Versions client provider each have one binding per authentication type,
 * named by that enum value's ToString. ApplicationSecurity and Network use the stored user name
 * and password, UserSecurity uses cookie authentication, and Windows uses the process user's
 * default credentials. A resolver that passes the authentication type's name therefore gets the
 * matching implementation. Every binding here creates a new instance per resolution.
 */
using Ninject.Modules;
using Melrotra.Solution;
using Melrotra.Sync.SharePointSync.CookieContainerCredentials;
using Melrotra.Sync.SharePointSync.DefaultNetworkCredentials;
using Melrotra.Sync.SharePointSync.NetworkCredentials;

namespace Melrotra.Sync.SharePointSync
{
    public class SharePointSyncModule : NinjectModule
    {
        public override void Load()
        {
            // Transient scope means each resolution creates a new factory, so no state is shared
            // between callers.
            this.Bind<IDownloadInstructionFactory>().To<SharePointSynchronizationInstructionFactory>().InTransientScope();
            this.Bind<ISharePointFactory>().To<SharePointFactory>().InTransientScope();
            this.Bind<ISharePointLists>().To<SharePointLists>().InTransientScope();
            this.Bind<IDownloader>().To<Downloader>().InTransientScope();
            // The name must equal the enum member's ToString exactly, so renaming an enum member
            // changes which name has to be requested.
            this.Bind<IDownloaderService>().To<NetworkCredentialDownloader>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.ApplicationSecurity.ToString());
            this.Bind<IDownloaderService>().To<CookieContainerDownloader>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.UserSecurity.ToString());
            this.Bind<IDownloaderService>().To<DefaultNetworkCredentialDownloader>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Windows.ToString());
            this.Bind<IListProvider>().To<NetworkCredentialListProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.ApplicationSecurity.ToString());
            this.Bind<IListProvider>().To<CookieContainerListProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.UserSecurity.ToString());
            this.Bind<IListProvider>().To<DefaultNetworkCredentialListProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Windows.ToString());
            this.Bind<IVersionProvider>().To<NetworkCredentialVersionProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.ApplicationSecurity.ToString());
            this.Bind<IVersionProvider>().To<CookieContainerVersionProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.UserSecurity.ToString());
            this.Bind<IVersionProvider>().To<DefaultNetworkCredentialVersionProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Windows.ToString());
            // Network, the fallback for a type without its own services, uses the stored user name
            // and password like ApplicationSecurity.
            this.Bind<IDownloaderService>().To<NetworkCredentialDownloader>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Network.ToString());
            this.Bind<IListProvider>().To<NetworkCredentialListProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Network.ToString());
            this.Bind<IVersionProvider>().To<NetworkCredentialVersionProvider>().InTransientScope()
                .Named(RootConnectorConnectionAuthenticationType.Network.ToString());

            // The authentication helper is also transient, so each downloader or provider receives
            // its own instance.
            this.Bind<IAuthentificationHelper>().To<AuthentificationHelper>().InTransientScope();
            this.Bind<ISyncProvider>().To<SharePointSyncProvider>().InTransientScope();
            // A self-binding without a scope uses Ninject's default transient scope, so each
            // resolution yields a new instruction object.
            this.Bind<SharePointFileSynchronizationInstruction>().ToSelf();
        }
    }
}
