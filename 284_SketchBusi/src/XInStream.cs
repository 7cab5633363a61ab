/*
 * Reads a sketch XML document into a tree of Base objects created through an ObjectsContainer. The
 * constructors find the sketch root element. Read first parses the root's COORDINATE3 children
 * into a shared point table, then hands the root to ReadElement, which calls ReadObject.
 * ReadObject creates each object and lets it pull its own fields back through the ReadField
 * overloads, which all read from the current element; it then recurses into child elements with
 * the new object as active parent. The current element and active parent are saved and restored
 * around each nested read, so callbacks always see the element of the object being read. Static
 * helpers scan a raw document to renumber duplicated label IDs or find the largest ID.
 */
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res.Extras;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Sketch.Busi
{
	/// <summary>
	/// Objects call back into this reader for their fields, and every answer comes from
	/// _pCurElement, so the ReadField calls only make sense during Read or after SetRootToCurrent.
	/// </summary>
	public class XInStream : InStream
	{
		/// <summary>
		/// Points parsed from a COORDINATE3 element; a point attribute that holds a single integer
		/// is an index into this list, resolved by GetPoint.
		/// </summary>
		private PointDs _pCoord3Points;

		/// <summary>
		/// Last COORDINATE3 element handled by ReadCoords, kept so the same element met again among
		/// the children is not parsed twice.
		/// </summary>
		private ISketchXMLElement _pCoords;

		/// <summary>
		/// Element that Read starts from; when it is null, Read returns null.
		/// </summary>
		private ISketchXMLElement _pSketchRoot;

		/// <summary>
		/// Element whose attributes every ReadField overload reads; ReadElement points it at each
		/// nested element and restores it afterwards.
		/// </summary>
		private ISketchXMLElement _pCurElement;

		private ISketchXMLDocument _pDoc;

		protected Base _pRootObject;

		/// <summary>
		/// Parent that new objects are created under; null means the object being read is
		/// top-level.
		/// </summary>
		protected Base _pActiveParent;

		/// <summary>
		/// Supplies a read order to objects whose element has no positive stored one, numbering
		/// them 1, 2, 3 in reading order; it is not reset between calls to Read.
		/// </summary>
		private int _readOrder;

		/// <summary>
		/// Minor version handed to a top-level Document when _useDefaultMinDocVerIfMissing is set;
		/// both are set through SetUseDefaultMinDocVer.
		/// </summary>
		private int _defaultMinorDocVersion;

		private bool _useDefaultMinDocVerIfMissing;


		public bool SimpleFormat
		{
			get;
			set;
		}

		/// <summary>
		/// When true, ReadObject initializes every nested object from the document's user
		/// preferences, and wall openings a second time after their fields are read.
		/// </summary>
		public bool IsFIFImport
		{
			get;
			set;
		}

		/// <summary>
		/// Leaves every field null, so a derived class must supply the root before Read can yield
		/// anything.
		/// </summary>
		protected XInStream()
		{
		}

		public XInStream(ISketchXMLDocument doc)
		{
			_pDoc = doc;
			Initialize();
		}

		/// <summary>
		/// Takes the element as the root directly, with no document and no root detection.
		/// </summary>
		public XInStream(ISketchXMLElement headElement)
		{
			_pSketchRoot = headElement;
		}

		public XInStream(string filename)
		{
			_pDoc = new SketchXMLDocument(filename);
			Initialize();
		}

		public XInStream(MemoryStream stream)
		{
			_pDoc = new SketchXMLDocument(stream);
			Initialize();
		}

		public XInStream(byte[] bytes)
		{
			_pDoc = new Sketch.Interface.SketchXMLDocument(bytes);
			Initialize();
		}

		/// <summary>
		/// A document element named SKETCHDOCUMENT, in any case, is the root. Inside the other
		/// recognized wrapper, the first child with that name is the root, and the root stays null
		/// if there is none.
		/// </summary>
		private void Initialize()
		{
			ISketchXMLElement documentElement = _pDoc.DocumentElement;
			if (documentElement != null)
			{
				string name = documentElement.Name;
				if (string.Compare(name, "SKETCHDOCUMENT", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					_pSketchRoot = documentElement;
				}
				else if (string.Compare(name, "XACTDOC", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					for (ISketchXMLElement sketchXMLElement = documentElement.FirstChild; sketchXMLElement != null; sketchXMLElement = sketchXMLElement.NextSibling)
					{
						name = sketchXMLElement.Name;
						if (string.Compare(name, "SKETCHDOCUMENT", StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							_pSketchRoot = sketchXMLElement;
							break;
						}
					}
				}
				else
				{
					// Any other document element is taken as the root as it stands.
					_pSketchRoot = documentElement;
				}
			}
		}

		/// <summary>
		/// Parses the element's text as whitespace-separated numbers taken three at a time. For
		/// example, "1 2 3 4 5 6 7" yields (1,2,3) and (4,5,6), and the trailing 7 is dropped.
		/// Tokens that fail to parse count as 0. Returns false only for a null element.
		/// </summary>
		private bool ReadCoords(ISketchXMLElement pCoords)
		{
			if (pCoords == null)
			{
				return false;
			}
			// An element without text is recorded as current but leaves the existing point table
			// as it was.
			if (pCoords.Value == null)
			{
				_pCoords = pCoords;
				return true;
			}
			// Read pre-parses coordinate elements, and ReadChildren meets the same element again
			// later; this keeps the table from being rebuilt.
			if (pCoords == _pCoords)
			{
				return true;
			}
			// A fresh list replaces the old one, so when several coordinate elements have text,
			// indexes refer to the last one parsed.
			_pCoord3Points = new PointDs();
			string value = pCoords.Value;
			value = value.Trim();
			int i = 0;
			int num = 0;
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			do
			{
				int j;
				// The scan starts one past the token's first character; the Trim and the
				// whitespace skip below make sure that character is not whitespace.
				for (j = i + 1; j < value.Length && !char.IsWhiteSpace(value[j]); j++)
				{
				}
				string text;
				if (j < value.Length)
				{
					text = value.Substring(i, j - i);
					// Skips the whole run of whitespace so that i lands on the next token's first
					// character or on the end.
					do
					{
						j++;
						if (j >= value.Length)
						{
							break;
						}
					}
					while (char.IsWhiteSpace(value[j]));
				}
				else
				{
					text = value.Substring(i);
				}
                double opdVal;
                double coordValue = ((!SktConvert.StringToDouble(text, out opdVal)) ? 0.0 : opdVal);
				// num cycles 0, 1, 2; the third coordinate completes a point and restarts the
				// cycle.
				switch (num)
				{
				case 0:
					x = coordValue;
					num = 1;
					break;
				case 1:
					y = coordValue;
					num = 2;
					break;
				case 2:
					z = coordValue;
					PointD item = new PointD(x, y, z);
					_pCoord3Points.Add(item);
					num = 0;
					break;
				}
				i = j;
			}
			while (i < value.Length);
			_pCoords = pCoords;
			return true;

		}

		/// <summary>
		/// Coordinate elements go to ReadCoords. SKETCH, SKETCHCDATACHILD and SKETCHCODENAME are
		/// skipped with their subtrees. Anything else is read as an object. Returns true for every
		/// non-null node whatever ReadObject yields, so a child that fails removes only itself and
		/// never fails its parent's ReadChildren.
		/// </summary>
		private bool ReadElement(ISketchXMLElement pNode, ObjectsContainer container)
		{
			string name = pNode.Name;
			if (string.Compare(name, "COORDINATE3", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				return ReadCoords(pNode);
			}
			if (string.Compare(name, "SKETCH", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				return true;
			}
			if (string.Compare(name, "SKETCHCDATACHILD", StringComparison.CurrentCultureIgnoreCase) == 0 || string.Compare(name, "SKETCHCODENAME", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				return true;
			}
			// Restored in finally, so the enclosing object's callbacks read its own attributes
			// again after the nested read, even if an exception escapes.
			ISketchXMLElement pCurElement = _pCurElement;
			try
			{
				_pCurElement = pNode;
				ReadObject(container);
			}
			finally
			{
				_pCurElement = pCurElement;
			}
			return true;
		}

		/// <summary>
		/// When the table is missing or the index is past its end, gives the origin and false.
		/// </summary>
		private bool GetPoint(int index, out PointD pt)
		{
			if (_pCoord3Points != null && index < _pCoord3Points.Count)
			{
				pt = _pCoord3Points[index];
				return true;
			}
			pt = PointD.Origin;
			return false;
		}

		/// <summary>
		/// Hex when the text starts with lowercase "0x": "0x1F" gives 31, and because hex parsing
		/// into int wraps, "0xFFFFFFFF" gives -1. A missing or unparseable attribute returns false.
		/// </summary>
		private bool ReadSFLong(string tag, ref int value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				NumberStyles style = NumberStyles.Integer;
				if (attributeValue.StartsWith("0x"))
				{
					style = NumberStyles.HexNumber;
					attributeValue = attributeValue.Substring(2);
				}
				if (int.TryParse(attributeValue, style, null, out value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// If the collection is really an int[], values are written into it in place, because Add
		/// on an array throws, and more tokens than slots fail. Otherwise each value is appended. A
		/// bad token returns false with the earlier values already stored, and a missing attribute
		/// returns false.
		/// </summary>
		private bool ReadMFInt(string tag, ICollection<int> values)
		{
			int[] array = values as int[];
			int num = 0;
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					int result;
					if (!int.TryParse(token, out result))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(result);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = result;
					}
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same pattern as ReadMFInt for unsigned values; a negative number fails to parse and ends
		/// the read with false.
		/// </summary>
		private bool ReadMFUInt(string tag, ICollection<uint> values)
		{
			uint[] array = values as uint[];
			int num = 0;
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					uint result;
					if (!uint.TryParse(token, out result))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(result);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = result;
					}
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same pattern as ReadMFInt for 64-bit values.
		/// </summary>
		private bool ReadMFLong(string tag, ICollection<long> values)
		{
			long[] array = values as long[];
			int num = 0;
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					long result;
					if (!long.TryParse(token, out result))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(result);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = result;
					}
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same pattern as ReadMFInt, parsing with en-US culture so the decimal separator is always
		/// a dot regardless of the machine's culture.
		/// </summary>
		private bool ReadMFDouble(string tag, ICollection<double> values)
		{
			double[] array = values as double[];
			int num = 0;
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					double result;
					if (!double.TryParse(token, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out result))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(result);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = result;
					}
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fills the collection like ReadMFInt, but splits tokens with the manual whitespace scan
		/// used by ReadCoords instead of PopToken, so tabs, newlines and runs of spaces all
		/// separate IDs.
		/// </summary>
		private bool ReadMFSktID(string tag, ICollection<SktID> values)
		{
			SktID[] array = values as SktID[];
			int num = 0;
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				attributeValue = attributeValue.Trim();
				int tokenStart = 0;
				do
				{
					int j;
					for (j = tokenStart + 1; j < attributeValue.Length && !char.IsWhiteSpace(attributeValue[j]); j++)
					{
					}
					string text;
					if (j < attributeValue.Length)
					{
						text = attributeValue.Substring(tokenStart, j - tokenStart);
						do
						{
							j++;
							if (j >= attributeValue.Length)
							{
								break;
							}
						}
						while (char.IsWhiteSpace(attributeValue[j]));
					}
					else
					{
						text = attributeValue.Substring(tokenStart);
					}
					SktID id = default(SktID);
					if (!IDMethods.TryParse(text, out id))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(id);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = id;
					}
					tokenStart = j;
				}
				while (tokenStart < attributeValue.Length);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Face-ID variant of ReadMFInt, parsing each token with IDMethods.TryParse.
		/// </summary>
		private bool ReadMFLong(string tag, ICollection<SktFaceID> values)
		{
			SktFaceID[] array = values as SktFaceID[];
			int num = 0;
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					SktFaceID id;
					if (!IDMethods.TryParse(token, out id))
					{
						return false;
					}
					if (array == null)
					{
						values.Add(id);
					}
					else
					{
						if (num >= array.Length)
						{
							return false;
						}
						array[num++] = id;
					}
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends every parsed ID; there is no fixed-size case, and a bad token returns false with
		/// the earlier IDs already added.
		/// </summary>
		private bool ReadMFLong(string tag, SktIDs values)
		{
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				string token = Global.PopToken(ref text, ' ');
				while(token.Length > 0)
				{
					SktID id = default(SktID);
					if (!IDMethods.TryParse(token, out id))
					{
						return false;
					}
					values.Add(id);
					token = Global.PopToken(ref text, ' ');
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Handles IDs of the form SKT plus a number. The first pass stores, per number, its
		/// occurrences minus one and tracks the largest number. The second pass gives every
		/// SKETCHCDATACHILD whose number repeats a new ID above the largest. Example: SKT5 on two
		/// such elements with largest 9 gives pIds[5]=1, and they become SKT10 and SKT11.
		/// </summary>
		private static void FixDupLabelIDsRecursive(ISketchXMLElement pEle, Dictionary<int, int> pIds, bool firstPass, ref int largestID)
		{
			// Coordinate and paste-info subtrees are skipped in both passes; names here are
			// compared exactly, case included.
			if (pEle.Name == "COORDINATE3" || pEle.Name == "SKETCHLINEITEMPASTEINFO")
			{
				return;
			}
			if (firstPass || pEle.Name == "SKETCHCDATACHILD")
			{
				string iDValue = pEle.GetIDValue();
				if (iDValue != null && iDValue.StartsWith("SKT"))
				{
					int num;
					if (int.TryParse(iDValue.Remove(0, "SKT".Length), out num))
					{
						int value;
						if (pIds.TryGetValue(num, out value))
						{
							if (firstPass)
							{
								value++;
							}
							else if (value > 0)
							{
								// The count is never lowered, so the first holder of a repeated
								// number is renamed too.
								largestID++;
								pEle.SetAttributeValue("id", "SKT" + largestID);
							}
						}
						if (firstPass)
						{
							if (num > largestID)
							{
								largestID = num;
							}
							pIds[num] = value;
						}
					}
				}
			}
			for (ISketchXMLElement sketchXMLElement = pEle.FirstChild; sketchXMLElement != null; sketchXMLElement = sketchXMLElement.NextSibling)
			{
				FixDupLabelIDsRecursive(sketchXMLElement, pIds, firstPass, ref largestID);
			}
		}

		/// <summary>
		/// Depth-first maximum over every SKT-numbered ID in the subtree, coordinate elements
		/// included; IDs whose remainder is not an integer are ignored.
		/// </summary>
		private static void GetLargestID(ISketchXMLElement pEle, ref int largestID)
		{
			string iDValue = pEle.GetIDValue();
			if (iDValue != null && iDValue.StartsWith("SKT"))
			{
				int num;
				if (int.TryParse(iDValue.Remove(0, "SKT".Length), out num) && num > largestID)
				{
					largestID = num;
				}
			}
			for (ISketchXMLElement sketchXMLElement = pEle.FirstChild; sketchXMLElement != null; sketchXMLElement = sketchXMLElement.NextSibling)
			{
				GetLargestID(sketchXMLElement, ref largestID);
			}
		}

		/// <summary>
		/// Clears the root and parent so each call starts a new tree. Coordinate children of the
		/// root are parsed before any object, so point indexes resolve while objects read their
		/// fields. Returns the top-level object, or null when there is no root or it failed to
		/// read.
		/// </summary>
		public Base Read(ObjectsContainer container)
		{
			_pRootObject = null;
			_pActiveParent = null;
			if (_pSketchRoot != null)
			{
				for (ISketchXMLElement sketchXMLElement = _pSketchRoot.FirstChild; sketchXMLElement != null; sketchXMLElement = sketchXMLElement.NextSibling)
				{
					if (string.Compare(sketchXMLElement.Name, "COORDINATE3", StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						ReadCoords(sketchXMLElement);
					}
				}
				// The root is itself read as an object, its type coming from its name without the
				// SKETCH prefix.
				ReadElement(_pSketchRoot, container);
			}
			return _pRootObject;
		}

		/// <summary>
		/// Accepts "true" or "false" in any case, or a string made only of decimal digits where
		/// non-zero means true: "2" gives true, "00" gives false. Anything else, including "-1" and
		/// the empty string, returns false and leaves value unchanged.
		/// </summary>
		public bool ReadBool(string tag, ref bool value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				string text = attributeValue;
				if (string.Compare(text, "true", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					value = true;
					return true;
				}
				if (string.Compare(text, "false", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					value = false;
					return true;
				}
				for (int i = 0; i < text.Length; i++)
				{
					if (!char.IsDigit(text[i]))
					{
						break;
					}
					int num;
					if (i == text.Length - 1 && int.TryParse(text, out num))
					{
						value = num != 0;
						return true;
					}
				}
			}
			return false;
		}

		public bool ReadField(string tag, ref int value)
		{
			return ReadSFLong(tag, ref value);
		}

		/// <summary>
		/// Same hex-prefix handling as ReadSFLong, for 64-bit values.
		/// </summary>
		public bool ReadField(string tag, ref long value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				NumberStyles style = NumberStyles.Integer;
				if (attributeValue.StartsWith("0x"))
				{
					style = NumberStyles.HexNumber;
					attributeValue = attributeValue.Substring(2);
				}
				if (long.TryParse(attributeValue, style, null, out value))
				{
					return true;
				}
			}
			return false;
		}

		public bool ReadField(string tag, ref SktID value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null && IDMethods.TryParse(attributeValue, out value))
			{
				return true;
			}
			return false;
		}

		public bool ReadField(string tag, ref SktFaceID value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null && IDMethods.TryParse(attributeValue, out value))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes the prefix if present, then parses decimal only: "SKT12" with prefix "SKT" gives
		/// 12, and text without the prefix is parsed as it stands.
		/// </summary>
		public bool ReadField(string tag, string prefix, ref int value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				if (attributeValue.StartsWith(prefix))
				{
					attributeValue = attributeValue.Remove(0, prefix.Length);
				}
				if (int.TryParse(attributeValue, out value))
				{
					return true;
				}
			}
			return false;
		}

		public bool ReadField(string tag, string prefix, ref long value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				if (attributeValue.StartsWith(prefix))
				{
					attributeValue = attributeValue.Remove(0, prefix.Length);
				}
				if (long.TryParse(attributeValue, out value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ReadObject reads each object's ID through this overload with the SKT prefix.
		/// </summary>
		public bool ReadField(string tag, string prefix, ref SktID value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				if (attributeValue.StartsWith(prefix))
				{
					attributeValue = attributeValue.Remove(0, prefix.Length);
				}
				if (IDMethods.TryParse(attributeValue, out value))
				{
					return true;
				}
			}
			return false;
		}

		public bool ReadField(string tag, string prefix, ref SktFaceID value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				if (attributeValue.StartsWith(prefix))
				{
					attributeValue = attributeValue.Remove(0, prefix.Length);
				}
				if (IDMethods.TryParse(attributeValue, out value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Parses with en-US culture and NumberStyles.Any, so the decimal separator is always a
		/// dot.
		/// </summary>
		public bool ReadField(string tag, ref double value)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null && double.TryParse(attributeValue, NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out value))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Hex after a lowercase "0x", decimal otherwise; a minus sign or overflow makes it fail.
		/// </summary>
		public bool ReadField(string tag, ref uint value)
		{
			string text = _pCurElement.GetAttributeValue(tag);
			if (text == null)
			{
				return false;
			}
			NumberStyles style = NumberStyles.Integer;
			if (text.IndexOf("0x") == 0)
			{
				style = NumberStyles.HexNumber;
				text = text.Substring(2);
			}
			return uint.TryParse(text, style, null, out value);
		}

		/// <summary>
		/// After the prefix is removed, text starting with "0x" goes to Convert.ToUInt32 with base
		/// 16, which accepts that prefix. Other text is converted only when every character is a
		/// digit. Overflow or bad hex is caught and returns false, and empty text returns false.
		/// </summary>
		public bool ReadField(string tag, string prefix, ref uint value)
		{
			string text = _pCurElement.GetAttributeValue(tag);
			if (text != null)
			{
				if (string.Compare(text, 0, prefix, 0, prefix.Length) == 0)
				{
					text = text.Remove(0, prefix.Length);
				}
				if (text.IndexOf("0x") == 0)
				{
					try
					{
						value = Convert.ToUInt32(text, 16);
						return true;
					}
					catch (Exception)
					{
						return false;
					}
				}
				for (int i = 0; i < text.Length; i++)
				{
					if (!char.IsDigit(text[i]))
					{
						break;
					}
					if (i == text.Length - 1)
					{
						try
						{
							value = Convert.ToUInt32(text);
							return true;
						}
						catch (Exception)
						{
							return false;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Decodes the five XML entities with &amp;amp; last, so "&amp;amp;lt;" ends as the literal
		/// "&amp;lt;" rather than "&lt;". A present but empty attribute succeeds with an empty
		/// string.
		/// </summary>
		public bool ReadField(string tag, ref string str)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue != null)
			{
				if (!string.IsNullOrEmpty(attributeValue))
				{
					attributeValue = attributeValue.Replace("&quot;", "\"");
					attributeValue = attributeValue.Replace("&apos;", "'");
					attributeValue = attributeValue.Replace("&lt;", "<");
					attributeValue = attributeValue.Replace("&gt;", ">");
					attributeValue = attributeValue.Replace("&amp;", "&");
				}
				str = attributeValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// One token is an index into the coordinate table. Three tokens are literal x y z, each 0
		/// when unparseable. Splitting is on single spaces, so a doubled space adds an empty token
		/// and changes the count. Any count other than one or three returns false.
		/// </summary>
		public bool ReadField(string tag, ref PointD point)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (string.IsNullOrEmpty(attributeValue))
			{
				return false;
			}
			char[] separator = new char[1] { ' ' };
			string[] array = attributeValue.Split(separator);
			if (array.Length == 0)
			{
				return false;
			}
			if (array.Length == 1)
			{
				int result;
				if (int.TryParse(array[0], out result))
				{
					return GetPoint(result, out point);
				}
			}
			else if (array.Length == 3)
			{
                double opdVal;
                point = new PointD((!SktConvert.StringToDouble(array[0], out opdVal)) ? 0.0 : opdVal, (!SktConvert.StringToDouble(array[1], out opdVal)) ? 0.0 : opdVal, (!SktConvert.StringToDouble(array[2], out opdVal)) ? 0.0 : opdVal);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resolves each index into a temporary geometry and copies it into points only when every
		/// index resolves, so a failure leaves points untouched.
		/// </summary>
		public bool ReadField(string tag, GeomD points)
		{
			GeomD geomD = new GeomD();
			List<int> list = new List<int>();
			if (!ReadMFInt(tag, list))
			{
				return false;
			}
			for (int i = 0; i < list.Count; i++)
			{
				PointD pt;
				if (!GetPoint(list[i], out pt))
				{
					return false;
				}
				geomD.AddPoint(pt);
			}
			points.Set(geomD);
			return true;
		}

		public bool ReadField(string tag, ICollection<int> values)
		{
			return ReadMFInt(tag, values);
		}

		public bool ReadField(string tag, ICollection<uint> values)
		{
			return ReadMFUInt(tag, values);
		}

		public bool ReadField(string tag, ICollection<long> values)
		{
			return ReadMFLong(tag, values);
		}

		public bool ReadField(string tag, ICollection<double> values)
		{
			return ReadMFDouble(tag, values);
		}

		public bool ReadField(string tag, ICollection<SktID> ids)
		{
			return ReadMFSktID(tag, ids);
		}

		public bool ReadField(string tag, ICollection<SktFaceID> ids)
		{
			return ReadMFLong(tag, ids);
		}

		public bool ReadField(string tag, SktIDs ids)
		{
			return ReadMFLong(tag, ids);
		}

		/// <summary>
		/// Reads the text of the first child element with that name rather than an attribute. An
		/// empty child gives an empty string, and &amp;#13; becomes a newline.
		/// </summary>
		public bool ReadEditorText(ref string str, string name)
		{
			ISketchXMLElement firstChildByName = _pCurElement.GetFirstChildByName(name);
			if (firstChildByName != null)
			{
				str = firstChildByName.Value;
				if (str == null)
				{
					str = string.Empty;
				}
				else
				{
					str = str.Replace("&#13;", "\n");
					str = str.Replace("&apos;", "'");
					str = str.Replace("&quot;", "\"");
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Needs exactly four single-space-separated en-US numbers; any other count or a bad number
		/// returns false and leaves eq unchanged.
		/// </summary>
		public bool ReadField(string tag, ref PlaneEq eq)
		{
			string attributeValue = _pCurElement.GetAttributeValue(tag);
			if (attributeValue == null)
			{
				return false;
			}
			char[] separator = new char[1] { ' ' };
			string[] array = attributeValue.Split(separator);
			if (array.Length != 4)
			{
				return false;
			}
			double result;
			double result2;
			double result3;
			double result4;
			if (!double.TryParse(array[0], NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out result) || !double.TryParse(array[1], NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out result2) || !double.TryParse(array[2], NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out result3) || !double.TryParse(array[3], NumberStyles.Any, SktSysLang.CULTURE_INFO_ENGLISH_US, out result4))
			{
				return false;
			}
			eq = new PlaneEq(result, result2, result3, result4);
			return true;
		}

		public bool ReadField(string tag, out byte[] val)
		{
			return _pCurElement.GetByteArrayFromHexAttribute(tag, out val);
		}

		/// <summary>
		/// The string is entity-decoded by ReadField, split into name-value pairs by the shared
		/// utility, and each side is converted by ConvertStringTo. Pairs where either side fails
		/// are dropped. A missing attribute gives null rather than an empty dictionary. Two keys
		/// that convert to the same value make Add throw.
		/// </summary>
		public Dictionary<tKey, tVal> ReadDictionary<tKey, tVal>(string tag) where tKey : IConvertible where tVal : IConvertible
		{
			string str = string.Empty;
			if (!ReadField(tag, ref str))
			{
				return null;
			}
			Dictionary<tKey, tVal> dictionary = new Dictionary<tKey, tVal>();
			foreach (KeyValuePair<string, string> item in Sketch.Utils.Utils.GetDictFromNameValStr(str))
			{
				tKey newVal = default(tKey);
				tVal newVal2 = default(tVal);
				if (ConvertStringTo(item.Key, ref newVal) && ConvertStringTo(item.Value, ref newVal2))
				{
					dictionary.Add(newVal, newVal2);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// The type comes from the element name, and a name that is not a known SKETCH type gives
		/// null. The object is created under _pActiveParent, or as top-level, then its own Read
		/// pulls fields through this stream, then its child elements are read with it as active
		/// parent. On failure a nested object is deleted from its parent and a top-level one clears
		/// _pRootObject; either way null is returned.
		/// </summary>
		public Base ReadObject(ObjectsContainer container)
		{
			TypeID objectType = ReadObjectType();
			if (objectType == TypeID.None)
			{
				return null;
			}
			SktID id = default(SktID);
			bool flag = true;
			// A missing or invalid ID is replaced by an unused one from the manager, so every
			// created object has an ID.
			ReadField(SketchTag.ATTR_SKT_FN_ID, "SKT", ref id);
			if (!IDMethods.IsValid(id))
			{
				id = container.Manager.GetUnusedID();
			}
			int result = 0;
			ReadField(SketchTag.ATTR_SKT_FN_PREV_READ_ORDER, ref result);
			Base base2;
			if (_pActiveParent != null)
			{
				base2 = container.CreateObject<Base>(objectType, _pActiveParent, id);
				if (IsFIFImport)
				{
					base2.InitializeFromUserPrefs(base2.Document, true);
				}
			}
			else
			{
				base2 = container.CreateObject<Base>(objectType, id);
				// The container stays flagged as reading while a document is built; the flag is
				// cleared below once the document finishes.
				if (objectType == TypeID.Document)
				{
					container.IsReading = true;
					if (_useDefaultMinDocVerIfMissing)
					{
						((Document)base2).SetUseDefaultMinorVersion(true, _defaultMinorDocVersion);
					}
				}
			}
			// The root is recorded before Read, so it is already set while the object and its
			// children are read.
			if (_pActiveParent == null)
			{
				_pRootObject = base2;
			}
			if (!base2.Read(this))
			{
				flag = false;
			}
			// A stored positive read order is kept; otherwise the object takes the next counter
			// value.
			if (result > 0)
			{
				base2.PreviousReadOrder = result;
			}
			else
			{
				_readOrder++;
				base2.PreviousReadOrder = _readOrder;
			}
			if (flag)
			{
				if (IsFIFImport && base2.IsA(TypeID.WallOpening))
				{
					base2.InitializeFromUserPrefs(base2.Document, true);
				}
				if (base2.IsA(TypeID.SView))
				{
					((View)base2).CheckViewProjection();
				}
				Base pActiveParent = _pActiveParent;
				try
				{
					_pActiveParent = base2;
					// Existing children are removed first, so after a successful read the object
					// holds only the children found in the XML.
					if (_pActiveParent.HasChildren())
					{
						_pActiveParent.DeleteAllChildren();
					}
					// ConvertChildren runs only after all children were read, and ReadComplete
					// only when both steps succeed.
					if (!ReadChildren(container) || !base2.ConvertChildren())
					{
						flag = false;
					}
					else
					{
						base2.ReadComplete();
					}
				}
				finally
				{
					// Restored in finally so later siblings are created under the right parent
					// even if an exception escapes.
					_pActiveParent = pActiveParent;
				}
			}
			if (!flag)
			{
				if (_pActiveParent != null)
				{
					_pActiveParent.DeleteByID(base2.ID);
					base2 = null;
				}
				else
				{
					base2 = null;
					_pRootObject = null;
				}
			}
			// Once a whole document has read successfully, the container resolves duplicate IDs
			// across the finished tree.
			if (base2 != null && base2.IsA(TypeID.Document))
			{
				container.IsReading = false;
				container.ResolveDuplicateIDs();
			}
			return base2;
		}

		/// <summary>
		/// long and double are parsed with the current culture and then passed through ChangeType.
		/// Any other type goes through ChangeType with invariant culture, and any exception becomes
		/// false. So "1.5" as a double here depends on the machine's decimal separator, unlike the
		/// double ReadField.
		/// </summary>
		private static bool ConvertStringTo<t>(string str, ref t newVal) where t : IConvertible
		{
			if (typeof(t) == typeof(long))
			{
				long result;
				if (long.TryParse(str, out result))
				{
					newVal = (t)Convert.ChangeType(result, typeof(t), new NumberFormatInfo());
					return true;
				}
			}
			else if (typeof(t) == typeof(double))
			{
				double result2;
				if (double.TryParse(str, out result2))
				{
					newVal = (t)Convert.ChangeType(result2, typeof(t), new NumberFormatInfo());
					return true;
				}
			}
			else
			{
				try
				{
					newVal = (t)Convert.ChangeType(str, typeof(t), CultureInfo.InvariantCulture);
					return true;
				}
				catch
				{
				}
			}
			return false;
		}

		protected string ReadElementName()
		{
			if (_pCurElement == null)
			{
				return string.Empty;
			}
			return _pCurElement.Name;
		}

		/// <summary>
		/// Removes the case-sensitive SKETCH prefix and looks up the rest, so SKETCHDOCUMENT
		/// becomes DOCUMENT. Names without the prefix, or no current element, give TypeID.None.
		/// </summary>
		protected TypeID ReadObjectType()
		{
			if (_pCurElement == null)
			{
				return TypeID.None;
			}
			string text = _pCurElement.Name;
			if (!text.StartsWith("SKETCH"))
			{
				return TypeID.None;
			}
			text = text.Remove(0, "SKETCH".Length);
			return Base.GetTypeID(text, false);
		}

		/// <summary>
		/// Reads each child of the current element in order, stopping at the first that ReadElement
		/// rejects.
		/// </summary>
		protected bool ReadChildren(ObjectsContainer container)
		{
			for (ISketchXMLElement sketchXMLElement = _pCurElement.FirstChild; sketchXMLElement != null; sketchXMLElement = sketchXMLElement.NextSibling)
			{
				if (!ReadElement(sketchXMLElement, container))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Takes effect only for a top-level Document created by a later Read.
		/// </summary>
		public void SetUseDefaultMinDocVer(bool use, int defaultVersion)
		{
			_useDefaultMinDocVerIfMissing = use;
			_defaultMinorDocVersion = defaultVersion;
		}

		/// <summary>
		/// Works on a raw document before it is read. The counting pass must run first, because the
		/// renaming pass relies on its counts and largest ID. Always returns true.
		/// </summary>
		public static bool FixDuplicateLabelIDs(ISketchXMLDocument doc)
		{
			Dictionary<int, int> pIds = new Dictionary<int, int>();
			ISketchXMLElement documentElement = doc.DocumentElement;
			int largestID = -1;
			FixDupLabelIDsRecursive(documentElement, pIds, true, ref largestID);
			FixDupLabelIDsRecursive(documentElement, pIds, false, ref largestID);
			return true;
		}

		/// <summary>
		/// Returns -1 when no element has an SKT-numbered ID.
		/// </summary>
		public static int GetLargestID(ISketchXMLDocument doc)
		{
			ISketchXMLElement documentElement = doc.DocumentElement;
			int largestID = -1;
			GetLargestID(documentElement, ref largestID);
			return largestID;
		}

		/// <summary>
		/// Makes the root current so the ReadField overloads can be called on it directly without
		/// Read.
		/// </summary>
		public void SetRootToCurrent()
		{
			_pCurElement = _pSketchRoot;
		}
	}
}
