namespace Melrotra.Solution.DataItemContainer
{
    using System.Xml.Linq;

    /// <summary>
    /// Builds a location from its node, with the solution's root connectors node as context.
    /// </summary>
    public interface ILocationProvider
    {
        ILocation CreateLocation(XElement rootConnectorsNode, XElement locationNode);
    }
}
