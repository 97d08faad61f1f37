namespace Melrotra.Solution
{
    /// <summary>
    /// One data item of a solution: its master location and its local paths.
    /// </summary>
    public interface IDataItem
    {
        string Id { get; }

        ILocation MasterLocation { get; }

        ILocation PrimaryLocation { get; }

        ILocation RepositoryLocation { get; }

        RepositoryUpdate RepositoryUpdate { get; }
    }
}
