/*
 * Hands out SharePoint list items and the downloader, list and version services suited to a
 * connection's authentication type. Each service is resolved from the Ninject kernel by a binding
 * named after the enum value's ToString. If that resolution throws, the failure is logged and the
 * Network-named binding is used instead.
 */
namespace Melrotra.Sync.SharePointSync
{
    using Ninject;
    using Ninject.Syntax;
    using Melrotra.Common;
    using Melrotra.Solution;

    public class SharePointFactory : ISharePointFactory
    {
        private readonly IResolutionRoot resolutionRoot;
        private readonly ILegacyLogger logger;

        public SharePointFactory(IResolutionRoot resolutionRoot, ILegacyLogger logger)
        {
            this.resolutionRoot = resolutionRoot;
            this.logger = logger;
        }

        /// <summary>
        /// Built directly rather than resolved, so the item comes with empty FileReference and
        /// DownloadFileReference strings.
        /// </summary>
        public ISharePointListItem CreateSharePointListItem()
        {
            return new SharePointListItem();
        }

        public IDownloaderService GetDownloader(RootConnectorConnectionAuthenticationType type)
        {
            return this.GetService<IDownloaderService>(type);
        }

        public IListProvider GetListProvider(RootConnectorConnectionAuthenticationType type)
        {
            return this.GetService<IListProvider>(type);
        }

        public IVersionProvider GetVersionProvider(RootConnectorConnectionAuthenticationType type)
        {
            return this.GetService<IVersionProvider>(type);
        }

        /// <summary>
        /// Any exception from the named lookup falls back to Network, not only a missing binding.
        /// Example: a type with no named binding resolves the Network one; if the Network lookup
        /// also throws, that second exception reaches the caller.
        /// </summary>
        private T GetService<T>(RootConnectorConnectionAuthenticationType type)
        {
            try
            {
                return this.resolutionRoot.Get<T>(type.ToString());
            }
            catch
            {
                this.logger.LogServiceForRootConnectorConnectionAuthenticationTypeNotAvailable(typeof(T), type, RootConnectorConnectionAuthenticationType.Network);

                return this.resolutionRoot.Get<T>(RootConnectorConnectionAuthenticationType.Network.ToString());
            }
        }
    }
}
