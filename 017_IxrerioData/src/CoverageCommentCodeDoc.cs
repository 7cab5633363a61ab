/*
 * Wraps a COVERAGE_COMMENT_CODE element that holds CoverageReasonCodeDoc children plus a code
 * attribute, read and written through the base document helpers. The constructors create a new
 * element, copy a peer, or attach one under a parent document.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public partial class CoverageCommentCodeDoc : XactDocContainer<CoverageReasonCodeDoc>
	{
		public CoverageCommentCodeDoc()
			: base(TAG_NAME)
		{
		}

		public CoverageCommentCodeDoc([NotNull]CoverageCommentCodeDoc peer)
			: base(peer)
		{
		}

		public CoverageCommentCodeDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public string TagName
		{
			get { return ReadString(TAG_NAME); }
		}

		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_COMMENT_CODE");

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

	}
}
