namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// Creates a data item from its read parts.
    /// </summary>
    public interface IDataItemFactory
    {
        IDataItem CreateDataItem(string id, ILocation masterLocation, string primaryPath, string repositoryPath, RepositoryUpdate repositoryUpdate);
    }
}
