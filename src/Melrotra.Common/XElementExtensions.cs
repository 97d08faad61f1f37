namespace Melrotra.Common
{
    using System.Xml.Linq;

    /// <summary>
    /// Reads values of an element; null when the attribute or child element is absent.
    /// </summary>
    public static class XElementExtensions
    {
        public static string GetAttributeValueAsString(this XElement element, string attributeName)
        {
            var attribute = element.Attribute(attributeName);
            return attribute == null ? null : attribute.Value;
        }

        public static string GetChildElementValueAsString(this XElement element, string childElementName)
        {
            var child = element.Element(childElementName);
            return child == null ? null : child.Value;
        }
    }
}
