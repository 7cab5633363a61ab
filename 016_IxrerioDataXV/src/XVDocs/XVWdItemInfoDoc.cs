/*
 * Gives the Wd item info of a question section its own element tag. Content storage and copying
 * come from XVQuestionSectionItemInfoDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;


namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVWdItemInfoDoc : XVQuestionSectionItemInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("XV_WD_ITEM_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVWdItemInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVWdItemInfoDoc([NotNull] XVWdItemInfoDoc peer)
		: base(peer)
	{
	}

	public XVWdItemInfoDoc([NotNull] XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

	/// <summary>
	/// Copies through the base Assign; there are no Wd-specific fields, so nothing more is needed.
	/// </summary>
	public void Assign([NotNull] XVWdItemInfoDoc peer)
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
