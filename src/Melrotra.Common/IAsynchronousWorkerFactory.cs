namespace Melrotra.Common
{
    using System.ComponentModel;

    /// <summary>
    /// Creates a worker that runs the work in the background and reports its completion on the
    /// context it was started on.
    /// </summary>
    public interface IAsynchronousWorkerFactory
    {
        BackgroundWorker CreateAsynchronousWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed);
    }
}
