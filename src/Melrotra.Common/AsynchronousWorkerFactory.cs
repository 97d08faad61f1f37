/*
 * Builds background workers with their work and completion handlers already attached.
 */
namespace Melrotra.Common
{
    using System.ComponentModel;

    public class AsynchronousWorkerFactory : IAsynchronousWorkerFactory
    {
        /// <summary>
        /// The worker comes back unstarted; the caller starts it with RunWorkerAsync.
        /// </summary>
        public BackgroundWorker CreateAsynchronousWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += completed;
            return worker;
        }
    }
}
