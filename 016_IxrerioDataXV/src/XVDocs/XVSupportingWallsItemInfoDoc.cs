/*
 * Gives the supporting-walls item info of a question section its own XML element tag. All data and
 * copying are handled by XVQuestionSectionItemInfoDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;


namespace Ixrerio.Data.XV.XVDocs {

public class XVSupportingWallsItemInfoDoc : XVQuestionSectionItemInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("XV_SUPPORTING_WALLS_ITEM_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVSupportingWallsItemInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVSupportingWallsItemInfoDoc([NotNull] XVSupportingWallsItemInfoDoc peer)
		: base(peer)
	{
	}

	public XVSupportingWallsItemInfoDoc([NotNull] XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

	/// <summary>
	/// Copies the peer through the base Assign; the typed parameter limits callers to the same item
	/// kind.
	/// </summary>
	public void Assign([NotNull] XVSupportingWallsItemInfoDoc peer)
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
