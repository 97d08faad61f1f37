namespace Melrotra.Solution
{
    using System.Xml.Linq;

    /// <summary>
    /// The loaded solution document and the path it belongs to, shared by everything that reads it.
    /// </summary>
    public interface ISolutionXmlFile
    {
        XDocument File { get; set; }

        string FilePath { get; set; }
    }
}
