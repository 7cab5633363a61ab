/*
 * Wraps one XML element with attribute access, child editing and navigation. Typed getters return
 * a bool for success and pass the value out, so callers should test the result before using it.
 * Byte arrays travel through hex-text attributes, read by GetByteArrayFromHexAttribute and written
 * by WriteByteArrayToHexAttribute. Children can be appended from the same document or, through
 * AppendChildFromOtherDoc, from another one.
 */
using System;

namespace Sketch.CoreInterface
{
    public interface ISketchXMLElement
    {
        string Name { get; }
        string LocalName { get; }
        string Value { get; set; }
        int AttributeCount { get; }

        /// <summary>
        /// Returns the value of the attribute at index i and passes its name out, so i should stay
        /// below AttributeCount.
        /// </summary>
        string Attribute(int i, out string attributeName);

        int ChildNodesCount { get; }

        string GetAttributeValue(String name);

        bool GetIntAttribute(string attributeName, out int result);

        bool GetBoolAttribute(string attributeName, out bool result);

        bool GetDoubleAttribute(string attributeName, out double result);

        bool GetStringAttribute(string attributeName, out string result);

        void SetAttributeValue(String name, String value);

        void RemoveAttribute(String attributeName);

        void WriteAttribute(String name, String value);

        void CloneAttributesFrom(ISketchXMLElement other);

        void InsertBefore(ISketchXMLElement given, ISketchXMLElement node);

        string GetIDValue();

        ISketchXMLElement AppendChild(ISketchXMLElement node);

        ISketchXMLElement AppendChildFromOtherDoc(ISketchXMLElement node);

        void RemoveChild(ISketchXMLElement node);

        ISketchXMLElement CloneNode(bool deep);

        bool GetByteArrayFromHexAttribute(string name, out byte[] val);

        void WriteByteArrayToHexAttribute(string name, byte[] val);

        void SetCDataValue(string value);

        void WriteAttributeEmptyIsSig(string name, long value);

        void WriteAttributeEmptyIsSig(string name, double value);

        ISketchXMLElement ParentNode { get; }

        ISketchXMLElement FindChildElement(string name);

        ISketchXMLElement GetFirstChildByName(string name);

        ISketchXMLElement GetNextSibByTag(string name);

        ISketchXMLElement FirstChild { get; }

        ISketchXMLElement NextSib { get; }

        ISketchXMLElement NextSibling { get; }

        ISketchXMLElement[] ChildNodes { get; }
    }
}
