/*
 * Turns a labor efficiency type into display text: GetLabelText picks the short column label or
 * the full text, and the two text classes pick a resource string by which features the core state
 * reports as available. Any type not listed gives an empty string.
 */
using Core.Data;
using Core.Interface;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PL
{
	#region LaborEfficiencies
	[ClassCertified(NoMonetaryCalculations=true)]
	public class LaborEfficiencies
	{
		/// <summary>
		/// abrevText picks LaborEfficienciesTextColumn; otherwise LaborEfficienciesText is used.
		/// Both are asked the same way, so a type added here should be added to both switches.
		/// </summary>
		public static string GetLabelText(Ixrerio.Data.LaborEfficienciesType laborEfficienciesType, bool abrevText, [NotNull] ICoreState coreState) {
			if (abrevText) {
				switch (laborEfficienciesType) {
					case Ixrerio.Data.LaborEfficienciesType.RSRWithFactor: return LaborEfficienciesTextColumn.GetRSRWithFactor(coreState);
					case Ixrerio.Data.LaborEfficienciesType.RSRWithBreakout: return LaborEfficienciesTextColumn.GetRSRWithBreakout(coreState);
					case Ixrerio.Data.LaborEfficienciesType.NewConstruction: return LaborEfficienciesTextColumn.NewConstruction;
				}
			}
			else {
				switch (laborEfficienciesType) {
					case Ixrerio.Data.LaborEfficienciesType.RSRWithFactor: return LaborEfficienciesText.GetRSRWithFactor(coreState);
					case Ixrerio.Data.LaborEfficienciesType.RSRWithBreakout: return LaborEfficienciesText.GetRSRWithBreakout(coreState);
					case Ixrerio.Data.LaborEfficienciesType.NewConstruction: return LaborEfficienciesText.NewConstruction;
				}
			}
			// Reached for any enum value outside the three handled cases, in either branch.
			return "";
		}
	}
	#endregion

	#region LaborEfficienciesText
	[ClassCertified(NoMonetaryCalculations=true)]
	public class LaborEfficienciesText
	{
		#region Standard
		public static string GetRSRWithFactor([NotNull] ICoreState coreState) {
			// Remodeler is checked before FEATURE_SPHERE, so when both are available the remodeler
			// text is returned.
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_FAC_TXT;
			}
			if (coreState.IsAvailable(AvailableEnum.FEATURE_SPHERE)) {
				return RS.LBR_EFF_RSR_FAC_TXT;
			}
			// Used only when neither Remodeler nor FEATURE_SPHERE is available.
			return RS.LBR_EFF_RSR_PRM_TXT;
		}
		public static string GetRSRWithBreakout([NotNull] ICoreState coreState) {
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_BRK_TXT;
			}
			return RS.LBR_EFF_RSR_BRK_TXT;
		}
		/// <summary>
		/// Unlike the RSR labels, this text does not depend on the core state.
		/// </summary>
		public static string NewConstruction { get { return RS.LBR_EFF_NC_TXT; } }
		#endregion
	}
	#endregion

	#region LaborEfficienciesTextColumn
	[ClassCertified(NoMonetaryCalculations=true)]
	public class LaborEfficienciesTextColumn
	{
		#region Column
		public static string GetRSRWithFactor([NotNull] ICoreState coreState) {
			// Same order of checks as the full-text version, so the short and full labels stay
			// paired for each feature set.
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_FAC_COL;
			}
			if (coreState.IsAvailable(AvailableEnum.FEATURE_SPHERE)) {
				return RS.LBR_EFF_RSR_FAC_COL;
			}
			return RS.LBR_EFF_RSR_PRM_COL;
		}
		public static string GetRSRWithBreakout([NotNull] ICoreState coreState) {
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_BRK_COL_REMODEL;
			}
			return RS.LBR_EFF_REM_BRK_COL;
		}
		public static string NewConstruction { get { return RS.LBR_EFF_NC_COL; } }
		#endregion
	}
	#endregion

}
