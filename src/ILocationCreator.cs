/*
 * Builds an ILocation from a root connectors XML element and a location XML element.
 */
using System.Xml.Linq;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public interface ILocationCreator
    {
        ILocation CreateLocation(XElement rootConnectorsNode, XElement locationNode);
    }
}
