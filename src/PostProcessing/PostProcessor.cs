/*
 * Collects post-processing actions in a list. On Execute it sorts them with the injected comparer
 * and runs each one in that order.
 */
using System.Collections.Generic;

namespace Melrotra.Sync.PostProcessing
{
    public class PostProcessor
        : IPostProcessor,
        IPostProcessorActionHolder
    {
        private readonly IComparer<IPostProcessingAction> postProcessingActionsComparer;
        /// <summary>
        /// Nothing in this class removes entries, so the list keeps every action added since
        /// construction.
        /// </summary>
        private readonly List<IPostProcessingAction> actions = new List<IPostProcessingAction>();

        public PostProcessor(IComparer<IPostProcessingAction> postProcessingActionsComparer)
        {
            this.postProcessingActionsComparer = postProcessingActionsComparer;
        }

        public void AddAction(IPostProcessingAction action)
        {
            this.actions.Add(action);
        }

        public void Execute()
        {
            var sortedActions = SortActionsSoThatDeleteActionsComeFirst();
            ExecuteActions(sortedActions);
        }

        private IEnumerable<IPostProcessingAction> SortActionsSoThatDeleteActionsComeFirst()
        {
            // Sorts the stored list in place. List.Sort is not stable, so actions that compare
            // equal, such as two add actions, may change their relative order.
            this.actions.Sort(this.postProcessingActionsComparer);
            return this.actions;
        }

        private void ExecuteActions(IEnumerable<IPostProcessingAction> sortedActions)
        {
            // An exception from one action ends the loop, and the actions after it do not run.
            foreach (var action in sortedActions)
            {
                action.Execute();
            }
        }
    }
}
