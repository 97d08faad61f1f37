/*
 * Runs one synchronization pass over the solution. It acquires a temporary copy of the solution
 * file, loads it, and asks whether synchronization is needed; if so, it synchronizes the data
 * items and then moves the temporary file onto the primary solution. Each step is delegated to an
 * injected collaborator, and the notifier is told of every phase in order. The finally block
 * deletes the temporary file through the same acquirer that created it and sends the completion
 * notice, including when a step throws.
 */
namespace Melrotra.Sync
{
    public class SolutionSynchronizer : ISync
    {
        #region Fields

        private readonly ISyncSolutionFileAcquirer syncSolutionFileAcquirer;

        private readonly IDataItemSynchronizer dataItemSynchronizer;

        private readonly ISolutionLoader solutionLoader;

        private readonly ISynchronizationNeededDecider synchronizationNeededDecider;

        private readonly ISolutionFileMover solutionFileMover;

        private readonly ISolutionSynchronizationProgressNotifier notifier;
        #endregion

        #region Constructors and Destructors

        public SolutionSynchronizer(
            ISyncSolutionFileAcquirer syncSolutionFileAcquirer, 
            IDataItemSynchronizer dataItemSynchronizer, 
            ISolutionLoader solutionLoader, 
            ISynchronizationNeededDecider synchronizationNeededDecider, 
            ISolutionFileMover solutionFileMover, 
            ISolutionSynchronizationProgressNotifier notifier)
        {
            this.syncSolutionFileAcquirer = syncSolutionFileAcquirer;
            this.dataItemSynchronizer = dataItemSynchronizer;
            this.solutionLoader = solutionLoader;
            this.synchronizationNeededDecider = synchronizationNeededDecider;
            this.solutionFileMover = solutionFileMover;
            this.notifier = notifier;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Synchronizes all outdated files.
        /// </summary>
        public void Synchronize()
        {
            try
            {
                this.notifier.NotifySynchronizationStart();

                // The acquirer keeps this path itself, which is why the cleanup in finally can
                // call it without passing the path.
                string temporarySolutionFilePath = AcquireSolutionFileForSync();

                // The temporary copy is loaded before IsSynchronizationNeeded is asked, so the
                // decision runs against the freshly acquired file.
                this.LoadTemporarySolutionFile(temporarySolutionFilePath);

                if (this.IsSynchronizationNeeded())
                {
                    this.notifier.NotifySynchronizationNeeded();

                    this.SynchronizeDataItems();

                    // The primary solution is replaced only after every data item has synchronized
                    // without throwing; an exception in SynchronizeDataItems leaves the primary
                    // file as it was.
                    this.MoveTemporarySolutionFileToPrimarySolution(temporarySolutionFilePath);
                }
                else
                {
                    this.notifier.NotifySynchronizationNotNeeded();
                }
            }
            finally
            {
                // Runs after success, after "not needed" and after failure. If the move already
                // consumed the temporary file, the delete-if-exists call does nothing.
                this.syncSolutionFileAcquirer.DeleteTemporarySolutionFile();
                // Completion is reported after cleanup, even when an earlier step threw; the
                // exception then continues to the caller.
                this.notifier.NotifySynchronizationCompletion();
            }
        }

        #endregion

        #region Methods

        private void MoveTemporarySolutionFileToPrimarySolution(string temporarySolutionFilePath)
        {
            // The notice goes out before the move, so listeners see this phase even if the move
            // then fails.
            this.notifier.NotifySolutionFileSynchronization();
            this.solutionFileMover.MoveTemporarySolutionFileToPrimarySolution(temporarySolutionFilePath);
        }

        private bool IsSynchronizationNeeded()
        {
            return this.synchronizationNeededDecider.IsSynchronizationNeeded();
        }
       
        private string AcquireSolutionFileForSync()
        {
            this.notifier.NotifySolutionFileAcquisition();

            return this.syncSolutionFileAcquirer.AcquireSolutionFileUsedForSync();
        }

        private void LoadTemporarySolutionFile(string temporarySolutionFilePath)
        {
            this.solutionLoader.LoadSolutionFile(temporarySolutionFilePath);
        }

        private void SynchronizeDataItems()
        {
            this.dataItemSynchronizer.Synchronize();
        }
        #endregion
    }
}
