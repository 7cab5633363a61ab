/*
 * Numbered user actions, with None = 0 as the default value.
 */
using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	public enum BPUserAction
	{
		None = 0,
		Justify = 1,
		DontApply = 2,
		ChangeTrade = 3,
		EstimateChange = 4
    }
}
