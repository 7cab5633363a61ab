using System;
using System.Globalization;
using System.Collections.Generic;

namespace Jalterel.Core.Calculations
{
	/// <summary>
	/// Provides methods to convert from RTF to a collection of <see cref="TextStyle"/> objects or regular text.
	/// </summary>
	public static class RtfParser
	{
		#region Conversion

		/// <summary>
		/// Determines if a piece of text is RTF text. This is simply done by checking for the "{\rtf" in the text.
		/// </summary>
		/// <param name="text">The text to test.</param>
		public static bool IsRtf(string text)
		{
			// Null text throws here; any text shorter than five characters compares unequal and
			// returns false.
			if (text.Length == 0)
				return false;
			else if (string.Compare(text, 0, "{\\rtf", 0, 5, StringComparison.CurrentCultureIgnoreCase) != 0)
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Converts RTF text to plain text. If the text does not appear to be RTF, it will be returned.
		/// </summary>
		/// <param name="rtf">RTF formatted text.</param>
		/// <returns>Plain unformatted text.</returns>
		public static string PlainTextFromRtf(string rtf)
		{
			// Non-RTF text, including empty, is returned as is.
			if (!IsRtf(rtf))
				return rtf;

			TextStyle defaultTextStyle = new TextStyle();
			List<TextStyle> li = ParseRtf(rtf, defaultTextStyle);
			string items = "";
			// Style runs are joined in order, so formatting is dropped and only text survives.
			for (int i = 0; i < li.Count; i++)
				items += li[i].Text;
			return items;
		}
		
		/// <summary>
		/// Converts a string of RTF formatted text to a List of <see cref="TextStyle"/> objects.
		/// </summary>
		/// <param name="rtf">RTF text.</param>
		/// <param name="defaultStyle"><see cref="TextStyle"/> corresponding to the default RTF style.</param>
		/// <returns>A <see cref="List"/> of sequential text styles corresponding to the provided RTF string.</returns>
		public static List<TextStyle> ParseRtf(string rtf, TextStyle defaultStyle)
		{
			// Translated from Microsoft's C code:
			// http://support.microsoft.com/default.aspx?scid=kb;en-us;Q275255

			// Initialization
			_rtfIndex   = 0;
			// All parser state is ThreadStatic and reset on every call, so parses on one thread
			// must not nest, while separate threads do not interfere.
			_rtfLength  = rtf.Length;
			_style      = new TextStyle(defaultStyle);
			_ris        = RtfInternalState.Normal;
			_rds        = RtfDestinationState.Normal;

			_tsc          = new List<TextStyle>();
			_propertyStack = new Stack<RtfParseProperties>();
			_textToAdd    = "";

			// The loop index is shared with the helpers, which advance it while reading keywords
			// and hex digits.
			for (; _rtfIndex < _rtfLength; _rtfIndex++)
			{
				// Get next character
				char ch = rtf[_rtfIndex];

				// If we're parsing binary data, handle it directly
				if (_ris == RtfInternalState.Binary)
				{
					// Inside \bin data each character is counted down by ParseChar until the byte
					// count is used up.
					if (ParseChar(ch) == false)
						return (_tsc);
				}
				else
				{
					switch (ch)
					{
						// Raw line breaks carry no meaning in RTF; only \par, \line and \row
						// produce newlines.
						case '\r' :
						case '\n' :
							//Ignored
							break;
						case '{' :
							if (false == PushRtfState())
								return (_tsc);
							break;
						case '}' :
							// Popping the outermost group ends parsing, so text after the final
							// closing brace is ignored.
							if (false == PopRtfState())
								return (_tsc);
							break;
						case '\\' :
							if (false == ParseRtfKeyword(rtf))
								return (_tsc);
							break;
						default :
						{
							// Handle regular characters
							if (_ris == RtfInternalState.Normal)
							{
								if (false == ParseChar(ch))
									return (_tsc);
							}
							else if (_ris == RtfInternalState.Hex)
							{
								// The hex state is entered after \' and consumes two characters,
								// e.g. "e9" becomes character 233; with fewer left the state stays
								// Hex.
								if (_rtfLength - _rtfIndex >= 2) //enough chars left?
								{
									string hex = rtf.Substring(_rtfIndex, 2);
									_rtfIndex++;

									// Int32.Parse throws on non-hex digits rather than returning
									// false.
									if (false == ParseChar(Convert.ToChar(Int32.Parse(hex, NumberStyles.HexNumber))))
										return (_tsc);

									_ris = RtfInternalState.Normal;
								}
							}

							break;
						}
					} // switch
				}
			} // for

			return(_tsc);
		}

		#endregion

		#region Private Members

		// Used while parsing RTF text
		[ThreadStatic]
		private static List<TextStyle>	_tsc;
		[ThreadStatic]
		private static TextStyle		_style;
		[ThreadStatic]
		private static RtfInternalState		_ris;
		[ThreadStatic]
		private static RtfDestinationState		_rds;

		[ThreadStatic]
		private static Stack<RtfParseProperties> _propertyStack;
		[ThreadStatic]
		private static string _textToAdd;
		[ThreadStatic]
		private static long _cbBin;
		[ThreadStatic]
		private static long _lparam;
		[ThreadStatic]
		private static bool	_skipDestIfUnknown;
		[ThreadStatic]
		private static int _rtfIndex;
		[ThreadStatic]
		private static int _rtfLength;

		// This structure holds the state of the RTF, many RTF characters can change
		// this state. The state is pushed when a { character is read and popped when a
		// } character is read.
		// The key to the RTF conversion is the text they want the attributes applied to
		// is written to the attributedString before the property changes, so we always have a chance
		// to add the text using the "soon to be outdated" properties.

		private sealed class RtfParseProperties
		{
			private TextStyle _rppStyle;
			public TextStyle Style
			{
				get { return _rppStyle; }
				set { _rppStyle = value; }
			}

			private RtfInternalState _rppRis;
			public RtfInternalState RIS
			{
				get { return _rppRis; }
				set { _rppRis = value; }
			}

			private RtfDestinationState _rppRds;
			public RtfDestinationState RDS
			{
				get { return _rppRds; }
				set { _rppRds = value; }
			}
		}

		private enum RtfInternalState
		{
			Normal,
			Binary,
			Hex,
			Unicode
		}
		private enum RtfDestinationState
		{
			Normal,
			Skip
		}

		// Special enum states for RTF keywords
		private enum PropType
		{
			None,
			Bold,
			Italic,
			Underline,
			Plain
		}
		private enum SpecialType
		{
			None,
			Binary,
			Hex,
			Unicode,
			SkipDest
		}
		private enum DestType
		{
			None,
			Skip
		}
		private enum KeywordType
		{
			Char,
			Prop,
			Dest,
			Special
		}

		// This structure defines an RTF keyword and what action should be taken when the
		// keyword is read
		private sealed class KeywordInfo
		{
			public readonly string _keyword;
			public readonly int _defaultVal;
			public readonly bool _passDefaultVal;
			public readonly KeywordType _keywordType;
			public readonly PropType _propType = PropType.None;
			public readonly SpecialType _specialType = SpecialType.None;
			public readonly DestType _destType = DestType.None;
			public readonly char _replaceChar = '\0';

			public KeywordInfo(string keyword,
				int defaultVal,
				bool passDefaultVal,
				KeywordType keywordType,
				PropType propType)
				: this(keyword, defaultVal, passDefaultVal, keywordType, propType, SpecialType.None, DestType.None, '\0')
			{ }

			public KeywordInfo(string keyword,
				int defaultVal,
				bool passDefaultVal,
				KeywordType keywordType,
				SpecialType specialType)
				: this(keyword, defaultVal, passDefaultVal, keywordType, PropType.None, specialType, DestType.None, '\0')
			{ }

			public KeywordInfo(string keyword,
				int defaultVal,
				bool passDefaultVal,
				KeywordType keywordType,
				DestType destType)
				: this(keyword, defaultVal, passDefaultVal, keywordType, PropType.None, SpecialType.None, destType, '\0')
			{ }

			public KeywordInfo(string keyword,
				int defaultVal,
				bool passDefaultVal,
				KeywordType keywordType,
				char replaceChar)
				: this(keyword, defaultVal, passDefaultVal, keywordType, PropType.None, SpecialType.None, DestType.None, replaceChar)
			{ }

			private KeywordInfo(string keyword,
				int defaultVal,
				bool passDefaultVal,
				KeywordType keywordType,
				PropType propType,
				SpecialType specialType,
				DestType destType,
				char replaceChar)
			{
				_keyword = keyword;
				_defaultVal = defaultVal;
				_passDefaultVal = passDefaultVal;
				_keywordType = keywordType;
				_propType = propType;
				_specialType = specialType;
				_destType = destType;
				_replaceChar = replaceChar;
			}
		}

		/// <summary>
		/// Keyword lookup is linear and case-insensitive; the first match wins, and unlisted
		/// keywords are ignored.
		/// </summary>
		static KeywordInfo[] _keywordInfos =
			{
				new KeywordInfo("b",			1, false, KeywordType.Prop,			PropType.Bold),
				new KeywordInfo("ul",			1, false, KeywordType.Prop,			PropType.Underline),
				new KeywordInfo("ulnone",		0, true , KeywordType.Prop,			PropType.Underline),
				new KeywordInfo("i",			1, false, KeywordType.Prop,			PropType.Italic),
				new KeywordInfo("plain",		0, false, KeywordType.Prop,			PropType.Plain),
				new KeywordInfo("bin",			0, false, KeywordType.Special,		SpecialType.Binary),
				new KeywordInfo("*",			0, false, KeywordType.Special,		SpecialType.SkipDest),
				new KeywordInfo("author",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("buptim",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("colortbl",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("comment",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("creatim",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("doccomm",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("fonttbl",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("footer",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("footerf",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("footerl",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("footerr",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("footnote",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("ftncn",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("ftnsep",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("ftnsepc",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("header",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("headerf",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("headerl",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("headerr",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("info",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("keywords",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("operator",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("pict",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("printim",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("private1",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("revtim",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("rxe",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("stylesheet",	0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("subject",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("tc",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("title",		0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("txe",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("xe",			0, false, KeywordType.Dest,			DestType.Skip),
				new KeywordInfo("'",			0, false, KeywordType.Special,		SpecialType.Hex),
				new KeywordInfo("u",			0, false, KeywordType.Special,		SpecialType.Unicode),
				new KeywordInfo("par",			0, false, KeywordType.Char,			'\n'),
				new KeywordInfo("line",			0, false, KeywordType.Char,			'\n'),
				new KeywordInfo("tab",			0, false, KeywordType.Char,			'\t'),
				new KeywordInfo("ldblquote",	0, false, KeywordType.Char,			'\"'),
				new KeywordInfo("rdblquote",	0, false, KeywordType.Char,			'\"'),
				new KeywordInfo("lquote",		0, false, KeywordType.Char,			'\u2018'),
				new KeywordInfo("rquote",		0, false, KeywordType.Char,			'\u2019'),
				new KeywordInfo("{",			0, false, KeywordType.Char,			'{'),
				new KeywordInfo("}",			0, false, KeywordType.Char,			'}'),
				new KeywordInfo("\\",			0, false, KeywordType.Char,			'\\'),
				new KeywordInfo("-",			0, false, KeywordType.Char,			'-'),
				new KeywordInfo("_",			0, false, KeywordType.Char,			'_'),
				new KeywordInfo("~",			0, false, KeywordType.Char,			' '),
				new KeywordInfo("cell",			0, false, KeywordType.Char,			' '),
				new KeywordInfo("row",			0, false, KeywordType.Char,			'\n'),
			};


		//sets ris to Normal - can be called after parsing unicode char "\u1234?"
		private static bool PushRtfState()
		{
			// If we've just pushed the state, it's good
			//	to assume we're now going to start a new property

			// Apply the text so far based on the current properties,
			// the new styles will now be applied for text next added
			_textToAdd += _style.Text;
			// Text typed under the current style moves to the pending buffer before the group
			// opens, so later style changes do not restyle it.
			_style.Text = "";

			// Save ris's destination state
			if (_propertyStack.Count > 0)
			{
				// The parent entry is refreshed with the current style so that popping back
				// restores what was in effect at the opening brace.
				RtfParseProperties rppOld = _propertyStack.Peek();

				rppOld.Style = new TextStyle(_style);
				rppOld.RIS = _ris;
				rppOld.RDS = _rds;
			}

			//Save the new state
			RtfParseProperties rpp = new RtfParseProperties();

			rpp.Style = new TextStyle(_style);
			rpp.RIS = _ris;
			rpp.RDS = _rds;

			_propertyStack.Push(rpp);

			return(true);
		}

		// Modifies ris
		private static bool PopRtfState()
		{
			// If there aren't elements on the stack, just exit
			if (_propertyStack.Count == 0)
				return(false);

			// Apply all text to attributedString based on current properties
			_textToAdd += _style.Text;

			// The current group is discarded; the parent entry below now describes the state to
			// return to.
			_propertyStack.Pop();

			// If there are more, apply property from there
			if (_propertyStack.Count > 0)
			{
				RtfParseProperties pp = _propertyStack.Peek();

				// Pending text is emitted as a run only when formatting changes; otherwise it
				// keeps accumulating across the group boundary.
				if (StylesAreDifferent(_style, pp.Style))
				{
					_style.Text = _textToAdd;
					if(_style.Text.Length > 0)
						_tsc.Add(_style);
					_textToAdd = "";
				}
				_style = new TextStyle(pp.Style);
				_ris = pp.RIS;
				_rds = pp.RDS;
				_style.Text = "";
			}
			else //if its the last property being pop'd
			{
				// Closing the outermost group flushes all remaining text and returns false to stop
				// the parse.
				_style.Text = _textToAdd;
				if(_style.Text.Length > 0)
					_tsc.Add(_style);
				return(false);
			}

			return(true);
		}

		// Modifies the ris
		private static bool ParseRtfKeyword(string rtf)
		{
			// The index is advanced past the backslash; a trailing backslash ends parsing.
			if ((_rtfIndex = _rtfIndex + 1) >= _rtfLength)
				return(false); // string ends in a "\"

			char ch = rtf[_rtfIndex];
			bool fParam = false;
			bool fNeg = false;
			int param = 0;
			string szParameter = "";
			string szKeyword = "";

			// If it's not a letter, it's a special character, just handle those
			//	four which are really control words
			if (char.IsLetter(ch) == false)
			{
				// Non-letter control symbols such as \{, \' or \~ are one character long and take
				// no parameter.
				return(TranslateKeyword(ch.ToString(), param, false));
			}

			// Otherwise, read in the whole keyword, and any associated "control class"
			while (char.IsLetter(ch))
			{
				szKeyword += ch.ToString();

				if ((_rtfIndex = _rtfIndex + 1) >= _rtfLength)
					return(false); // nothing more in string, return
				ch = rtf[_rtfIndex];
			}

			// Is it negative?
			if (ch == '-')
			{
				fNeg = true;
				if ((_rtfIndex = _rtfIndex + 1) >= _rtfLength)
					return(false);
				ch = rtf[_rtfIndex];
			}

			// If it's a digit, then there must be an associated control class
			if (char.IsNumber(ch))
			{
				fParam = true;		// The keyword has a parameter
	
				while (char.IsNumber(ch))
				{
					szParameter += ch.ToString();

					if ((_rtfIndex = _rtfIndex + 1) >= _rtfLength)
						return(false); // nothing more in string, return
					ch = rtf[_rtfIndex];
				}

				// Convert the parameter to a number...
				if (!Int32.TryParse(szParameter, out param))
					param = 0;
				// The long copy keeps the full value for \bin counts; both fall back to 0 on
				// overflow.
				if (!long.TryParse(szParameter, out _lparam))
					_lparam = 0;

				// Adjust the parameter for a negative number
				if (fNeg)
				{
					param = -param;
					_lparam = -_lparam;
				}
			}

			// At this point, ch will be set to the next character after the keyword (and
			//	the parameter if there was one)
			if (ch != ' ')
				_rtfIndex--; //back it up

			// Finally, we will translate the keyword and its parameter into an action
			bool retVal = TranslateKeyword(szKeyword, param, fParam);

			// handle Unicode string which will always follow a \u1234
			//	followed by an alternate SBCS character which we need to skip
			if (_ris == RtfInternalState.Unicode)
			{
				if (rtf[_rtfIndex + 1] == '?') //Common alternate sbc char for unicode
					_rtfIndex++; //Skip it

				_ris = RtfInternalState.Normal;
			}

			return (retVal);
		}

		// Called when a non-keyword character is encountered in RTF
		// Modifies ris in ParseSpecialKeyword() call below
		private static bool ParseChar(char ch)
		{
			// Handle a character in the buffer, depending
			// on the current state
			if (_ris == RtfInternalState.Binary)
			{
				// Binary bytes are counted even while skipping; at zero the parser returns to
				// normal text.
				if (--_cbBin <= 0) //When this hits zero, we're done with binary
					_ris = RtfInternalState.Normal;
			}

			if (_rds == RtfDestinationState.Skip) //Toss it.
				return true;

			// Each newline becomes its own run so line breaks separate runs in the output.
			if (ch == '\n')
			{
				//Before we add the \n to the attributedstring
				//we must first push the previous text to the array
				//if there is any text.
				_textToAdd += _style.Text;
				_style.Text = _textToAdd;

				if (_style.Text.Length > 0)
					_tsc.Add(_style);

				//now add the item
				_style = new TextStyle(_style);
				_style.Text = ch.ToString();
				_tsc.Add(_style);

				//reset the rest
				_style = new TextStyle(_style);
				_textToAdd = "";
				_style.Text = "";
			}
			else
			{
				// translate special chars
				switch ((int)ch)
				{
					case 128: _style.Text += "€"; break;
					case 130: _style.Text += "‚"; break;
					case 131: _style.Text += "ƒ"; break;
					case 132: _style.Text += "„"; break;
					case 133:_style.Text += "…"; break;
					case 134:_style.Text += "†"; break;
					case 135:_style.Text += "‡"; break;
					case 136:_style.Text += "ˆ"; break;
					case 137:_style.Text += "‰"; break;
					case 138:_style.Text += "Š"; break;
					case 139:_style.Text += "‹"; break;
					case 140:_style.Text += "Œ"; break;
					case 142:_style.Text += "Ž"; break;
					case 145:_style.Text += "‘"; break;
					case 146:_style.Text += "’"; break;
					case 147:_style.Text += "“"; break;
					case 148:_style.Text += "”"; break;
					case 149:_style.Text += "•"; break;
					case 150:_style.Text += "–"; break;
					case 151:_style.Text += "—"; break;
					case 152:_style.Text += "˜"; break;
					case 153:_style.Text += "™"; break;
					case 154:_style.Text += "š"; break;
					case 155:_style.Text += "›"; break;
					case 156:_style.Text += "œ"; break;
					case 158:_style.Text += "ž"; break;
					case 159:_style.Text += "Ÿ"; break;
					default: _style.Text += ch.ToString(); break;
				}
			}

			return(true);
		}

		/// <summary>
		/// This uses bitwise-OR!
		/// </summary>
		private static bool StylesAreDifferent(TextStyle one, TextStyle two)
		{
			// Only bold, italic and underline are compared; text content is ignored.
			int i = 0
                    | ((one.Bold != two.Bold) ? 1 : 0)
                    | ((one.Italic != two.Italic) ? 1 : 0)
                    | ((one.Underline != two.Underline) ? 1 : 0)
                ;
            
            return (i > 0);
		}


		// Translates a keyword and its parameter into an action
		// Probably modifies ris and/or rds
		private static bool TranslateKeyword(string keyword, int param, bool hasParam)
		{
			int i;

			// Search for the keyword
			for (i = 0 ; i < _keywordInfos.Length; i++)
			{
				if (string.Compare(_keywordInfos[i]._keyword, keyword, StringComparison.OrdinalIgnoreCase) == 0)
					break;
			}

			if (i == _keywordInfos.Length)
			{
				// A destination marked with \* is skipped only when its keyword is unknown.
				if (_skipDestIfUnknown)
					_rds = RtfDestinationState.Skip;

				_skipDestIfUnknown = false;
				return(true);	// Unrecognized keyword
			}

			int index = 0;

			// Get the keyword index to get associated values
			_skipDestIfUnknown = false;
			switch (_keywordInfos[index=i]._keywordType)
			{
				case KeywordType.Prop :
					if ((_keywordInfos[index]._passDefaultVal) || (hasParam == false))
						param = _keywordInfos[index]._defaultVal;

					return(ApplyPropChange(_keywordInfos[index]._propType, param));
					
				case KeywordType.Char :
					return(ParseChar(_keywordInfos[index]._replaceChar));

				case KeywordType.Special :
					return(ParseSpecialKeyword(_keywordInfos[index]._specialType, param));

				case KeywordType.Dest :
					return(ChangeDest(_keywordInfos[index]._destType));

				default :
					return(false); //unknown keyword type
			}
		}

		// Probably modifies ris, textView text properties, etc.
		private static bool ApplyPropChange(PropType propType, int param)
		{
			if (_rds == RtfDestinationState.Skip) //If we're skipping, don't bother
				return(true);

			TextStyle ts = new TextStyle(_style);

			switch (propType)
			{
				case PropType.Bold : ts.Bold = (param != 0); break;
				case PropType.Italic : ts.Italic = (param != 0); break;
				case PropType.Underline : ts.Underline = (param != 0); break;
				case PropType.Plain :
					ts.Bold = false;
					ts.Italic = false;
					ts.Underline = false;
					break;

				default :
					return(false);
			}

			// A change that leaves formatting the same keeps the current run open instead of
			// splitting it.
			if (StylesAreDifferent(_style, ts))
			{
				//We are about to move to a different set of attributes
				//so we add the string we have up til this point to
				//the attributedstring
				_textToAdd += _style.Text;
				_style.Text = _textToAdd;
				
				if(_style.Text.Length > 0)
					_tsc.Add(_style);

				_textToAdd = "";

				_style = ts;
				_style.Text = "";
			}

			return(true);
		}

		// Probably modifies ris
		private static bool ParseSpecialKeyword(SpecialType specialType, int param)
		{
			// \bin must still be honored while skipping so its bytes are not read as RTF.
			if ((_rds == RtfDestinationState.Skip) && (specialType != SpecialType.Binary))
				return(true);

			switch (specialType)
			{
				case SpecialType.Binary :
					_ris = RtfInternalState.Binary;
					// The byte count comes from _lparam, set by the most recent numeric parameter.
					_cbBin = _lparam;
					break;

				case SpecialType.SkipDest :
					_skipDestIfUnknown = true;
					break;

				case SpecialType.Hex :
					_ris = RtfInternalState.Hex; //this triggers next 2 chars to be treated as hex
					break;

				case SpecialType.Unicode : //Changes _ris to "Unicode"
					// Values above 32767 are written negative, e.g. -1 becomes 65535.
					if (param < 0) //RTF writes code points above 32767 as negative numbers
						param += 65536;
					if (ParseChar(Convert.ToChar(param)) == false) //parse the actual unicode char
						return(false);
					_ris = RtfInternalState.Unicode; //ParseRtfKeyword handles the rest, including skipping alternate sbcs char
					break;

				default :
					return(false);
			}

			return(true);
		}

		// Probably modifies rds
		private static bool ChangeDest(DestType destType)
		{
			if (_rds == RtfDestinationState.Skip) //Already skipping
				return(true);

			// Skipping lasts until the enclosing group closes and the stack restores the earlier
			// destination state.
			_rds = RtfDestinationState.Skip;

			return(true);
		}
		#endregion
	}
}
