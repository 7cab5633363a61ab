using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using JetBrains.Annotations;

namespace Core.Sys
{
	/// <summary>
	/// manage irregularities around Globalization/Culture handling
	/// </summary>
	public static class Cultures
	{
		// The culture names that Core.UI (109)'s LanguageReplacer picks the LANG_UI files by.
		public const string en_US = "en-US";
		public const string en_GB = "en-GB";
		public const string en_IE = "en-IE";
		public const string en_NZ = "en-NZ";
		public const string en_AU = "en-AU";
		public const string es_ES = "es-ES";
		public const string fr_FR = "fr-FR";
		public const string nl_NL = "nl-NL";
		public const string de_DE = "de-DE";
		public const string pt_BR = "pt-BR";

		private static CultureInfo _startUpCulture;
		public static bool IsEnglishUS { get { return SysLang.IsEnglishUS(Current); } }
		private static Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo _info;

		public static Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo CurrentCultureInfo
		{
			get { return _info ?? (_info = new Xm8CurrentCultureInfo()); }
		}

		/// <summary>
		/// access to culture name
		/// </summary>
		[NotNull] 
		public static CultureInfo CurrentInfo
		{
			// Tied to the current thread; other threads keep their own culture unless one is
			// applied.
			get { return System.Threading.Thread.CurrentThread.CurrentCulture; }
			set
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = value;
				// The UI culture always follows the formatting culture.
				System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			}
		}

		/// <summary>
		/// short name for culture, like "en-US"
		/// </summary>
		[NotNull] 
		public static string Current
		{
			get { return CurrentInfo.Name;	}
			set
			{
				// The first culture seen before any change is remembered as the start-up culture.
				if (_startUpCulture == null)
					_startUpCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
				// Setting the same name again, in any letter case, does nothing.
				if (string.Compare(Current, value, System.StringComparison.CurrentCultureIgnoreCase) != 0)
				{
					try
					{
						// An unknown culture name leaves the current culture unchanged.
						CurrentInfo = new CultureInfo(value);
					}
						// ReSharper disable once EmptyGeneralCatchClause
					catch
					{ } // these things happen
				}
			}
		}

		/// <summary>
		/// Culture used upon bootstrap
		/// </summary>
		public static CultureInfo StartUpCulture { get { return _startUpCulture ?? System.Threading.Thread.CurrentThread.CurrentCulture; } }

		/// <summary>
		/// For formattable objects, this is needed to ensure that formatting information does not get confused with reader/writier info.
		/// For a given name, this should always be the same instance.
		/// </summary>
		/// <param name="culture"></param>
		/// <returns></returns>
		public static IFormatProvider GetFormatForCulture(string culture)
		{
			// One instance per name is cached; the dictionary has no lock, so calls from several
			// threads at once can collide.
			if (!_numberFormats.ContainsKey(culture))
				_numberFormats[culture] = new CultureInfo(culture);
			return _numberFormats[culture];
		}

		private static readonly Dictionary<string, IFormatProvider> _numberFormats = new Dictionary<string, IFormatProvider>();
	}
}
