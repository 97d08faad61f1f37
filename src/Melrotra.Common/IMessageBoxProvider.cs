namespace Melrotra.Common
{
    /// <summary>
    /// Shows a message to the user.
    /// </summary>
    public interface IMessageBoxProvider
    {
        void Show(string message, string caption);
    }
}
