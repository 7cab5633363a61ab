/*
 * Extension methods for reading, writing, removing and copying attributes on XML nodes. They all
 * look attributes up through one private helper, which returns null when the node has no attribute
 * collection. The getters follow the TryParse pattern: they return whether a usable value was
 * found, and otherwise fill the out value with a fallback of false, 0, double.MinValue or an empty
 * string. Doubles are written and read with the invariant culture, so files do not depend on the
 * machine's culture.
 */
using System.Globalization;
using System.Xml;


namespace Sketch.Utils
{
    public static class XmlNodeExtensions
    {
        /// <summary>
        /// Attributes is null on nodes that are not elements, such as text nodes; a missing name
        /// also gives null.
        /// </summary>
        private static XmlAttribute GetAttribute(XmlNode node, string name)
        {
            if (node.Attributes != null)
            {
                return node.Attributes[name];
            }
            return null;
        }
        
        /// <summary>
        /// Updates an existing attribute in place or appends a new one; a node without an owner
        /// document, such as the document itself, is left unchanged.
        /// </summary>
        public static void WriteAttribute(this XmlNode node, string attributeName, string value)
        {
            var attr = GetAttribute(node, attributeName);
            if (attr != null)
            {
                attr.Value = value;
                return;
            }
            if (node.OwnerDocument != null)
            {
                attr = node.OwnerDocument.CreateAttribute(attributeName);
                attr.Value = value;
                node.Attributes.Append(attr);
            }
        }

        public static void WriteAttribute(this XmlNode node, string attributeName, double value)
        {
            var attr = GetAttribute(node, attributeName);
            if (attr != null)
            {
                // The invariant culture writes 1.5 as "1.5" in every culture, which matches the
                // parse in GetDoubleAttribute.
                attr.Value = value.ToString(CultureInfo.InvariantCulture);
                return;
            }
            if (node.OwnerDocument != null)
            {
                attr = node.OwnerDocument.CreateAttribute(attributeName);
                attr.Value = value.ToString(CultureInfo.InvariantCulture);
                node.Attributes.Append(attr);
            }
        }

        public static bool GetBoolAttribute(this XmlNode node, string attributeName, out bool result)
        {
            var attr = GetAttribute(node, attributeName);
            
            var attrVal = attr?.Value;
            
            if (!string.IsNullOrEmpty(attrVal))
            {
                // Only the exact text "1" gives true; "true" or "0" give false, yet the method
                // still returns true because a value was present. An empty attribute counts as
                // missing.
                result = attrVal == "1";
                return true;
            }

            result = false;
            return false;
        }

        public static bool GetIntAttribute(this XmlNode node, string attributeName, out int result)
        {
            var attr = GetAttribute(node, attributeName);
            var attrVal = attr?.Value;
            if (!string.IsNullOrEmpty(attrVal))
            {
                // A value that is present but does not parse, such as "1.5", returns false with
                // result 0.
                if (int.TryParse(attrVal, out int resultInt))
                {
                    result = resultInt;
                    return true;
                }
            }
            result = 0;
            return false;
        }
        
        public static bool GetDoubleAttribute(this XmlNode node, string attributeName, out double result)
        {
            var attr = GetAttribute(node, attributeName);
            var attrVal = attr?.Value;
            // An empty value is not rejected up front here, but it fails to parse and returns
            // false. NumberStyles.Any accepts group separators, so "1,000" reads as 1000.
            if (attrVal != null)
            {
                if (double.TryParse(attrVal, NumberStyles.Any, CultureInfo.InvariantCulture, out double resultDouble))
                {
                    result = resultDouble;
                    return true;
                }
            }
            result = double.MinValue;
            return false;
        }

        public static bool GetStringAttribute(this XmlNode node, string attributeName, out string result)
        {
            var attr = GetAttribute(node, attributeName);
            var attrVal = attr?.Value;
            // An attribute that is present but empty counts as found and returns true with "".
            if (attrVal != null)
            {
                result = attrVal;
                return true;
            }
            result = string.Empty;
            return false;
        }

        public static void RemoveAttribute(this XmlNode node, string attributeName)
        {
            var attr = GetAttribute(node, attributeName);
            if (attr != null)
            {
                node.Attributes.Remove(attr);
            }
        }

        public static XmlNode GetNextSibByTag(this XmlNode node, string name)
        {
            XmlNode result = null;
            // Scans only the siblings after this node and matches LocalName, so namespace prefixes
            // are ignored; the first match is returned, or null if none.
            for (var sib = node.NextSibling; sib != null; sib = sib.NextSibling)
            {
                if (sib.LocalName == name)
                {
                    result = sib;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces all attributes of node, which must be an XmlElement, with copies of other's
        /// attributes. ImportNode makes copies owned by node's document, so other may belong to a
        /// different document.
        /// </summary>
        public static void CloneAttributesFrom(this XmlNode node, XmlNode other)
        {
            var current = node as XmlElement;
            current.RemoveAllAttributes();
            var attrs = new XmlAttribute[other.Attributes.Count];
            other.Attributes.CopyTo(attrs, 0);
            foreach (var attr in attrs)
            {
                current.SetAttributeNode((XmlAttribute)current.OwnerDocument.ImportNode(attr, true));
            }
        }
    }
}
