using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Two-way map between stored (real) strings and display strings; lookups that miss return the
	/// input unchanged.
	/// </summary>
	public class TranslationStringPair
	{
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
		/// <summary>
		/// The "SAME_AS_ENGLISH" marker stands for the real string itself, so disp is replaced
		/// before it is stored; in debug mode the text may also be flagged.
		/// </summary>
		internal static void CheckDispSameAsEnglish([NotNull] string real, [NotNull] ref string disp)
		{
			bool flag = disp == "SAME_AS_ENGLISH";
			if (flag)
			{
				disp = real;
			}
			bool flag2 = DebugMode.TranslationPendingIndicator || File.Exists("Ixrerio.UI.Debugging.dll");
			if (flag2)
			{
				disp = DebugResourceManager.FlagPendingOrSameAsEnglish(real, disp, flag);
			}
		}
		public void Add([NotNull] string real, [NotNull] string disp)
		{
			TranslationStringPair.CheckDispSameAsEnglish(real, ref disp);
			string text = real;
			string text2 = disp;
			bool ignoreCase = this._ignoreCase;
			if (ignoreCase)
			{
				text = real.ToLower();
				text2 = disp.ToLower();
			}
			// A later Add with the same key overwrites the earlier pair, and the old reverse entry
			// stays behind.
			this._realToDisp[text] = disp;
			this._dispToReal[text2] = real;
		}
		[NotNull]
		public string RealToDisplay([NotNull] string real)
		{
			string text;
			bool flag = this._realToDisp.TryGetValue(this._ignoreCase ? real.ToLower() : real, out text) && text != null;
			string result;
			if (flag)
			{
				result = text;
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
			string text;
			bool flag = this._dispToReal.TryGetValue(this._ignoreCase ? disp.ToLower() : disp, out text) && text != null;
			string result;
			if (flag)
			{
				result = text;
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
		/// Tries the whole string first; only when that misses does it translate the base and put
		/// the digits back on, e.g. "Wall 12" becomes the translation of "Wall" plus " 12".
		/// </summary>
		private static string TranslateStringWithNumericSuffix([NotNull] string original, [NotNull] TranslationStringPair.StringTranslator translateFunction)
		{
			string text = translateFunction(original);
			bool flag = text != original;
			string result;
			if (flag)
			{
				result = text;
			}
			else
			{
				string baseStr;
				string suffix;
				bool flag2 = TranslationStringPair.SplitSuffix(original, out baseStr, out suffix);
				if (flag2)
				{
					text = translateFunction(baseStr);
					bool flag3 = text != baseStr;
					if (flag3)
					{
						result = text + suffix;
						return result;
					}
				}
				result = original;
			}
			return result;
		}
		/// <summary>
		/// Returns false for strings shorter than two characters, all digits, or without trailing
		/// digits; with "Door 3", baseStr is "Door" and numericSuffix is " 3", so the space stays
		/// with the suffix.
		/// </summary>
		public static bool SplitSuffix([NotNull] string realStr, [CanBeNull] out string baseStr, out string numericSuffix)
		{
			baseStr = null;
			numericSuffix = null;
			int num = realStr.Length - 1;
			if (num < 1)
			{
				return false;
			}
			while (num >= 0 && char.IsNumber(realStr[num]))
			{
				num--;
			}
			bool noBase = num < 0;
			bool noSuffix = num == realStr.Length - 1;
			bool result;
			bool flag = noBase || noSuffix;
			if (!flag)
			{
				// The suffix is cut at the trimmed base length, which puts any whitespace between
				// base and digits into the suffix.
				baseStr = realStr.Substring(0, num + 1).TrimEnd(new char[0]);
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
