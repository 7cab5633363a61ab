using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PL {
	/// <summary>
	/// The different types of Labor Efficiencies
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LaborEfficienciesParam {
		/// <summary>
		/// The standard type is converted first, so both enum forms share one set of label rules.
		/// </summary>
		public static string GetLabelText(LaborEfficienciesType type, bool abrevText, [NotNull] ICoreState coreState) {
			return GetLabelText(ConvertStdToParam(type), abrevText, coreState);
		}

		public static string GetLabelText(LaborEfficienciesType type, [NotNull] ICoreState coreState) {
			// This overload uses the full label, not the abbreviated one.
			return GetLabelText(type, false, coreState);
		}

		public static string GetLabelText(LaborEfficienciesParamType type, bool abrevText, [NotNull] ICoreState coreState) {
			if (abrevText) {
				switch (type) {
					case LaborEfficienciesParamType.RSR:
						return LaborEfficienciesParamTextColumn.GetRSR(coreState);
					case LaborEfficienciesParamType.New:
						return LaborEfficienciesTextColumn.NewConstruction;
				}
			} else {
				switch (type) {
					case LaborEfficienciesParamType.RSR:
						return LaborEfficienciesParamText.GetRSR(coreState);
					case LaborEfficienciesParamType.New:
						return LaborEfficienciesParamText.NewConstruction;
				}
			}
			// A value matched by neither switch yields an empty string rather than throwing, so
			// callers get a blank label.
			return "";
		}

		public static string GetLabelText(LaborEfficienciesParamType type, [NotNull] ICoreState coreState) {
			return GetLabelText(type, false, coreState);
		}

		/// <summary>
		/// Convert the std type to the param type
		/// this functionality is needed in order for data PELaborEfficienciesParam
		/// to access the public data without having a dependency on data
		/// </summary>
		public static LaborEfficienciesParamType ConvertStdToParam(LaborEfficienciesType type) {
			switch (type) {
				case LaborEfficienciesType.NewConstruction:
					return LaborEfficienciesParamType.New;
				default:
					// Every standard value other than NewConstruction maps to RSR, so new enum
					// members silently take the RSR label and come back as RSR from
					// ConvertParamToStd.
					return LaborEfficienciesParamType.RSR;
			}
		}

		/// <summary>
		/// Convert the param type to the std type
		/// this functionality is needed in order for data PELaborEfficienciesParam
		/// to access the public data without having a dependency on data
		/// </summary>
		public static LaborEfficienciesType ConvertParamToStd(LaborEfficienciesParamType type) {
			switch (type) {
				case LaborEfficienciesParamType.New:
					return LaborEfficienciesType.NewConstruction;
				default:
					// Any parameter value other than NewConstruction falls back to RSR.
					return LaborEfficienciesType.RSRWithFactor;
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LaborEfficienciesParamText {
		public static string GetRSR([NotNull]ICoreState coreState) {
			// When the CM feature is available, the RSR category is shown with remodel wording;
			// otherwise the RSR wording is used.
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_PRM_TXT;
			} else {
				return RS.LBR_EFF_RSR_PRM_TXT;
			}
		}
		public static string NewConstruction { get { return RS.LBR_EFF_NC_PRM_TXT; } }
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class LaborEfficienciesParamTextColumn {
		public static string GetRSR([NotNull]ICoreState coreState) {
			// This must follow the same CM rule as LaborEfficienciesParamText.GetRSR so that the
			// column and full labels agree.
			if (coreState.IsAvailable(AvailableEnum.Remodeler)) {
				return RS.LBR_EFF_REM_PRM_COL;
			} else {
				return RS.LBR_EFF_RSR_PRM_COL;
			}
		}
		public static string NewConstruction { get { return RS.LBR_EFF_NC_PRM_COL; } }
	}
}
