/*
 * A settable holder for one data item's id, master location, primary and repository locations and
 * update choice.
 */
namespace Melrotra.Solution
{
    public class DataItem : IDataItem
    {
        public string Id { get; set; }

        public ILocation MasterLocation { get; set; }

        public ILocation PrimaryLocation { get; set; }

        public ILocation RepositoryLocation { get; set; }

        public RepositoryUpdate RepositoryUpdate { get; set; }
    }
}
