/*
 * Reads the DataItem elements under the solution's root element. It loads, through the base
 * DataItemReader, only those with at least one Location under Type/<type name>. For each loaded
 * item whose master location is synchronizable, it creates a sync path set from the master
 * location to a destination chosen by the item's repository-update setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Melrotra.Solution;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Solution.DataItemContainer.RootConnector;

namespace Melrotra.Sync
{
    public class SyncItemsReader : DataItemReader, ISyncItemsReader
    {
        private readonly ISyncPathSetsFactory syncPathSetsFactory;
        private readonly ISolutionXmlFile solutionFile;

        public SyncItemsReader(
            IDataItemFactory dataItemFactory,
            ILocationProvider locationProvider,
            ISyncPathSetsFactory syncPathSetsFactory,
            ISolutionXmlFile solutionFile)
            : base(dataItemFactory, locationProvider)
        {
            this.syncPathSetsFactory = syncPathSetsFactory;
            this.solutionFile = solutionFile;
        }

        public IEnumerable<ISyncPathSet> GetSyncItems()
        {
            // FalseRepositoryUpdate sends the item to its primary location's path, and any other
            // value sends it to its repository location's path. Select is deferred, so each
            // enumeration of the result calls the factory again.
            return GetLocationDataItems().Where(
                data => data.MasterLocation.Synchronizable).Select(dataItem =>
                syncPathSetsFactory.CreateSyncPathSetForDataItem(
                    dataItem.MasterLocation,
                    dataItem.Id,
                    dataItem.RepositoryUpdate == RepositoryUpdate.FalseRepositoryUpdate
                        ? dataItem.PrimaryLocation.PathFromDataItemLocation
                        : dataItem.RepositoryLocation.PathFromDataItemLocation));
        }

        private IEnumerable<IDataItem> GetLocationDataItems()
        {
            var dataItemNodes =
                solutionFile.File.XPathSelectElements("/*/DataItem");
            var dataItems = new List<IDataItem>();
            foreach (var dataItemNode in dataItemNodes)
            {
                var typeName = GetTypeNameFromDataItemNode(dataItemNode);
                // The type name is placed into the XPath, so type name Doc checks
                // Type/Doc/Location. Items with no such Location are never loaded.
                var count =
                    dataItemNode.XPathSelectElements(string.Format("Type/{0}/Location", typeName))
                                .Count();
                if (count > 0)
                {
                    dataItems.Add(LoadDataItem(dataItemNode));
                }
            }

            return dataItems;
        }
    }
}
