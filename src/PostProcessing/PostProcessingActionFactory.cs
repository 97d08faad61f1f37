/*
 * Builds post-processing actions by resolving them from the Ninject container, which injects their
 * file-system handler, and then initializing them with the caller's folder data. Because it
 * resolves the concrete classes, Initialize can be called before the action is returned as the
 * interface.
 */
using System;
using Ninject;
using Ninject.Syntax;

namespace Melrotra.Sync.PostProcessing
{
    public class PostProcessingActionFactory 
        : IAddFolderPostProcessingActionFactory,
        IDeleteFolderIfEmptyPostProcessingActionFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public PostProcessingActionFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public IPostProcessingAction CreateAddFolderPostProcessingAction(string absoluteFolderPath, DateTime modificationDateTime)
        {
            // Ninject supplies the constructor dependency; without the Initialize call that
            // follows, Execute would run with a null target.
            var action = resolutionRoot.Get<AddFolderPostProcessingAction>();
            action.Initialize(absoluteFolderPath, modificationDateTime);
            return action;
        }
        
        public IPostProcessingAction CreateDeleteFolderIfEmptyPostProcessingAction(string absoluteFolderPath)
        {
            var action = resolutionRoot.Get<DeleteFolderIfEmptyPostProcessingAction>();
            action.Initialize(absoluteFolderPath);
            return action;
        }
    }
}
