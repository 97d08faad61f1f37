namespace Melrotra.Sync.Progress
{
    using Appccelerate.EventBroker;
    using Appccelerate.EventBroker.Handlers;
    using Melrotra.Common;
    using Melrotra.CustomDialog.StatusDialog;

    /// <summary>
    /// Passes each progress event to the status dialog's view model on the user interface thread.
    /// It posts without waiting, because that thread may be blocked waiting for the sync.
    /// </summary>
    public class ProgressWrapper : IProgressWrapper
    {
        private readonly IStatusDialogViewModel statusDialogViewModel;
        private readonly IUserInterfaceThreadSynchronizer userInterfaceThreadSynchronizer;

        public ProgressWrapper(
            IStatusDialogViewModel statusDialogViewModel,
            IUserInterfaceThreadSynchronizer userInterfaceThreadSynchronizer)
        {
            this.statusDialogViewModel = statusDialogViewModel;
            this.userInterfaceThreadSynchronizer = userInterfaceThreadSynchronizer;
        }

        public void Initialize()
        {
            this.statusDialogViewModel.PhaseText = string.Empty;
            this.statusDialogViewModel.ItemText = string.Empty;
            this.statusDialogViewModel.Progress = 0;
            this.statusDialogViewModel.DialogCanClose = false;
        }

        /// <summary>
        /// A major event sets the phase text, a minor one the item text; both set the progress.
        /// </summary>
        [EventSubscription(SyncModule.SyncProgressChanged, typeof(OnPublisher))]
        public void HandleSyncProgressChanged(object sender, SyncStatusChangedEventArgs e)
        {
            this.userInterfaceThreadSynchronizer.Post(() =>
                {
                    if (e.IsMajorEvent)
                    {
                        this.statusDialogViewModel.PhaseText = e.SyncEventText;
                    }
                    else
                    {
                        this.statusDialogViewModel.ItemText = e.SyncEventText;
                    }

                    this.statusDialogViewModel.Progress = e.Progress;
                });
        }
    }
}
