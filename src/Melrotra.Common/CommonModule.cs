/*
 * Ninject module binding the settings readers and the worker factory.
 */
namespace Melrotra.Common
{
    using Ninject.Modules;

    public class CommonModule : NinjectModule
    {
        public override void Load()
        {
            // All three bindings are transient, so each resolution gets a new instance; the two
            // providers reread their settings on each call anyway.
            this.Bind<ISolutionInformationProvider>().To<SolutionInformationProvider>().InTransientScope();
            this.Bind<IMasterInformationProvider>().To<MasterInformationProvider>().InTransientScope();
            this.Bind<IAsynchronousWorkerFactory>().To<AsynchronousWorkerFactory>().InTransientScope();
        }
    }
}
