/*
 * Builds an ILocation from a location XML node. It reads the node's Filename attribute and its
 * RootConnector child, then follows that child's InheritsFrom name to the connector of that Name
 * among the root connectors. That connector, the sub path and the filename go to the reader that
 * the factory returns for the connector's Type.
 */
using System.Linq;
using System.Xml.Linq;
using Melrotra.Common;
using Melrotra.Solution;
using Melrotra.Solution.DataItemContainer;
using Melrotra.Solution.DataItemContainer.RootConnector;

namespace Melrotra.Sync
{
    public class LocationCreator : ILocationCreator, ILocationProvider
    {
        private readonly IRootConnectorFactory rootConnectorFactory;

        public LocationCreator(IRootConnectorFactory rootConnectorFactory)
        {
            this.rootConnectorFactory = rootConnectorFactory;
        }

        public ILocation CreateLocation(XElement rootConnectorsNode, XElement locationNode)
        {
            var filename = locationNode.GetAttributeValueAsString("Filename");
            var rootConnectorNode = locationNode.Element("RootConnector");
            var subPath = rootConnectorNode.GetChildElementValueAsString("SubPath");
            // Reading Value on a missing InheritsFrom attribute throws NullReferenceException, so
            // every RootConnector element needs one.
            var name = rootConnectorNode.Attribute("InheritsFrom").Value;
            // Single throws when no connector, or more than one, has the inherited name. A
            // connector with no Name attribute makes Attribute("Name").Value throw while the list
            // is searched.
            var referencedConnector = (
                    from rootConnector in rootConnectorsNode.Elements()
                    where rootConnector.Attribute("Name").Value == name
                    select rootConnector).Single();
            var type = referencedConnector.GetAttributeValueAsString("Type");
            return rootConnectorFactory.GetRootConnectorReader(type).GetLocation(referencedConnector, subPath, filename);
        }
    }
}
