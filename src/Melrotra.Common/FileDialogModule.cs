/*
 * Ninject module binding the message box to its WPF implementation, one new instance per
 * resolution.
 */
namespace Melrotra.Common
{
    using Ninject.Modules;

    public class FileDialogModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<IMessageBoxProvider>().To<MessageBoxProvider>().InTransientScope();
        }
    }
}
