/*
 * Holds the status dialog's phase text, item text and progress as bindable properties. The setters
 * of those three store the value and raise PropertyChanged with the property's name. ShowDialog
 * hands this object to the injected view as its data context and then shows that view modally.
 * CloseDialog closes the same view.
 */
namespace Melrotra.CustomDialog.StatusDialog
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Shows the view modally with itself as its data context.
    /// </summary>
    public class StatusDialogViewModel : IStatusDialogViewModel, INotifyPropertyChanged
    {
        private readonly IStatusDialogView view;
        private string phaseText;
        private string itemText;
        private int progress;

        public StatusDialogViewModel(IStatusDialogView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The empty delegate lets Set raise the event without a null check, even while nothing is
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public string PhaseText
        {
            get { return this.phaseText; }
            set { this.Set(ref this.phaseText, value); }
        }

        public string ItemText
        {
            get { return this.itemText; }
            set { this.Set(ref this.itemText, value); }
        }

        public int Progress
        {
            get { return this.progress; }
            set { this.Set(ref this.progress, value); }
        }

        /// <summary>
        /// Unlike the three properties above, this auto-property raises no PropertyChanged, so a
        /// bound view is not told when it changes.
        /// </summary>
        public bool DialogCanClose { get; set; }

        /// <summary>
        /// Returns when the view has closed.
        /// </summary>
        public void ShowDialog()
        {
            // This must come before the view's ShowDialog, which only returns once the view has
            // closed.
            this.view.DataContext = this;
            this.view.ShowDialog();
        }

        public void CloseDialog()
        {
            this.view.Close();
        }

        /// <summary>
        /// The event is raised even when the new value equals the old one. CallerMemberName fills
        /// in the calling property's name, for example "Progress".
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
