using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// Comment codes held directly under the options document rather than under a particular cause
    /// of loss. It uses the same element type as the comment codes nested under causes of loss.
    /// </summary>
    public partial class DefaultSetOfCommentCodesDoc : XactDocContainer<CoverageCommentCodeDoc>
    {
        public DefaultSetOfCommentCodesDoc() : base(TAG_NAME) { }
        public DefaultSetOfCommentCodesDoc (DefaultSetOfCommentCodesDoc peer) : base(peer) { }
        public DefaultSetOfCommentCodesDoc (XactDoc parent) : base(parent,TAG_NAME) { }
        #region Immutables
        /// Return the tag name string. Use property instead of reading attribute so it is faster and more controlled
        public string TagName
        {
            get { return ReadString(DefaultSetOfCommentCodesDoc.TAG_NAME); }
        }
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEFAULT_SET_OF_COMMENT_CODES");
        #endregion
    }
}
