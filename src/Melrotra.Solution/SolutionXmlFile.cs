/*
 * A plain holder; the solution module binds it as a singleton, so every reader shares one
 * document.
 */
namespace Melrotra.Solution
{
    using System.Xml.Linq;

    public class SolutionXmlFile : ISolutionXmlFile
    {
        public XDocument File { get; set; }

        public string FilePath { get; set; }
    }
}
