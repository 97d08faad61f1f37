/*
 * Registers instruction bindings with Ninject: each request for a provider yields a new
 * SynchronizationInstructionProvider, and FolderSynchronizationInstruction binds to itself.
 */
namespace Melrotra.Sync.SynchronizationInstructions
{
    using Ninject.Modules;

    public class SynchronizationInstructionsModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<ISynchronizationInstructionProvider>().To<SynchronizationInstructionProvider>().InTransientScope();
            this.Bind<FolderSynchronizationInstruction>().ToSelf();
        }
    }
}
