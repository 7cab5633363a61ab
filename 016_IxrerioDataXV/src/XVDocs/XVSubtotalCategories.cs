/*
 * Groups XVSubtotalCategory elements under an XV_SUBTOTAL_CATEGORIES element. Its only constructor
 * needs a parent, so the container is always created inside an existing document.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVSubtotalCategories : XactDocContainer<XVSubtotalCategory> {

#region Constants

	static readonly XMLTag TAG_NAME							= XMLTagStrings.GetTag("XV_SUBTOTAL_CATEGORIES");

#endregion // Constants

#region Constructors, etc.

	public XVSubtotalCategories(XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode
}

}
