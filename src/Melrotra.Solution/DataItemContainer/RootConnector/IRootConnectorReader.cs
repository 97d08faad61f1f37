namespace Melrotra.Solution.DataItemContainer.RootConnector
{
    using System.Xml.Linq;

    /// <summary>
    /// Turns a root connector, a sub path and an optional file name into a location.
    /// </summary>
    public interface IRootConnectorReader
    {
        ILocation GetLocation(XElement connector, string subPath, string filename);
    }
}
