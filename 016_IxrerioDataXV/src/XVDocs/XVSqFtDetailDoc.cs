/*
 * Stores one square-footage detail record as attributes on an XV_SQ_FT_DETAIL element. Each
 * property reads or writes one attribute through the base XactDocContained helpers and keeps
 * nothing in fields, so the element holds the only copy of the data. Codes such as grade, calc
 * type and level are plain integers, and this class does not check them against the listed values.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs {

public class XVSqFtDetailDoc : XactDocContained {

#region Constants

	/// <summary>
	/// Attribute names are resolved once into shared XMLTag values. The strings are the keys in the
	/// stored XML, so renaming one stops it matching attributes already saved.
	/// </summary>
	static readonly XMLTag TAG_NAME					= XMLTagStrings.GetTag("XV_SQ_FT_DETAIL");
	static readonly XMLTag ATTR_GRADE_TYPE			= XMLTagStrings.GetTag("gradeType");
	static readonly XMLTag ATTR_CALC_TYPE			= XMLTagStrings.GetTag("calcType");
	static readonly XMLTag ATTR_LEVEL				= XMLTagStrings.GetTag("level");
	static readonly XMLTag ATTR_PERCENT_OF_GROUND	= XMLTagStrings.GetTag("percentOfGround");
	static readonly XMLTag ATTR_TOTAL_SF			= XMLTagStrings.GetTag("totalSF");
	static readonly XMLTag ATTR_FINISHED_SF			= XMLTagStrings.GetTag("finishedSF");
	static readonly XMLTag ATTR_PERCENT_FINISHED	= XMLTagStrings.GetTag("percentFinished");
	static readonly XMLTag ATTR_IS_BI_LEVEL			= XMLTagStrings.GetTag("isBiLevel");
	static readonly XMLTag ATTR_IS_SPLIT_LEVEL		= XMLTagStrings.GetTag("isSplitLevel");
	// COMBO_BASEMENT
	static readonly XMLTag ATTR_PCT_FULL_BASEMENT	= XMLTagStrings.GetTag("pctFullBasement");

#endregion // Constants

#region Properties

	/// <summary>
	/// 0 = Class D - U
	/// 1 = Class C - FAIR
	/// 2 = Class B - AVERAGE
	/// 3 = Class A - GOOD
	/// 4 = Class S - CUSTOM
	/// </summary>
	public int GradeType {
		get { return ReadInt(ATTR_GRADE_TYPE); }
		set { Write(ATTR_GRADE_TYPE, value); }
	}
	/// <summary>
	/// 0 = Gross Sq ft.
	/// 1 = Base sq ft.
	/// 2 = Finish sq ft.
	/// </summary>
	public int CalcType {
		get { return ReadInt(ATTR_CALC_TYPE); }
		set { Write(ATTR_CALC_TYPE, value); }
	}
	/// <summary>
	/// IsBiLevel and IsSplitLevel are separate attributes, so nothing here stops both from being
	/// true at once.
	/// </summary>
	public bool IsBiLevel {
		get { return ReadBool(ATTR_IS_BI_LEVEL); }
		set { Write(ATTR_IS_BI_LEVEL, value); }
	}
	public bool IsSplitLevel {
		get { return ReadBool(ATTR_IS_SPLIT_LEVEL); }
		set { Write(ATTR_IS_SPLIT_LEVEL, value); }
	}
	/// <summary>
	/// -1 = below ground
	/// 0 = ground level
	/// +1 = second floor.
	/// +2 = third floor.
	/// </summary>
	public int Level {
		get { return ReadInt(ATTR_LEVEL); }
		set { Write(ATTR_LEVEL, value); }
	}

	/// <summary>
	/// Percent values are whole numbers stored as given; this code does not clamp them to 0 through
	/// 100.
	/// </summary>
	public int PercentOfGround {
		get { return ReadInt(ATTR_PERCENT_OF_GROUND); }
		set { Write(ATTR_PERCENT_OF_GROUND, value); }
	}

	public int PercentFinished {
		get { return ReadInt(ATTR_PERCENT_FINISHED); }
		set { Write(ATTR_PERCENT_FINISHED, value); }
	}

	/// <summary>
	/// TotalSF and FinishedSF are written independently. Nothing here derives one from the other or
	/// from PercentFinished.
	/// </summary>
	public int TotalSF {
		get { return ReadInt(ATTR_TOTAL_SF); }
		set { Write(ATTR_TOTAL_SF, value); }
	}

	public int FinishedSF {
		get { return ReadInt(ATTR_FINISHED_SF); }
		set { Write(ATTR_FINISHED_SF, value); }
	}

	public int PercentFullBasement {
		get { return ReadInt(ATTR_PCT_FULL_BASEMENT); }
		set { Write(ATTR_PCT_FULL_BASEMENT, value); }
	}

#endregion // Properties

#region Constructors, etc.

	public XVSqFtDetailDoc()
		: base(TAG_NAME)
	{
	}

	/// <summary>
	/// Copy constructor that accepts any XactDocContained, not only an XVSqFtDetailDoc; the base
	/// class decides what gets copied.
	/// </summary>
	public XVSqFtDetailDoc(XactDocContained peer)
		: base(peer)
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
