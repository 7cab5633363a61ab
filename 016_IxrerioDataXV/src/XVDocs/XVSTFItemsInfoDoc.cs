/*
 * Holds the STF item-info list of a question section under its own XML tag. It also tells the base
 * list class which item type to build when it needs a new entry.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVSTFItemsInfoDoc : XVQuestionSectionItemsInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("XV_STF_ITEMS_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVSTFItemsInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVSTFItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XVSTFItemsInfoDoc peer)
		: base(peer)
	{
	}

	public XVSTFItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XactDoc parent)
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
	/// Factory hook for the base class: returns a fresh XVSTFItemInfoDoc built with the tag-only
	/// constructor, so the new item has no parent when it is returned.
	/// </summary>
	public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
	{
		return new XVSTFItemInfoDoc();
	}

#endregion // Overrides of XVQuestionSectionItemsInfoDoc
}

}
