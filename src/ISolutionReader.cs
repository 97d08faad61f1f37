namespace Melrotra.Sync
{
    /// <summary>
    /// Loads and writes back the solution for download and update operations.
    /// </summary>
    public interface ISolutionReader
    {
        string TemporarySolutionFilePath { get; }

        void LoadSourceSolutionFromTemporaryLocation(string temporarySolutionFilePath);
        void MoveTemporarySolutionFileToOriginLocation();
        void MoveTemporarySolutionFileToPrimarySolution(string temporarySolutionFilePath);
        void DeleteTemporarySolutionFile();
    }
}
