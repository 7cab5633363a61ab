/*
 * Holds XC search options as attributes of an XML element managed by XactDoc: the country
 * searched, whether the local XCMIL is used, and a child list of online department documents
 * created on first use. CurrentCountryDepartments picks the department document in that list whose
 * country matches the search country.
 */
using Core.Data;
using Core.Sys;

namespace Core.Data
{
    public class XCSearchOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCSearchOptions");
        private static readonly XMLTag ATTR_MIL_SEARCH_COUNTRY = XMLTagStrings.GetTag("MILSearchCountry");
        /// <summary>
        /// UseLocalXCMIL is stored under this AlwaysUseLocalMil attribute.
        /// </summary>
        private static readonly XMLTag ATTR_ALWAYS_USE_LOCAL_XCMIL = XMLTagStrings.GetTag("AlwaysUseLocalMil");
        // XC Select
        private XCMILUIDepartmentsDoc _countrySearchDepartments;

        /// <summary>
        /// New documents start with International for Global builds and USA otherwise; the copy and
        /// parent constructors take the country from the existing data.
        /// </summary>
        public XCSearchOptionsDoc()
            : base(TAG_ID)
        {
            if (BuildType.Product == BuildProductEnum.Global)
            {
                XCMILSearchCountry = CountryType.International;
            }
            else
            {
                XCMILSearchCountry = CountryType.USA;
            }
        }

        public XCSearchOptionsDoc([NotNull]XCSearchOptionsDoc peer) : base(peer) { }
        public XCSearchOptionsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag  // element tag
        {
            get
            {
                return TAG_ID;   // elements must have a tag
            }
        }
        [NotNull]
        public CountryType XCMILSearchCountry
        {
            get { return ReadCountry(ATTR_MIL_SEARCH_COUNTRY); }
            set { Write(ATTR_MIL_SEARCH_COUNTRY, value); }
        }
        public bool UseLocalXCMIL
        {
            get { return ReadBool(ATTR_ALWAYS_USE_LOCAL_XCMIL); }
            set { Write(ATTR_ALWAYS_USE_LOCAL_XCMIL, value); }
        }
        [NotNull]
        public XCMILUIDepartmentsDoc OnlineSearchDepartments
        {
            get
            {
                if (_countrySearchDepartments == null)
                    _countrySearchDepartments = new XCMILUIDepartmentsDoc(this);
                return _countrySearchDepartments;
            }
            // Copies into the existing child through Assign instead of replacing it.
            set { OnlineSearchDepartments.Assign(value); }
        }

        // ASSIGN
        public void Assign([NotNull]XCSearchOptionsDoc peer)
        {
            base.Assign(peer); // call base class assignment
        }

        /// <summary>
        /// Returns the first listed document for the search country. When the country is UNKNOWN,
        /// the list is empty or no entry matches, a new XCMILDepartmentsDoc is built for the search
        /// country with the list's InstanceID, so the result is never null.
        /// </summary>
        [NotNull]
        public XCMILDepartmentsDoc CurrentCountryDepartments
        {
            get
            {
                XCMILDepartmentsDoc departmentsDoc = null;

                if (XCMILSearchCountry != CountryType.UNKNOWN && OnlineSearchDepartments.Count > 0)
                {
                    foreach (XCMILDepartmentsDoc doc in OnlineSearchDepartments)
                    {
                        if (doc.Country == XCMILSearchCountry)
                        {
                            departmentsDoc = doc;
                            break;
                        }
                    }
                }

                if (departmentsDoc == null)
                {
                    departmentsDoc = new XCMILDepartmentsDoc(XCMILSearchCountry, OnlineSearchDepartments.InstanceID);
                }
                return departmentsDoc;
            }
        }

        /// <summary>
        /// Dropping the cached child makes the next OnlineSearchDepartments read build a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _countrySearchDepartments = null;
        }
    }
}
