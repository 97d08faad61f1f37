namespace Melrotra.CustomDialog.StatusDialog
{
    /// <summary>
    /// The state of the status dialog: phase text, item text and progress from 0 to 100.
    /// </summary>
    public interface IStatusDialogViewModel
    {
        string PhaseText { get; set; }

        string ItemText { get; set; }

        int Progress { get; set; }

        /// <summary>
        /// Until this is true the dialog refuses to close.
        /// </summary>
        bool DialogCanClose { get; set; }

        void ShowDialog();

        void CloseDialog();
    }
}
