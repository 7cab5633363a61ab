using System.Linq;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	// possible ways to exclude items from inspection rules
	public enum InspectionExclusionSetting
	{
		NoFlag = 0x0000,
		ExcludeFromRules = 0x0001,
		/// <summary>
		/// Values are distinct settings, not combined bits, because the enum has no Flags
		/// attribute.
		/// </summary>
		ExcludeFromRulesOnlyIfAllItemsInRuleHaveFlagSet = 0x0002,
	}
}
