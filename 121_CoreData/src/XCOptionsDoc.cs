/*
 * Holds XC download options as attributes of an XML element kept by the XactDoc base, with typed
 * properties that read and write those attributes. The default constructor stamps version 1 and
 * the download defaults. CheckConvert upgrades version-0 data: it moves the legacy country into
 * DownloadCountries, clears the legacy attributes and applies the same defaults. Download
 * countries are stored as one semicolon-separated string of country codes. LocalSearchDepartments
 * is a child document created on first use and dropped by DestroySubElements.
 */
using System;
using System.Text;
using Core.Data;
using Core.Sys;

namespace Core.Data
{
    public class XCOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCOptions");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

        // XC Downloads
        private static readonly XMLTag ATTR_DOWNLOAD_LOCAL_XCMIL = XMLTagStrings.GetTag("DownloadLocalXCMil");
        private static readonly XMLTag ATTR_DOWNLOAD_DOWNLOAD_BY = XMLTagStrings.GetTag("DownloadBy");
        private static readonly XMLTag ATTR_DOWNLOAD_COUNTRIES = XMLTagStrings.GetTag("DownloadCountries");
        private static readonly XMLTag ATTR_DOWNLOAD_THROTTLE = XMLTagStrings.GetTag("DownloadThrottle");
        private static readonly XMLTag ATTR_WORK_HOURS_DOWNLOADS = XMLTagStrings.GetTag("WorkHoursDownloads");

        /// <summary>
        /// Legacy attributes, read or cleared only by CheckConvert.
        /// </summary>
        private static readonly XMLTag OLD_ATTR_DATABASE_COUNTRY = XMLTagStrings.GetTag("databaseCountry"); // old download country
        private static readonly XMLTag OLD_ATTR_INTERNET_SEARCH_COUNTRY = XMLTagStrings.GetTag("internetSearchCountry"); // old search country
        private static readonly XMLTag OLD_ATTR_CHECK_XC_UPDATE = XMLTagStrings.GetTag("checkForUpdate");
        private static readonly XMLTag OLD_ATTR_USE_LOCAL_MIL = XMLTagStrings.GetTag("useLocalMil"); //always use local xcmil


        /// <summary>
        /// Lazily built child that stays null until LocalSearchDepartments is first read.
        /// </summary>
        private XCMILUIDepartmentsDoc _localSearchDepartments;
        /// <summary>
        /// Version written by new documents and reached by CheckConvert; a stored version of 0
        /// marks legacy data.
        /// </summary>
        private const int CURRENT_VERSION = 1;

        public XCOptionsDoc()
            : base(TAG_ID)
        {
            Version = CURRENT_VERSION;
            Set28Defaults();
        }

        /// <summary>
        /// The copy and parent constructors apply no defaults or version, so those come from the
        /// copied or loaded data.
        /// </summary>
        public XCOptionsDoc([NotNull]XCOptionsDoc peer) : base(peer) { }
        public XCOptionsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Defaults shared by new documents and converted legacy ones: throttle 70, work-hours
        /// downloads allowed, local XCMIL download off.
        /// </summary>
        private void Set28Defaults()
        {
            DownloadThrottle = 70;
            AllowWorkHoursDownload = true;
            DownloadLocalXCMIL = false;
        }

        /// <summary>
        /// Only version 0 is converted. A document already at version 1 returns true unchanged, and
        /// any other version returns false.
        /// </summary>
        protected override bool CheckConvert()
        {
            if (Version == 0)
            {
                // Convert Data from Legacy Format
                string oldCountry = ReadString(OLD_ATTR_DATABASE_COUNTRY);
                if (!string.IsNullOrEmpty(oldCountry))
                {
                    // The old value is parsed with GetFromCode, while DownloadCountries is read
                    // back with GetFromCode2.
                    DownloadCountries = new[] { CountryCode.GetFromCode(oldCountry) };
                    // The legacy attribute is emptied once its value lives in DownloadCountries.
                    Write(OLD_ATTR_DATABASE_COUNTRY, string.Empty);

                }

                Write(OLD_ATTR_INTERNET_SEARCH_COUNTRY, string.Empty);
                Write(OLD_ATTR_USE_LOCAL_MIL, false);
                Write(OLD_ATTR_CHECK_XC_UPDATE, false);

                // Applied after the copy, so these defaults overwrite any throttle, work-hours and
                // local-download values present in legacy data.
                Set28Defaults();

                Version = CURRENT_VERSION;
            }

            return (Version == CURRENT_VERSION);   // return true if converted
        }

        protected override XMLTag EleTag  // element tag
        {
            get
            {
                return TAG_ID;   // elements must have a tag
            }
        }
        public int Version
        {
            get { return ReadInt(ATTR_VERSION); }
            private set { Write(ATTR_VERSION, value); }
        }
        [NotNull]
        public CountryType[] DownloadCountries
        {
            // An empty or missing value yields one default country: International for Global
            // builds, USA otherwise.
            get
            {
                var countries = ReadString(ATTR_DOWNLOAD_COUNTRIES);
                if (string.IsNullOrEmpty(countries))
                {
                    var country = BuildType.Product == BuildProductEnum.Global ? CountryType.International : CountryType.USA;
                    return new[] { country };
                }

                // Entries are split on ';' and trimmed, so the "; " separator the setter writes
                // reads back cleanly. An empty piece, as from a trailing ';', is still passed to
                // GetFromCode2.
                var countryStrArray = countries.Split(';');
                var countryTypes = new CountryType[countryStrArray.Length];
                for (int i = 0; i < countryStrArray.Length; i++)
                {
                    countryTypes[i] = CountryCode.GetFromCode2(countryStrArray[i].Trim());
                }
                return countryTypes;
            }

            set
            {
                // Example: two countries with codes a and b build "a; b; ", and dropping the last
                // two characters leaves "a; b". An empty array writes an empty string, which the
                // getter reads back as the build default.
                StringBuilder countryString = new StringBuilder();
                for (int i = 0; i < value.Length; i++)
                {
                    countryString.Append(CountryCode.GetCode2(value[i]));
                    countryString.Append("; ");
                }
                if(countryString.Length > 0)
                    countryString.Length -= 2;

                Write(ATTR_DOWNLOAD_COUNTRIES, countryString.ToString());
            }
        }

        public bool DownloadLocalXCMIL
        {
            get { return ReadBool(ATTR_DOWNLOAD_LOCAL_XCMIL);}
            set { Write(ATTR_DOWNLOAD_LOCAL_XCMIL, value); }
        }

        public string DownloadBy
        {
            get { return ReadString(ATTR_DOWNLOAD_DOWNLOAD_BY);}
            set { Write(ATTR_DOWNLOAD_DOWNLOAD_BY, value); }
        }

        public bool AllowWorkHoursDownload
        {
            get { return ReadBool(ATTR_WORK_HOURS_DOWNLOADS); }
            set { Write(ATTR_WORK_HOURS_DOWNLOADS, value); }
        }
        public int DownloadThrottle
        {
            get { return ReadInt(ATTR_DOWNLOAD_THROTTLE); }
            set { Write(ATTR_DOWNLOAD_THROTTLE, value); }
        }
        [NotNull]
        public XCMILUIDepartmentsDoc LocalSearchDepartments
        {
            get
            {
                if(_localSearchDepartments == null)
                    _localSearchDepartments = new XCMILUIDepartmentsDoc(this);
                return _localSearchDepartments;
            }
            // Copies the given document into the lazily created child through Assign rather than
            // replacing the reference, so the child created with this document as parent is kept.
            set { LocalSearchDepartments.Assign(value) ; }
        }

        // ASSIGN
        public void Assign([NotNull]XCOptionsDoc peer)
        {
            base.Assign(peer); // call base class assignment
        }

        /// <summary>
        /// Dropping the cached child makes the next LocalSearchDepartments read build a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _localSearchDepartments = null;
        }
    }
}
