using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// Container of coverage code description elements. CoverageOptionsDoc walks it to build its
    /// per-culture coverage code cache.
    /// </summary>
    public partial class CoverageCodeDescsDoc : XactDocContainer<CoverageCodeDescDoc>
    {
        public CoverageCodeDescsDoc() : base(TAG_NAME) { }
        public CoverageCodeDescsDoc (CoverageCodeDescsDoc peer) : base(peer) { }
        public CoverageCodeDescsDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCodeDescsDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CODE_DESCRIPTIONS");
        #endregion
    }    
    /// <summary>
    /// Describes one coverage code. It has a default desc, used when no child language entry
    /// matches the requested culture, plus the per-culture entries.
    /// </summary>
    public partial class CoverageCodeDescDoc : XactDocContainer<LanguageDescription>
    {
        public CoverageCodeDescDoc() : base(TAG_NAME) { }
        public CoverageCodeDescDoc (CoverageCodeDescDoc peer) : base(peer) { }
        public CoverageCodeDescDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCodeDescDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CODE_DESCRIPTION");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        #endregion
        #region Mutables
        /// <summary>
        /// Key in the description cache. If a code appears twice, only its first occurrence is
        /// used.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        #endregion
    }
}
