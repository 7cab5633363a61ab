/*
 * Wraps an XML document for sketch data. It is filled from bytes, a file or a snippet, navigated
 * by XPath or ID, and written to a file or a byte array.
 */
using System;

namespace Sketch.CoreInterface
{
    public interface ISketchXMLDocument
    {
        string OuterXml { get; }
        ISketchXMLElement HeadElement { get; set; }

        ISketchXMLElement DocumentElement { get; set; }

        ISketchXMLElement CreateElement(string name);

        ISketchXMLElement SelectSingleNode(string xpath);

        ISketchXMLElement GetElementFromIDTag(string id);

        void AppendChild(ISketchXMLElement node);

        /// <summary>
        /// The two Read methods report success as a bool, while LoadXml returns nothing.
        /// </summary>
        bool ReadFromBuffer(byte[] data);

        bool ReadFromFile(String filename);


        void LoadXml(String xmlsnippet);

        void Write(string fileName);

        void Write(out byte[] output);

        void Save(String fileName);
    }
}
