/*
 * Runs the solution sync on a background worker while the calling thread decides whether to show
 * the status dialog. With IgnoreVersion the dialog is shown at once. Otherwise the caller waits on
 * the main thread synchronizer until the sync publishes SynchronizationNeeded or
 * SynchronizationNotNeeded, or until DoWork fails; each of these signals the synchronizer. When
 * the worker finishes, the dialog is closed and SyncStatus records Done or Error.
 */
namespace Melrotra.Sync
{
    using System;
    using System.ComponentModel;

    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;

    using Melrotra.Common;
    using Melrotra.CustomDialog.StatusDialog;
    using Melrotra.Localization;
    using Melrotra.Sync;

    /// <summary>
    /// Uses all necessary classes to synchronize source with master solutions.
    /// </summary>
    public class Synchronizer : ISynchronizer
    {
        #region Public Properties
        public SyncStatus SyncStatus { get; private set; }

        /// <summary>
        /// With IgnoreVersion the wait for the sync's decision is skipped.
        /// </summary>
        private bool ShowDialogImmediately => this.syncParameters.SyncType == SyncType.IgnoreVersion;

        #endregion

        #region Public Methods
        public Synchronizer(
            IAsynchronousWorkerFactory asynchronousWorkerFactory,
            IMainThreadSynchronizer mainThreadSynchronizer,
            ISync sync,
            ILegacyLogger logger,
            IStatusDialogViewModel statusDialogViewModel,
            ISyncParameters syncParameters)
        {
            this.logger = logger;
            this.sync = sync;
            this.asynchronousWorkerFactory = asynchronousWorkerFactory;
            this.mainThreadSynchronizer = mainThreadSynchronizer;
            this.statusDialogViewModel = statusDialogViewModel;
            this.syncParameters = syncParameters;
        }

        public void Synchronize()
        {
            // The worker starts before any dialog decision, so the sync runs while this thread
            // waits or shows the dialog.
            asynchronousWorkerFactory.CreateAsynchronousWorker(DoWork, DoCompleted).RunWorkerAsync();

            if (ShowDialogImmediately)
            {
                statusDialogViewModel.ShowDialog();
                return;
            }

            // Blocks until one of the Set calls, in the two handlers or in DoWork's catch,
            // supplies the decision.
            ShowDialog showDialog = this.mainThreadSynchronizer.WaitAndReturnWhetherToShowDialog();

            if (showDialog == ShowDialog.Show)
            {
                statusDialogViewModel.ShowDialog();
            }
        }

        /// <summary>
        /// OnPublisher runs the handler on the publishing thread, here the worker thread, so the
        /// waiting caller is released directly from there.
        /// </summary>
        [EventSubscription(SyncModule.SynchronizationNeeded, typeof(OnPublisher))]
        public void HandleSynchronizationNeeded(object sender, EventArgs eventArgs)
        {
            this.mainThreadSynchronizer.SetEventAndShowDialog();
        }

        [EventSubscription(SyncModule.SynchronizationNotNeeded, typeof(OnPublisher))]
        public void HandleSynchronizationNotNeeded(object sender, EventArgs eventArgs)
        {
            this.mainThreadSynchronizer.SetEventAndDoNotShowDialog();
        }

        #endregion

        #region Methods

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.sync.Synchronize();
            }
            catch (Exception exception)
            {
                this.logger.LogSynchronizationCompletedWithException(exception);
                // A failure can occur before either topic is published, so the waiting caller is
                // released here with the dialog shown.
                this.mainThreadSynchronizer.SetEventAndShowDialog();
                // Rethrowing lets the worker report the exception in e.Error, which DoCompleted
                // turns into SyncStatus.Error.
                throw;
            }
        }

        private void DoCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The dialog is released and closed on both success and failure, before the outcome is
            // recorded.
            this.statusDialogViewModel.DialogCanClose = true;
            this.statusDialogViewModel.CloseDialog();

            if (e.Error != null)
            {
                this.SyncStatus = SyncStatus.Error;
                this.logger.LogSynchronizationCompletedWithException(e.Error);
            }
            else
            {
                this.SyncStatus = SyncStatus.Done;
                this.logger.LogSynchronizationCompletedSuccessfully();
            }
        }

        #endregion

        #region Fields

        private readonly IStatusDialogViewModel statusDialogViewModel;
        private readonly ISyncParameters syncParameters;
        private readonly IAsynchronousWorkerFactory asynchronousWorkerFactory;
        private readonly IMainThreadSynchronizer mainThreadSynchronizer;
        private readonly ISync sync;
        private readonly ILegacyLogger logger;

        #endregion
    }
}
