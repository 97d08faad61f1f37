namespace Melrotra.Common
{
    using System;
    using System.Threading;

    /// <summary>
    /// Posts to the context it was created with, without waiting: the user interface thread may be
    /// blocked waiting for the poster.
    /// </summary>
    public class UserInterfaceThreadSynchronizer : IUserInterfaceThreadSynchronizer
    {
        private readonly SynchronizationContext synchronizationContext;

        public UserInterfaceThreadSynchronizer(SynchronizationContext synchronizationContext)
        {
            this.synchronizationContext = synchronizationContext;
        }

        public void Post(Action action)
        {
            this.synchronizationContext.Post(state => action(), null);
        }
    }
}
