/*
 * Wraps an XmlNode behind ISketchXMLElement. Navigation members return a new wrapper on each call
 * and mostly consider only child nodes of exact type XmlElement. Values inside a CDATA section may
 * contain backslash-hex escapes, which the Value getter decodes to bytes and then to UTF-8 text.
 * Nodes from another document are copied with ImportNode, or rebuilt element by element with
 * CloneDifferentNode when the source is not this wrapper type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Sketch.CoreInterface;
using Sketch.Utils;


namespace Sketch.Interface
{
	public class SketchXMLElement : ISketchXMLElement
	{
		private SketchXMLElement() { }

		/// <summary>
		/// Accepts any XmlNode, not only elements, so members that use Attributes or OwnerDocument
		/// depend on the kind of node wrapped.
		/// </summary>
		public SketchXMLElement(XmlNode node) { _pElem = node; }

		/// <summary>
		/// Returns the local name, so any prefix is dropped; this is the same as LocalName.
		/// </summary>
		public string Name { get { return _pElem.LocalName; } }

		public string LocalName { get { return _pElem.LocalName; } }

		public XmlNode InnerNode { get { return _pElem; } }

		/// <summary>
		/// The getter decodes escapes only when the first child is CDATA, and falls back to
		/// InnerText if decoding yields nothing or throws. The setter writes into an existing CDATA
		/// section so the section is kept; otherwise setting InnerText replaces all children with a
		/// single text node.
		/// </summary>
		public string Value
		{
			get
			{
				if (_pElem.FirstChild is XmlCDataSection)
				{
					try
					{
						byte[] bytes = ExtractCDataValue();
						if (bytes != null) return Encoding.UTF8.GetString(bytes);
					}
					catch (Exception)
					{
					}
				}
				return _pElem.InnerText;
			}
			set
			{
				XmlCDataSection secCData = _pElem.FirstChild as XmlCDataSection;
				if (secCData != null)
					secCData.InnerText = value;
				else
					_pElem.InnerText = value;
			}
		}


		public Int32 AttributeCount
		{
			get
			{
				if (_pElem.Attributes == null) return 0;
				return _pElem.Attributes.Count;
			}
		}


		/// <summary>
		/// Valid indexes run from 0 to AttributeCount - 1. On a node with no attribute collection,
		/// both the name and the value come back null.
		/// </summary>
		public string Attribute(int i, out string attributeName)
		{
			if (_pElem.Attributes != null)
			{
				XmlAttribute attr = _pElem.Attributes[i];
				attributeName = attr.Name;
				return attr.Value;
			}
			attributeName = null;
			return null;
		}


		/// <summary>
		/// Uses an exact type comparison, so text, comment and CDATA nodes, as well as any subclass
		/// of XmlElement, are not counted.
		/// </summary>
		public int ChildNodesCount
		{
			get
			{
				if (_pElem.ChildNodes != null)
				{
					int count = 0;
					foreach (object child in _pElem.ChildNodes)
					{
						if (typeof(XmlElement) == child.GetType()) ++count;
					}
					return count;
				}
				return 0;
			}
		}


		/// <summary>
		/// Returns null when the node has no attributes or the named attribute is missing.
		/// </summary>
		public string GetAttributeValue(string name)
		{
			return _pElem.Attributes?[name]?.Value;
		}


		public bool GetIntAttribute(string attributeName, out int result)
		{
			return _pElem.GetIntAttribute(attributeName, out result);
		}


		public bool GetBoolAttribute(string attributeName, out bool result)
		{
			return _pElem.GetBoolAttribute(attributeName, out result);
		}


		public bool GetDoubleAttribute(string attributeName, out double result)
		{
			return _pElem.GetDoubleAttribute(attributeName, out result);
		}


		public bool GetStringAttribute(string attributeName, out string result)
		{
			return _pElem.GetStringAttribute(attributeName, out result);
		}


		/// <summary>
		/// Updates the attribute in place if it exists; otherwise it creates a new one through the
		/// owner document.
		/// </summary>
		public void SetAttributeValue(string name, string value)
		{
			XmlAttribute attr = _pElem.Attributes[name];
			if (attr != null)
			{
				attr.Value = value;
			}
			else
			{
				attr = _pElem.OwnerDocument.CreateAttribute(name);
				attr.Value = value;
				_pElem.Attributes.Append(attr);
			}
		}


		public void RemoveAttribute(string attributeName)
		{
			if (_pElem != null) _pElem.RemoveAttribute(attributeName);
		}


		/// <summary>
		/// Always creates a new attribute. XmlAttributeCollection.Append removes any existing
		/// attribute with the same name and adds the new one at the end.
		/// </summary>
		public void WriteAttribute(string name, string value)
		{
			XmlAttribute attr = _pElem.OwnerDocument.CreateAttribute(name);
			attr.Value = value;
			_pElem.Attributes.Append(attr);
        }

        /// <summary>
        /// When the source is another kind of element, the target's attributes are cleared first
        /// and then copied by index, and attributes whose value is null are skipped.
        /// </summary>
        public void CloneAttributesFrom(ISketchXMLElement other)
		{
			SketchXMLElement sNode = other as SketchXMLElement;
			if (sNode != null)
			{
				_pElem.CloneAttributesFrom(sNode._pElem);
			}
			else
			{
				_pElem.Attributes.RemoveAll();
				for (int i = 0; i < other.AttributeCount; ++i)
				{
					string attrName;
					string attrVal = other.Attribute(i, out attrName);
					if (attrVal != null)
					{
						XmlAttribute attr = _pElem.OwnerDocument.CreateAttribute(attrName);
						attr.Value = attrVal;
						_pElem.Attributes.Append(attr);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing unless both arguments are SketchXMLElement.
		/// </summary>
		public void InsertBefore(ISketchXMLElement newChild, ISketchXMLElement refNode)
		{
			SketchXMLElement newNode = newChild as SketchXMLElement;
			SketchXMLElement newRef = refNode as SketchXMLElement;
			if ((newNode != null) && (newRef != null))
			{
				_pElem.InsertBefore(newNode._pElem, newRef._pElem);
			}
		}


		public string GetIDValue()
		{
			return GetAttributeValue(@"id");
		}


		/// <summary>
		/// A node from the same document is moved under this element. A node from another document
		/// is deep-imported and the copy is appended. Any other implementation is rebuilt with
		/// CloneDifferentNode, and the rebuilt wrapper is returned.
		/// </summary>
		public ISketchXMLElement AppendChild(ISketchXMLElement node)
		{
			SketchXMLElement snode = node as SketchXMLElement;
			if (snode != null)
			{
				if (_pElem.OwnerDocument == snode._pElem.OwnerDocument)
				{
					_pElem.AppendChild(snode._pElem);
				}
				else
				{
					XmlNode copy = _pElem.OwnerDocument.ImportNode(snode._pElem, true);
					_pElem.AppendChild(copy);
				}
			}
			else
			{
				SketchXMLElement newOOD = CloneDifferentNode(_pElem.OwnerDocument, node);
				_pElem.AppendChild(newOOD._pElem);
				snode = newOOD;
			}
			return snode;
		}

		public ISketchXMLElement AppendChildFromOtherDoc(ISketchXMLElement node)
		{
			SketchXMLElement newOOD = CloneDifferentNode(_pElem.OwnerDocument, node);
			_pElem.AppendChild(newOOD._pElem);
			return newOOD;
		}

		/// <summary>
		/// Works recursively and creates each element by local name only, so namespaces are not
		/// carried over. Text is copied only when an element has no element children. For example,
		/// &lt;a x="1"&gt;&lt;b&gt;t&lt;/b&gt;&lt;/a&gt; becomes a with x="1" holding b with value
		/// "t".
		/// </summary>
		public static SketchXMLElement CloneDifferentNode(XmlDocument ownerDoc, ISketchXMLElement node)
		{
			SketchXMLElement newNode = new SketchXMLElement(ownerDoc.CreateElement(node.LocalName));
			newNode.CloneAttributesFrom(node);
			if (node.ChildNodes.Length == 0) newNode.Value = node.Value;
			foreach (ISketchXMLElement childNode in node.ChildNodes)
			{
				SketchXMLElement subchild = CloneDifferentNode(ownerDoc, childNode);
				newNode.AppendChild(subchild);
			}
			return newNode;
		}

		public void RemoveChild(ISketchXMLElement node)
		{
			SketchXMLElement snode = node as SketchXMLElement;
			if (snode != null) _pElem.RemoveChild(snode._pElem);
		}

		/// <summary>
		/// The clone belongs to the same owner document but has no parent until it is inserted.
		/// </summary>
		public ISketchXMLElement CloneNode(bool deep)
		{
			return new SketchXMLElement(_pElem.CloneNode(deep));
		}


		/// <summary>
		/// Returns the UTF-8 bytes of the attribute text as they are; a missing or empty attribute
		/// gives null and false. WriteByteArrayToHexAttribute does the reverse with UTF-8 decoding.
		/// </summary>
		public bool GetByteArrayFromHexAttribute(string name, out byte[] val)
		{
			string tmp = GetAttributeValue(name);
			if (String.IsNullOrEmpty(tmp)) { val = null; return false; }
			val = Encoding.UTF8.GetBytes(tmp);
			return true;
		}


		public void WriteByteArrayToHexAttribute(string name, byte[] val)
		{
			string tmp = Encoding.UTF8.GetString(val);
			WriteAttribute(name, tmp);
		}


		/// <summary>
		/// With no children, a new CDATA section is added. If the first child is CDATA, its value
		/// is replaced. If the first child is anything else, nothing changes.
		/// </summary>
		public void SetCDataValue(string value)
		{
			if (_pElem.OwnerDocument != null)
			{
				if (_pElem.HasChildNodes)
				{
					XmlNode tmpdata = _pElem.ChildNodes[0];
					if (tmpdata is XmlCDataSection)
					{
						tmpdata.Value = value;
					}
				}
				else
				{
					XmlCDataSection data = _pElem.OwnerDocument.CreateCDataSection(value);
					_pElem.AppendChild(data);
				}
			}
		}

		/// <summary>
		/// The long is written with ToString() in the current culture. The double overload uses
		/// invariant "F7", so 1.5 is written as "1.5000000".
		/// </summary>
		public void WriteAttributeEmptyIsSig(string name, long value)
		{
			WriteAttribute(name, value.ToString());
		}
		public void WriteAttributeEmptyIsSig(string name, double value)
		{
			WriteAttribute(name, value.ToString(@"F7", System.Globalization.CultureInfo.InvariantCulture));
		}


		/// <summary>
		/// The parent wrapper is cached on first access, so moving the node afterwards does not
		/// change what this returns.
		/// </summary>
		public ISketchXMLElement ParentNode
		{
			get
			{
				if ((_parent == null) && (_pElem.ParentNode != null))
				{
					_parent = new SketchXMLElement(_pElem.ParentNode);
				}
				return _parent;
			}
		}


		/// <summary>
		/// Searches only when the wrapped node is an XmlElement. It matches the local name of a
		/// child node of any kind and returns the first match.
		/// </summary>
		public ISketchXMLElement FindChildElement(string name)
		{
			XmlElement elem = _pElem as XmlElement;
			if (elem != null)
			{
				foreach (XmlNode childNode in elem.ChildNodes)
				{
					if (childNode.LocalName == name) return new SketchXMLElement(childNode);
				}
			}
			return null;
		}
		public ISketchXMLElement GetFirstChildByName(string name)
		{
			return FindChildElement(name);
		}


		public ISketchXMLElement GetNextSibByTag(string name)
		{
			XmlNode node = _pElem.GetNextSibByTag(name);
			if (node != null) return new SketchXMLElement(node);
			return null;
		}

		/// <summary>
		/// Skips non-element children. NextSib and NextSibling, by contrast, wrap whatever node
		/// comes next, which may be text or a comment.
		/// </summary>
		public ISketchXMLElement FirstChild
		{
			get
			{
				if (_pElem.HasChildNodes)
				{
					foreach (XmlNode child in _pElem.ChildNodes)
					{
						if (child.GetType() == typeof(XmlElement)) return new SketchXMLElement(child);
					}
				}
				return null;
			}
		}

		public ISketchXMLElement NextSib
		{
			get
			{
				if (_pElem.NextSibling == null) return null;
				return new SketchXMLElement(_pElem.NextSibling);
			}
		}

		public ISketchXMLElement NextSibling
		{
			get
			{
				if (_pElem.NextSibling == null) return null;
				return new SketchXMLElement(_pElem.NextSibling);
			}
		}


		/// <summary>
		/// Builds a new array on every call, containing only the XmlElement children.
		/// </summary>
		public ISketchXMLElement[] ChildNodes
		{
			get
			{
				List<ISketchXMLElement> childNodesList = new List<ISketchXMLElement>();
				foreach (object child in _pElem.ChildNodes)
				{
					if (typeof(XmlElement) == child.GetType())
						childNodesList.Add(new SketchXMLElement(child as XmlNode));
				}

				return childNodesList.ToArray();
			}
		}

		public string OuterXML()
		{
			return _pElem.OuterXml;
		}

		/// <summary>
		/// Shows only the name and attributes; for example, an element wall with id 3 gives
		/// "&lt;wall id='3' /&gt;".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (XmlAttribute attr in _pElem.Attributes)
			{
				sb.AppendFormat("{0}='{1}' ", attr.Name, attr.Value);
			}
			return String.Format("<{0} {1}/>",  Name, sb.ToString());
		}

		private XmlNode _pElem;
		private ISketchXMLElement _parent;

		/// <summary>
		/// Each backslash followed by two hex digits becomes one byte, and all other bytes are
		/// copied through. For example, "a\41b" gives 'a', 0x41, 'b'. "\\41" decodes to the same
		/// byte, because the extra backslash is skipped. The output buffer is the size of the
		/// input, since escapes only shrink the data, and an empty result returns null.
		/// </summary>
		private byte[] ExtractCDataValue()
		{
			string innertext = _pElem.InnerText;
			Byte[] inbytes = Encoding.UTF8.GetBytes(innertext);
			int pos = 0;
			byte[] bytes = new byte[inbytes.Length];
			int outpos = 0;
			while (pos < inbytes.Length)
			{
				if (inbytes[pos] == '\\' && IsEscapedValue(inbytes, pos))
				{
					if (inbytes[pos + 1] == '\\') ++pos;
					byte t1 = inbytes[pos + 1];
					byte val;
					if (t1 >= 'A' && t1 <= 'F')
						val = (byte)(t1 - 'A' + 10);
					else if (t1 >= 'a' && t1 <= 'f')
						val = (byte)(t1 - 'a' + 10);
					else
						val = (byte)(t1 - '0');
					byte t2 = inbytes[pos + 2];
					byte val2;
					if (t2 >= 'A' && t2 <= 'F')
						val2 = (byte)(t2 - 'A' + 10);
					else if (t2 >= 'a' && t2 <= 'f')
						val2 = (byte)(t2 - 'a' + 10);
					else
						val2 = (byte)(t2 - '0');
					bytes[outpos++] = (byte)((val * 16) + val2);
					pos += 3;
				}
				else
				{
					bytes[outpos++] = inbytes[pos];
					pos++;
				}
			}
			if (outpos == 0) return null;
			byte[] obytes = new byte[outpos];
			Buffer.BlockCopy(bytes, 0, obytes, 0, outpos);
			return obytes;
		}
		/// <summary>
		/// Reads two bytes after the backslash, or the two after a second backslash, and does no
		/// bounds check. A backslash near the end of the data therefore throws, and the Value
		/// getter catches that and falls back to InnerText.
		/// </summary>
		internal static bool IsEscapedValue(Byte[] data, int pos)
		{
			Byte k1 = data[pos + 1];
			Byte k2 = data[pos + 2];
			if (k1 == '\\')
			{
				k1 = k2;
				k2 = data[pos + 3];
			}
			if ((k1 >= 'A' && k1 <= 'F') || (k1 >= 'a' && k1 <= 'f') || (k1 >= '0' && k1 <= '9'))
			{
				if ((k2 >= 'A' && k2 <= 'F') || (k2 >= 'a' && k2 <= 'f') || (k2 >= '0' && k2 <= '9'))
				{
					return true;
				}
			}
			return false;
		}
	}
}
