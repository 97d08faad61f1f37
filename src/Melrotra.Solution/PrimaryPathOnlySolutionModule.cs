namespace Melrotra.Solution
{
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Solution.DataItemContainer.RootConnector;
    using Ninject.Modules;

    /// <summary>
    /// The solution services for a program that works on the primary paths of the data items.
    /// </summary>
    public class PrimaryPathOnlySolutionModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISolutionXmlFile>().To<SolutionXmlFile>().InSingletonScope();
            this.Bind<IDataItemFactory>().To<DataItemFactory>().InTransientScope();
            this.Bind<IRootConnectorFactory>().To<RootConnectorFactory>().InTransientScope();
            this.Bind<IRootConnectorReader>().To<SharePointRootConnectorReader>().Named(SharePointRootConnectorReader.TypeName);
        }
    }
}
