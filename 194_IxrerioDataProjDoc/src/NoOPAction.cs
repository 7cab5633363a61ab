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
		Ignore = 3

	}
}
