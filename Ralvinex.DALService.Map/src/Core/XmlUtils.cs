/*
 * Reads one attribute by name, case-sensitively. A null node, a node type without attributes such
 * as a text node, or a missing attribute all give null.
 */
using System.Xml;

namespace Ralvinex.Core
{
    public static class XmlUtils
    {
        /// <summary>
        /// 节点属性值，属性不存在时为null
        /// </summary>
        public static string InAttributesValue(XmlNode node, string attributeName)
        {
            if (node == null || node.Attributes == null)
                return null;
            XmlAttribute attribute = node.Attributes[attributeName];
            return attribute == null ? null : attribute.Value;
        }
    }
}
