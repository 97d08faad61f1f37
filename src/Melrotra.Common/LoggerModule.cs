/*
 * Ninject module for logging.
 */
namespace Melrotra.Common
{
    using Ninject.Modules;

    public class LoggerModule : NinjectModule
    {
        public override void Load()
        {
            // Singleton scope: one logger per kernel.
            this.Bind<ILegacyLogger>().To<LegacyLogger>().InSingletonScope();
        }
    }
}
