using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// Top of the coverage hierarchy. It contains coverage codes, each coverage code contains
    /// causes of loss, and each cause of loss contains comment codes.
    /// </summary>
    public partial class CoverageCodesDoc : XactDocContainer<CoverageCodeDoc>
    {
        public CoverageCodesDoc() : base(TAG_NAME) { }
        public CoverageCodesDoc (CoverageCodesDoc peer) : base(peer) { }
        public CoverageCodesDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCodesDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CODES");
        #endregion
    }    
    /// <summary>
    /// One coverage code and the causes of loss allowed under it.
    /// </summary>
    public partial class CoverageCodeDoc : XactDocContainer<CoverageCauseOfLossDoc>
    {
        public CoverageCodeDoc() : base(TAG_NAME) { }
        public CoverageCodeDoc (CoverageCodeDoc peer) : base(peer) { }
        public CoverageCodeDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCodeDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CODE");
        /// <summary>
        /// The property is named Code, but the constant is named display code. Both refer to the
        /// same "code" attribute.
        /// </summary>
        private static readonly XMLTag ATTR_DISPLAY_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DEFAULT_TYPE = XMLTagStrings.GetTag("defaultType");
        #endregion
        #region Mutables
        /// <summary>
        /// The native code that the user will see and key.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_DISPLAY_CODE); }
            set { Write(ATTR_DISPLAY_CODE, value); }
        }
        /// <summary>
        /// Read and written as an integer attribute.
        /// </summary>
        public int DefaultType
        {
            get { return ReadInt(ATTR_DEFAULT_TYPE); }
            set { Write(ATTR_DEFAULT_TYPE, value); }
        }
        #endregion
    }
    /// <summary>
    /// One cause of loss under a coverage code, holding the comment codes allowed for it.
    /// </summary>
    public partial class CoverageCauseOfLossDoc : XactDocContainer<CoverageCommentCodeDoc>
    {
        public CoverageCauseOfLossDoc() : base(TAG_NAME) { }
        public CoverageCauseOfLossDoc (CoverageCauseOfLossDoc peer) : base(peer) { }
        public CoverageCauseOfLossDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCauseOfLossDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CAUSE_OF_LOSS");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        #endregion
        #region Mutables
        /// <summary>
        /// The native code that the user will see and key.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        #endregion
    }
}
