/*
 * Abstract base for describing the synchronization of one data item: the item's id, where its
 * source is, its local destination path and whether the sync is forced. Subclasses supply
 * DetermineSynchronizationInstructions. The two initializers differ only in the forced flag and
 * are the only way to set the properties.
 */
namespace Melrotra.Sync
{
    using Melrotra.Solution;

    /// <summary>
    /// Used to determine the occurred changes on a <see cref="DataItem"/>.
    /// </summary>
    public abstract class SyncPathSet : ISyncPathSet, ISyncPathSetDescription
    {
        /// <summary>
        /// Results are reported to the given provider rather than returned.
        /// </summary>
        public abstract void DetermineSynchronizationInstructions(
            ISynchronizationInstructionProvider synchronizationInstructionProvider);

        #region Public Properties
        public ILocation SourceLocation { get; private set; }

        public string DestinationPath { get; private set; }

        public string DataItemId { get; private set; }

        public bool SyncIsForced { get; private set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Until one of the initializers runs, the reference properties are null and SyncIsForced
        /// is false.
        /// </summary>
        public void InitializeAsForced(string dataItemId, ILocation sourceLocation, string destinationPath)
        {
            this.DestinationPath = destinationPath;
            this.DataItemId = dataItemId;
            this.SyncIsForced = true;
            this.SourceLocation = sourceLocation;
        }

        public void InitializeAsNotForced(string dataItemId, ILocation sourceLocation, string destinationPath)
        {
            this.DestinationPath = destinationPath;
            this.DataItemId = dataItemId;
            this.SyncIsForced = false;
            this.SourceLocation = sourceLocation;
        }
        #endregion
    }
}
