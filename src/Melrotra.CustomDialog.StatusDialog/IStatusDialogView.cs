namespace Melrotra.CustomDialog.StatusDialog
{
    /// <summary>
    /// The status dialog window, as its view model drives it.
    /// </summary>
    public interface IStatusDialogView
    {
        object DataContext { get; set; }

        bool? ShowDialog();

        void Close();
    }
}
