/*
 * Bit flags recording whether unit price, quantity, or both (value 3) differ.
 */
using System;

namespace Ixrerio.Busi.ProjComparison {
	[Flags]
	public enum BSCDiffReasons {
		None = 0,
		UnitPrice = 1,
		Qty = 2
	}
}
