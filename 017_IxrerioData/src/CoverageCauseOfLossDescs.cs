/*
 * Models the cause-of-loss description table as XML: an outer element holds one child element per
 * code. Each child carries a code, a default desc and nested LanguageDescription entries with text
 * for particular cultures. CoverageOptionsDoc walks these children to build its per-culture lookup
 * of cause-of-loss text.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    public partial class CoverageCauseOfLossDescsDoc : XactDocContainer<CoverageCauseOfLossDescDoc>
    {
        public CoverageCauseOfLossDescsDoc() : base(TAG_NAME) { }
        public CoverageCauseOfLossDescsDoc (CoverageCauseOfLossDescsDoc peer) : base(peer) { }
        /// <summary>
        /// CoverageOptionsDoc uses this overload to create the collection under its own node the
        /// first time its property is read.
        /// </summary>
        public CoverageCauseOfLossDescsDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCauseOfLossDescsDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CAUSE_OF_LOSS_DESCRIPTIONS");
        #endregion
    }    
    public partial class CoverageCauseOfLossDescDoc : XactDocContainer<LanguageDescription>
    {
        public CoverageCauseOfLossDescDoc() : base(TAG_NAME) { }
        public CoverageCauseOfLossDescDoc (CoverageCauseOfLossDescDoc peer) : base(peer) { }
        public CoverageCauseOfLossDescDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCauseOfLossDescDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_CAUSE_OF_LOSS_DESCRIPTION");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        #endregion
        #region Mutables
        /// <summary>
        /// Used as the dictionary key in CoverageOptionsDoc's cache; if two entries share a code,
        /// only the first one read is kept.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        /// <summary>
        /// Fallback text, used only when no nested LanguageDescription has a culture exactly equal
        /// to the one requested.
        /// </summary>
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        #endregion
    }
}
