namespace Melrotra.CustomDialog.StatusDialog
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// The status dialog: a WPF window built in code, with phase text, item text and a progress bar
    /// bound to the view model. Closing is cancelled until the view model's DialogCanClose is true.
    /// The window is held rather than derived from, so that the type loads where WPF is absent.
    /// </summary>
    public class StatusDialogView : IStatusDialogView
    {
        private readonly Window window;

        public StatusDialogView()
        {
            this.window = new Window
                {
                    Title = "melrotra",
                    Width = 480,
                    SizeToContent = SizeToContent.Height,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

            var phase = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(12, 12, 12, 4) };
            phase.SetBinding(TextBlock.TextProperty, new Binding("PhaseText") { Converter = new MarkupTextConverter() });
            var item = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis, Margin = new Thickness(12, 0, 12, 8) };
            item.SetBinding(TextBlock.TextProperty, new Binding("ItemText") { Converter = new MarkupTextConverter() });
            var progressBar = new ProgressBar { Minimum = 0, Maximum = 100, Height = 18, Margin = new Thickness(12, 0, 12, 12) };
            progressBar.SetBinding(RangeBase.ValueProperty, new Binding("Progress"));

            var panel = new StackPanel();
            panel.Children.Add(phase);
            panel.Children.Add(item);
            panel.Children.Add(progressBar);
            this.window.Content = panel;

            this.window.Closing += (sender, e) => e.Cancel = !((IStatusDialogViewModel)this.window.DataContext).DialogCanClose;
        }

        public object DataContext
        {
            get { return this.window.DataContext; }
            set { this.window.DataContext = value; }
        }

        public bool? ShowDialog()
        {
            return this.window.ShowDialog();
        }

        public void Close()
        {
            this.window.Close();
        }
    }
}
