/*
 * Holds one culture entry parsed from a dot-separated string such as "fr-BE.True.False.True". The
 * parts are the culture name, then the search, default and preferred flags. Parts that are missing
 * keep the values set by the parameterless constructor.
 */
namespace Core.Data.XCMil
{
    using System;
    using System.Globalization;
    public class MilCulture
    {
        public string CultureName;

        public MilCulture()
        {
            CultureName = "en-US";
            DoSearch = false;
            IsDefault = false;
            IsPreferred = false;
        }

        internal MilCulture(string dataStr)
            : this()
        {
            if (string.IsNullOrEmpty(dataStr))
            {
                return;
            }

            // Split always returns at least one element, so a non-empty dataStr always has its
            // name part checked.
            var dataParts = dataStr.Split('.');
            if (dataParts.Length > 0)
            {
                var culName = dataParts[0].Trim();
                try
                {
                    // check culture
                    var culture = new CultureInfo(culName);
                    // CultureInfo gives the normalized name, e.g. "FR-be" becomes "fr-BE". Any
                    // failure here is rethrown as ArgumentException.
                    CultureName = culture.Name;
                }
                catch (Exception)
                {
                    throw new ArgumentException("Invalid culture name specified");
                }
            }

            if (dataParts.Length > 1)
            {
                // A flag is set only by an exact "True" after trimming, so "true" or "1" leave it
                // false.
                DoSearch = dataParts[1].Trim() == bool.TrueString;
            }

            if (dataParts.Length > 2)
            {
                IsDefault = dataParts[2].Trim() == bool.TrueString;
            }

            if (dataParts.Length > 3)
            {
                IsPreferred = dataParts[3].Trim() == bool.TrueString;
            }
        }

        public bool DoSearch { get; set; }

        public bool IsDefault { get; set; }

        public bool IsPreferred { set; private get; }
    }
}
