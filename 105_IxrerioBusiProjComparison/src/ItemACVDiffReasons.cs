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
		ItemRemoved = 64
	}
}
