using System;

namespace Ixrerio.Busi.ProjComparison {
	/// <summary>
	/// Bit values; several reasons can be set together.
	/// </summary>
	[Flags]
	public enum ItemACVDiffReasons {
		None = 0,
		ItemCode = 1,
		Measurements = 2,
		Calculation = 4,
		UnitPrice = 8,
		Depreciation = 16,
		ItemAdded = 32,
		ItemRemoved = 64,
		// Named by 190 (Ixrerio.MP.QualityReviewWizard: the depreciation reasons of a matched item), which no version of
		// the enum held; added at the end, no number moved.
		DepPVFInsufficientCap = 128,
		DepsSufficientCapButDepRate = 256,
		DepsInsuffCapAndDepPVF = 512,
		AgeLifeLifeRemainAge = 1024,
		PVFPVFOtherThanAgeLife = 2048,
		DepRateOtherThanLabor = 4096,
		MFODepPriorRoofJobCalcResult = 8192
	}
}
