/*
 * Converts a country's download flag and its search cultures to and from compact delimited
 * strings, next to an XML-attribute form of a country with its default cultures. MilDownloadable
 * packs a country code and flag as "code;True". MilSearchCultures packs a country code, then after
 * ';' a ','-separated list of MilCulture entries, each packing a name and three flags with '.'.
 * Parsing reads the country first and then drops every culture whose region does not map to it, so
 * the separators must stay distinct and no field may contain them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Core.Sys;

namespace Core.Data.XCMil
{
    /// <summary>
    /// XML form of a country: type and download flag as attributes, each default culture as a
    /// repeated Cultures element.
    /// </summary>
    public class MilCountry
    {
        #region Serializables
        [XmlAttribute("CountryType")]
        public CountryType Country;
        [XmlAttribute]
        public bool DownloadAvailable;
        [XmlElement]
        public System.Collections.Generic.List<DefaultCulture> Cultures;
        #endregion
    }

    public class MilDownloadable
    {
        private const char FIELD_SEPARATOR = ';'; // Also @see GlobalMils.FIELD_SEPARATOR
        public const char INSTANCE_SEPARATOR = ':';
        private const string BOOL_TRUE = "True"; // Capitalized to match XML
        private const string BOOL_FALSE = "False"; // Capitalized to match XML

        #region Public
        public CountryType Country;
        public bool DownloadAvailable;

        #endregion

        #region Construction
        public MilDownloadable() { }

        public MilDownloadable(string dataStr)
        {
            Country = 0;
            DownloadAvailable = false;

            if (string.IsNullOrEmpty(dataStr))
                return;

            var fields = dataStr.Trim().Split(FIELD_SEPARATOR);
            if (fields.Length >= 1)
                Country = CountryCode.GetFromCode2(fields[0].Trim());
            if (fields.Length >= 2)
                DownloadAvailable = fields[1].Trim() == BOOL_TRUE;
        }
        #endregion

        #region Storage
        public string ToDocString()
        {
            var str = new StringBuilder();
            string countryStr = CountryCode.GetCode2(Country);
            string downloadAvailableStr = DownloadAvailable ? BOOL_TRUE : BOOL_FALSE; // Capitalized to match XML

            // NOTE - keep INSTANCE_SEPARATOR out of FIELD_SEPARATOR enumeration
            str.AppendFormat("{0}{2}{1}",
                countryStr,
                downloadAvailableStr,
                FIELD_SEPARATOR);

            return str.ToString();
        }
        #endregion
    }

    public class MilCulture
    {
        internal MilCulture(string dataStr)
            : this()
        {
            if (string.IsNullOrEmpty(dataStr))
                return;

            var fields = dataStr.Split(MilSearchCultures.SUB_FIELD_SEPARATOR);

            if (fields.Length >= 1)
                try
                {
                    var cultureName = fields[0].Trim();
                    var ci = new CultureInfo(cultureName);
                    CultureName = ci.Name; // Re-format in .Net form
                }
                catch (Exception)
                {
                    // Any failure building the CultureInfo, such as an unknown name, surfaces as a
                    // plain ArgumentException.
                    throw new ArgumentException("Invalid culture name specified");
                }
            if (fields.Length >= 2)
                DoSearch = fields[1].Trim() == MilSearchCultures.BOOL_TRUE;
            if (fields.Length >= 3)
                IsDefault = fields[2].Trim() == MilSearchCultures.BOOL_TRUE;
            if (fields.Length >= 4)
                IsPreferred = fields[3].Trim() == MilSearchCultures.BOOL_TRUE;
        }

        #region Public

        public string CultureName;

        #endregion

        #region Construction

        public MilCulture()
        {
            CultureName = "en-US";
            DoSearch = false;
            IsDefault = false;
            IsPreferred = false;
        }

        #endregion

        #region Fields

        public bool DoSearch { get; set; }
        public bool IsDefault { get; set; }
        public bool IsPreferred { get; set; }

        #endregion

        #region Storage

        public string ToDocString()
        {
            var str = new StringBuilder();

            string cultureName = CultureName;
            string boolStr = BoolStr(DoSearch);
            string boolDefaultStr = BoolStr(IsDefault);
            string boolPreferredStr = BoolStr(IsPreferred);

            // NOTE - DO NOT use VALUE_SEPARATOR or INSTANCE_SEPARATOR
            str.AppendFormat("{1}{0}{2}{0}{3}{0}{4}",
                MilSearchCultures.SUB_FIELD_SEPARATOR,
                cultureName,
                boolStr,
                boolDefaultStr,
                boolPreferredStr);
            return str.ToString();
        }

        private string BoolStr(bool boolValue)
        {
            return boolValue ? MilSearchCultures.BOOL_TRUE : MilSearchCultures.BOOL_FALSE;
        }

        #endregion
    }


    /// <summary>
    /// MilSearchCultures - This class holds the search culture info of a country.
    /// It is serialized via the ToDocString method.
    /// </summary>       
    public class MilSearchCultures
    {
        #region Construction/Destruction

        /// <summary>
        /// The string constructor chains here so the list exists before parsing adds to it.
        /// </summary>
        public MilSearchCultures()
        {
            Country = 0;
            Cultures = new System.Collections.Generic.List<MilCulture>();
        }

        /// <summary>
        /// Constructs a MilSearchCultures from the dataStr (which was created by its toDocString()). 
        /// </summary>
        public MilSearchCultures(String dataStr)
            : this()
        {
            if (String.IsNullOrEmpty(dataStr))
                return;

            // For "BE;fr-BE.True.True.False,nl-BE.True.False.False", Country is set from "BE"
            // before the loop, because each culture is kept only if its region maps to that
            // Country. Without a ';' only Country is set. An empty entry, as from a trailing ',',
            // parses to "en-US" and goes through the same check.
            var fields = dataStr.Trim().Split(FIELD_SEPARATOR);
            if (fields.Length >= 1)
                Country = CountryCode.GetFromCode2(fields[0].Trim());
            if (fields.Length >= 2)
            {
                var mils = fields[1].Trim().Split(LIST_SEPARATOR);
                foreach (var mil in mils)
                {
                    var milCulture = new MilCulture(mil);
                    if (ConsistentCountryAndCulture(Country, milCulture.CultureName))
                        Cultures.Add(milCulture);
                }
            }
        }
        #endregion

        #region Fields

        public CountryType Country;

        private System.Collections.Generic.List<MilCulture> _cultures;
        /// <summary>
        /// The setter copies the given list, keeping only cultures consistent with the current
        /// Country, so Country must be set first (object initializers run in written order); a null
        /// value throws from Where. The getter returns the live list, and adding to it directly
        /// skips the check.
        /// </summary>
        public System.Collections.Generic.List<MilCulture> Cultures
        {
            get { return _cultures; }
            set { _cultures = value.Where(milCulture => ConsistentCountryAndCulture(Country, milCulture.CultureName)).ToList(); }
        }
        #endregion

        #region Operations
        public bool AddMilCulture(string cultureName, bool doSearch, bool isDefault, bool isPreferred)
        {
            return AddMilCulture(new MilCulture
                {
                    CultureName = cultureName,
                    DoSearch = doSearch,
                    IsDefault = isDefault,
                    IsPreferred = isPreferred
                });
        }

        /// <summary>
        /// Returns false and leaves the list unchanged when the culture's region does not map to
        /// Country.
        /// </summary>
        public bool AddMilCulture(MilCulture milCulture)
        {
            if (!ConsistentCountryAndCulture(Country, milCulture.CultureName))
                return false;
            Cultures.Add(milCulture);
            return true;
        }
        public void SortCultures()
        {
            // Default cultures sort before the others; within each group, entries go by native
            // name under the current culture. Both CultureInfo objects are built on every
            // comparison.
            Cultures.Sort((x, y) =>
            {
                if (x.IsDefault && !y.IsDefault)
                    return -1;

                if (!x.IsDefault && y.IsDefault)
                    return 1;

                return string.Compare(new CultureInfo(x.CultureName).NativeName, new CultureInfo(y.CultureName).NativeName, StringComparison.CurrentCulture);
            });
        }
        #endregion

        #region Storage
        /// <summary>
        /// Translates the culture info into a string appropriate to write serialize in  (Global)cfg.xml
        /// </summary>
        public string ToDocString()
        {
            var str = new StringBuilder();

            // NOTE - keep INSTANCE_SEPARATOR out of FIELD_SEPARATOR enumeration
            str.Append(CountryCode.GetCode2(Country));

            // With no cultures the output is just the country code with no ';', which the string
            // constructor reads back as a country with an empty list.
            if (Cultures.Count > 0)
            {
                str.Append(FIELD_SEPARATOR);
                foreach (var mc in this.Cultures)
                {
                    str.Append(mc.ToDocString());
                    str.Append(LIST_SEPARATOR);
                }
                str.Length = str.Length - 1;  // Remove LIST_SEPARATOR
            }
            return str.ToString();
        }
        #endregion

        #region Operations
        private bool ConsistentCountryAndCulture(CountryType country, string cultureName)
        {
            // RegionInfo takes the region from a specific culture name, so "fr-BE" yields "BE"; a
            // neutral name such as "fr" makes RegionInfo throw ArgumentException instead of
            // returning false.
            return country == CountryCode.GetFromCode2(new RegionInfo(cultureName).TwoLetterISORegionName);
        }
        #endregion

        #region Factory
        /// <summary>
        /// Field, list and sub-field separators nest in that order and must differ from each other
        /// and from any character in culture names or country codes.
        /// </summary>
        private const char FIELD_SEPARATOR = ';'; // Also @see GlobalMils.MIL_FIELD_SEPARATOR
        internal const char INSTANCE_SEPARATOR = ':';
        private const char LIST_SEPARATOR = ',';
        internal const char SUB_FIELD_SEPARATOR = '.'; // Also @see GlobalMils.MIL_SUB_FIELD_SEPARATOR
        internal const string BOOL_TRUE = "True"; // Capitalized to match XML
        internal const string BOOL_FALSE = "False"; // Capitalized to match XML
        #endregion
    }
}
