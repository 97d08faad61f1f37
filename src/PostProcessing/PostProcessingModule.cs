/*
 * Registers the post-processing types with Ninject. One shared PostProcessor serves as both the
 * action holder and the runner, while a new factory and comparer are created for each request.
 */
using Ninject.Modules;
using System.Collections.Generic;

namespace Melrotra.Sync.PostProcessing
{
    public class PostProcessingModule 
        : NinjectModule
    {
        public override void Load()
        {
            // Singleton scope is what makes actions added through the holder visible to whoever
            // calls Execute.
            this.Bind<IPostProcessor, IPostProcessorActionHolder>().To<PostProcessor>().InSingletonScope();
            this.Bind<IAddFolderPostProcessingActionFactory, IDeleteFolderIfEmptyPostProcessingActionFactory>()
                .To<PostProcessingActionFactory>().InTransientScope();
            this.Bind<IComparer<IPostProcessingAction>>().To<PostProcessingActionsComparer>().InTransientScope();
        }
    }
}
