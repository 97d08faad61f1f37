namespace Melrotra.Sync
{
    /// <summary>
    /// Copies a solution file into a folder and returns the copy's path.
    /// </summary>
    public interface ISolutionTransporter
    {
        string GetTo(string targetFolderPath);

        void Put();
    }
}
