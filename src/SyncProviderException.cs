/*
 * Two message-only exception types for sync provider failures. SyncProviderConnectionException
 * derives directly from Exception and not from SyncProviderException, so a catch for
 * SyncProviderException does not catch it.
 */
namespace Melrotra.Sync
{
    using System;

    /// <summary>
    /// An exception from a <code>SyncProvider</code>.
    /// </summary>
    public class SyncProviderException : Exception
    {
        #region Constructors and Destructors

        public SyncProviderException(string message)
            : base(message)
        {
        }

        #endregion
    }

    public class SyncProviderConnectionException : Exception
    {
        #region Constructors and Destructors

        public SyncProviderConnectionException(string message)
            : base(message)
        {
        }

        #endregion
    }
}
