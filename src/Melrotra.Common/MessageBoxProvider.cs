namespace Melrotra.Common
{
    using System.Windows;

    /// <summary>
    /// Shows the message in a WPF message box.
    /// </summary>
    public class MessageBoxProvider : IMessageBoxProvider
    {
        public void Show(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }
    }
}
