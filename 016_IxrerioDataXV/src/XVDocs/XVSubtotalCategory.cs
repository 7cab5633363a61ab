/*
 * Holds one subtotal category row as attributes of an XV_SUBTOTAL_CATEGORY element: two strings
 * that identify the category and six double amounts. Every property goes straight to its attribute
 * through the base read and write helpers. There is no cached state, and no amount is computed
 * from the others.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVSubtotalCategory : XactDocContained {

#region Constants

	static readonly XMLTag TAG_NAME							= XMLTagStrings.GetTag("XV_SUBTOTAL_CATEGORY");
	/// <summary>
	/// These attribute names are the keys in the stored XML; changing one makes it no longer match
	/// attributes already saved.
	/// </summary>
	static readonly XMLTag ATTR_CAT_TAG						= XMLTagStrings.GetTag("categoryTag");
	static readonly XMLTag ATTR_CAT_DESC					= XMLTagStrings.GetTag("categoryDesc");
	static readonly XMLTag ATTR_SUBTOTAL					= XMLTagStrings.GetTag("subtotal");
	static readonly XMLTag ATTR_PERMITS						= XMLTagStrings.GetTag("permits");
	static readonly XMLTag ATTR_O_AND_P						= XMLTagStrings.GetTag("overheadAndProfit");
	static readonly XMLTag ATTR_SALES_TAXES					= XMLTagStrings.GetTag("salesTaxes");
	static readonly XMLTag ATTR_RCV							= XMLTagStrings.GetTag("rcv");
	static readonly XMLTag ATTR_ACV							= XMLTagStrings.GetTag("acv");

#endregion // Constants

#region Constructors, etc.

	public XVSubtotalCategory()
		: base(TAG_NAME)
	{
	}

	public XVSubtotalCategory(XactDocContained peer)
		: base(peer)
	{
	}
#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode

#region Properties

	/// <summary>
	/// Hard-coded IXRERIO category tag
	/// </summary>
	public string CategoryTag {

		get {
			return ReadString(ATTR_CAT_TAG);
		}

		set {
			Write(ATTR_CAT_TAG, value);
		}
	}

	/// <summary>
	/// Category description found in the estimate being copied. Taken from xTSFloss.CategDesc.
	/// </summary>
	public string CategoryDesc {

		get {
			return ReadString(ATTR_CAT_DESC);
		}

		set {
			Write(ATTR_CAT_DESC, value);
		}
	}

	/// <summary>
	/// Amounts are doubles, so a value like 0.1 is held as a binary approximation. Sums built from
	/// these properties can therefore differ from decimal arithmetic in the last cents.
	/// </summary>
	public double Subtotal {

		get {
			return ReadDouble(ATTR_SUBTOTAL);
		}

		set {
			Write(ATTR_SUBTOTAL, value);
		}
	}

	public double Permits {

		get {
			return ReadDouble(ATTR_PERMITS);
		}

		set {
			Write(ATTR_PERMITS, value);
		}
	}

	/// <summary>
	/// OP holds the overheadAndProfit attribute. It is set independently of Subtotal, and nothing
	/// here recomputes it.
	/// </summary>
	public double OP {

		get {
			return ReadDouble(ATTR_O_AND_P);
		}

		set {
			Write(ATTR_O_AND_P, value);
		}
	}

	public double SalesTaxes {

		get {
			return ReadDouble(ATTR_SALES_TAXES);
		}

		set {
			Write(ATTR_SALES_TAXES, value);
		}
	}

	public double RCV {

		get {
			return ReadDouble(ATTR_RCV);
		}

		set {
			Write(ATTR_RCV, value);
		}
	}

	public double ACV {

		get {
			return ReadDouble(ATTR_ACV);
		}

		set {
			Write(ATTR_ACV, value);
		}
	}

#endregion // Properties
}

}
