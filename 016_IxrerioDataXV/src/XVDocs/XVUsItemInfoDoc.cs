/*
 * Fixes the XML tag for the Us item info of a question section. The class carries no fields and
 * leaves all content handling to XVQuestionSectionItemInfoDoc.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;


namespace Ixrerio.Data.XV.XVDocs {

public class XVUsItemInfoDoc : XVQuestionSectionItemInfoDoc {

#region Constants

	static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("XV_US_ITEM_INFO");

#endregion // Constants

#region Constructors, etc.

	public XVUsItemInfoDoc()
		: base(TAG_NAME)
	{
	}

	public XVUsItemInfoDoc([NotNull] XVUsItemInfoDoc peer)
		: base(peer)
	{
	}

	public XVUsItemInfoDoc([NotNull] XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

	/// <summary>
	/// Delegates to the base Assign; the same-type parameter keeps copies within this item kind.
	/// </summary>
	public void Assign([NotNull] XVUsItemInfoDoc peer)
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
