using Core.Sys;

namespace Core.Data.Search
{
    /// <summary>
    /// IXE Integrated Search MAPPING SITE document
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingSiteDoc : XactDocContainer<IntegratedSearchMappingDepartmentDoc>
    {
        /// <summary>
        /// XML element tag
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SITE");

        /// <summary>
        /// XML site name attribute
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// XML country attribute
        /// </summary>
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");

        /// <summary>
        /// XML use-code attribute
        /// </summary>
        private static readonly XMLTag ATTR_USE_CODE = XMLTagStrings.GetTag("usecode");

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public IntegratedSearchMappingSiteDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public IntegratedSearchMappingSiteDoc(IntegratedSearchMappingSiteDoc peer) : base(peer) {}

        /// <summary>
        /// Constructor that takes a parent document.
        /// </summary>
        /// <param name="parent">Parent XactDoc for this document</param>
        public IntegratedSearchMappingSiteDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Element Tag - Required
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Get Element tag
        /// </summary>
        /// <returns>Element tag</returns>
        public XMLTag GetEleTag()
        {
            return EleTag;
        }

        /// <summary>
        /// Used by XactDocList to get the key - site name.country
        /// </summary>
        /// <returns>Key</returns>
        public override string GetKey()
        {
            // Key is "name.code2"; a name containing a dot can make two sites share one key.
            return MakeKey(Name, Country);
        }

        /// <summary>
        /// Assign a peer to this object.
        /// </summary>
        /// <param name="peer">Peer IntegratedSearchMappingSiteDoc object</param>
        public void Assign(IntegratedSearchMappingSiteDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Indicates, whether sub-categories exist
        /// </summary>
        public bool CategoryExists { get { return HasChildren(); } }

        /// <summary>
        /// IXE Site name
        /// </summary>
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// IXE Site Country
        /// </summary>
        public CountryType Country
        {
            get
            {
                // An unknown or missing code falls back to UnitedStates, so the key from GetKey
                // can name a country the attribute never stored.
                var res = CountryCode.GetFromCode2(ReadString(ATTR_COUNTRY));
                if (res != CountryType.UNKNOWN)
                    return res;
                return CountryType.USA;
            }
            set
            {
                Write(ATTR_COUNTRY, CountryCode.GetCode2(value));
            }
        }

        /// <summary>
        /// Specifies whether the department code or department name should be used in searches against this site.
        /// </summary>
        public bool UseCode
        {
            // True means searches use the department Code; false means they use the department
            // Name.
            get { return ReadBool(ATTR_USE_CODE); }
            set { Write(ATTR_USE_CODE, value); }
        }

        /// <summary>
        /// Forms the key for this document
        /// </summary>
        /// <param name="name">IXE site name</param>
        /// <param name="country">Site country</param>
        /// <returns>Unique key</returns>
        public static string MakeKey(string name, CountryType country)
        {
            // Builds the same key GetKey uses, so a site can be looked up by name and country
            // without loading it.
            return string.Format("{0}.{1}", name, CountryCode.GetCode2(country));
        }
    }
}
