namespace Melrotra.Common
{
    using System.Xml.Linq;

    /// <summary>
    /// The master solution's root connectors and location from the user properties; each null
    /// when absent.
    /// </summary>
    public interface IMasterInformationProvider
    {
        XElement GetMasterRootConnectors();

        XElement GetMasterLocation();
    }
}
