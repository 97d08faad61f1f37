namespace Melrotra.Solution
{
    /// <summary>
    /// Whether a data item is synchronized to its repository path instead of its primary path.
    /// </summary>
    public enum RepositoryUpdate
    {
        FalseRepositoryUpdate,
        TrueRepositoryUpdate
    }
}
