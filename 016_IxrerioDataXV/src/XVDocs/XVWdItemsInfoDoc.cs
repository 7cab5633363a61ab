/*
 * Stores the Wd item-info list under its own tag. It overrides the factory hook so that the base
 * list class creates Wd item docs for new entries.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVWdItemsInfoDoc : XVQuestionSectionItemsInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("XV_WD_ITEMS_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVWdItemsInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVWdItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XVWdItemsInfoDoc peer)
		: base(peer)
	{
	}

	public XVWdItemsInfoDoc([Core.Sys.NoRes.NotNullAttribute] XactDoc parent)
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
	/// Returns a fresh, parentless XVWdItemInfoDoc on each call; no instance is cached or shared.
	/// </summary>
	public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
	{
		return new XVWdItemInfoDoc();
	}

#endregion // Overrides of XVQuestionSectionItemsInfoDoc
}

}
