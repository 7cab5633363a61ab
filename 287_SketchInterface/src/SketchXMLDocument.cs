/*
 * Wraps an XmlDocument behind ISketchXMLDocument. Loading from bytes, a stream or a string goes
 * through LoadAsString, which retries after specific parse errors: invalid characters are removed
 * with XmlSanitizer, and an undeclared prefix is bound to the XML Schema instance namespace.
 * Loading from a file tries XmlDocument.Load first and falls back to LoadAsString. Element lookups
 * return a new SketchXMLElement for each node found, and writing uses XmlDocument.Save.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using Sketch.CoreInterface;
using Sketch.Utils;

namespace Sketch.Interface
{
	public class SketchXMLDocument : ISketchXMLDocument
	{
		/// <summary>
		/// Set when the object is created, so every constructor except the XmlDocument one starts
		/// from an empty document.
		/// </summary>
		private XmlDocument _pDoc = new XmlDocument();

		public SketchXMLDocument() { }
		public SketchXMLDocument(XmlDocument doc) { _pDoc = doc; }
		public SketchXMLDocument(string filename)
		{
			ReadFromFile(filename);
		}

		/// <summary>
		/// The bytes are always decoded as UTF-8, whatever encoding the XML declaration names.
		/// </summary>
		public SketchXMLDocument(byte[] bytes)
		{
			string s = Encoding.UTF8.GetString(bytes);
			LoadAsString(s);
		}

		public SketchXMLDocument(System.IO.Stream stream)
		{
			// Seeking to the start requires a seekable stream. Disposing the StreamReader also
			// closes the stream that was passed in.
			stream.Seek(0, System.IO.SeekOrigin.Begin);
			using (StreamReader sr = new StreamReader(stream))
			{
				string s = sr.ReadToEnd();
				LoadAsString(s);
			}
		}
		private void LoadAsString(string xmlStr)
		{
			// With no resolver, external resources such as DTDs are not fetched while loading.
			_pDoc.XmlResolver = null;
			try
			{
				_pDoc.LoadXml(xmlStr);
			}
			catch (XmlException e)
			{
				// The error is identified by its message text. Any other XmlException is caught
				// here and not rethrown, so the call returns without loading.
				if ((e.Message.Contains("is an invalid character")) || (e.Message.Contains("Invalid character in the given encoding")))
				{
					// Characters that are not valid in XML keep the document from loading, so clean them out and retry
					string cleanthis = XmlSanitizer.Clean(xmlStr);
					_pDoc.LoadXml(cleanthis);
				}
				else if (e.Message.Contains("is an undeclared prefix"))
				{
					// If there is an xsi prefix, load it manually which keeps the prefix in
					string cleanthis = Utils.XmlSanitizer.Clean(xmlStr);
					// The prefix is taken from the error message; if none can be found, it
					// defaults to "xsi".
					string prefix = GetNameSpaceFromError(e.Message);
					if (prefix == null)
						prefix = "xsi";
					//Declare the missing namespace
					XmlReaderSettings readerSetting = new XmlReaderSettings();
					readerSetting.NameTable = new NameTable();
					XmlNamespaceManager xsiNSManager = new XmlNamespaceManager(readerSetting.NameTable);
					// Declaring the prefix in the parser context lets the reader accept elements
					// and attributes that use it without a declaration in the document.
					xsiNSManager.AddNamespace(prefix, "http://www.w3.org/2001/XMLSchema-instance");
					XmlParserContext context = new XmlParserContext(null, xsiNSManager, string.Empty, XmlSpace.Default);

					using (XmlReader reader = XmlReader.Create(new StringReader(xmlStr), readerSetting, context))
					{
						_pDoc.Load(reader);
					}

				}
			}
		}

		public XmlDocument InnerDocument
		{
			get { return _pDoc; }
		}

		public string OuterXml
		{
			get { return _pDoc.OuterXml; }
		}

		public ISketchXMLElement HeadElement
		{
			get { return DocumentElement; }
			set { DocumentElement = value; }
		}

		/// <summary>
		/// The getter builds a new wrapper on every call. The setter removes any existing root
		/// first, because a document holds only one root element; if the value is not a
		/// SketchXMLElement, the document is left with no root.
		/// </summary>
		public ISketchXMLElement DocumentElement
		{
			get
			{
				XmlElement pRoot = _pDoc.DocumentElement;
				if (pRoot != null) return new SketchXMLElement(pRoot);
				return null;
			}
			set
			{
				if (_pDoc.DocumentElement != null) _pDoc.RemoveChild(_pDoc.DocumentElement);
				SketchXMLElement node = value as SketchXMLElement;
				if (node != null) _pDoc.AppendChild(node.InnerNode);
			}
		}

		public void AppendChild(ISketchXMLElement node)
		{
			SketchXMLElement snode = node as SketchXMLElement;
			if (snode != null) _pDoc.AppendChild(snode.InnerNode);
		}
		public void AppendChildFromDifferentDoc(XmlDocument doc, ISketchXMLElement node)
		{
			XmlNode newnode = SketchXMLElement.CloneDifferentNode(_pDoc, node).InnerNode;
			_pDoc.ImportNode(newnode, true);
			_pDoc.AppendChild(newnode);
		}

		public ISketchXMLElement CreateElement(string name)
		{
			return new SketchXMLElement(_pDoc.CreateElement(name));
		}

		public ISketchXMLElement SelectSingleNode(string xpath)
		{
			XmlNode node = _pDoc.SelectSingleNode(xpath);
			if (node != null) return new SketchXMLElement(node);
			return null;
		}

		/// <summary>
		/// Searches depth-first from the root and returns the first node in document order whose
		/// "id" attribute matches, ignoring case.
		/// </summary>
		public ISketchXMLElement GetElementFromIDTag(string id)
		{
			if (_pDoc.DocumentElement != null)
			{
				XmlNode node = GetNodeByID(_pDoc.DocumentElement, id);
				if (node != null) return new SketchXMLElement(node);
			}
			return null;
		}

		/// <summary>
		/// Returns false only when an exception gets out of LoadAsString; the XmlExceptions that
		/// LoadAsString catches itself still produce true.
		/// </summary>
		public bool ReadFromBuffer(byte[] data)
		{
			try
			{
				string s = Encoding.UTF8.GetString(data);
				LoadAsString(s);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		public void LoadXml(String xmlsnippet)
		{
			LoadAsString(xmlsnippet);
		}


		/// <summary>
		/// A missing file returns false and leaves the document untouched. An XmlException from the
		/// direct load triggers a retry from the file's text, and false comes only from that retry
		/// failing; other exceptions from the first Load propagate.
		/// </summary>
		public bool ReadFromFile(string filename)
		{
			if (!File.Exists(filename)) return false;
			bool success = true;
			try
			{
				_pDoc.XmlResolver = null;
				_pDoc.Load(filename);
			}
			catch (XmlException)
			{
				try
				{ 
					// if encoding is bad, read it as text and load that
					string s = System.IO.File.ReadAllText(filename);
					LoadAsString(s);
				}
				catch (Exception)
				{
					success = false;
				}
			}
			return success;
		}

		/// <summary>
		/// Behaves the same as Save(string).
		/// </summary>
		public void Write(string fileName)
		{
			_pDoc.Save(fileName);
		}

		public void Write(out byte[] output)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				_pDoc.Save(ms);
				output = ms.ToArray();
			}
		}

		public void Save(string fileName)
		{
			_pDoc.Save(fileName);
		}

		/// <summary>
		/// Takes the first non-empty piece between single quotes. For example, "'foo' is an
		/// undeclared prefix..." splits into "", "foo" and the rest; the empty entry is dropped, so
		/// "foo" is returned.
		/// </summary>
		private string GetNameSpaceFromError(string message)
		{
			string[] splits = message.Split(new char[] { '\'' }, StringSplitOptions.RemoveEmptyEntries);
			if (splits.Length > 0) return splits[0];
			return null;
		}

		/// <summary>
		/// The attribute is looked up by the exact name "id", while its value is compared ignoring
		/// case. Every child node kind is visited.
		/// </summary>
		private XmlNode GetNodeByID(XmlNode node, string id)
		{
			if (node.Attributes != null)
			{
				XmlAttribute attr = node.Attributes["id"];
				if ((attr != null) && (string.Compare(attr.Value, id, StringComparison.InvariantCultureIgnoreCase) == 0)) return node;
			}
			foreach (XmlNode child in node.ChildNodes)
			{
				XmlNode sub = GetNodeByID(child, id);
				if (sub != null) return sub;
			}
			return null;
		}
	}
}
