namespace Melrotra.Common
{
    using System.Xml.Linq;

    /// <summary>
    /// Loads an XML file; null when the file does not exist.
    /// </summary>
    public interface IXmlDocumentFromFileSystemHandler
    {
        XDocument Load(string path);
    }
}
