namespace Melrotra.Sync
{
    /// <summary>
    /// Loads a solution file into the shared solution document.
    /// </summary>
    public interface ISolutionLoader
    {
        void LoadSolutionFile(string temporarySolutionFilePath);
    }
}
