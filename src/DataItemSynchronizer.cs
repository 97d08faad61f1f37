/*
 * Runs a data-item sync in two phases. Sync path sets come from the reader, minus those whose
 * destination already equals their source path, and each one adds instructions to a provider made
 * by the factory. Every instruction in that provider is then executed. One shared list collects
 * the exception from any failing item while the loop goes on. After both phases the post-processor
 * runs, and only then are the collected failures thrown together. The notifier is told when each
 * phase starts and before each item is handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrotra.Sync
{
    public class DataItemSynchronizer : IDataItemSynchronizer
    {
        private readonly IPostProcessor postProcessor;
        private readonly ISyncItemsReader syncItemsReader;
        private readonly IInstructionCollectionFactory instructionCollectionFactory;
        private readonly IDataItemSynchronizationProgressNotifier notifier;

        public DataItemSynchronizer(
            IPostProcessor postProcessor,
            ISyncItemsReader syncItemsReader,
            IInstructionCollectionFactory instructionCollectionFactory,
            IDataItemSynchronizationProgressNotifier notifier)
        {
            this.postProcessor = postProcessor;
            this.syncItemsReader = syncItemsReader;
            this.instructionCollectionFactory = instructionCollectionFactory;
            this.notifier = notifier;
        }

        public void Synchronize()
        {
            // Passed to both phases so that one failing path set or instruction is recorded and
            // the rest still run.
            var exceptions = new List<Exception>();
            var syncItemsToSync = GetSyncItemsToSync();

            var syncInstructionProvider = DetermineSynchronizationInstructions(syncItemsToSync, exceptions);
            ExecuteSynchronizationInstructions(syncInstructionProvider, exceptions);

            // Runs even when items failed, because per-item failures were caught into the list. An
            // exception thrown outside those try blocks, for example by the reader or the
            // notifier, leaves before this call.
            postProcessor.Execute();

            if (exceptions.Any())
            {
                // All per-item failures from both phases are thrown at once, after
                // post-processing, wrapped in a single AggregateException.
                throw new AggregateException(exceptions);
            }
        }

        private IEnumerable<ISyncPathSet> GetSyncItemsToSync()
        {
            // Drops sets whose destination path is identical to the source location's path, so no
            // instructions are prepared for them.
            return syncItemsReader.GetSyncItems().Where(
                location => location.DestinationPath != location.SourceLocation.PathFromDataItemLocation);
        }

        private ISynchronizationInstructionProvider DetermineSynchronizationInstructions(
            IEnumerable<ISyncPathSet> syncItemsToSync,
            List<Exception> exceptions)
        {
            this.notifier.NotifySynchronizationInstructionPreparation();
            var instructionProvider = this.instructionCollectionFactory.CreateInstructionCollection();

            int itemIndex = 0;
            // Used by the notifier as the denominator of the progress percentage. With no items
            // the loop body never runs, so the notifier never receives a zero count from here.
            var count = syncItemsToSync.Count();
            foreach (var syncPathSet in syncItemsToSync)
            {
                notifier.NotifyProgressOnSynchronizationInstructionPreparation(
                    itemIndex,
                    count,
                    syncPathSet);
                try
                {
                    // Each path set adds its own instructions to the one shared provider. A throw
                    // here only drops that set's remaining work.
                    syncPathSet.DetermineSynchronizationInstructions(instructionProvider);
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }

                itemIndex++;
            }

            return instructionProvider;
        }

        private void ExecuteSynchronizationInstructions(
            ISynchronizationInstructionProvider instructionProvider,
            List<Exception> exceptions)
        {
            notifier.NotifySynchronizationInstructionExecution();
            int itemIndex = 0;
            // Counted before the loop so that each progress call can report its position out of
            // the total.
            var count = instructionProvider.SynchronizationInstructions.Count();
            foreach (var instruction in instructionProvider.SynchronizationInstructions)
            {
                notifier.NotifyProgressOnSynchronizationInstructionExecution(
                    itemIndex,
                    count,
                    instruction);
                try
                {
                    instruction.Execute();
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }

                itemIndex++;
            }
        }
    }
}
