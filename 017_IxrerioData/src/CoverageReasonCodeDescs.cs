/*
 * Models the reason-code description table as XML: an outer element with one child per reason
 * code. Each child has a code, a default desc and nested LanguageDescription entries holding text
 * for specific cultures. CoverageOptionsDoc walks these children to fill its per-culture
 * reason-code map.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    public partial class CoverageReasonCodeDescsDoc : XactDocContainer<CoverageReasonCodeDescDoc>
    {
        public CoverageReasonCodeDescsDoc() : base(TAG_NAME) { }
        public CoverageReasonCodeDescsDoc (CoverageReasonCodeDescsDoc peer) : base(peer) { }
        /// <summary>
        /// CoverageOptionsDoc calls this overload to create the collection under its own node on
        /// first access.
        /// </summary>
        public CoverageReasonCodeDescsDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageReasonCodeDescsDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_REASON_CODE_DESCRIPTIONS");
        #endregion
    }    
    public partial class CoverageReasonCodeDescDoc : XactDocContainer<LanguageDescription>
    {
        public CoverageReasonCodeDescDoc() : base(TAG_NAME) { }
        public CoverageReasonCodeDescDoc (CoverageReasonCodeDescDoc peer) : base(peer) { }
        public CoverageReasonCodeDescDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageReasonCodeDescDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_REASON_CODE_DESCRIPTION");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        #endregion
        #region Mutables
        /// <summary>
        /// The key in CoverageOptionsDoc's reason-code map; with duplicate codes only the first
        /// entry's text is kept.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        /// <summary>
        /// Stored for this code only when no nested description's culture string exactly equals the
        /// requested one.
        /// </summary>
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        #endregion
    }
}
