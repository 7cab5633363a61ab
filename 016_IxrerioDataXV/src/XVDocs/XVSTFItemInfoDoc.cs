/*
 * Names the STF item-info element of a question section. The class adds no data of its own and
 * only fixes the XML tag under which the base item-info document reads and writes.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;


namespace Ixrerio.Data.XV.XVDocs {

public class XVSTFItemInfoDoc : XVQuestionSectionItemInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("XV_STF_ITEM_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVSTFItemInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVSTFItemInfoDoc([NotNull] XVSTFItemInfoDoc peer)
		: base(peer)
	{
	}

	public XVSTFItemInfoDoc([NotNull] XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

	/// <summary>
	/// Copies the peer's content through the base class, since there are no STF-specific fields to
	/// copy.
	/// </summary>
	public void Assign([NotNull] XVSTFItemInfoDoc peer)
	{
		base.Assign(peer);
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode
}

}
