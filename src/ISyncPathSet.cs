using Melrotra.Solution;

namespace Melrotra.Sync
{
    /// <summary>
    /// A source location and the local path it is synchronized to.
    /// </summary>
    public interface ISyncPathSet
    {
        ILocation SourceLocation { get; }

        string DestinationPath { get; }

        void DetermineSynchronizationInstructions(ISynchronizationInstructionProvider synchronizationInstructionProvider);
    }
}
