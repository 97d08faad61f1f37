/*
 * Immutable progress event data: a percentage, a major-event flag and display text, all fixed at
 * construction.
 */
namespace Melrotra.Sync
{
    using System;

    /// <summary>
    /// EventArgs for the progress event.
    /// </summary>
    public class SyncStatusChangedEventArgs : EventArgs
    {
        #region Public Methods

        public SyncStatusChangedEventArgs(int progress, bool isMajorEvent, string syncEventText)
        {
            // Bounds are inclusive, so 0 and 100 are accepted while -1 or 101 throw before any
            // property is set.
            if (progress < 0 || progress > 100)
            {
                throw new ArgumentOutOfRangeException("progress", progress, "Must be between 0 and 100");
            }

            this.Progress = progress;
            this.IsMajorEvent = isMajorEvent;
            this.SyncEventText = syncEventText;
        }
        #endregion

        #region Public Properties
        public int Progress { get; private set; }

        public bool IsMajorEvent { get; private set; }

        public string SyncEventText { get; private set; }
        #endregion
    }
}
