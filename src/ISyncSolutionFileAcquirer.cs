namespace Melrotra.Sync
{
    /// <summary>
    /// Fetches the solution file used for the sync into a temporary file, and removes it again.
    /// </summary>
    public interface ISyncSolutionFileAcquirer
    {
        string AcquireSolutionFileUsedForSync();

        void DeleteTemporarySolutionFile();
    }
}
