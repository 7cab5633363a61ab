namespace Core.Data
{
    using Core.Sys.NoRes;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    /// <summary>
    /// This class is a doc wrapper for the country doc of the PL_CATALOG
    /// </summary>
    public class PLCatalogCountryDoc : XactDoc
    {
        /// <summary>
        /// Variables/Constants
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(CxML.COUNTRY);
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag(CxML.code);
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag(CxML.desc);
        /// <summary>
        /// Cached child wrapper; it must be cleared in DestroySubElements so it does not point at a
        /// discarded element.
        /// </summary>
        private PLCatalogStatesDoc _states;

        /// <summary>
        /// Creates a new PLCatalogCountryDoc
        /// </summary>
        public PLCatalogCountryDoc()
            : base(TAG_ID)
        { }

        /// <summary>
        /// Reimplementation of XactDoc.EleTag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// This function gets the Code attribute value
        /// </summary>
        [NotNull]
        public string Code
        {
            // Read from the code attribute of the country element.
            get { return ReadString(ATTR_CODE); }
        }

        /// <summary>
        /// This function removes any subdoc references to other subdocs
        /// </summary>
        protected override void DestroySubElements()
        {
            // Drops the cached states wrapper when the underlying element is torn down.
            this._states = null;
        }
    }
}
