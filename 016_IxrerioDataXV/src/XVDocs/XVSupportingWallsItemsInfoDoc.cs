/*
 * Holds the supporting-walls item-info list under its own tag. It supplies the base list class
 * with the matching item type whenever an entry must be created.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVSupportingWallsItemsInfoDoc : XVQuestionSectionItemsInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("XV_SUPPORTING_WALLS_ITEMS_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVSupportingWallsItemsInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVSupportingWallsItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XVSupportingWallsItemsInfoDoc peer)
		: base(peer)
	{
	}

	public XVSupportingWallsItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode

#region Overrides of XVQuestionSectionItemsInfoDoc

	/// <summary>
	/// Returns a new XVSupportingWallsItemInfoDoc built with the tag-only constructor, so it has no
	/// parent and no instance is shared between calls.
	/// </summary>
	public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
	{
		return new XVSupportingWallsItemInfoDoc();
	}

#endregion // Overrides of XVQuestionSectionItemsInfoDoc
}

}
