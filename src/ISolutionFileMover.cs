namespace Melrotra.Sync
{
    /// <summary>
    /// Replaces the primary solution with the temporary one.
    /// </summary>
    public interface ISolutionFileMover
    {
        void MoveTemporarySolutionFileToPrimarySolution(string temporarySolutionFilePath);
    }
}
