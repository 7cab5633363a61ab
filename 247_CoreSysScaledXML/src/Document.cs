using System;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using Core.Sys.NoRes;
#if false
using Core.Sys.Zip;
#endif

namespace Core.Sys.ScaledXML
{
	using Jalterel.Core.Calculations;

	// ------------------------------------------
	/// <summary>  The static class DocumentExtensions.</summary>
	public static class DocumentExtensions
	{
		public static Byte[] Bytes(this Document doc)
		{
			Byte[] bytes;
			doc.Write(out bytes, false, true);
			return bytes;
		}
	} // class DocumentExtensions

	// Core.Sys's Document (184_CoreSys/src/Document.cs) is the one that builds; this version of it
	// stays out, and Core.Sys.ScaledXML builds DocumentExtensions of this file.
#if false
	// --------------------------------------------------
	/// <summary>  The Document class.  The root of a ScaledXml parser document.</summary>
	[Serializable()]
	public class Document : IDbDoc
	{
		[NotNull]
		Element _headEle;

		Dictionary<string, Element> _hash;

		bool _changed;

		static bool _writeEditable;

		bool _doubleZip;

		internal int _indentLev;

		internal Byte[] _buffer;
		internal int _bufLen;
		internal int _bufPos;

		internal int _valBufSize = 256;
		internal Byte[] _valBuf;

		internal Byte[] _nameBuffer;
		internal int _nameLength;

		internal Element _lastEleChangedAttr;
		internal Byte[] _lastAttrPool;

		bool _originalHasHeader;

		string _internalFilename;

		ZipCentralHeader _originalZipHeader;

		readonly object _modifyLock = new object();

		// ----------------------
		public Document()
		{
		}

		public object UserData { get; set; }
		public object UserData2 { get; set; }

		// ---------------------
		public bool Changed
		{
			get
			{
				return _changed;
			}
			set
			{
				_changed = value;
			}
		}

		// --------------------
		public void ResetChanged()
		{
			_changed = false;
		}

		// ------------------
		internal void SetChanged()
		{
			_changed = true;
		}

		// --------------------------------
		[NotNull]
		public Element CreateElement()
		{
			Element ele = new Element(this);
			return ele;
		}

		// --------------------------------
		[NotNull]
		public Element CreateElement(XMLTag tag)
		{
			Element ele = new Element(this);
			ele._tag = tag;
			return ele;
		}

		// -------------------
		public override String ToString()
		{
			Byte[] bytes;
			Write(out bytes, false, true);
			return ByteArrayToString(bytes, 0, bytes.Length);
		}

		// --------------------------------
		[NotNull]
		public String ToString(bool includeHeader)
		{
			Byte[] bytes;
			Write(out bytes, false, includeHeader);
			return ByteArrayToString(bytes, 0, bytes.Length);
		}

		// ------------------
		[NotNull]
		public Element HeadElement
		{
			get
			{
				return _headEle;
			}
			set
			{
				_headEle = value;
				SetChanged();
			}
		}

		// -------------------------------------
		[NotNull]
		public Element CopyElement([NotNull]Element ele, bool deep)
		{
			if (ele.Doc == this)
				return new Element(ele, deep, this, true, null);
			else
				return new Element(ele, deep, this, false, null);
		}

		[NotNull]
		public Element CopyElement([NotNull]Element ele, bool deep, List<XMLTag> excludedTags)
		{
			if (ele.Doc == this)
				return new Element(ele, deep, this, true, excludedTags);
			else
				return new Element(ele, deep, this, false, excludedTags);
		}

		// ---------------------------------------------
		[NotNull]
		public Element CopyElementWithID([NotNull]Element ele, bool deep)
		{
			// copy and assign same id
			return new Element(ele, deep, this, false, null);
		}

		// -----------------------------------------
		public void AbsorbElement([NotNull]Element ele)
		{
			ele.Doc = this;
			for (Element child = ele.FirstChild; child != null;
				 child = child.NextSib)
				AbsorbElement(child);
		}

		// ------------------------------------------------------
		public Element GetElementFromIDTag([NotNull]String id)
		{
			Element ele;
			if (_hash != null && _hash.TryGetValue(id, out ele))
				return ele;
			return null;
		}

		// ------------------------
		public int CountElementsWithID()
		{
			if (_hash == null)
				return 0;
			return _hash.Count;
		}

		// --------------------
		internal void LockDocument()
		{
			Monitor.Enter(_modifyLock);
		}

		// ----------------------
		internal void UnLockDocument()
		{
			Monitor.Exit(_modifyLock);
		}

		// ---------------------------------------------------
		public void Write(String xmlFilename, bool prettyPrint,
							bool includeHeader)
		{
			using (FileStream fs = new FileStream(xmlFilename,
				FileMode.Create, FileAccess.Write))
			{
				Write(fs, prettyPrint, includeHeader);
				_bufLen = (int)fs.Length;
			}
		}

		// ------------------------------------------------------------
		public void Write([NotNull]out Byte[] bArray, bool prettyPrint,
							bool includeHeader)
		{
			// The stream is presized from the last written or read length, so repeated writes of a
			// similar document rarely regrow.
			using (MemoryStream ms = new MemoryStream(SysMath.RoundUpToPowerOf2(_bufLen)))
			{
				Write(ms, prettyPrint, includeHeader);
				bArray = ms.ToArray();
				_bufLen = bArray.Length;
			}
		}

		// -----------------------------------
		public void Write([NotNull]Stream stream,
						  bool prettyPrint, bool includeHeader)
		{
			LockDocument();
			try
			{
				// The duplicate-attribute list is created once and reused; the error text is
				// cleared on every write so a previous save's report does not carry over.
				if (DupeAttrCheck == null)
					DupeAttrCheck = new List<XMLTag>(20);
				DuplicateAttributesSaveError = String.Empty;

				if (includeHeader == true)
				{
					Byte[] h = Encoding.UTF8.GetBytes("<?xml version='1.0' encoding='UTF-8' ?>");
					stream.Write(h, 0, h.Length);
				}

				// Positive levels indent nested output, zero is the editable layout, and the large
				// negative value keeps the level below zero however deep the tree goes.
				_indentLev = (prettyPrint == true) ?
					1 :
					(WriteEditable ? 0 : -99999);

				if (_headEle != null)
					_headEle.Write(stream);

				// Duplicate attributes only abort the save when the CheckDupeAttr registry value
				// is set; otherwise the collected text is left for callers to read.
				if ((DuplicateAttributesSaveError.Length > 0) && 
					    !String.IsNullOrEmpty(Registry.GetRegistryValue("", "CheckDupeAttr")))
				{
					throw new Exception("Duplicate Attributes:\n" + DuplicateAttributesSaveError);
				}

			}
			finally
			{
				UnLockDocument();
			}
		}

		internal String DuplicateAttributesSaveError { get; set; }
		internal List<XMLTag> DupeAttrCheck { get; set; }

		internal String Culture { get; set; }

		public String InternalFilename
		{
			get
			{
				return _internalFilename;
			}
			set
			{
				_internalFilename = value;
			}
		}

		public ZipCentralHeader OriginalZipHeader
		{
			get
			{
				return _originalZipHeader;
			}
			set
			{
				_originalZipHeader = value;
			}
		}

		// --------------------------------------------------------
		public bool ReadFromFile(String xmlFilename)
		{
			using (FileStream fs = new FileStream(xmlFilename,
										   FileMode.Open,
										   FileAccess.Read))
			{
				int len = (int)fs.Length;
				Byte[] buffer = new Byte[len];
				fs.Read(buffer, 0, len);
				return ReadFromBuffer(buffer);
			}
		}

		// -----------------------------------------------
		public bool ReadFromBuffer([NotNull]Byte[] buffer, bool fix = false)
		{
			LockDocument();
			try
			{
				_headEle = null;
				_hash = null;
				// An empty buffer counts as success and leaves the document with no head element.
				if (buffer.Length == 0)
				{
					_buffer = null;
					return true;
				}

				_buffer = buffer;
				_bufLen = buffer.Length;
				_bufPos = 0;

				// skip whitespace and check for utf8 byte order mark
				SkipWhitespace();
				if (_bufPos >= _bufLen)
				{
					_buffer = null;
					return false;
				}
				// A UTF-8 byte order mark is only recognised after leading whitespace has been
				// skipped, and only when all three bytes are present.
				if (_bufPos + 2 < _bufLen && _buffer[_bufPos] == 0xef && _buffer[_bufPos + 1] == 0xbb && _buffer[_bufPos + 2] == 0xbf)
					_bufPos += 3;

				// next character should be '<' 
				if (_bufPos < _bufLen && _buffer[_bufPos] == '<')
				{
					// skip past header code "<?xml ... />"  or xml dtd file  '<!-- ... -->
					if (_bufPos + 1 < _bufLen && (_buffer[_bufPos + 1] == '?' || _buffer[_bufPos + 1] == '!'))
					{
						_originalHasHeader = true;
						// find matching terminator
						while (_buffer[_bufPos] != '>')
						{
							_bufPos++;
							if (_bufPos >= _bufLen)
							{
								_buffer = null;
								return false;
							}
						}
						// skip over terminator
						_bufPos++;
					}
				}

				// skip leading whitespace
				SkipWhitespace();
				if (_bufPos >= _bufLen)
				{
					_buffer = null;
					return false;
				}

				if (_buffer[_bufPos] == '<')
				{
					_valBuf = new Byte[_valBufSize];
					_nameBuffer = new Byte[256];
					Element headEle = CreateElement();
					HeadElement = headEle;
					headEle.ReadFromBuffer(fix);
					SkipWhitespace();
					// Anything other than whitespace or comments after the root element fails the
					// whole read, although the head element has already been replaced.
					if (_bufPos < _bufLen)
					{
						_buffer = null;
						_valBuf = null;
						return false;
					}
					_buffer = null;
					_valBuf = null;
					_nameBuffer = null;
					// A successful parse ends unchanged even though setting HeadElement marked the
					// document changed.
					ResetChanged();
					return true;
				}

				_buffer = null;
				return false;
			}
			finally
			{
				UnLockDocument();
			}
		}

		// -------------------------------------
		public bool ReadFromString([NotNull]String str, bool fix = false)
		{
			Byte[] buffer = Encoding.UTF8.GetBytes(str);
			return ReadFromBuffer(buffer, fix);
		}

		// -------------------------
		internal void SkipWhitespace()
		{
			while (_bufPos < _buffer.Length)
			{
				Byte ch = _buffer[_bufPos];
				// Every byte from 0 to the space character counts as whitespace, including all
				// control characters.
				if ((ch >= 0) && (ch <= ' '))
				{
					_bufPos++;
					continue;
				}
				else if (ch == '<' && _bufPos + 3 < _buffer.Length && _buffer[_bufPos + 1] == '!' && _buffer[_bufPos + 2] == '-' && _buffer[_bufPos + 3] == '-')
				{
					// skip past comment
					_bufPos += 4;
					while (_bufPos + 2 < _buffer.Length &&
						(_buffer[_bufPos] != '-' || _buffer[_bufPos + 1] != '-' || _buffer[_bufPos + 2] != '>'))
					{
						_bufPos++;
					}
					// An unterminated comment consumes the rest of the buffer.
					if (_bufPos + 2 >= _buffer.Length)
					{
						_bufPos = _buffer.Length;
						return;
					}
					// skip over terminator
					_bufPos += 3;
				}
				else
					break;
			}
		}

		// -------------------------
		internal void ExtractName()
		{
			SkipWhitespace();
			_nameLength = 0;
			while (_bufPos < _buffer.Length)
			{
				Byte ch = _buffer[_bufPos];
				if ((ch >= 0) && (ch <= ' '))
				{
					SkipWhitespace();
					return;
				}
				else if (ch == '>' || ch == '/' || ch == '&' || ch == '=')
					return;
				else
				{
					_nameBuffer[_nameLength++] = ch;
					// Names longer than 254 bytes come back with a length of zero, the same as no
					// name.
					if (_nameLength > (254))
					{
						_nameLength = 0;
						return;
					}
				}
				_bufPos++;
			}
			_nameLength = 0;
		}


		// -----------------------------
		internal char ExtractTranslatedChar()
		{
			// assume we are pointing to the '&'
			Byte c1 = PeekByte(1);
			Byte c2;
			Byte c3;

			// numeric?
			if (c1 == '#')
			{
				// numeric - get numeric value
				_bufPos += 2;
				int num = 0;
				Byte ch;
				bool hex = _bufPos < _buffer.Length && (_buffer[_bufPos] == 'x' || _buffer[_bufPos] == 'X');
				if (hex)
					_bufPos++;
				// Non-digit characters inside a numeric reference are ignored, and a leading 'x'
				// selects hexadecimal digits. The value is cast to a char, so codes above 65535
				// wrap.
				while (_bufPos < _buffer.Length && (ch = _buffer[_bufPos]) != ';')
				{
					if (ch >= '0' && ch <= '9')
					{
						num *= hex ? 16 : 10;
						num += (int)(ch - '0');
					}
					else if (hex && ch >= 'a' && ch <= 'f')
					{
						num *= 16;
						num += (int)(ch - 'a' + 10);
					}
					else if (hex && ch >= 'A' && ch <= 'F')
					{
						num *= 16;
						num += (int)(ch - 'A' + 10);
					}
					_bufPos++;
				}
				// The position is left on the ';', so callers advance one more byte themselves.
				return (char)num;
			}

			c2 = PeekByte(2);
			c3 = PeekByte(3);

			// well known entities
			if (c1 == 'l' && c2 == 't' && c3 == ';')
			{
				_bufPos += 3;
				return '<';
			}

			if (c1 == 'g' && c2 == 't' && c3 == ';')
			{
				_bufPos += 3;
				return '>';
			}

			Byte c4 = PeekByte(4);

			if (c1 == 'a' && c2 == 'm' && c3 == 'p' && c4 == ';')
			{
				_bufPos += 4;
				return '&';
			}

			Byte c5 = PeekByte(5);

			if (c1 == 'a' && c2 == 'p' && c3 == 'o' && c4 == 's' && c5 == ';')
			{
				_bufPos += 5;
				return '\'';
			}
			if (c1 == 'q' && c2 == 'u' && c3 == 'o' && c4 == 't' && c5 == ';')
			{
				_bufPos += 5;
				return '\"';
			}

			// An unknown entity becomes a space and the position stays on the '&'.
			return ' ';
		}

		// --------------------------------
		private Byte PeekByte(int offset)
		{
			int pos = _bufPos + offset;
			return (pos < _buffer.Length) ? _buffer[pos] : (Byte)0;
		}


		// --------------------------------
		internal byte[] ExtractAttrValue(out int len, bool fix = false)
		{
			SkipWhitespace();

			if (_bufPos >= _buffer.Length)
			{
				len = 0;
				return null;
			}

			// assume we are pointing at a quote character
			Byte quoteChar = _buffer[_bufPos];
			if (quoteChar != '\"' && quoteChar != '\'')
			{
				len = 0;
				return null;
			}
			_bufPos++;

			int valPos = 0;
			while (_bufPos < _buffer.Length)
			{
				// make sure we have enough room
				if (valPos >= _valBufSize - 1)
					ResizeValueBuffer();

				Byte nextChar = _buffer[_bufPos];
				if (nextChar == '&')
				{
					FillFromNextTranslatedChar(ref valPos);
				}
				// look for close quote
				else if (nextChar == quoteChar)
				{
					_bufPos++;
					len = valPos;
					// The shared value buffer is returned without copying, so its contents are
					// valid only until the next extraction.
					return _valBuf;
				}
				else if (nextChar == '<' || nextChar == '>')
				{
					// With fix set, a raw '<' or '>' inside an attribute value is stored as "&lt;"
					// or "&gt;"; without it the value is rejected.
					if (fix)
					{
						// make sure we have enough room
						if (valPos >= _valBufSize - 4)
							ResizeValueBuffer();
						_valBuf[valPos] = (Byte)'&';
						_valBuf[valPos + 1] = (Byte)((nextChar == '>') ? 'g' : 'l');
						_valBuf[valPos + 2] = (Byte)'t';
						_valBuf[valPos + 3] = (Byte)';';
						valPos += 4;
					}
					else
					{
						len = 0;
						return null;
					}
				}
				else
				{
					_valBuf[valPos++] = nextChar;
				}
				_bufPos++;
			}

			// didn't finish
			len = 0;
			return null;
		}


		// --------------------------------
		private void FillFromNextTranslatedChar(ref int curPos)
		{
			char c = ExtractTranslatedChar();
			if (c < 128)
			{
				_valBuf[curPos] = (Byte)c;
				curPos++;
			}
			else
			{
				// expand to utf8
				char[] ca = new char[1];
				ca[0] = c;
				Byte[] ba = Encoding.UTF8.GetBytes(ca);
				// A decoded character above 127 is stored as its UTF-8 bytes. For example,
				// "&#233;" stores two bytes, 0xC3 0xA9.
				while (curPos + ba.Length >= _valBufSize)
					ResizeValueBuffer();
				for (int i = 0; i < ba.Length; i++)
				{
					_valBuf[curPos] = ba[i];
					curPos++;
				}
			}
		}


		// -------------------------------
		internal byte[] ExtractContentValue()
		{
			SkipWhitespace();

			int valPos = 0;
			while (_bufPos < _buffer.Length)
			{

				// make sure we have enough room
				if (valPos >= _valBufSize - 1)
					ResizeValueBuffer();

				Byte nextChar = _buffer[_bufPos];

				if (nextChar == '&')
				{
					FillFromNextTranslatedChar(ref valPos);
					// This skips the ';' that ExtractTranslatedChar leaves the position on.
					_bufPos++;
					continue;
				}
				else if (nextChar == '<')
				{
					// found the close
					Byte[] valArray = new Byte[valPos];
					Buffer.BlockCopy(_valBuf, 0, valArray, 0, valPos);
					return valArray;
				}

				// store it
				_valBuf[valPos++] = nextChar;
				_bufPos++;
			}

			// didn't finish
			return null;
		}


		// ------------------------------
		internal Byte[] ExtractCDataValue()
		{
			int valPos = 0;
			while (_bufPos < _buffer.Length)
			{
				// make sure we have enough room
				if (valPos >= _valBufSize - 1)
					ResizeValueBuffer();

				// check for end of cdata marker "]]>"
				if (_buffer[_bufPos] == ']' &&
					PeekByte(1) == ']' &&
					PeekByte(2) == '>')
				{
					_bufPos += 3;
					Byte[] valArray = new Byte[valPos];
					Buffer.BlockCopy(_valBuf, 0, valArray, 0, valPos);
					return valArray;
				}

				// Inside CDATA a backslash followed by two hex digits becomes a single byte. For
				// example, "\4A" becomes 0x4A. An escaped backslash "\\" before the digits is also
				// accepted.
				if (_buffer[_bufPos] == '\\' && IsEscapedValue(_buffer, _bufPos))
				{
					if (_buffer[_bufPos+1] == '\\')
						_bufPos++;
					Byte c1 = _buffer[_bufPos + 1];
					Byte n1;
					if (c1 >= 'A' && c1 <= 'F')
						n1 = (Byte)(c1 - 'A' + 10);
					else if (c1 >= 'a' && c1 <= 'f')
						n1 = (Byte)(c1 - 'a' + 10);
					else
						n1 = (Byte)(c1 - '0');

					Byte c2 = _buffer[_bufPos + 2];
					Byte n2;
					if (c2 >= 'A' && c2 <= 'F')
						n2 = (Byte)(c2 - 'A' + 10);
					else if (c2 >= 'a' && c2 <= 'f')
						n2 = (Byte)(c2 - 'a' + 10);
					else
						n2 = (Byte)(c2 - '0');

					_valBuf[valPos] = (Byte)((n1 * 16) + n2);
					valPos++;
					_bufPos += 3;
				}
				else
				{
					_valBuf[valPos] = _buffer[_bufPos];
					valPos++;
					_bufPos++;
				}
			}

			return null;
		}

		// ------------------------
		static internal bool IsEscapedValue([NotNull]Byte[] data, int pos)
		{
			if (pos + 2 >= data.Length)
				return false;

			Byte ch1 = data[pos + 1];
			Byte ch2 = data[pos + 2];

			// For the "\\" form, the two hex digits are taken one position further along.
			if (ch1 == '\\')
			{
				// '\\' escape for '\'
				if (pos + 3 >= data.Length)
					return false;
				ch1 = ch2;
				ch2 = data[pos + 3];
			}

			if ((ch1 >= 'A' && ch1 <= 'F') || (ch1 >= 'a' && ch1 <= 'f') || (ch1 >= '0' && ch1 <= '9'))
			{
				if ((ch2 >= 'A' && ch2 <= 'F') || (ch2 >= 'a' && ch2 <= 'f') || (ch2 >= '0' && ch2 <= '9'))
					return true;
			}
			return false;
		}


		// -------------
		void ResizeValueBuffer()
		{
			// Doubling keeps space ahead of the checks that allow room for up to four bytes per
			// step.
			_valBufSize *= 2;
			Byte[] tVal = new Byte[_valBufSize];
			_valBuf.CopyTo(tVal, 0);
			_valBuf = tVal;
		}


		// -------------------
		public bool LoadZip(Byte[] bytes)
		{
			if (bytes == null)
				return false;

			bytes = XactZip.DecompressZip(bytes, this);
			if (bytes == null)
            	return false;
			
			return ReadFromBuffer(bytes);
		}


		// ----------------------------
		public bool SaveZip(out byte[] bytes)
		{
		    // The zipped form gets the XML header back only if the loaded text had one.
		    Write(out bytes, false, _originalHasHeader);
		    bytes = XactZip.CompressZip(bytes, this);
		    return bytes != null;
		}


        #region ID and xPath management

		// -------------------------------------
		internal void AddToHash([NotNull]Element ele)
		{
			if (_hash == null)
				_hash = new Dictionary<string, Element>();
			String id = ele.GetIDValue();
			// Elements without an ID are not indexed. A later element with the same ID replaces
			// the earlier entry.
			if (id != null)
				_hash[id] = ele;
		}

		internal void AddToHashNoLock([NotNull]Element ele)
		{
			if (_hash == null)
				_hash = new Dictionary<string, Element>();
			String id = ele.GetIDValueNoLock();
			if (id != null)
				_hash[id] = ele;
		}

		// -------------------------------
		internal void AddToHash(Element ele, [NotNull]String id)
		{
			if (_hash == null)
				_hash = new Dictionary<string, Element>();
			_hash[id] = ele;
		}

		// -----------------------------------
		internal void RemoveFromHash([NotNull]Element ele)
		{
			String id = ele.GetIDValue();
			// The hash is assumed to exist here; removing before anything was added would throw.
			if (id != null)
				_hash.Remove(id);
		}

		internal void RemoveFromHashNoLock([NotNull]Element ele)
		{
			String id = ele.GetIDValueNoLock();
			if (id != null)
				_hash.Remove(id);
		}

		// ------------------------------
		internal void RemoveFromHash([NotNull]String id)
		{
			_hash.Remove(id);
		}

		/// <summary>
		/// Finds the first element with the specified tag and type, searching from the head element and its siblings
		/// </summary>
		/// <param name="tag">Tag for which to search</param>
		/// <param name="type">Type for which to search</param>
		/// <returns>null if no such element found, else element</returns>
		public Element FindXMLChildElement(XMLTag tag, string type)
		{
			Element ele = HeadElement;
			Element found = null;
			// Only the first match in tree order across the head element and its siblings is
			// returned.
			while ((found == null) && (ele != null))
			{
				found = ele.RecursiveFindElement(tag, type);
				ele = ele.NextSib;
			}
			return found;
		}

		/// <summary>
		/// Selects a single element specified by an Xpath - ignores attributes
		/// If multiple children are possible returns the first found
		/// Document root is ignored in path
		/// </summary>
		/// <param name="xPath">XPath to element</param>
		/// <returns>null if single element could not be selected, else Element</returns>
		public Element SelectSingleNode([NotNull]String xPath)
		{
			String eleName;
			SortedDictionary<String, String> attribs;
			String remainder;
			if (false == GetXpathPieces(xPath, out eleName, out attribs, out remainder))
				return null;

			return SelectSingleNode(HeadElement, eleName, attribs, remainder);
		}

		// ---------------
		/// <summary>
		/// This takes an Element, its expected eleName and attributes, as well as the remainder of 
		/// the xpath to search for, if there is one.
		/// Child elements are searched recursively for the desired match
		///  (attributes specified in search are checked if they exist, but extra attributes don't
		///   result in a mismatch)
		/// </summary>
		/// <returns>Returns an element that is a full match</returns>
		private static Element SelectSingleNode([NotNull]Element ele, String eleName,
			SortedDictionary<String, String> attribs, String remainder)
		{
			// A step matches when the name is equal and every listed attribute is present with
			// exactly that value; extra attributes are allowed.
			if (ele.Name == eleName)
			{
				// See if attributes match
				bool attribsMatch = true;
				if (attribs != null)
				{
					foreach (KeyValuePair<String, String> kvp in attribs)
					{
						String val;
						if (false == ele.GetStringAttribute(XMLTagStrings.GetTag(kvp.Key), out val))
						{
							attribsMatch = false;
							break;
						}
						if (kvp.Value != val)
						{
							attribsMatch = false;
							break;
						}
					}
				}

				if (attribsMatch)
				{
					if (remainder == null)
						return ele;

					// recursive test of children
					String childName;
					SortedDictionary<String, String> childAttribs;
					String childRemainder;
					// A malformed remaining path yields null rather than a partial match.
					if (false == GetXpathPieces(remainder, out childName, out childAttribs, out childRemainder))
						return null;

					for (Element child = ele.FirstChild; child != null; child = child.NextSib)
					{
						Element retEle = SelectSingleNode(child, childName, childAttribs, childRemainder);
						if (retEle != null)
							return retEle;
					}
				}
			}

			return null;
		}

		// ----------------------------------
		private static bool GetXpathPieces([NotNull]String xPath, out String eleName,
			out SortedDictionary<String, String> attribs, out String remainder)
		{
			String elePiece;
			if (false == GetXPathElement(xPath, out elePiece, out remainder))
			{
				eleName = null;
				attribs = null;
				return false;
			}

			SplitXpathElementPieceIntoEleNameAndAttribs(elePiece, out eleName, out attribs);

			return true;
		}

		// ------------------------
		private static bool GetXPathElement([NotNull]String xPath, out String element, out String remainder)
		{
			int firstIdx = xPath.IndexOf('/');
			// A path with no '/' or ending in '/' is rejected. For example, "/A/B" splits into "A"
			// and the remainder "/B".
			if (firstIdx < 0 || firstIdx == (xPath.Length - 1))
			{
				// should be starting with a '/'
				element = null;
				remainder = null;
				return false;
			}

			int remainderIdx = xPath.IndexOf('/', firstIdx + 1);
			if (remainderIdx < 0)
			{
				element = xPath.Substring(firstIdx + 1);
				remainder = null;
			}
			else
			{
				element = xPath.Substring(firstIdx + 1, remainderIdx - firstIdx - 1);
				remainder = xPath.Substring(remainderIdx);
			}

			return true;
		}

		/// <summary>
		/// Inserts the element name and split attributes into return values
		/// </summary>
		/// <param name="elePiece">Single section of xpath element (example: DwellInfo[@Id="Dwell0"])</param>
		/// <param name="eleName">Element name containing any brackets and attributes</param>
		/// <param name="attribs">Optional dictionary of attributes</param>
		private static void SplitXpathElementPieceIntoEleNameAndAttribs([NotNull]String elePiece,
			out String eleName, out SortedDictionary<String, String> attribs)
		{
			int firstIdx = elePiece.IndexOf('[');
			if (firstIdx < 0)
			{
				eleName = elePiece;
				attribs = null;
			}
			else
			{
				eleName = elePiece.Substring(0, firstIdx);

				int lastIdx = elePiece.IndexOf(']', firstIdx + 1);
				// A missing ']' takes the rest of the piece as the attribute text.
				SplitXpathAttribs((lastIdx > 0) ?
						elePiece.Substring(firstIdx + 1, lastIdx - firstIdx - 1) :
						elePiece.Substring(firstIdx + 1),
					out attribs);
			}
		}

		/// <summary>
		/// Split xpath style attribute string into name-value pairs
		/// </summary>
		/// <param name="attribStr">Attribute string in the form of @Name="Value", can be multiple space seperated attributes</param>
		private static void SplitXpathAttribs([NotNull]String attribStr, out SortedDictionary<String, String> attribs)
		{
			attribs = null;

			int idx = 0;
			while (true)
			{
				// Only double-quoted values are read, and parsing stops at the first incomplete
				// pair.
				int firstIdx = attribStr.IndexOf('@', idx);
				if (firstIdx < 0)
					break;
				int eqIdx = attribStr.IndexOf('=', firstIdx + 1);
				if (eqIdx < 0)
					break;
				String attribName = attribStr.Substring(firstIdx + 1, eqIdx - firstIdx - 1);
				int firstQuoteIdx = attribStr.IndexOf('\"', eqIdx + 1);
				if (firstQuoteIdx < 0)
					break;
				int lastQuoteIdx = attribStr.IndexOf('\"', firstQuoteIdx + 1);
				if (lastQuoteIdx < 0)
					break;
				String attribVal = attribStr.Substring(firstQuoteIdx + 1, lastQuoteIdx - firstQuoteIdx - 1);

				if (attribs == null)
					attribs = new SortedDictionary<string, string>();
				// A repeated attribute name keeps the last value.
				attribs[attribName] = attribVal;
				idx = lastQuoteIdx + 1;
			}
		}

        #endregion

        // ------------------
        public static bool WriteEditable
		{
			get
			{
				return _writeEditable;
			}
			set
			{
				_writeEditable = value;
			}
		}

		// ------------------------
		public bool DoubleZip
		{
			get
			{
				return _doubleZip;
			}
			set
			{
				_doubleZip = value;
			}
		}


		// -----------------------
		public static String ByteArrayToString(Byte[] tagBytes, int start, int len)
		{
			return Encoding.UTF8.GetString(tagBytes, start, len);
		}
	} // class Document
#endif
}  // namespace
