/*
 * Ninject module that registers the translation loader.
 */
namespace Melrotra.ApplicationCommon.Localization
{
    using Ninject.Modules;

    public class LocalizationModule : NinjectModule
    {
        public override void Load()
        {
            // Transient scope, so every resolution makes a new bootstrapper.
            this.Bind<ITranslationBootstrapper>().To<TranslationBootstrapper>().InTransientScope();
        }
    }
}
