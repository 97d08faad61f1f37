namespace Melrotra.Common
{
    using System;

    /// <summary>
    /// Runs actions on the user interface thread.
    /// </summary>
    public interface IUserInterfaceThreadSynchronizer
    {
        void Post(Action action);
    }
}
