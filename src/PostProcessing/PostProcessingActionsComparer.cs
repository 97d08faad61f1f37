/*
 * Orders post-processing actions so that every delete-if-empty action comes before every
 * add-folder action, and delete actions run in descending path order.
 */
using System.Collections.Generic;

namespace Melrotra.Sync.PostProcessing
{
    public class PostProcessingActionsComparer
        : IComparer<IPostProcessingAction>
    {
        public int Compare(IPostProcessingAction x, IPostProcessingAction y)
        {
            if (x is AddFolderPostProcessingAction && y is DeleteFolderIfEmptyPostProcessingAction)
                return 1;

            if (x is DeleteFolderIfEmptyPostProcessingAction && y is AddFolderPostProcessingAction)
                return -1;

            // The arguments are swapped to give descending order. With x = C:\a\b and y = C:\a the
            // result is negative, so the child folder is handled first and the parent can then be
            // empty.
            if (x is DeleteFolderIfEmptyPostProcessingAction && y is DeleteFolderIfEmptyPostProcessingAction)
                return string.Compare(((DeleteFolderIfEmptyPostProcessingAction)y).AbsoluteFolderPath, ((DeleteFolderIfEmptyPostProcessingAction)x).AbsoluteFolderPath);

            // Two add actions, or actions of any other types, compare as equal.
            return 0;
        }
    }
}
