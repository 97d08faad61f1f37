/*
 * Resolves connector readers from the Ninject kernel by binding name. The type string must
 * therefore match a Named binding, such as SharePointRootConnectorReader.TypeName.
 */
namespace Melrotra.Solution.DataItemContainer.RootConnector
{
    using Ninject;
    using Ninject.Syntax;

    /// <summary>
    /// Readers are bound by the connector type they read.
    /// </summary>
    public class RootConnectorFactory : IRootConnectorFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public RootConnectorFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public IRootConnectorReader GetRootConnectorReader(string type)
        {
            // When no binding carries that name, Ninject's Get throws an ActivationException
            // instead of returning null.
            return this.resolutionRoot.Get<IRootConnectorReader>(type);
        }
    }
}
