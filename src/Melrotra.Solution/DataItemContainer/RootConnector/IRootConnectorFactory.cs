namespace Melrotra.Solution.DataItemContainer.RootConnector
{
    /// <summary>
    /// Gives the reader for a root connector's Type attribute.
    /// </summary>
    public interface IRootConnectorFactory
    {
        IRootConnectorReader GetRootConnectorReader(string type);
    }
}
