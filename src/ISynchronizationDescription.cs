using System;

namespace Melrotra.Sync
{
    /// <summary>
    /// What a downloader needs to know of an instruction.
    /// </summary>
    public interface ISynchronizationDescription
    {
        string Url { get; }

        string DestinationAbsolutePath { get; }

        DateTime ModifiedDateOnSource { get; }
    }
}
