/*
 * Builds a DataItem that keeps the id, master location and update choice as given. The two path
 * strings are wrapped in new PathLocation objects, which are never synchronizable.
 */
namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// The primary and repository paths become plain path locations.
    /// </summary>
    public class DataItemFactory : IDataItemFactory
    {
        public IDataItem CreateDataItem(string id, ILocation masterLocation, string primaryPath, string repositoryPath, RepositoryUpdate repositoryUpdate)
        {
            // A null path still yields a PathLocation, whose path is then null.
            return new DataItem
                {
                    Id = id,
                    MasterLocation = masterLocation,
                    PrimaryLocation = new PathLocation(primaryPath),
                    RepositoryLocation = new PathLocation(repositoryPath),
                    RepositoryUpdate = repositoryUpdate
                };
        }
    }
}
