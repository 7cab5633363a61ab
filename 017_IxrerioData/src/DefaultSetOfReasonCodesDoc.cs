/*
 * Wraps a DEFAULT_SET_OF_REASON_CODES element whose children are CoverageReasonCodeDoc entries.
 * The constructors create a new element, copy a peer, or attach one under a parent.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public partial class DefaultSetOfReasonCodesDoc : XactDocContainer<CoverageReasonCodeDoc>
	{
		public DefaultSetOfReasonCodesDoc()
			: base(TAG_NAME)
		{
		}

		public DefaultSetOfReasonCodesDoc([NotNull]DefaultSetOfReasonCodesDoc peer)
			: base(peer)
		{
		}

		public DefaultSetOfReasonCodesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public string TagName
		{
			get { return ReadString(TAG_NAME); }
		}

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEFAULT_SET_OF_REASON_CODES");

	}
}
