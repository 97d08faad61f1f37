/*
 * One-shot handshake between two threads. One thread blocks in WaitAndReturnWhetherToShowDialog
 * until another calls a Set method. That Set method stores the dialog decision first and then
 * signals, so the released waiter reads the stored value. Because the event is auto-reset, each
 * Set releases exactly one wait.
 */
using System.Threading;

namespace Melrotra.Sync
{
    public class MainThreadSynchronizator : IMainThreadSynchronizer
    {
        private readonly AutoResetEvent autoResetEvent;
        private ShowDialog showDialog;
        public MainThreadSynchronizator()
        {
            autoResetEvent = new AutoResetEvent(false);
        }

        public ShowDialog WaitAndReturnWhetherToShowDialog()
        {
            autoResetEvent.WaitOne();
            return showDialog;
        }

        public void SetEventAndShowDialog()
        {
            // The decision is written before Set so that the waiter, once woken, returns this
            // value and not an older one.
            showDialog = ShowDialog.Show;
            autoResetEvent.Set();
        }

        public void SetEventAndDoNotShowDialog()
        {
            showDialog = ShowDialog.DoNotShow;
            autoResetEvent.Set();
        }
    }
}
