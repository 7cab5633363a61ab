using System.Collections.Generic;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// This delegate is defined for pasting, dragging and related callbacks.
	/// </summary>
	public delegate bool StartDelegate (bool cmp, string div,
		List<string> codes, bool keepPrices);
}
