namespace Melrotra.Sync
{
    using System;

    /// <summary>
    /// A failure of the synchronization itself.
    /// </summary>
    public class SyncException : Exception
    {
        public SyncException()
        {
        }

        public SyncException(string message)
            : base(message)
        {
        }
    }
}
