/*
 * Tracks the current culture through a culture-info object created on first use, and exposes it
 * both as a CultureInfo and as a culture name. Setting the name first records the UI culture in
 * effect at the first assignment. It then switches the culture and the UI culture together, but
 * only when the name actually differs.
 */
namespace Core.Sys
{
    using NoRes;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Jalterel.Core.Pricelist.Busi;

    public static class Cultures
    {
        private static ICurrentCultureInfo _info;

        private static readonly Dictionary<string, IFormatProvider> _numberFormats =
            new Dictionary<string, IFormatProvider>();

        public static ICurrentCultureInfo CurrentCultureInfo
        {
            get
            {
                // Created on first access and reused afterwards.
                return _info ?? (_info = new Xm8CurrentCultureInfo());
            }
        }

        public static CultureInfo StartUpCulture
        {
            get;
            private set;
        }

        public static bool IsEnglishUS
        {
            get
            {
                return Jalterel.Core.ResourceStrings.SysLang.IsEnglishUS(Current);
            }
        }

        [NotNull]
        public static CultureInfo CurrentInfo
        {
            get
            {
                return CurrentCultureInfo.CurrentCulture;
            }
            set
            {
                CurrentCultureInfo.CurrentCulture = value;
                // The UI culture is copied from the culture just set, so after this setter both
                // match.
                CurrentCultureInfo.CurrentUICulture = CurrentCultureInfo.CurrentCulture;
            }
        }

        [NotNull]
        public static string Current
        {
            get
            {
                return CurrentInfo.Name;
            }
            set
            {
                // Captured only on the first assignment through this setter, so later assignments
                // never overwrite the startup value.
                if (StartUpCulture == null)
                {
                    StartUpCulture = CurrentCultureInfo.CurrentUICulture;
                }

                // Names are compared case-insensitively, so setting "en-us" while "en-US" is
                // current does nothing.
                if (string.Compare(Current, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    try
                    {
                        // A name the CultureInfo constructor rejects throws here; the exception is
                        // swallowed and the current culture stays unchanged.
                        CurrentInfo = new CultureInfo(value);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }
    }
}
