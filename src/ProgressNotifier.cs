/*
 * Turns sync progress into logger calls and into SyncStatusChanged events published through
 * Appccelerate event-broker topics defined in SyncModule. Phase notifications raise major events
 * at fixed percentages. Per-item notifications raise minor events whose percentage is interpolated
 * inside the phase's band. Their message is the destination path, shortened to 60 characters and
 * XML-escaped. The class also raises SynchronizationNeeded and SynchronizationNotNeeded, and it
 * serves both the solution-level and the data-item notifier interfaces.
 */
using System.Security;
using Appccelerate.EventBroker;
using Melrotra.Common;
using Melrotra.Localization;

namespace Melrotra.Sync
{
    public class ProgressNotifier : ISolutionSynchronizationProgressNotifier, IDataItemSynchronizationProgressNotifier
    {
        /// <summary>
        /// These split 0–100 into phase bands. Preparation ends where execution begins (40), and
        /// execution ends where solution-file sync begins (95), so adjacent phases share a
        /// boundary.
        /// </summary>
        public const int BeginSynchronizationPercentage = 0;
        public const int BeginSolutionFileAcquisitionPercentage = 5;
        public const int BeginInstructionPreparationPercentage = 10;
        public const int EndInstructionPreparationPercentage = 40;
        public const int BeginInstructionExecutionPercentage = 40;
        public const int EndInstructionExecutionPercentage = 95;
        public const int BeginSolutionFileSynchronizationPercentage = 95;
        public const int FinishedPercentage = 100;

        /// <summary>
        /// Each message is created once, when the type is first used, from a resource key and
        /// default text through MultisegmentStringResolver.CreateText.
        /// </summary>
        public static readonly string StartingSynchronizationMessage =
            MultisegmentStringResolver.CreateText("Sync.StartingSynchronization", "Starting synchronization");

        public static readonly string AcquiringSolutionFileMessage =
            MultisegmentStringResolver.CreateText("Sync.AcquiringSolutionFile",
                                                  "Acquiring solution file for synchronization");

        public static readonly string PreparingSynchronizationMessage =
            MultisegmentStringResolver.CreateText("Sync.PreparingSynchronization", "Preparing synchronization");

        public static readonly string ExecutingSynchronizationMessage =
            MultisegmentStringResolver.CreateText("Sync.ExecutingSynchronization", "Synchronizing");

        public static readonly string SynchronizingSolutionFileMessage =
            MultisegmentStringResolver.CreateText("Sync.SynchronizingSolutionFile", "Synchronizing solution file");

        public static readonly string SynchronizationCompletedMessage =
            MultisegmentStringResolver.CreateText("Sync.SynchronizationCompleted", "Synchronization completed");

        private readonly IPathShrinker pathShrinker;
        private readonly ILegacyLogger logger;

        public ProgressNotifier(IPathShrinker pathShrinker, ILegacyLogger logger)
        {
            this.pathShrinker = pathShrinker;
            this.logger = logger;
        }

        /// <summary>
        /// The attribute publishes the event on the broker topic named in SyncModule. Starting with
        /// an empty delegate lets it be raised without a null check when nothing subscribes.
        /// </summary>
        [EventPublication(SyncModule.SyncProgressChanged)]
        public event System.EventHandler<SyncStatusChangedEventArgs> SyncStatusChanged = delegate { };

        [EventPublication(SyncModule.SynchronizationNeeded)]
        public event System.EventHandler SynchronizationNeeded = delegate { };

        [EventPublication(SyncModule.SynchronizationNotNeeded)]
        public event System.EventHandler SynchronizationNotNeeded = delegate { };

        public void NotifySynchronizationStart()
        {
            logger.LogSynchronizationStarted();
            OnMajorSyncStatusChange(BeginSynchronizationPercentage, StartingSynchronizationMessage);
        }

        public void NotifySolutionFileAcquisition()
        {
            logger.LogSolutionFileAcquisition();
            OnMajorSyncStatusChange(BeginSolutionFileAcquisitionPercentage, AcquiringSolutionFileMessage);
        }

        public void NotifySynchronizationInstructionPreparation()
        {
            logger.LogSynchronizationInstructionPreparation();
            OnMajorSyncStatusChange(BeginInstructionPreparationPercentage, PreparingSynchronizationMessage);
        }

        public void NotifySynchronizationInstructionExecution()
        {
            logger.LogSynchronizationInstructionExecution();
            OnMajorSyncStatusChange(BeginInstructionExecutionPercentage, ExecutingSynchronizationMessage);
        }

        public void NotifySolutionFileSynchronization()
        {
            logger.LogSolutionFileSynchronization();
            OnMajorSyncStatusChange(BeginSolutionFileSynchronizationPercentage, SynchronizingSolutionFileMessage);
        }

        public void NotifySynchronizationNeeded()
        {
            OnSynchronizationNeeded();
        }

        public void NotifySynchronizationNotNeeded()
        {
            OnSynchronizationNotNeeded();
        }

        public void NotifySynchronizationCompletion()
        {
            logger.LogSynchronizationCompletion();
            OnMajorSyncStatusChange(FinishedPercentage, SynchronizationCompletedMessage);
        }

        public void NotifyProgressOnSynchronizationInstructionPreparation(int current, int count, ISyncPathSet syncItem)
        {
            // The log gets the full source and destination paths. Only the event message is
            // shortened and escaped.
            logger.LogSynchronizationProgress(syncItem.SourceLocation.PathFromDataItemLocation,
                                              syncItem.DestinationPath);
            // Integer arithmetic, with the multiplication done before the division. current is
            // zero-based, so with 10 items the last one reports 10+30*9/10=37. The value 40 is
            // reached only by the execution phase's major event.
            var calculatedPercentage = BeginInstructionPreparationPercentage +
                                       (EndInstructionPreparationPercentage - BeginInstructionPreparationPercentage) *
                                       current / count;
            var message = pathShrinker.Shrink(syncItem.DestinationPath, 60);
            // SecurityElement.Escape replaces <, >, &, " and ' with XML entities, so subscribers
            // receive the path in escaped form.
            message = SecurityElement.Escape(message);
            OnMinorSyncStatusChange(calculatedPercentage, message);
        }

        public void NotifyProgressOnSynchronizationInstructionExecution(int current, int count,
                                                                        ISynchronizationInstruction instruction)
        {
            logger.LogSynchronizationProgress(instruction.SyncPathSet.SourceLocation.PathFromDataItemLocation,
                                              instruction.DestinationAbsolutePath);
            // Same interpolation over the 40–95 band. For the sixth of 11 instructions (current 5)
            // it is 40+55*5/11=65.
            var calculatedPercentage = BeginInstructionExecutionPercentage +
                                       (EndInstructionExecutionPercentage - BeginInstructionExecutionPercentage) *
                                       current / count;
            // The destination is the instruction's absolute path, not the path set's destination
            // path used during preparation.
            var message = pathShrinker.Shrink(instruction.DestinationAbsolutePath, 60);
            message = SecurityElement.Escape(message);
            OnMinorSyncStatusChange(calculatedPercentage, message);
        }

        private void OnMajorSyncStatusChange(int progress, string message)
        {
            // Major changes pass true as the flag in the event args and minor changes pass false.
            // That flag is the only difference between the two helpers.
            this.SyncStatusChanged(this, new SyncStatusChangedEventArgs(progress, true, message));
        }

        private void OnMinorSyncStatusChange(int progress, string message)
        {
            this.SyncStatusChanged(this, new SyncStatusChangedEventArgs(progress, false, message));
        }

        private void OnSynchronizationNeeded()
        {
            this.SynchronizationNeeded(this, System.EventArgs.Empty);
        }

        private void OnSynchronizationNotNeeded()
        {
            this.SynchronizationNotNeeded(this, System.EventArgs.Empty);
        }
    }
}
