/*
 * Wraps a single COVERAGE_REASON_CODE element, the child type kept by the comment-code and default
 * reason-code containers, and exposes its code attribute. It can be created fresh or copied from a
 * peer.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public partial class CoverageReasonCodeDoc : XactDocContained
	{
		public CoverageReasonCodeDoc()
			: base(TAG_NAME)
		{
		}

		public CoverageReasonCodeDoc([NotNull]CoverageReasonCodeDoc peer)
			: base(peer)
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

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE_REASON_CODE");

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

	}
}
