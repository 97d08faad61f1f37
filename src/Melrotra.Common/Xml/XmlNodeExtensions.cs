namespace Melrotra.Common.Xml
{
    using System.Xml;

    public static class XmlNodeExtensions
    {
        /// <summary>
        /// Null when the node has no such attribute.
        /// </summary>
        public static string GetAttributeValueAsString(this XmlNode node, string attributeName)
        {
            var attribute = node.Attributes == null ? null : node.Attributes[attributeName];
            return attribute == null ? null : attribute.Value;
        }
    }
}
