/*
 * Pairs defect and conversion flag values with the text names stored for them, and keeps a second,
 * fixed list of flags named for accumulation conversion. Both members are static and are built
 * once, when the class is first used, so callers only read them. Every flag in
 * AccumulationConvertFlags is also a key of Map. Map holds further keys that the list leaves out,
 * such as Defect27NoReset and ZeroMaxDeprecFlagSet.
 */
using System.Collections.Generic;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project
{
	/// <summary>
	/// Static holder with no methods; all of its behavior comes from the two read-only fields
	/// below, which their initializers fill.
	/// </summary>
	public static class DefectFlagsMap
	{
		#region Members

		/// <summary>
		/// Built with a Dictionary collection initializer, which calls Add for each pair, so a
		/// repeated DefectFlags key would throw during type initialization and leave the whole
		/// class unusable. It is exposed as IReadOnlyDictionary, so callers look names up rather
		/// than add them. The indexer throws KeyNotFoundException for a flag with no entry, while
		/// TryGetValue returns false. The text values are kept exactly as written here, so code
		/// that reads or writes stored names must use these literal strings.
		/// </summary>
		public static readonly IReadOnlyDictionary<DefectFlags, string> Map = new Dictionary<DefectFlags, string>()
		{
			{ DefectFlags.Defect50982, "Defect50982" },
			{ DefectFlags.Defect49219, "Defect49219" },
			{ DefectFlags.Defect79414, "Defect79414" },
			{ DefectFlags.Defect47539, "Defect47539" },
			{ DefectFlags.Defect47366, "Defect47366" },
			{ DefectFlags.Defect46199, "Defect46199" },
			{ DefectFlags.Defect43810, "Defect43810" },
			{ DefectFlags.Defect55788, "Defect55788" },
			{ DefectFlags.Defect49996, "Defect49996" },
			{ DefectFlags.Defect27ResetReprice, "ResetReprice27" },
			{ DefectFlags.Defect27NoReset, "NoReset27" },
			{ DefectFlags.Defect27_2ResetReprice, "ResetReprice27.2" },
			{ DefectFlags.Defect27_4ResetReprice, "ResetReprice27.4" },
			{ DefectFlags.Defect27_5ResetReprice, "ResetReprice27.5" },
			{ DefectFlags.Defect27_5UCResetReprice, "ResetReprice27.5UC" },
			{ DefectFlags.Defect27_5SU5ResetReprice, "ResetReprice27.5SU5" },
			{ DefectFlags.Defect28ResetReprice, "ResetReprice28" },
			{ DefectFlags.Defect28Su4ResetReprice, "ResetReprice28SU4" },
			{ DefectFlags.Defect28Su8ResetReprice, "ResetPreprice28SU8;" },
			{ DefectFlags.Defect28Su14ResetReprice, "ResetPreprice28SU14;" },
			{ DefectFlags.Defect28BadCatDocs, "BadCatDocs28;" },
			{ DefectFlags.Defect51664, "Defect51664" },
			{ DefectFlags.Defect53606, "Defect53606" },
			{ DefectFlags.Defect52442, "Defect52442" },
			{ DefectFlags.ApportionAdditionalChargeAcrossCoverages, "DistPermitAcrossCov" },
			{ DefectFlags.ZeroMaxDeprecFlagSet, "ZeroMaxDeprec" },
			{ DefectFlags.IsPermitRoundingErrorFlagSet, "PermitRndingError" },
			{ DefectFlags.RoundTaxesAndAddonsPerItemFlagSet, "RoundTaxesAndAddons" },
			{ DefectFlags.RCVAtLastSup, "HasRCVLastSup" },
			{ DefectFlags.DefectConvertRotatedImagesBmpFlagSet, "RotatedImagesConverted" },
			{ DefectFlags.Defect2608, "Defect2608" },
			{ DefectFlags.DeprecOptions4441, "DeprecOptions4441" },
			{ DefectFlags.AccumRemovalWithCat, "AccumRemovalWithCat" },
			{ DefectFlags.AgeAttribute, "AgeAttribute" },
			{ DefectFlags.DeductibleAcrossAllToSharedRefId, "DeductibleSharedRefID" },
			{ DefectFlags.InsuredAtPremise, "InsuredAtPremise" },
			{ DefectFlags.IsCommercialToPolicyType, "IsCommToPolicyType" },
			{ DefectFlags.LineNumbers, "LineNumbers" },
			{ DefectFlags.MilItems, "MilItems" },
			{ DefectFlags.MultMort5528, "MultMort5528" },
			{ DefectFlags.NegativeDefferredPayments, "NegativeDefPay" },
			{ DefectFlags.PayActRepCost, "PayActRepCost" },
			{ DefectFlags.PayOption, "PAY_OPTION" },
			{ DefectFlags.PaymentTrackerTaxDollarToRate, "PTTaxDollarToRate" },
			{ DefectFlags.PermitCoverage, "PermitCoverage" },
			{ DefectFlags.PermitsAndFees, "PermitOrFeeToPermitsAndFees" },
			{ DefectFlags.PrelimRptContents, "PrelimRptContents" },
			{ DefectFlags.RemoveGroupingIconCache, "IsRoom" },
			{ DefectFlags.SetApplyFactorForItemsOnFactoredCoverages, "SetApplyFactorForItemsOnFactoredCoverages" },
			{ DefectFlags.SetMaxDeprPercent, "SetMaxDeprPercent" },
			{ DefectFlags.SketchCeilings, "StdRoofsToSketchCeilings" },
			{ DefectFlags.SketchGroupingCodeConversion, "SketchGroupingCodeConversion" },
			{ DefectFlags.SketchItemsRemoval, "SketchItemsRemoval" },
			{ DefectFlags.ViClaimSummaryAutoUpdate, "VIClaimSummaryAutoUpdate" },
			{ DefectFlags.XvRoofStruct, "XvRoofStruct" },
			{ DefectFlags.AttachmentXNID, "AttachXNID" },
			{ DefectFlags.Defect12187, "Defect12187" },
			{ DefectFlags.SpecialLimitsExcessDefect12947, "SpecialLimitsExcessDefect12947" },
			{ DefectFlags.TaxAsNeither, "TaxAsNeither" },
			{ DefectFlags.FactoredPermitsAndFeesDefect, "FactoredPermitsAndFeesDefect" },
			{ DefectFlags.FinalReportOverageDefect, "FinalReportOverageDefect" },
			{ DefectFlags.DefectPaymentTrackerNegativeACVClaimSummary, "PTNegativeACVClaimSummary" },
			{ DefectFlags.DefectLineItemMaxDepreciationOverwritten, "LineItemMaxDepreciationOverwritten" },
			{ DefectFlags.EBRCBTotalDefect, "EBRCBTotalDefect" },
			{ DefectFlags.UpgradeItemCalculationDefect, "UpgradeItemCalculationDefect" },
			{ DefectFlags.NonRecDeprecDefect, "NonRecDeprecDefect" },
		};

		/// <summary>
		/// An array typed as IEnumerable, so it enumerates in the order listed here and offers no
		/// indexer or Contains through this type; a membership test over it is a linear scan, for
		/// example LINQ Contains. It repeats a subset of Map's keys, so a flag added here also
		/// needs an entry in Map if its name is to be looked up there.
		/// </summary>
		public static readonly IEnumerable<DefectFlags> AccumulationConvertFlags = new[] {
			DefectFlags.Defect50982,
			DefectFlags.Defect49219,
			DefectFlags.Defect79414,
			DefectFlags.Defect47539,
			DefectFlags.Defect47366,
			DefectFlags.Defect46199,
			DefectFlags.Defect43810,
			DefectFlags.Defect55788,
			DefectFlags.Defect49996,
			DefectFlags.Defect27ResetReprice,
			DefectFlags.Defect27_2ResetReprice,
			DefectFlags.Defect27_4ResetReprice,
			DefectFlags.Defect27_5ResetReprice,
			DefectFlags.Defect27_5UCResetReprice,
			DefectFlags.Defect27_5SU5ResetReprice,
			DefectFlags.Defect28ResetReprice,
			DefectFlags.Defect28Su4ResetReprice,
			DefectFlags.Defect28Su8ResetReprice,
			DefectFlags.Defect28Su14ResetReprice,
			DefectFlags.Defect28BadCatDocs,
			DefectFlags.Defect51664,
			DefectFlags.Defect53606,
			DefectFlags.Defect52442,
			DefectFlags.ApportionAdditionalChargeAcrossCoverages,
			DefectFlags.IsPermitRoundingErrorFlagSet,
			DefectFlags.Defect2608,
			DefectFlags.Defect12187,
			DefectFlags.SpecialLimitsExcessDefect12947,
			DefectFlags.TaxAsNeither,
			DefectFlags.FactoredPermitsAndFeesDefect,
			DefectFlags.FinalReportOverageDefect,
			DefectFlags.DefectPaymentTrackerNegativeACVClaimSummary,
			DefectFlags.DefectLineItemMaxDepreciationOverwritten,
			DefectFlags.EBRCBTotalDefect,
			DefectFlags.UpgradeItemCalculationDefect,
			DefectFlags.NonRecDeprecDefect,
		};

		#endregion
	}
}
