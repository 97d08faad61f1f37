/*
 * Base for every synchronization step. It holds the source URL, local destination, source
 * modification date and owning path set that a provider fills in, and leaves Execute to
 * subclasses.
 */
namespace Melrotra.Sync.SynchronizationInstructions
{
    using System;

    public abstract class SynchronizationInstruction : ISynchronizationInstruction, ISynchronizationDescription
    {
        /// <summary>
        /// Strings start empty and the date at DateTime.MinValue; SyncPathSet stays null until it
        /// is assigned.
        /// </summary>
        protected SynchronizationInstruction()
        {
            this.Url = string.Empty;
            this.DestinationAbsolutePath = string.Empty;
            this.ModifiedDateOnSource = new DateTime();
        }

        public string Url { get; set; }

        public string DestinationAbsolutePath { get; set; }

        public DateTime ModifiedDateOnSource { get; set; }

        public ISyncPathSetDescription SyncPathSet { get; set; }

        public abstract void Execute();
    }
}
