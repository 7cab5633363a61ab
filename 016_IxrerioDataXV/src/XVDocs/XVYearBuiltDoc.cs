/*
 * Stores a year-built entry as two integer attributes, year and percent, on an XV_YEAR_BUILT
 * element. Both properties read and write the element directly, and nothing checks their ranges.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

[ClassCertified(NoMonetaryCalculations = true)]
public class XVYearBuiltDoc : XactDoc {

#region Constants

	static readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("XV_YEAR_BUILT");
	static readonly XMLTag ATTR_YEAR_BUILT				= XMLTagStrings.GetTag("year");
	static readonly XMLTag ATTR_PERCENT					= XMLTagStrings.GetTag("percent");

#endregion // Constants
#region Constructors, etc.

	public XVYearBuiltDoc()
		: base(TAG_NAME)
	{
	}

	public XVYearBuiltDoc(XVYearBuiltDoc peer)
		: base(peer)
	{
	}

	public XVYearBuiltDoc(XactDoc parent)
		: base(parent, TAG_NAME)
	{
	}

#endregion // Constructors, etc.

#region Overrides of DOMElementNode

	protected override XMLTag EleTag {
		get { return TAG_NAME; }
	}

#endregion // Overrides of DOMElementNode

#region Misc

	public void Assign(XVYearBuiltDoc peer)
	{
		base.Assign(peer);
	}

#endregion // Misc

#region Properties

	public int YearBuilt {

		get {
			return ReadInt(ATTR_YEAR_BUILT);
		}

		set {
			Write(ATTR_YEAR_BUILT, value);
		}
	}

	/// <summary>
	/// Percent is a whole number kept as given. No check here makes the percents across several
	/// entries add up to 100.
	/// </summary>
	public int Percent {

		get {
			return ReadInt(ATTR_PERCENT);
		}

		set {
			Write(ATTR_PERCENT, value);
		}
	}

#endregion // Properties
}

}
