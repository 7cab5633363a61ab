using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// None = 0 is the default for a new value.
	/// </summary>
	public enum NoOPAction : int
	{
		None = 0,
		Cancel = 1,
		Change = 2,
		Ignore = 3,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		DoNotWaiveAnyOP = 4,
		DoNotWaiveOPOnly = 5,
		DoNotIncludeAnyOP = 6,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		DidNotEnter = 7,
		Entered = 8,
	}
}
