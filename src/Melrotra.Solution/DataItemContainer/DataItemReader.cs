namespace Melrotra.Solution.DataItemContainer
{
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Reads DataItem elements of a solution file. The type name is the element under Type; the
    /// Location under it is the master location.
    /// </summary>
    public class DataItemReader
    {
        private readonly IDataItemFactory dataItemFactory;
        private readonly ILocationProvider locationProvider;

        public DataItemReader(IDataItemFactory dataItemFactory, ILocationProvider locationProvider)
        {
            this.dataItemFactory = dataItemFactory;
            this.locationProvider = locationProvider;
        }

        protected string GetTypeNameFromDataItemNode(XElement dataItemNode)
        {
            var typeNode = dataItemNode.Element("Type");
            var typeElement = typeNode == null ? null : typeNode.Elements().FirstOrDefault();
            return typeElement == null ? string.Empty : typeElement.Name.LocalName;
        }

        /// <summary>
        /// RepositoryUpdate "true" picks the repository path as destination; absent or "false" the
        /// primary path.
        /// </summary>
        protected IDataItem LoadDataItem(XElement dataItemNode)
        {
            var locationNode = dataItemNode.Element("Type").Element(this.GetTypeNameFromDataItemNode(dataItemNode)).Element("Location");
            var masterLocation = this.locationProvider.CreateLocation(dataItemNode.Document.Root.Element("RootConnectors"), locationNode);
            var repositoryUpdate = (string)dataItemNode.Attribute("RepositoryUpdate") == "true"
                ? RepositoryUpdate.TrueRepositoryUpdate
                : RepositoryUpdate.FalseRepositoryUpdate;
            return this.dataItemFactory.CreateDataItem(
                (string)dataItemNode.Attribute("Id"),
                masterLocation,
                (string)dataItemNode.Element("PrimaryPath"),
                (string)dataItemNode.Element("RepositoryPath"),
                repositoryUpdate);
        }
    }
}
