/*
 * Supplies the instruction provider that DataItemSynchronizer fills and executes, by resolving it
 * from the injected Ninject root. Whether each call gets a new instance depends on that binding's
 * scope.
 */
using Ninject;
using Ninject.Syntax;

namespace Melrotra.Sync
{
    public class InstructionCollectionFactory : IInstructionCollectionFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public InstructionCollectionFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public ISynchronizationInstructionProvider CreateInstructionCollection()
        {
            return resolutionRoot.Get<ISynchronizationInstructionProvider>();
        }
    }
}
