/*
 * Packs text for several cultures into one string. The text for the culture IsEnglish accepts
 * comes first, and each other culture follows as "|culture,text", with any '|' inside a text
 * doubled to "||". The static GetString, SetString and RemoveString parse and rewrite such strings
 * with FindNextSeparator, and the instance methods apply them to _data. Equality and hashing
 * compare that raw string.
 */
using System;

namespace Core.Sys
{
	/// <summary>
	/// Summary description for MultiLangString.
	/// </summary>
	public class MultiLangString : IEquatable<MultiLangString>
	{
		private const char		SEPARATOR			= '|';
		private const string	SINGLE_SEPARATOR	= "|";
		private const string	DOUBLE_SEPARATOR	= "||";

		private string			_data;

		public MultiLangString()
		{
			_data = "";
		}

		public MultiLangString([NotNull] MultiLangString mls)
		{
			_data = mls._data;
		}

		public MultiLangString(string str)
		{
			_data = str;
		}

		public string GetString(string cultureName)
		{
			return GetString(_data, cultureName);
		}

		public void RemoveString(string cultureName)
		{
			RemoveString(ref _data, cultureName);
			// Removing the English text from a string with no other cultures yields null; this
			// keeps _data non-null.
			if (_data == null)
			{
				_data = "";
			}
		}

		public void SetString(string cultureName, string text)
		{
			SetString(ref _data, cultureName, text);
		}

		public override string ToString()
		{
			return _data;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return (false);
			}
			try
			{
				return (((MultiLangString)obj)._data == _data);
			}
			catch
			{
				return (false);
			}
		}

		public bool Equals(MultiLangString peer)
		{
			if (peer == (MultiLangString)null)
			{
				return (false);
			}

			return peer._data == _data;
		}

		public override int GetHashCode()
		{
			return _data == null ? 0 : _data.GetHashCode();
		}

		/// <summary>
		/// For "Hello|fr-FR,Bonjour" and "fr-FR", pos is 5, no later separator exists, the comma is
		/// at 11, the name between is "fr-FR", and "Bonjour" is returned. Culture names match
		/// ignoring case; an absent culture gives "", and a segment without a comma throws.
		/// </summary>
		public static string GetString(string multLangStr, string cultureName)
		{
			if (multLangStr.Length == 0)
			{
				return "";
			}
			bool containsDoubleSep;
			int pos = FindNextSeparator(multLangStr, 0, out containsDoubleSep);

			string desStr;
			if (IsEnglish(cultureName))
			{
				if (pos < 0)
				{
					if (containsDoubleSep)
					{
						return multLangStr.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
					}
					return multLangStr;
				}
				desStr = multLangStr.Substring(0, pos);
				if (containsDoubleSep)
				{
					return desStr.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
				}
				return desStr;
			}
			// A string with no separator holds only the English text, which is returned as is for
			// any other culture.
			if (pos < 0)
			{
				return multLangStr;
			}
			int nextPos = 0;
			while (nextPos >= 0)
			{
				nextPos = FindNextSeparator(multLangStr, pos + 1, out containsDoubleSep);
				int comPos = nextPos < 0 ? multLangStr.IndexOf(',', pos + 1) : multLangStr.IndexOf(',', pos + 1, nextPos - pos - 1);
				if (comPos < 0)
				{
					throw new Exception("Langauge string is incorrectly formed.");
				}
				string lang = multLangStr.Substring(pos + 1, comPos - pos - 1);
				if (String.Compare(lang, cultureName, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					desStr = nextPos < 0 ? multLangStr.Substring(comPos + 1) : multLangStr.Substring(comPos + 1, nextPos - comPos - 1);
					if (containsDoubleSep)
					{
						return desStr.Replace(DOUBLE_SEPARATOR, SINGLE_SEPARATOR);
					}
					return desStr;
				}
				pos = nextPos;
			}

			return ""; // Failed to find a description for the specified language.
		}

		public static void SetString(ref string multLangStr, string cultureName, string text)
		{
			// text must not be null. Its '|' characters are doubled, and any existing entry for
			// the culture is removed first, so repeated calls replace the entry rather than append
			// another.
			text = text.Replace(SINGLE_SEPARATOR, DOUBLE_SEPARATOR);
			RemoveString(ref multLangStr, cultureName);
			if (IsEnglish(cultureName))
			{
				if (multLangStr == null)
				{
					multLangStr = text;
				}
				else
				{
					multLangStr = text + multLangStr;
				}
			}
			else
			{
				// A null multLangStr concatenates as empty, giving "|fr-FR,text" with no English
				// part.
				multLangStr = multLangStr + SINGLE_SEPARATOR + cultureName + ',' + text;
			}
		}

		public static void RemoveString(ref string multLangStr, string cultureName)
		{
			bool containsDoubleSep;
			int pos = FindNextSeparator(multLangStr, 0, out containsDoubleSep);
			if (IsEnglish(cultureName))
			{
				// Keeps everything from the first separator on: "Hello|fr-FR,Bonjour" becomes
				// "|fr-FR,Bonjour", and a string with no separator becomes null.
				multLangStr = pos < 0 ? null : multLangStr.Substring(pos);
				return;
			}

			if (pos < 0)
			{
				return;
			}
			int nextPos = 0;
			while (nextPos >= 0)
			{
				nextPos = FindNextSeparator(multLangStr, pos + 1, out containsDoubleSep);
				int comPos = nextPos < 0 ? multLangStr.IndexOf(',', pos + 1) : multLangStr.IndexOf(',', pos + 1, nextPos - pos - 1);
				if (comPos < 0)
				{
					throw new Exception("Langauge string is incorrectly formed");
				}
				string lang = multLangStr.Substring(pos + 1, comPos - pos - 1);
				if (String.Compare(lang, cultureName, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					if (nextPos > 0)
					{
						// Removing fr-FR from "Hello|fr-FR,Bonjour|de-DE,Hallo" joins Substring(0,
						// 5) and Substring(19), giving "Hello|de-DE,Hallo".
						multLangStr = multLangStr.Substring(0, pos) + multLangStr.Substring(nextPos);
					}
					else
					{
						multLangStr = multLangStr.Substring(0, pos);
					}
					break; // found the description for the specified language.
				}
				pos = nextPos;
			}
		}

		private static bool IsEnglish(string cultureName)
		{
			return (SysLang.IsEnglishUS(cultureName)); 
		}

		/// <summary>
		/// Returns the index of the first single '|' at or after pos, or -1. Each "||" pair is
		/// skipped and sets containsDoubleSep, so "a||b|c" scanned from 0 gives 4. A '|' in the
		/// last position is never returned.
		/// </summary>
		private static int FindNextSeparator(string multLangStr, int pos, out bool containsDoubleSep)
		{
			containsDoubleSep = false;
			int n = multLangStr.Length;

			while (pos < n)
			{
				if (multLangStr[pos] == SEPARATOR)
				{
					if (pos + 1 < n)
					{
						if (multLangStr[pos + 1] == SEPARATOR)
						{
							pos++;
							containsDoubleSep = true;
						}
						else
						{
							return pos;
						}
					}
				}
				pos++;
			}
			return -1;
		}

		#region Operators

		/// <summary>
		/// These two-argument Equals calls resolve to the static object.Equals, which tests for
		/// null without recursing into this operator.
		/// </summary>
		public static bool operator ==(MultiLangString mlStr1, MultiLangString mlStr2)
		{
			// If both are null, or both are same instance, return true.
			if (Equals(mlStr1, null) || Equals(mlStr2, null))
			{
				return Equals(mlStr1, null) && Equals(mlStr2, null);
			}

			return mlStr1._data == mlStr2._data;
		}

		public static bool operator !=(MultiLangString mlStr1, MultiLangString mlStr2)
		{
			return !(mlStr1 == mlStr2);
		}

		#endregion
	}
}
