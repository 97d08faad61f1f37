using System;

namespace Melrotra.Sync
{
    /// <summary>
    /// One planned step of a sync.
    /// </summary>
    public interface ISynchronizationInstruction
    {
        string Url { get; set; }

        string DestinationAbsolutePath { get; set; }

        DateTime ModifiedDateOnSource { get; set; }

        ISyncPathSetDescription SyncPathSet { get; set; }

        void Execute();
    }
}
