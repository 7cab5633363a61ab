/*
 * Holds the root of a parsed XML element tree, an optional map from ID values to elements, and a
 * changed flag, and turns byte buffers into that tree and back. ReadFromBuffer takes the document
 * lock, keeps the input in _buffer with the cursor _bufPos, and skips a BOM, one header and
 * comments. It then creates the head element and has it read itself; the internal Extract* helpers
 * all advance that same cursor and reuse the same scratch buffers, which exist only during a
 * parse. Write takes the same lock, adds an optional header and has the head element write itself.
 * A small XPath subset and zip load and save are built on these calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Core.Sys.MVVM;
using System.Xml;

namespace Core.Sys
{
	namespace ScaledXML
	{
		//////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////
		// Document class
		// Holder class that keeps track of the XML S-tags, is nit quite a DOM
		public class Document : IDbDoc
		{
			/// <summary>
			/// Root of the tree. ReadFromBuffer sets it to null before parsing, and it stays null
			/// after an empty or failed read.
			/// </summary>
			[NotNull]
			private Element _headEle;
			/// <summary>
			/// Maps ID values to elements. AddToHash* create it on first use, and Assign and
			/// ReadFromBuffer set it back to null; the lookup and count methods treat null as
			/// empty.
			/// </summary>
			private Dictionary<string, Element> _hash;
			private bool _changed;
			/// <summary>
			/// Static, so the setting applies to every Document's Write.
			/// </summary>
			private static bool _writeEditable;
			private bool _doubleZip;

			#region Constructor / Destructor

			public Document()
			{
				this._hash = null;
				this._doubleZip = false;
			}

			/// <summary>
			/// The peer's head belongs to the peer, so CopyElement keeps its IDs in this deep copy.
			/// Changed and the user data keep their defaults.
			/// </summary>
			public Document([NotNull] Document peer)
			{
				this._headEle = this.CopyElement(peer._headEle, true);
				this._doubleZip        = peer._doubleZip;
				this._originalHasHeader = peer._originalHasHeader;
				this._originalZipHeader = peer._originalZipHeader;
				this._internalFilename  = peer._internalFilename;
			}

			/// <summary>
			/// The self check keeps the document from replacing its tree with a copy of itself. The
			/// hash is cleared before the copy is made, and the result is flagged as changed.
			/// </summary>
			public void Assign([NotNull] Document peer)
			{
				if (this != peer)
				{
					this._hash = null;
					this._headEle  = this.CopyElement(peer._headEle, true);
					this._changed   = true;
					this._doubleZip = peer._doubleZip;
				}
			}

			/// <summary>
			/// Compares the two head elements through Element.Equals. This is an overload and does
			/// not override object.Equals.
			/// </summary>
			public bool Equals([NotNull] Document peer)
			{
				return this._headEle.Equals(peer._headEle);
			}
			#endregion

			#region User Data

			public object UserData { get; set; }

			/// <summary>
			/// Holds another User Data object.
			/// </summary>
			public object UserData2 { get; set; }

			#endregion

			#region Changed Flag

			public bool Changed
			{
				get { return this._changed; }
				set { this._changed = value; }
			}

			public void ResetChanged()
			{
				this._changed = false;
			}

			internal void SetChanged()
			{
				this._changed = true;
			}
			#endregion

			#region Element Creation Calls

			[NotNull]
			public Element CreateElement()
			{
				return new Element(this);
			}

			[NotNull]
			public Element CreateElement(XMLTag tag)
			{
				// The element is owned by this document but has no parent until it is attached
				// somewhere.
				return new Element(this) { _tag = tag };
			}

			#endregion
			#region output as whole document string

			/// <summary>
			/// Serializes through the byte-array Write, so the document lock is taken, the header
			/// is included and pretty printing is off.
			/// </summary>
			public override string ToString()
			{
				byte[] handle;
				this.Write(out handle, false, includeHeader: true);
				return ByteArrayToString(handle, 0, handle.Length);
			}

			[NotNull]
			public string ToString(bool includeHeader)
			{
				byte[] handle;
				this.Write(out handle, false, includeHeader);
				return ByteArrayToString(handle, 0, handle.Length);
			}

			/// <summary>
			/// The header is left out, so LoadXml gets only element markup; parse errors from
			/// LoadXml reach the caller.
			/// </summary>
			public System.Xml.XmlDocument ToXmlDocument()
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				string s = this.ToString(false);
				doc.LoadXml(s);
				return doc;
			}
			#endregion

			#region Document Element Access

			[NotNull]
			public Element HeadElement {
				get { return this._headEle; }
				// Any replacement of the root marks the document as changed, including the one
				// made during parsing.
				set { 
					this._headEle = value;
					this.SetChanged();
				}
			}

			[NotNull]
			public Element CopyElement([NotNull] Element ele, bool deep)
			{
				// IDs are carried over only when copying into another document.
				return new Element(ele, deep, doc: this, wipeID: ele._doc == this, excludedTags: null);
			}
			/// <summary>
			/// Follows the same ID rule as the two-argument overload and passes excludedTags on to
			/// Element's copy constructor.
			/// </summary>
			[NotNull]
			public Element CopyElement([NotNull] Element ele, bool deep, List<XMLTag> excludedTags)
			{
				return new Element(ele, deep, doc: this, wipeID: ele._doc == this, excludedTags: excludedTags);
			}

			/// <summary>
			/// IDs are kept even when the copy stays in the same document, so two elements can then
			/// carry the same ID value.
			/// </summary>
			[NotNull]
			public Element CopyElementWithID([NotNull] Element ele, bool deep)
			{
				return new Element(ele, deep, doc: this, wipeID: false, excludedTags: null);
			}

			/// <summary>
			/// Re-points the owner of the element and all its descendants, depth first. It leaves
			/// parents and the ID hash as they are.
			/// </summary>
			public void AbsorbElement([NotNull] Element ele)
			{

				ele._doc = this;
				for (Element child = ele.FirstChild; child != null; child = child.NextSib)
					this.AbsorbElement(child);
			}

			/// <summary>
			/// A null element is ignored. An element that has a parent, or that is the head, causes
			/// an exception; any other element passes the check.
			/// </summary>
			public void DestroyUnattachedElement(Element ele)
			{
				if (ele == null)
					return;

				//If parent is not null and the _headEle then this element is still attached
				if (ele._parent != null || ele == this._headEle)
					throw new Exception("Cannot destroy attached element");
			}
			#endregion

			#region Element ID Tag Hash List

			public Element GetElementFromIDTag([NotNull] string id)
			{
				Element ele;
				if (this._hash != null && this._hash.TryGetValue(id, out ele))
					return ele;

				return null;
			}

			public int CountElementsWithID()
			{
				if (this._hash == null)
					return 0;
				return this._hash.Count;
			}

			/// <summary>
			/// Elements whose ID value is null are not stored. A later element with the same ID
			/// replaces the earlier entry.
			/// </summary>
			internal void AddToHash([NotNull] Element ele)
			{
				if (this._hash == null)
					this._hash = new Dictionary<string, Element>();

				string id = ele.GetIDValue();
				if (id != null)
					this._hash[id] = ele;
			}

			/// <summary>
			/// Same as AddToHash, except that the ID is read through GetIDValueNoLock.
			/// </summary>
			internal void AddToHashNoLock([NotNull] Element ele)
			{
				if (this._hash == null)
					this._hash = new Dictionary<string, Element>();

				string id = ele.GetIDValueNoLock();
				if (id != null)
					this._hash[id] = ele;
			}

			internal void AddToHash(Element ele, [NotNull] string id)
			{
				if (this._hash == null)
					this._hash = new Dictionary<string, Element>();

				this._hash[id] = ele;
			}

			/// <summary>
			/// The entry is found through the element's current ID value. If the ID has changed
			/// since the element was added, the entry under the old value stays.
			/// </summary>
			internal void RemoveFromHash([NotNull] Element ele)
			{
				string id = ele.GetIDValue();
				if (id != null)
					this._hash.Remove(id);
			}

			internal void RemoveFromHashNoLock([NotNull] Element ele)
			{
				string id = ele.GetIDValueNoLock();
				if (id != null)
					this._hash.Remove(id);
			}

			internal void RemoveFromHash([NotNull] string id)
			{
				this._hash.Remove(id);
			}
			#endregion

			#region Document Locking
			//Document locking
			private readonly object _modifyLock = new object();
			/// <summary>
			/// Monitor locks are reentrant, so the same thread may nest calls. Each LockDocument
			/// needs a matching UnLockDocument.
			/// </summary>
			internal void LockDocument()
			{
				Monitor.Enter(this._modifyLock);
			}
			internal void UnLockDocument()
			{
				Monitor.Exit(this._modifyLock);
			}
			#endregion

			#region Document Save / Write

			/// <summary>
			/// FileMode.Create truncates an existing file. The written length becomes the size hint
			/// for the next in-memory Write.
			/// </summary>
			public void Write(string xmlFilename, bool prettyPrint, bool includeHeader)
			{
				using (FileStream stream = new FileStream(xmlFilename, FileMode.Create, FileAccess.Write))
				{
					this.Write(stream, prettyPrint, includeHeader);
					this._bufLen = (int)stream.Length;
				}
			}

			public void Write(out byte[] bArray, bool prettyPrint, bool includeHeader)
			{
				// The stream's starting capacity comes from the length of the previous write or
				// read, so repeated saves of a similar document rarely need to regrow.
				using (MemoryStream stream = new MemoryStream(SysMath.RoundUpToPowerOf2(this._bufLen)))
				{
					this.Write(stream, prettyPrint, includeHeader);
					bArray = stream.ToArray();

					this._bufLen = bArray.Length; //Save out a hint for the next write buffer size
				}
			}

			public void Write([NotNull] Stream stream, bool prettyPrint, bool includeHeader)
			{
				this.LockDocument();
				try
				{
					// Resets the duplicate-attribute report for this write and creates the scratch
					// tag list once.
					if (this.DupeAttrCheck == null) this.DupeAttrCheck = new List<XMLTag>(20);
					this.DuplicateAttributesSaveError = string.Empty;
					if (includeHeader)
					{
						byte[] b = UTF8Encoding.UTF8.GetBytes(@"<?xml version='1.0' encoding='UTF-8' ?>");
						stream.Write(b, 0, b.Length);
					}
					// Sets the indent mode for the write: 1 for pretty printing, 0 when the static
					// WriteEditable is set, and -99999 otherwise.
					this._indentLev = prettyPrint ? 1 : (WriteEditable ? 0 : -99999);
					if (this._headEle != null) this._headEle.Write(stream);

					// The check runs after the whole tree has gone to the stream, so the output is
					// already written when this throws. It throws only when duplicates were
					// recorded and the CheckDupeAttr registry value is non-empty.
					bool doThrow = this.DuplicateAttributesSaveError.Length > 0 && !string.IsNullOrEmpty(Registry.GetRegistryValue("", "CheckDupeAttr"));
					if (doThrow) throw new Exception("Duplicate Attributes:\n" + this.DuplicateAttributesSaveError);
				}
				finally
				{
					this.UnLockDocument();
				}
			}
			#endregion

			#region Document Load / Read

			public bool ReadFromFile(string xmlFilename)
			{
				// Reads the whole file into memory, then parses it with fix off.
				using (FileStream fs = new FileStream(xmlFilename, FileMode.Open, FileAccess.Read))
				{
					int fileLength = (int)fs.Length;
					byte[] bytes = new byte[fileLength];
					fs.Read(bytes, 0, fileLength);
					return this.ReadFromBuffer(bytes);
				}
			}

			/// <summary>
			/// Returns true for a parsed document and also for an empty buffer, which leaves no
			/// head element. Input that is only whitespace or comments returns false. If trailing
			/// content follows the root, the head element is kept but false is returned.
			/// </summary>
			public bool ReadFromBuffer([NotNull] byte[] buffer, bool fix = false)
			{
				this.LockDocument();
				try
				{
					this._headEle = null;
					this._hash = null;
					if (buffer.Length == 0)
					{
						this._buffer = null;
						return true;
					}
					this._buffer = buffer;
					this._bufLen = buffer.Length;
					this._bufPos = 0;

					// A leading BOM stops this skip, because its bytes are all above 32; the BOM
					// check below then steps over it.
					this.SkipWhitespace();
					if (this._bufPos >= this._bufLen)
					{
						this._buffer = null;
						return false;
					}

					//check for utf8 BOM header
					if (this.ByteAt(0) == 0xef && this.ByteAt(1) == 0xbb && this.ByteAt(2) == 0xbf)
						this._bufPos += 3;

					//Check for headers <?  or <!
					if ((this.ByteAt(0) == '<') && ((this.ByteAt(1) == '?') || (this.ByteAt(1) == '!')))
					{
						// Recorded so that SaveZip writes a header back. The scan stops at the
						// first '>', so "<?xml version='1.0'?>" is consumed whole.
						this._originalHasHeader = true;
						while (this._buffer[this._bufPos] != '>')
						{
							this._bufPos++;
							if (this._bufPos >= this._bufLen)
							{
								this._buffer = null;
								return false;
							}
						}
						this._bufPos++;
					}

					this.SkipWhitespace();
					if (this._bufPos >= this._bufLen)
					{
						this._buffer = null;
						return false;
					}

					//The first element must be a element, no white space, etc
					if (this._buffer[this._bufPos] == '<')
					{
						// _valBuf uses the current _valBufSize, which keeps any growth from
						// earlier parses. The 256-byte name buffer matches the 254-byte cap in
						// ExtractName.
						this._valBuf     = new byte[this._valBufSize];
						this._nameBuffer = new byte[256];

						Element ele = this.CreateElement();
						this.HeadElement = ele;
						// Element.ReadFromBuffer advances this document's shared cursor; whatever
						// it leaves unread is checked below.
						ele.ReadFromBuffer(fix);

						this.SkipWhitespace();
						// Only whitespace and comments may follow the root element.
						if (this._bufPos < this._bufLen) // Should be at end
						{
							this._buffer = null;
							this._valBuf = null;
							return false;
						}
						this._buffer = null;
						this._valBuf = null;
						this._nameBuffer = null;
						// Clears the flag that the HeadElement setter raised above, so a fresh
						// load reads as unchanged.
						this.ResetChanged();
						return true;
					}
					this._buffer = null;
					return false;

				}
				finally
				{
					this.UnLockDocument();
				}
			}

			public bool ReadFromString([NotNull] string str, bool fix = false)
			{
				byte[] buffer = UTF8Encoding.UTF8.GetBytes(str);
				return this.ReadFromBuffer(buffer, fix);
			}

			/// <summary>
			/// Bytes 0 through 32 count as whitespace, so control characters are skipped too. A
			/// "&lt;!--" comment is skipped up to its "--&gt;". If the comment is never closed, the
			/// cursor is left at the end of the buffer.
			/// </summary>
			internal void SkipWhitespace()
			{
				while (this._bufPos < this._buffer.Length)
				{
					byte b = this._buffer[this._bufPos];
					if (b >= 0 && b <= 32)
						this._bufPos++;
					else if (this._buffer[this._bufPos] == '<' && this.ByteAt(1) == '!' &&
							 this.ByteAt(2) == '-' && this.ByteAt(3) == '-')
					{
						this._bufPos += 4;
						while (this.ByteAt(0) != '-' || (this.ByteAt(1) != '-' || this.ByteAt(2) != '>'))
						{
							this._bufPos++;
							if (this._bufPos >= this._bufLen)
								return;
						}
						this._bufPos += 3;
					}
					else
						return;
				}
			}

			/// <summary>
			/// Puts the name bytes in _nameBuffer and _nameLength. For "abc=" the name is "abc" and
			/// the cursor is left on '='. A name longer than 254 bytes, or one that runs to the end
			/// of the buffer, gives length 0.
			/// </summary>
			internal void ExtractName()
			{
				this.SkipWhitespace();
				this._nameLength = 0;

				while (this._bufPos < this._buffer.Length)
				{
					byte b = this._buffer[this._bufPos];
					if (b >= 0 && b <= 32)
					{
						this.SkipWhitespace();
						return;
					}
					if (b == '>' || b == '/' || b == '&' || b == '=')  //Inline attribute assignments broke XPath lookups and DocFix with .Assigns in ScripEdit
						return;

					this._nameBuffer[this._nameLength++] = b;
					if (this._nameLength > 254)
					{
						this._nameLength = 0;
						return;
					}
					this._bufPos++;
				}
				this._nameLength = 0;
			}

			/// <summary>
			/// Called with the position on '&amp;'; it leaves the position on the closing ';' so
			/// the caller's increment moves past it. Numeric references are read as decimal, or as
			/// hexadecimal after an 'x', so "&amp;#65;" and "&amp;#x41;" give 'A'.
			/// </summary>
			internal char ExtractTranslatedChar()
			{
				byte b = this.ByteAt(1);
				if (b == '#')
				{
					this._bufPos += 2;
					int ret = 0;
					byte nb;
					// A hex reference has one extra byte, the 'x', to step over before the digits.
					bool hex = this.ByteAt(0) == 'x' || this.ByteAt(0) == 'X';
					if (hex) this._bufPos++;
					while (this._bufPos < this._buffer.Length && (nb = this._buffer[this._bufPos]) != ';')
					{
						if (nb >= '0' && nb <= '9')
						{
							// Each decimal digit shifts the value one place in the current base.
							// Any other character is skipped.
							ret *= hex ? 16 : 10;
							ret += nb - '0';
						}
						else if (hex && (nb | 0x20) >= 'a' && (nb | 0x20) <= 'f')
						{
							// OR-ing with 0x20 folds 'A'..'F' to lower case, so "&#xFF;" gives
							// 15*16+15 = 255.
							ret = ret * 16 + (nb | 0x20) - 'a' + 10;
						}
						this._bufPos++;
					}
					return (char)ret;
				}
				else
				{
					// The named entities are matched byte by byte, and each branch leaves the
					// cursor on the closing ';'. On an unknown entity the cursor stays on '&', so
					// the caller's increment passes only the '&' and the rest is read as plain
					// text.
					byte b2 = this.ByteAt(2);
					byte b3 = this.ByteAt(3);
					if (b == 'l' && b2 == 't' && b3 == ';')
					{
						this._bufPos += 3;
						return '<';
					}
					else if (b == 'g' && b2 == 't' && b3 == ';')
					{
						this._bufPos += 3;
						return '>';
					}
					else
					{
						byte b4 = this.ByteAt(4);
						if (b == 'a' && b2 == 'm' && b3 == 'p' && b4 == ';')
						{
							this._bufPos += 4;
							return '&';
						}
						else
						{
							byte b5 = this.ByteAt(5);
							if (b == 'a' && b2 == 'p' && b3 == 'o' && b4 == 's' && b5 == ';')
							{
								this._bufPos += 5;
								return '\'';
							}
							else if (b == 'q' && b2 == 'u' && b3 == 'o' && b4 == 't' && b5 == ';')
							{
								this._bufPos += 5;
								return '\"';
							}
						}
					}
				}

				//something is wrong - Found an ampersand, look ahead, not valid code "&#xxx;" or "&lt;" make a break and drop out
				return ' ';
			}

			/// <summary>
			/// Returns the shared _valBuf itself, with the used length in len, so the bytes must be
			/// taken before the next extraction overwrites them. Either quote kind opens the value,
			/// and the other kind inside it is kept as is. Null with length 0 means there was no
			/// opening quote, a bare '&lt;' or '&gt;' appeared without fix, or the buffer ended
			/// first.
			/// </summary>
			internal byte[] ExtractAttrValue(out int len, bool fix = false)
			{
				this.SkipWhitespace();
				byte quoteChar = this.ByteAt(0);
				if (quoteChar != '\"' && quoteChar != '\'')
				{
					len = 0;
					return null;
				}

				this._bufPos++;
				int curPos = 0;
				while (this._bufPos < this._buffer.Length)
				{
					// Growing while one byte is still free keeps the single-byte writes below in
					// range.
					if (curPos >= this._valBufSize - 1)
					{
						this.ResizeValueBuffer();
					}

					byte c = this._buffer[this._bufPos];
					if (c == '&')  // Translated char
						this.FillFromNextTranslatedChar(ref curPos);
					else if (c == quoteChar)
					{
						this._bufPos++;
						len = curPos;
						return this._valBuf;
					}
					//In Attribute values, don't allow ever a '<' or '>' in the attr value only in the element is allowed
					else if (c == '<' || c == '>')
					{
						if (fix) // Change char to sXMLTranslatedChar and then append that list as chars instead of one char
						{
							// The escaped form needs four bytes, so the buffer grows earlier than
							// for a single byte.
							if (curPos >= this._valBufSize - 4) // Four extra chars for &gt; or &lt;
							{
								this.ResizeValueBuffer();
							}
							this._valBuf[curPos] = (byte)'&';
							this._valBuf[curPos + 1] = (c == '>') ? (byte)'g' : (byte)'l';
							this._valBuf[curPos + 2] = (byte)'t';
							this._valBuf[curPos + 3] = (byte)';';
							curPos += 4;
						}
						else
						{
							len = 0;
							return null;
						}
					}
					else
						this._valBuf[curPos++] = c;

					this._bufPos++;
				}
				len = 0;
				return null;
			}

			/// <summary>
			/// ASCII results take one byte. Others are stored as UTF-8, so "&amp;#233;" becomes two
			/// bytes, and the loop grows the buffer until they fit.
			/// </summary>
			private void FillFromNextTranslatedChar(ref int curPos)
			{
				char c = this.ExtractTranslatedChar();
				if (c < 0x80)
				{
					this._valBuf[curPos++] = (byte)c;
					return;
				}
				char[] chArray = new char[] { c };
				byte[] utf8Arr = UTF8Encoding.UTF8.GetBytes(chArray);
				while (curPos + utf8Arr.Length >= this._valBufSize)
					this.ResizeValueBuffer();
				for (int i = 0; i < utf8Arr.Length; i++)
					this._valBuf[curPos++] = utf8Arr[i];
			}

			/// <summary>
			/// Leading whitespace is skipped, but trailing whitespace is kept. The cursor stops on
			/// the '&lt;' that ends the text, and the text is returned as a fresh copy. Null means
			/// no '&lt;' was found.
			/// </summary>
			internal byte[] ExtractContentValue()
			{
				this.SkipWhitespace();
				int len = 0;
				while (this._bufPos < this._buffer.Length)
				{
					if (len >= this._valBufSize - 1)
					{
						this.ResizeValueBuffer();
					}
					byte b = this._buffer[this._bufPos];
					if (b == '<')
					{
						byte[] a = new byte[len];
						Buffer.BlockCopy(this._valBuf, 0, a, 0, len);
						return a;
					}
					else if (b == '&')
					{
						this.FillFromNextTranslatedChar(ref len);
					}
					else
						this._valBuf[len++] = b;
					this._bufPos++;
				}
				return null;
			}

			/// <summary>
			/// Copies bytes up to "]]&gt;" and steps past it, returning a fresh array, or null if
			/// the terminator never comes. A backslash followed by two hex digits becomes one byte,
			/// and so does a doubled backslash followed by two hex digits. Any other backslash is
			/// copied as is.
			/// </summary>
			internal byte[] ExtractCDataValue()
			{
				int len = 0;
				while (this._bufPos < this._buffer.Length)
				{
					if (len >= this._valBufSize - 1)
						this.ResizeValueBuffer();

					if (this._buffer[this._bufPos] == ']' && this.ByteAt(1) == ']' && this.ByteAt(2) == '>')
					{
						this._bufPos += 3;
						byte[] a = new byte[len];
						Buffer.BlockCopy(this._valBuf, 0, a, 0, len);
						return a;
					}

					if (this._buffer[this._bufPos] == '\\' && IsEscapedValue(this._buffer, this._bufPos))
					{
						// For a doubled backslash, moving one byte forward lines the hex digits up
						// at the same offsets as in the single form.
						if (this._buffer[this._bufPos + 1] == '\\')
							this._bufPos++;

						byte b = this._buffer[this._bufPos + 1];
						byte ll;
						if (b >= 'A' && b <= 'F')
							ll = (byte)(b - 'A' + 10);
						else if (b >= 'a' && b <= 'f')
							ll = (byte)(b - 'a' + 10);
						else
							ll = (byte)(b - '0');

						b = this._buffer[this._bufPos + 2];
						byte lr;
						if (b >= 'A' && b <= 'F')
							lr = (byte)(b - 'A' + 10);
						else if (b >= 'a' && b <= 'f')
							lr = (byte)(b - 'a' + 10);
						else
							lr = (byte)(b - '0');

						// Combines the two hex digits into one byte, so "\7F" gives 7*16+15 = 127.
						this._valBuf[len++] = (byte)(ll * 16 + lr);
						this._bufPos += 3;
					}
					else
					{
						this._valBuf[len++] = this._buffer[this._bufPos];
						this._bufPos++;
					}
				}
				return null;
			}

			/// <summary>
			/// A escaped value is \xx, where x is a hex digt. xx is assumed to be only 0..255,
			/// and characters larger than a byte are stored as UTF8 multi bytes, so each byte
			/// is encoded as an escaped literal
			/// </summary>
			internal static bool IsEscapedValue([NotNull] byte[] data, int pos)
			{
				// At least two bytes must follow pos, or three for the doubled form, so the reads
				// below stay inside the array.
				if (pos + 2 >= data.Length)
					return false;

				byte b = data[pos + 1];
				byte b2 = data[pos + 2];

				if (b == '\\')
				{
					if (pos + 3 >= data.Length)
						return false;
					b = b2;
					b2 = data[pos + 3];
				}

				//First character after backslash must be 0-9, A-F, or a-f
				if ((b >= 'A' && b <= 'F') || (b >= 'a' && b <= 'f') || (b >= '0' && b <= '9'))
				{
					if ((b2 >= 'A' && b2 <= 'F') || (b2 >= 'a' && b2 <= 'f') || (b2 >= '0' && b2 <= '9'))
						return true;
				}
				return false;
			}

			/// <summary>
			/// Positions outside the buffer read as 0. Look-ahead near the end therefore never
			/// throws, and 0 matches none of the characters it is compared against.
			/// </summary>
			private byte ByteAt(int offset)
			{
				int pos = this._bufPos + offset;
				return (pos >= 0 && pos < this._buffer.Length) ? this._buffer[pos] : (byte)0;
			}

			/// <summary>
			/// Doubles the capacity and keeps the bytes already written. The larger size stays in
			/// _valBufSize for later parses.
			/// </summary>
			private void ResizeValueBuffer()
			{
				this._valBufSize <<= 1;
				byte[] newVal = new byte[this._valBufSize];
				this._valBuf.CopyTo(newVal, 0);
				this._valBuf = newVal;
			}
			#endregion

			/// <summary>
			/// Searches the head element and then each following sibling, and returns the first
			/// non-null result of RecursiveFindElement.
			/// </summary>
			public Element FindXMLChildElement(XMLTag tag, string type)
			{
				Element matchingEle = this.HeadElement;
				Element ret = null;
				for (; (ret == null) && (matchingEle != null); matchingEle = matchingEle.NextSib)
					ret = matchingEle.RecursiveFindElement(tag, type);
				return ret;
			}

			//////////////////////////
			#region XPath Access

			public Element SelectSingleNode([NotNull]string xPath)
			{
				// Each path step is /name, optionally with [@attr="value" ...] using double
				// quotes. The first step must match the head element's name. For
				// "/root/item[@id=\"3\"]" the result is the first child of root named item whose
				// id is "3"; if the path is malformed, null is returned.
				string eleName;
				SysSortedList<string, string> attribs;
				string remainder;
				if (!GetXpathPieces(xPath, out eleName, out attribs, out remainder))
				{
					return null;
				}

				return SelectSingleNode(this.HeadElement, eleName, attribs, remainder);
			}

			/// <summary>
			/// Matches the name and every attribute of the current step, then tries each child in
			/// turn with the next step. The search is depth first, and the first complete match
			/// wins.
			/// </summary>
			[return: CanBeNull]
			private static Element SelectSingleNode([NotNull]Element ele, string eleName, SysSortedList<string, string> attribs, string remainder)
			{
				if (ele.Name != eleName)
				{
					return null;
				}

				bool attribsMatch = true;
				if (attribs != null)
				{
					foreach (KeyValuePair<string, string> keyValue in attribs)
					{
						string attribVal;
						// A missing attribute and a different value both reject this element.
						if (!ele.GetStringAttribute(XMLTagStrings.GetTag(keyValue.Key), out attribVal) || keyValue.Value != attribVal)
						{
							attribsMatch = false;
							break;
						}
					}
				}

				if (!attribsMatch)
				{
					return null;
				}

				if (remainder == null)
				{
					return ele;
				}

				string eleNameRemainder;
				SysSortedList<string, string> attribsRemainder;
				string remainderRemainder;
				if (!GetXpathPieces(remainder, out eleNameRemainder, out attribsRemainder, out remainderRemainder))
				{
					return null;
				}

				for (Element child = ele.FirstChild; child != null; child = child.NextSib)
				{
					Element foundEle = SelectSingleNode(child, eleNameRemainder, attribsRemainder, remainderRemainder);
					if (foundEle != null)
					{
						return foundEle;
					}
				}

				return null;
			}

			/// <summary>
			/// Splits off the first step and breaks it into a name and attribute filters; false
			/// when the path has no usable step.
			/// </summary>
			private static bool GetXpathPieces(
				[NotNull]string xPath,
				out string eleName,
				out SysSortedList<string, string> attribs,
				out string remainder)
			{
				string elePiece;
				if (!GetXPathElement(xPath, out elePiece, out remainder))
				{
					eleName = null;
					attribs = null;
					return false;
				}

				SplitXpathElementPieceIntoEleNameAndAttribs(elePiece, out eleName, out attribs);

				return true;
			}

			/// <summary>
			/// Text before the first slash is ignored. "/a/b/c" gives "a" with remainder "/b/c",
			/// "/a" gives "a" with remainder null, and "a/" returns false.
			/// </summary>
			private static bool GetXPathElement([NotNull]string xPath, out string element, out string remainder)
			{
				// see how many /'s we have
				int firstSlash = xPath.IndexOf('/');
				if ((firstSlash < 0) || (firstSlash == (xPath.Length - 1)))
				{
					element = null;
					remainder = null;
					return false;
				}

				int secondSlash = xPath.IndexOf('/', firstSlash + 1);
				if (secondSlash < 0)
				{
					element = xPath.Substring(firstSlash + 1);
					remainder = null;
				}
				else
				{
					element = xPath.Substring(firstSlash + 1, secondSlash - firstSlash - 1);
					remainder = xPath.Substring(secondSlash);
				}

				return true;
			}

			private static void SplitXpathElementPieceIntoEleNameAndAttribs(
				[NotNull]string elePiece,
				out string eleName,
				out SysSortedList<string, string> attribs)
			{
				int firstOpenBracket = elePiece.IndexOf('[');
				if (firstOpenBracket < 0)
				{
					eleName = elePiece;
					attribs = null;
					return;
				}

				eleName = elePiece.Substring(0, firstOpenBracket);
				int firstCloseBracket = elePiece.IndexOf(']', firstOpenBracket + 1);
				var attribStr = (firstCloseBracket > 0) ?
					elePiece.Substring(firstOpenBracket + 1, firstCloseBracket - firstOpenBracket - 1) : elePiece.Substring(firstOpenBracket + 1);
				SplitXpathAttribs(attribStr, out attribs);
			}

			/// <summary>
			/// Each pair is read as the name between '@' and '=', spaces included, and the text
			/// inside the next two double quotes. The first pair that does not fit this form ends
			/// the scan, and attribs stays null if no pair was found.
			/// </summary>
			private static void SplitXpathAttribs([NotNull]string attribStr, out SysSortedList<string, string> attribs)
			{
				attribs = null;
				int curPos = 0;
				while (true)
				{
					int atPos = attribStr.IndexOf('@', curPos);
					if (atPos < 0)
					{
						return; //done
					}

					int eqPos = attribStr.IndexOf('=', atPos + 1);
					if (eqPos < 0)
					{
						return; //done
					}

					string attribName = attribStr.Substring(atPos + 1, eqPos - atPos - 1);

					int leftQuotePos = attribStr.IndexOf('\"', eqPos + 1);
					if (leftQuotePos < 0)
						return; //done

					int rightQuotePos = attribStr.IndexOf('\"', leftQuotePos + 1);
					if (rightQuotePos < 0)
						return; //done

					string attribVal = attribStr.Substring(leftQuotePos + 1, rightQuotePos - leftQuotePos - 1);

					if (attribs == null)
						attribs = new SysSortedList<string, string>();
					attribs.Add(attribName, attribVal);

					curPos = rightQuotePos + 1;
				}
			}

			#endregion

			#region Public Properties

			public static bool WriteEditable
			{
				get { return _writeEditable; }
				set { _writeEditable = value; }
			}

			internal bool DoubleZip
			{
				get { return this._doubleZip; }
				set { this._doubleZip = value; }
			}

			internal string DuplicateAttributesSaveError { get; set; }

			internal List<XMLTag> DupeAttrCheck { get; set; }

			internal string Culture { get; set; }

			#endregion

			#region Zip Handling
			private string _internalFilename;
			private ZipCentralHeader _originalZipHeader;

			public string InternalFilename
			{
				get { return this._internalFilename; }
				set { this._internalFilename = value; }
			}

			public ZipCentralHeader OriginalZipHeader
			{
				get { return this._originalZipHeader; }
				set { this._originalZipHeader = value; }
			}

			/// <summary>
			/// The compressed bytes and this document go to XactZip.DecompressZip. A null input or
			/// null result gives false; otherwise the result is parsed as a normal buffer.
			/// </summary>
			public bool LoadZip(byte[] bytes)
			{
				if (bytes == null)
					return false;

				bytes = XactZip.DecompressZip(bytes, this);
				if (bytes == null)
					return false;

				return this.ReadFromBuffer(bytes);
			}

			public bool SaveZip(out byte[] bytes)
			{
				// A header is written only if ReadFromBuffer found one in the input or the copy
				// constructor carried the flag over.
				this.Write(out bytes, false, this._originalHasHeader);
				bytes = XactZip.CompressZip(bytes, this);
				return (bytes != null);
			}
			#endregion

			#region private vars

			internal int _indentLev;
			/// <summary>
			/// Parse state shared with the Element readers; _bufLen also serves as the buffer size
			/// hint for Write.
			/// </summary>
			internal byte[] _buffer;
			internal int _bufLen;
			internal int _bufPos;
			internal int _valBufSize = 256;
			internal byte[] _valBuf;
			internal byte[] _nameBuffer;
			internal int _nameLength;
			internal Element _lastEleChangedAttr;
			internal byte[] _lastAttrPool;

			private bool _originalHasHeader;
			#endregion

			public static string ByteArrayToString(byte[] tagBytes, int start, int len)
			{
				return UTF8Encoding.UTF8.GetString(tagBytes, start, len);
			}			
		}// end class Document
	}// end namespace ScaledXML
}// end namespace Core.Sys
