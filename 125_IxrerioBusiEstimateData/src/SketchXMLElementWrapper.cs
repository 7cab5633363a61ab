using Core.Sys;
using Core.Sys.ScaledXML;
using Sketch.CoreInterface;

using System;
using System.Text;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Adapts a scaled XML Element to the sketch element interface; names passed in are turned into
	/// XMLTag values before every element call.
	/// </summary>
	public class SketchXMLElementWrapper : ISketchXMLElement
	{
		#region Constructors

		private Element _pElem;

		///<summary>public constructor</summary>
		public SketchXMLElementWrapper(Element node)
        {
		    // Every wrapper holds a non-null element, so members dereference it without further
		    // checks.
		    if (node == null)
		        throw new ArgumentException("node can not be null");

            this._pElem = node;
        }

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// NodeName - Required by interface
		/// </summary>
        public String Name { get { return _pElem.Name; } }

		/// <summary>
		/// NodeName - Required by interface
		/// </summary>
        public String LocalName { get { return _pElem.Name; } }

		/// <summary>
		/// Generalized access to the underlying Element.
		/// 
		/// Returns the Element we wrap.  Note we return the
		/// wrap element and not the interface element, since
		/// that's the most general - other boxes see it as an
		/// interface!
		/// </summary>
        public Element InnerNode { get { return _pElem; } }

		///<summary>Required by interface</summary>
		public String Value
		{
			get { return _pElem.Value; }
			set { _pElem.Value = value; }
		}

		/// <summary>
		/// AttributeCount - used with NodeItem
		/// </summary>
        public int AttributeCount { get { return _pElem.GetAttributeCount(); } }
		/// <summary>
		/// NodeItem - Iterate over Attributes
		/// </summary>
        public String Attribute(int i, out String attributeName)
        {
            // The index is not range-checked here; an index outside the attribute list fails in
            // the list's indexer.
            if (_pElem.HasAttributes())
            {
                AttributeList al = _pElem.GetAttributes();

                if (al.Count > 0)
                {
                    AttributePair ap = al[i];

                    XMLTag tag = ap.Tag;
					attributeName = XMLTagStrings.GetTagName(tag);

	                return ap.Value;
                }
            }

	        // With no attributes, both the name and the value come back null instead of throwing.
	        attributeName = null;
            return null;
        }

		/// <summary>
		/// ChildCount - used with NodeItem
		/// </summary>
        public int ChildNodesCount { get { return _pElem.GetChildEleCount(); } }

		// #################### MEMBER INTERFACE ####################

		/// <summary>
		/// GetAttributeValue - Required by interface
		/// </summary>
        public String GetAttributeValue(String name)
        {
            XMLTag sTag = XMLTagStrings.GetTag(name);
            String val = _pElem.GetAttributeValue(sTag);
            return val;
        }

		/// <summary>
		/// GetIntAttribute - Required by interface
		/// </summary>
        public bool GetIntAttribute(String attributeName, out int result)
        {
            XMLTag sTag = XMLTagStrings.GetTag(attributeName);
            return _pElem.GetIntAttribute(sTag, out result);
        }

		/// <summary>
		/// GetBoolAttribute - Required by interface
		/// </summary>
        public bool GetBoolAttribute(String attributeName, out bool result)
        {
            XMLTag sTag = XMLTagStrings.GetTag(attributeName);
            return _pElem.GetBoolAttribute(sTag, out result);
        }

		/// <summary>
		/// GetDoubleAttribute - Required by interface
		/// </summary>
        public bool GetDoubleAttribute(String attributeName, out double result)
        {
            XMLTag sTag = XMLTagStrings.GetTag(attributeName);
            return _pElem.GetDoubleAttribute(sTag, out result);
        }

		/// <summary>
		/// GetStringAttribute - Required by interface
		/// </summary>
        public bool GetStringAttribute(String attributeName, out String result)
        {
            XMLTag sTag = XMLTagStrings.GetTag(attributeName);
            return _pElem.GetStringAttribute(sTag, out result);
        }

		/// <summary>
		/// SetAttributeValue - For interface
		/// </summary>
        public void SetAttributeValue(String name, String value)
        {
            XMLTag sTag = XMLTagStrings.GetTag(name);
            _pElem.SetAttributeValue(sTag, value);
        }

		/// <summary>
		/// RemoveAttribute - Required by interface
		/// </summary>
        public void RemoveAttribute(String attributeName)
        {
            XMLTag sTag = XMLTagStrings.GetTag(attributeName);
            _pElem.RemoveAttribute(sTag);
        }

		/// <summary>
		/// WriteAttribute - Required by interface
		/// </summary>
        public void WriteAttribute(String name, String value)
        {
            XMLTag sTag = XMLTagStrings.GetTag(name);
            _pElem.WriteAttribute(sTag, value);
        }

		/// <summary>
		/// CloneAttributesFrom - Required by interface
		/// </summary>
		public void CloneAttributesFrom(ISketchXMLElement other)
        {
            // Only wrappers of this type carry an Element; any other implementation is ignored
            // without error.
            SketchXMLElementWrapper otherSXL = other as SketchXMLElementWrapper;
            if (otherSXL != null)
            {
                _pElem.CloneAttributesFrom(otherSXL._pElem);
            }
        }

		/// <summary>
		/// InsertBefore - Required by interface
		/// </summary>
		public void InsertBefore(ISketchXMLElement newChild, ISketchXMLElement refNode)
        {
            SketchXMLElementWrapper sxlNew = newChild as SketchXMLElementWrapper;
            SketchXMLElementWrapper sxlRef = refNode as SketchXMLElementWrapper;

            // Nothing is inserted unless both the new child and the reference node are wrappers of
            // this type.
            if (sxlNew != null && sxlRef != null)
            {
                _pElem.InsertChild(sxlRef._pElem, sxlNew._pElem);
            }
        }

		/// <summary>
		/// GetIDValue - Required by interface
		/// </summary>
        public String GetIDValue()
        {
            return GetAttributeValue("id");
        }

		/// <summary>
		/// AppendChild - For interface
		/// </summary>
        public ISketchXMLElement AppendChild(ISketchXMLElement node)
        {
            SketchXMLElementWrapper sxlNew = node as SketchXMLElementWrapper;

            if (sxlNew != null)
            {
                _pElem.AppendChild(sxlNew._pElem);
            }

            // Returns the argument cast to this type, so a foreign implementation yields null even
            // though nothing was appended.
            return sxlNew;
        }
        
        public ISketchXMLElement AppendChildFromOtherDoc(ISketchXMLElement node)
        {
            SketchXMLElementWrapper sxlNew = node as SketchXMLElementWrapper;

            if (sxlNew != null)
            {
                // The element returned by the call is wrapped, not the argument, because it is a
                // different element from the argument's.
                Element newNode = _pElem.AppendChildFromOtherDoc(sxlNew._pElem);
                return new SketchXMLElementWrapper(newNode);
            }
            return null;
        }

		/// <summary>
		/// RemoveChild
		/// </summary>
		public void RemoveChild(ISketchXMLElement node)
        {
            SketchXMLElementWrapper sxlNew = node as SketchXMLElementWrapper;

            if (sxlNew != null)
            {
                _pElem.RemoveChild(sxlNew._pElem);
            }
        }

		/// <summary>
		/// CloneNode
		/// </summary>
		public ISketchXMLElement CloneNode(bool deep)
        {
            Document doc = _pElem.Doc;
			if (doc != null)
			{
				Element duplicatedElement = doc.CopyElement(_pElem, deep);
			    // Ids are copied explicitly after CopyElement, which implies the copy does not
			    // carry them; the recursion walks both trees by child index.
			    CopyIdAttribute(_pElem, duplicatedElement);
				return new SketchXMLElementWrapper(duplicatedElement);
			}
		    // An element with no owning document cannot be copied, so the result is null.
		    return null;
        }

        private static void CopyIdAttribute(Element original, Element copy)
        {
            XMLTag idTag = XMLTagStrings.GetTag("id");
            string originalId = original.GetAttributeValue(idTag);
            // A missing or empty id on the original leaves the copy's id as CopyElement set it.
            if (!string.IsNullOrEmpty(originalId))
            {
                copy.SetAttributeValue(idTag, originalId);
            }

            int childCount = Math.Min(original.GetChildEleCount(), copy.GetChildEleCount());
            for (int i = 0; i < childCount; i++)
            {
                var originalChild = original.GetNthChild(i);
                // Children are matched by index; a shallow copy has no children, so none are visited.
                var copyChild = copy.GetNthChild(i);
                CopyIdAttribute(originalChild, copyChild);
            }
        }

		/// <summary>
		/// GetByteArrayFromHexAttribute - For interface
		/// </summary>
		public bool GetByteArrayFromHexAttribute(String name, out byte[] val)
        {
            String valStr = GetAttributeValue(name);

            if (string.IsNullOrEmpty(valStr))
            {
                val = null;
                return false;
            }
            else
            {
                // Despite the name, the attribute text is taken as UTF-8 bytes, not decoded from
                // hex.
                val = Encoding.UTF8.GetBytes(valStr);
                return true;
            }
        }

		/// <summary>
		/// WriteByteArrayToHexAttribute - For interface
		/// </summary>
		public void WriteByteArrayToHexAttribute(String name, byte[] val)
        {
            // Stored as UTF-8 text, the reverse of the read above, so a round trip returns the
            // same bytes only for valid UTF-8 input.
            String valStr = Encoding.UTF8.GetString(val);

            WriteAttribute(name, valStr);
        }

		/// <summary>
		/// SetCDataValue - For interface
		/// </summary>
		public void SetCDataValue(String value)
        {
            _pElem.SetCDataValue(value);        
        }

		/// <summary>
		/// Write a signed long value to an attribute with the given name
		/// </summary>
		public void WriteAttributeEmptyIsSig(String name, long value)
        {
            WriteAttribute(name, value.ToString());
        }

		/// <summary>
		/// Write an "Int" config attribute (we use a double for xml - that's
		/// just what it is.  Sketch has an "Int" type, but it's really just
		/// using up the memory of a double.  Sigh).
		/// </summary>
		public void WriteAttributeEmptyIsSig(String name, double value)
		{
            // Seven fixed decimals; 2.5 is written as "2.5000000". Uses the current culture, so
            // the decimal separator follows the thread culture.
            WriteAttribute(name, value.ToString("F7"));
		}

		/// <summary>
		/// Get ParentNode - Required by interface
		/// </summary>
        public ISketchXMLElement ParentNode
        {
            get
            {
                if (_pElem.Parent == null)
                {
                    return null;
                }
                else
                {
                    // A new wrapper is built on each access, so two reads are not the same object
                    // and cannot be compared by reference.
                    return new SketchXMLElementWrapper(_pElem.Parent);
                }
            }
        }

		///<summary>get a child by name</summary>
		///<remarks>REQUIRED BY INTERFACE</remarks>
        public ISketchXMLElement FindChildElement(String name)
        {
            XMLTag sTag = XMLTagStrings.GetTag(name);
            Element sChild = _pElem.GetFirstChildByTag(sTag);

            if (sChild != null)
            {
                return new SketchXMLElementWrapper(sChild);
            }

            return null;
        }

		///<summary>find a child by name</summary>
		///<remarks>REQUIRED BY INTERFACE</remarks>
		public ISketchXMLElement GetFirstChildByName(string name)
		{
			return FindChildElement(name);
		}

		/// <summary>
		/// GetNextSib - Get next sibling matching element name.
		/// </summary>
        public ISketchXMLElement GetNextSibByTag(String name)
        {
            XMLTag sTag = XMLTagStrings.GetTag(name);
            Element sib = _pElem.GetNextSibByTag(sTag);

            if (sib != null)
            {
                return new SketchXMLElementWrapper(sib);
            }

            return null;
        }

		/// <summary>
		/// FirstChild - Required by interface
		/// </summary>
        public ISketchXMLElement FirstChild
        {
            get
            {
                if (_pElem.FirstChild == null)
                {
                    return null;
                }
                else
                {
                    return new SketchXMLElementWrapper(_pElem.FirstChild);
                }
            }
        }

		/// <summary>
		/// NextSib - Required by interface
		/// </summary>
        public ISketchXMLElement NextSib
        {
            get
            {
                if (_pElem.NextSib == null)
                {
                    return null;
                }
                else
                {
                    return new SketchXMLElementWrapper(_pElem.NextSib);
                }
            }
        }

        /// <summary>
        /// added for support with IXMLDOMNode properties inside XactTable
        /// </summary>
        public ISketchXMLElement NextSibling
        {
            get
            {
                if (_pElem.NextSib == null)
                {
                    return null;
                }
                else
                {
                    return new SketchXMLElementWrapper(_pElem.NextSib);
                }
            }
        }

		/// <summary>
		/// should be called up on a table element
		/// </summary>
		public ISketchXMLElement[] ChildNodes
		{
			get 
			{
				int childCount = _pElem.GetChildEleCount();
				ISketchXMLElement[] childEle = new ISketchXMLElement[childCount];
				for (int i = 0; i < childCount; i++)
				{
					// Builds a fresh array of new wrappers on every read; cache the result when
					// looping.
					childEle[i] = new SketchXMLElementWrapper(_pElem.GetNthChild(i));
				}
				return childEle;
			}
		}
		#endregion // properties

		} // end of class
}
