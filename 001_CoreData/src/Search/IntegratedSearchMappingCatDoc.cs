/*
 * Wraps a nested XML mapping document of MAPPINGS, SITE, DEPT and CAT elements as typed container
 * classes, each exposing its element's attributes as read-only properties.
 * IntegratedSearchMappingMappingDoc holds site docs, each site holds department docs, and each
 * department holds category docs. GetKey gives each child an identity string within its parent.
 * Attribute values are read through ReadString and ReadBool on every property access, so nothing
 * is cached on these objects.
 */
namespace Core.Data.Search
{
    using Core.Sys;
    using Jalterel.Core.Project;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using Sys = Core.Sys;

    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingCatDoc : XactDocContained
    {
        /// <summary>
        /// Each class passes its own tag to the base constructor and returns that same tag from
        /// EleTag, so the two must stay identical if a tag changes.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAT");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");

        public IntegratedSearchMappingCatDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public override string GetKey()
        {
            // The key joins name and selector with a dot, so a CAT with name "Paint" and sel "Int"
            // keys as "Paint.Int".
            return this.Name + "." + this.Selector;
        }

        public string Name => ReadString(ATTR_NAME);

        public string Selector => ReadString(ATTR_SEL);
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingDepartmentDoc : XactDocContainer<IntegratedSearchMappingCatDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEPT");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public IntegratedSearchMappingDepartmentDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public override string GetKey()
        {
            // Departments are keyed by name alone. Code is read separately and takes no part in
            // the key, so two DEPT elements that differ only in code share a key.
            return this.Name;
        }

        public string Name => ReadString(ATTR_NAME);
        public string Code => ReadString(ATTR_CODE);
    }

    /// <summary>Helper class that contains all mapping document info. </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingMappingDoc : XactDocContainer<IntegratedSearchMappingSiteDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MAPPINGS");

        public IntegratedSearchMappingMappingDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class IntegratedSearchMappingSiteDoc : XactDocContainer<IntegratedSearchMappingDepartmentDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SITE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_USE_CODE = XMLTagStrings.GetTag("usecode");

        public IntegratedSearchMappingSiteDoc()
            : base(TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public override string GetKey()
        {
            // The key combines the name with the resolved Country through MakeKey, so a key built
            // elsewhere with MakeKey matches the one stored here.
            return IntegratedSearchMappingSiteDoc.MakeKey(this.Name, this.Country);
        }

        public string Name
        {
            get
            {
                return this.ReadString(ATTR_NAME);
            }
        }

        public CountryType Country
        {
            get
            {
                // Country falls back to Usa whenever CountryCode.GetFromCode2 yields Unknown for
                // the country attribute. As a result, a site with an unrecognised code and a Usa
                // site of the same name produce the same key.
                CountryType type = CountryType.Usa;
                CountryType select = Jalterel.Core.Project.Busi.CountryCode.GetFromCode2(this.ReadString(ATTR_COUNTRY));

                if (select != CountryType.Unknown)
                {
                    type = select;
                }

                return type;
            }
        }

        public bool UseCode
        {
            get
            {
                return this.ReadBool(ATTR_USE_CODE);
            }
        }

        /// <summary>
        /// Formats the name, a dot, then CountryCode.GetCode2 of the country. Building keys here
        /// rather than by hand keeps them in the same format as GetKey.
        /// </summary>
        public static string MakeKey(string name, CountryType country)
        {
            return string.Format("{0}.{1}", name, Jalterel.Core.Project.Busi.CountryCode.GetCode2(country));
        }
    }
}
