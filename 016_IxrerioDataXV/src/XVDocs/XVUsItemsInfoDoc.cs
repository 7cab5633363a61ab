/*
 * Keeps the Us item-info list under its own XML tag. It tells XVQuestionSectionItemsInfoDoc which
 * item type to create for new entries.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVUsItemsInfoDoc : XVQuestionSectionItemsInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("XV_US_ITEMS_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVUsItemsInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVUsItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XVUsItemsInfoDoc peer)
		: base(peer)
	{
	}

	public XVUsItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XactDoc parent)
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
	/// Factory hook: returns an XVUsItemInfoDoc made with the tag-only constructor, so it has no
	/// parent when returned.
	/// </summary>
	public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
	{
		return new XVUsItemInfoDoc();
	}

#endregion // Overrides of XVQuestionSectionItemsInfoDoc
}

}
