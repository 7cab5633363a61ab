/*
 * Int enum separating supplement from correction changes; Supplement is zero, the default.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	#region "  Enums for Estimate Changes  "

	public enum EstChangeType : int
	{
		Supplement = 0,
		Correction = 1,
	}
	#endregion
}
