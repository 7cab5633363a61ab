/*
 * Container document under the STATEMENTS tag that holds StatementDoc entries. It can start empty,
 * copy a peer, or attach to a parent document, and Assign copies a peer through the base class.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public partial class StatementsDoc : UserPreferenceXactDocContainer<StatementDoc>
    {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("STATEMENTS");

        public StatementsDoc()
            : base(TAG_NAME)
        {
        }

        public StatementsDoc([NotNull] StatementsDoc peer)
            : base(peer)
        {
        }

        public StatementsDoc([NotNull] XactDoc parent)
            : base (parent, TAG_NAME)
        {
        }

        public void Assign([NotNull] StatementsDoc peer)
        {
            base.Assign(peer);
        }
    }
}
