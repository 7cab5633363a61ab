namespace Ixrerio.Data.ProjDoc
{
	public enum ProjectType
	{
		/// <summary>
		/// Unknown is -1, so a default value is Standard. WorkOrder = 2 onward are implicit.
		/// </summary>
		Unknown							= -1,
		Standard						= 0,
		Valuation						= 1,
		WorkOrder,
		XactInfo,
		PricingTask,
		Valuation360,
		FemaFlood,
		// Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
		Sketch,
		Change,
		Template,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		AbCommunication = 10,
		Auto = 11,
		Reinspection = 12,
		// Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
		VC = 13,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		Multifamily = 14,
		Quote = 15,
		Commercial = 16,
		Mortgage = 17,
		USDAFSAFederal = 18,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		EventLog = 19,
		ProjEstimate = 20,
		ProjXmate = 21,
		Summary = 22,
		// Named by 281 (Shared: roof-measurement requests and the duplicate-name check), which no version of the enum held; added at the end, no number moved.
		Assignment = 23,
		SalvageAssignment = 24,
		Moveout = 25,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		Jalterel = 26,
		DESK_ADJ = 27,
		// Named by 130, which no version of the enum held; added at the end, no number moved.
		SHOWSTYPE = 28,
		// Named by 130 (Ixrerio.MP.Global's project list), which no version of the enum held; added at the end, no number moved.
		ToDo = 29,
		AdvancedQueue = 30,
		// Named by 199 (Ixrerio.MP.Print: fire estimates' print options, large-loss filters), which no version of the enum held; added at the end, no number moved.
		Fire = 31,
		LARGE_LOSS = 32,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		AGGREGATE = 33,
		Claim = 34,
		Closed = 35,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		AutoEstimate = 36,
		COST_SHEET = 37,
		ClaimEstimate = 38,
		DirectRepair = 39,
		Mitigation = 40,
		PCS_REBUILD = 41,
		Repair = 42,
		RepriceProj = 43,
		Utilities = 44,
		// Named by 103 (Ixrerio.MP.ControlCenter: the project list), which no version of the enum held; added at the end, no number moved.
		Fendanex = 45,
		ContentsRestoration = 46,
		// Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
		E = 47,
		PriceSummarization = 48,
		// Named by 074 (XV.UI: the valuation writer's owner, interview, results and save-as pages), which no version of the enum held; added at the end, no number moved.
		PT_TASK_SITE = 49,
		// Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
		AB = 50,
		FieldEstimate = 51,
		LordeVex = 52,
		Res = 53,
		RoofVendor = 54,
		StormEstimate = 55,
		ValuationOnly = 56
	}
}
