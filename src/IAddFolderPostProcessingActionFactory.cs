/*
 * Creates a post-processing action for a folder path and modification time;
 * PostProcessingActionFactory implements it.
 */
using System;

namespace Melrotra.Sync
{
    public interface IAddFolderPostProcessingActionFactory
    {
        IPostProcessingAction CreateAddFolderPostProcessingAction(String absoluteFolderPath, DateTime modificationDateTime);
    }
}
