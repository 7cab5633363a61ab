/*
 * A two-way map between real strings and their display translations. Add records both directions,
 * first turning the SAME_AS_ENGLISH marker into the real text. A lookup returns its input
 * unchanged when no mapping exists. The numeric-suffix variants retry with a trailing number split
 * off, so a base name plus a counter translates through the base entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
namespace Core.Data
{
	public class TranslationStringPair
	{
		/// <summary>
		/// When set, keys are lowercased on both Add and lookup, while the stored values keep their
		/// case.
		/// </summary>
		private bool _ignoreCase;

        private readonly Dictionary<string, string> _realToDisp = new Dictionary<string, string>(); //for destionary, realToDisp is more standard, becasue disp is just a translated string for the real string. 
        private readonly Dictionary<string, string> _dispToReal = new Dictionary<string, string>();
		public TranslationStringPair()
		{
			this._ignoreCase = false;
		}
		public TranslationStringPair([NotNull] bool ignoreCase)
		{
			this._ignoreCase = ignoreCase;
		}
		internal static void CheckDispSameAsEnglish([NotNull] string real, [NotNull] ref string disp)
		{
			bool isSameAsEnglish = disp == "SAME_AS_ENGLISH";
			if (isSameAsEnglish)
			{
				disp = real;
			}
			// When DebugMode asks for it, or the debugging assembly exists at that path relative
			// to the current directory, the display text goes to DebugResourceManager for
			// flagging.
			bool showDebugIndicator = DebugMode.TranslationPendingIndicator || File.Exists("Ixrerio.UI.Debugging.dll");
			if (showDebugIndicator)
			{
				disp = DebugResourceManager.FlagPendingOrSameAsEnglish(real, disp, isSameAsEnglish);
			}
		}
		public void Add([NotNull] string real, [NotNull] string disp)
		{
			TranslationStringPair.CheckDispSameAsEnglish(real, ref disp);
			string realKey = real;
			string dispKey = disp;
			bool ignoreCase = this._ignoreCase;
			if (ignoreCase)
			{
				realKey = real.ToLower();
				dispKey = disp.ToLower();
			}
			// A later add overwrites an earlier one; if two real strings share a display text,
			// DisplayToReal returns the one added last.
			this._realToDisp[realKey] = disp;
			this._dispToReal[dispKey] = real;
		}
		[NotNull]
		public string RealToDisplay([NotNull] string real)
		{
			string mappedDisp;
			bool found = this._realToDisp.TryGetValue(this._ignoreCase ? real.ToLower() : real, out mappedDisp) && mappedDisp != null;
			string result;
			if (found)
			{
				result = mappedDisp;
			}
			else
			{
				result = real;
			}
			return result;
		}
		[NotNull]
		public string DisplayToReal([NotNull] string disp)
		{
			string mappedReal;
			bool found = this._dispToReal.TryGetValue(this._ignoreCase ? disp.ToLower() : disp, out mappedReal) && mappedReal != null;
			string result;
			if (found)
			{
				result = mappedReal;
			}
			else
			{
				result = disp;
			}
			return result;
		}
		public string RealToDisplayWithNumericSuffix([NotNull] string real)
		{
			return TranslationStringPair.TranslateStringWithNumericSuffix(real, new TranslationStringPair.StringTranslator(this.RealToDisplay));
		}
		public string DisplayToRealWithNumericSuffix([NotNull] string disp)
		{
			return TranslationStringPair.TranslateStringWithNumericSuffix(disp, new TranslationStringPair.StringTranslator(this.DisplayToReal));
		}
		/// <summary>
		/// A changed output counts as a hit, since the translators return their input on a miss.
		/// Example: "Layer 12" with no entry of its own splits into "Layer" and " 12"; if "Layer"
		/// maps to T, the result is T followed by " 12".
		/// </summary>
		private static string TranslateStringWithNumericSuffix([NotNull] string original, [NotNull] TranslationStringPair.StringTranslator translateFunction)
		{
			string translated = translateFunction(original);
			bool wholeTranslated = translated != original;
			string result;
			if (wholeTranslated)
			{
				result = translated;
			}
			else
			{
				string baseStr;
				string suffix;
				bool hasSuffix = TranslationStringPair.SplitSuffix(original, out baseStr, out suffix);
				if (hasSuffix)
				{
					translated = translateFunction(baseStr);
					bool baseTranslated = translated != baseStr;
					if (baseTranslated)
					{
						result = translated + suffix;
						return result;
					}
				}
				result = original;
			}
			return result;
		}
		/// <summary>
		/// Needs at least two characters, a non-digit base and a trailing run of char.IsNumber
		/// characters, so "12" and "abc" return false. The base is trimmed of trailing whitespace,
		/// and that whitespace stays in the suffix.
		/// </summary>
		public static bool SplitSuffix([NotNull] string realStr, [CanBeNull] out string baseStr, out string numericSuffix)
		{
			baseStr = null;
			numericSuffix = null;
			int baseEndIndex = realStr.Length - 1;
			if (baseEndIndex < 1)
			{
				return false;
			}
			while (baseEndIndex >= 0 && char.IsNumber(realStr[baseEndIndex]))
			{
				baseEndIndex--;
			}
			bool noBase = baseEndIndex < 0;
			bool noSuffix = baseEndIndex == realStr.Length - 1;
			bool result;
			bool noSplit = noBase || noSuffix;
			if (!noSplit)
			{
				baseStr = realStr.Substring(0, baseEndIndex + 1).TrimEnd(new char[0]);
				numericSuffix = realStr.Substring(baseStr.Length);
				result = true;
				return result;
			}
			result = false;
			return result;
		}
		private delegate string StringTranslator(string original);
	}
}
