/*
 * Declares a wait that returns a ShowDialog value and two calls that set the event with or without
 * a dialog.
 */
namespace Melrotra.Sync
{
    public interface IMainThreadSynchronizer
    {
        ShowDialog WaitAndReturnWhetherToShowDialog();
        void SetEventAndShowDialog();
        void SetEventAndDoNotShowDialog();
    }
}
