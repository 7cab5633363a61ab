/*
 * Models the comment-code description table as XML: one outer element with a child element per
 * comment code. Each child has a code, a default desc and nested LanguageDescription entries for
 * individual cultures. CoverageOptionsDoc reads them in document order to build a per-culture map
 * from comment code to text.
 */
using Core.Sys;

namespace Ixrerio.Data
{
    public partial class CoverageCommentCodeDescsDoc : XactDocContainer<CoverageCommentCodeDescDoc>
    {
        public CoverageCommentCodeDescsDoc() : base(TAG_NAME) { }
        public CoverageCommentCodeDescsDoc (CoverageCommentCodeDescsDoc peer) : base(peer) { }
        /// <summary>
        /// Lets CoverageOptionsDoc attach this collection beneath its own node when the property is
        /// first read.
        /// </summary>
        public CoverageCommentCodeDescsDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCommentCodeDescsDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_COMMENT_CODE_DESCRIPTIONS");
        #endregion
    }    
    public partial class CoverageCommentCodeDescDoc : XactDocContainer<LanguageDescription>
    {
        public CoverageCommentCodeDescDoc() : base(TAG_NAME) { }
        public CoverageCommentCodeDescDoc (CoverageCommentCodeDescDoc peer) : base(peer) { }
        public CoverageCommentCodeDescDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(CoverageCommentCodeDescDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_COMMENT_CODE_DESCRIPTION");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        #endregion
        #region Mutables
        /// <summary>
        /// Becomes the lookup key in CoverageOptionsDoc; a repeated code keeps the text from its
        /// first occurrence.
        /// </summary>
        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
        /// <summary>
        /// Returned for this code when none of the nested descriptions matches the requested
        /// culture string.
        /// </summary>
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        #endregion
    }           
}
