namespace Ixrerio.Rpt.DataReports
{
	// The accumulator filter and result ids LaborMaterialsXml asks the project answer base for.
	// Written from those callers; no version of the part, nor any other part, held them. Their
	// numbers are taken after the last ABID, so none reads as an answer base id of another meaning.
	// 025's ProjAB answers none of these filters (GetValue returns NotHandled, which
	// LaborMaterialsXml.GetValue reads as 0.0), as it answers none of the A_ questions they go with.

	/// <summary>Answers of the ABID.A_1 question: which accumulator to read.</summary>
	internal enum ACT
	{
		ACCUM_ACT = 100001,
		SUBTOT_ACCUM_SOURCE,
		TAX_AMT_ACCUM,
	}

	/// <summary>The values read from an accumulator.</summary>
	internal enum RB
	{
		NC_EXTENDED_AMOUNT = 100101,
		NC_EXTENDED_HOURS,
		T_TAX_NCS_AMT_PER_TAX,
	}

	/// <summary>Answers of ABID.A_REPORT_CATEGORIES: what the report groups by.</summary>
	internal enum ReportGroup
	{
		Category = 0,
	}

	/// <summary>Answers of ABID.A_SUBTOT_ACCUM_FILTER.</summary>
	internal enum ABRptSubtotAccumFilter
	{
		IgnoreUnarchiveableData = 1,
	}

	/// <summary>
	/// Component types: the division codes TransferItemDoc.GetComponentTypePriceChanged takes
	/// (Jalterel.Core.Project's ProjAB passes "L" for labor); Cost stands for cost components.
	/// </summary>
	internal static class ComponentType
	{
		public const string Labor = "L";
		public const string Cost = "C";
	}
}
