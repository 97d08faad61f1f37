namespace Melrotra.Common
{
    using System;
    using System.Threading;

    /// <summary>
    /// Posts to the context it was created with, without waiting: the user interface thread may be
    /// blocked waiting for the poster. Without a context the thread pool runs the action.
    /// </summary>
    public class UserInterfaceThreadSynchronizer : IUserInterfaceThreadSynchronizer
    {
        private readonly SynchronizationContext synchronizationContext;

        public UserInterfaceThreadSynchronizer(SynchronizationContext synchronizationContext)
        {
            this.synchronizationContext = synchronizationContext ?? new SynchronizationContext();
        }

        public void Post(Action action)
        {
            this.synchronizationContext.Post(state => action(), null);
        }
    }
}
