/*
 * Computes billing sheet services, expenses, taxes and amount due for flood claims, converts the
 * flood form enums to and from display strings, builds comma-separated descriptions of checked
 * construction options, and totals replacement cost figures across coverages. The billing path
 * runs from CalculateBSTaxesAndTotals into CalculateBSBillingAmount, which may refresh the NFIP
 * fee through GetNfipFee and GetNfipFeeFromDoc. The NFIP schedules document and its loaded flag
 * are static, so every caller shares them, and the first successful load serves all later
 * estimates. The RC_ methods take the coverage type array built by RC_GetCoverageTypes and branch
 * between FEMA flood coverages and per-type loss recap totals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Holds no per-instance state; the only mutable state is the static NFIP schedule cache
	/// (_nfipSchedulesDoc and IsNfipScheduleLoaded), which every estimate passed in shares.
	/// </summary>
	public static class FloodFormUtils
	{
		#region Private vars
		/// <summary>
		/// Fixed year length used only by GetAgeInYears; leap days are ignored, so a span of 4
		/// calendar years (1461 days) counts as 4 years plus a 1-day remainder.
		/// </summary>
		private const int DAYS_IN_YEAR = 365;

		/// <summary>
		/// Shared by all estimates; once set to a non-null document with IsNfipScheduleLoaded true,
		/// neither load method fetches it again.
		/// </summary>
		private static INfipSchedulesDoc _nfipSchedulesDoc;
		#endregion

		#region Private methods
		/// <summary>
		/// Each call builds a fresh UnitConvert with coordinate units and sixteenth-inch rounding;
		/// GetValueFromFeetInchesString uses the same settings, so formatting and parsing use one
		/// convention.
		/// </summary>
		private static string GetFeetInchesString(double val, ConvertFormat format)
		{
			var unitConvert = new Jalterel.Core.Project.Calculations.UnitConvert
			                  {
				                  ConvertUnits = SketchDimensionUnit.Coordinate,
				                  Rounding = InchRoundingEnum.Sixteenth,
			                  };

			return unitConvert.MakeEnglishString(val, format);
		}

		/// <summary>
		/// Looks up the fee for the estimate's chosen NFIP fee type, keyed by date of loss; only
		/// the amount-of-estimate type also uses bsAmounts.TotalBillableAmount, so bsAmounts must
		/// already be accumulated. Returns true only when the schedule lookup succeeds.
		/// </summary>
		private static bool GetNfipFeeFromDoc(EstDataBase estData, INfipSchedulesDoc doc, out double fee,
			BillingSheetAmounts bsAmounts)
		{
			switch (estData.Estimate.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType)
			{
				case NfipFeeType.ErroneousAssignment:
					if (doc.GetErroneousAssignmentFee(estData.Estimate.Adm.DateOfLoss, out fee))
						return true;
					break;

				case NfipFeeType.ClosedWithoutPayment:
					if (doc.GetClosedWithoutPaymentFee(estData.Estimate.Adm.DateOfLoss, out fee))
						return true;
					break;

				case NfipFeeType.AmountOfEstimate:
					if (doc.GetClaimBasedFee(estData.Estimate.Adm.DateOfLoss, bsAmounts.TotalBillableAmount, out fee))
						return true;
					break;
			}
			// Reached for a fee type outside the three cases or when the document lookup returns
			// false; any value the lookup left in fee is overwritten with zero.
			fee = 0.0;
			return false;
		}

		/// <summary>
		/// Loss amounts are accumulated with catastrophe time and material ignored, so these totals
		/// exclude that billing style.
		/// </summary>
		private static ProjAmounts GetProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType)
		{
			ProjAmounts projAmounts;
			ProjAccumUtils.CalculateProjAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out projAmounts);
			return projAmounts;
		}

		/// <summary>
		/// Overload for callers that already hold a ProjAmounts and only want the accumulated
		/// BillingSheetAmounts; the individual subtotal and tax outputs are computed and dropped.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(EstDataBase estData, ProjAmounts amounts, out BillingSheetAmounts bsAmounts)
		{
			double servicesSubtotal, servicesTax, servicesTotal, expensesSubtotal, expensesTax, expensesTotal, amountDue;
			CalculateBSTaxesAndTotals(estData, out servicesSubtotal, out servicesTax, out servicesTotal, out expensesSubtotal, out expensesTax, out expensesTotal, out amountDue, amounts, out bsAmounts);
		}

		/// <summary>
		/// Overload for callers that want only the numeric totals: it builds ProjAmounts through
		/// GetProjAmounts, then drops the BillingSheetAmounts result.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType,
			out double servicesSubtotal, out double servicesTax, out double servicesTotal,
			out double expensesSubtotal, out double expensesTax, out double expensesTotal,
			out double amountDue)
		{
			BillingSheetAmounts bsAmounts;
			CalculateBSTaxesAndTotals(estData, out servicesSubtotal, out servicesTax, out servicesTotal, out expensesSubtotal, out expensesTax, out expensesTotal, out amountDue, GetProjAmounts(estData, generalDataProvider, companyType), out bsAmounts);
		}

		/// <summary>
		/// Sorts every checked billing line into a services bucket or an expenses bucket, each
		/// split by its own taxable flag, then applies TaxesPercent only to the taxable parts and
		/// rounds each figure to cents. Example: services taxable 1000 and non-taxable 200,
		/// expenses taxable 100 and non-taxable 50, tax 7.5 percent: services tax 75.00,
		/// servicesTotal 1275.00, expenses tax 7.50, expensesTotal 157.50, amountDue 1432.50.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(EstDataBase estData,
			out double servicesSubtotal, out double servicesTax, out double servicesTotal,
			out double expensesSubtotal, out double expensesTax, out double expensesTotal,
			out double amountDue, ProjAmounts projAmounts, out BillingSheetAmounts bsAmounts)
		{
			double taxableTtl = 0.0;
			double nonTaxableTtl = 0.0;
			double taxableAmount = 0.0;
			double nonTaxableAmount = 0.0;
			double expenseTaxableTtl = 0.0;
			double expenseNonTaxableTtl = 0.0;

			var billingSheet = estData.Estimate.ClaimInfo.BillingSheet;
			var adminFeeWithFlatFee = billingSheet.AdminFeeWithFlatFee;
			var percentFee = adminFeeWithFlatFee.PercentFee;
			var flatRate = adminFeeWithFlatFee.FlatRate;
			var tAndE = billingSheet.TAndE;
			var flatFee = billingSheet.FlatRate;
			var nfipFeeSchedule = billingSheet.NfipFeeSchedule;
			var pctOfLoss = billingSheet.PctOfLoss;
			var drivingTime = billingSheet.DrivingTime;
			var addlServices = billingSheet.AddlServices;
			var miles = billingSheet.Miles;
			var photos = billingSheet.Photos;
			var phone = billingSheet.Phone;
			var other = billingSheet.OtherExpenses;

			// Accumulate runs before CalculateBSBillingAmount, because the amount-of-estimate NFIP
			// fee read there uses bsAmounts.TotalBillableAmount.
			bsAmounts = new BillingSheetAmounts(estData.Estimate, projAmounts);
			bsAmounts.Accumulate();

			// The primary billing amount is written back onto percentFee here, ahead of the
			// admin-fee step below that reads percentFee.GetTotal().
			percentFee.BillingAmount = CalculateBSBillingAmount(estData, projAmounts, bsAmounts);
			// The taxable flag for the primary amount comes from the same choice
			// CalculateBSBillingAmount makes: the first checked of T&E, flat rate and NFIP
			// schedule, falling back to percent of loss when none is checked.
			AddBSAmount(tAndE.IsChecked ? tAndE.IsTaxable : flatFee.IsChecked ? flatFee.IsTaxable : nfipFeeSchedule.IsChecked ? nfipFeeSchedule.IsTaxable : pctOfLoss.IsTaxable,
				percentFee.BillingAmount, ref taxableTtl, ref nonTaxableTtl);
			
			// Driving time and additional services count as services, so their tax shares the
			// services tax line.
			if (drivingTime.IsChecked)
				AddBSAmount(drivingTime.IsTaxable, drivingTime.GetTotal(), ref taxableTtl, ref nonTaxableTtl);
			if (addlServices.IsChecked)
				AddBSAmount(addlServices.IsTaxable, addlServices.GetTotal(), ref taxableTtl, ref nonTaxableTtl);

			// The admin fee is either the flat rate fee or the percentage fee, never both; the
			// flat rate wins when both boxes are checked.
			if (adminFeeWithFlatFee.IsChecked)
			{
				if (flatRate.IsChecked)
					AddBSAmount(flatRate.IsTaxable, flatRate.Fee, ref taxableTtl, ref nonTaxableTtl);
				else
					AddBSAmount(percentFee.IsTaxable, percentFee.GetTotal(), ref taxableTtl, ref nonTaxableTtl);
			}
			// Miles, photos, phone and other expenses go to the expense buckets and never affect
			// servicesSubtotal or servicesTax.
			if (miles.IsChecked)
				AddBSAmount(miles.IsTaxable, miles.GetTotalExpense(), ref expenseTaxableTtl, ref expenseNonTaxableTtl);
			if (photos.IsChecked)
				AddBSAmount(photos.IsTaxable, photos.GetTotalExpense(), ref expenseTaxableTtl, ref expenseNonTaxableTtl);
			if (phone.IsChecked)
				AddBSAmount(phone.IsTaxable, phone.Total, ref expenseTaxableTtl, ref expenseNonTaxableTtl);
			if (other.IsChecked)
				AddBSAmount(other.IsTaxable, other.Total, ref expenseTaxableTtl, ref expenseNonTaxableTtl);
			// With taxes unchecked both tax amounts stay 0.0, so the totals equal the subtotals.
			if (billingSheet.TaxesChecked)
			{
				// Tax on taxable services only, rounded to cents: 1000 taxable at 7.5 percent
				// gives 75.00.
				taxableAmount = SysMath.Round((taxableTtl * billingSheet.TaxesPercent) / 100.0, 2);
				// Despite its name, nonTaxableAmount holds the tax on taxable expenses and is
				// reported as expensesTax.
				nonTaxableAmount = SysMath.Round((expenseTaxableTtl * billingSheet.TaxesPercent) / 100.0, 2);
			}
			// Services total is taxable services plus their tax plus non-taxable services;
			// expensesTtl follows the same pattern for expenses.
			var total = SysMath.Round(taxableTtl + taxableAmount + nonTaxableTtl, 2);
			var expensesTtl = SysMath.Round(expenseTaxableTtl + nonTaxableAmount + expenseNonTaxableTtl, 2);

			// Subtotals are rounded separately from the totals, so subtotal plus tax can differ
			// from the total by a cent when the raw sums carry extra decimals.
			servicesSubtotal = SysMath.Round(taxableTtl + nonTaxableTtl, 2);
			servicesTax = taxableAmount;
			servicesTotal = total;
			expensesSubtotal = SysMath.Round(expenseTaxableTtl + expenseNonTaxableTtl, 2);
			expensesTax = nonTaxableAmount;
			expensesTotal = expensesTtl;
			// The sum of two cent-rounded totals, so no further rounding is applied.
			amountDue = total + expensesTtl;
		}

		/// <summary>
		/// Adds amount to exactly one of the two running totals; callers pass the service pair or
		/// the expense pair to choose the bucket.
		/// </summary>
		private static void AddBSAmount(bool taxable, double amount, ref double taxableTtl, ref double nonTaxableTtl)
		{
			if (taxable)
				taxableTtl += amount;
			else
				nonTaxableTtl += amount;
		}

		/// <summary>
		/// Refreshes the stored percent-of-loss base and NFIP fee on the billing sheet, then
		/// returns the amount for the selected billing method. estData.Changed is set only when a
		/// stored value actually differs, so an unchanged estimate is not marked modified.
		/// </summary>
		private static double CalculateBSBillingAmount(EstDataBase estData, ProjAmounts projAmounts, BillingSheetAmounts bsAmounts)
		{
			// Runs before the loss recap RCL total is read on the next lines.
			projAmounts.UpdateLossRecap(true);
			var billingSheet = estData.Estimate.ClaimInfo.BillingSheet;
			var tAndE = billingSheet.TAndE;
			var flatRate = billingSheet.FlatRate;
			var nfipSchedule = billingSheet.NfipFeeSchedule;
			var pctOfLoss = billingSheet.PctOfLoss;
			// The percent-of-loss base follows the current loss recap RCL total; DoubleEQ avoids
			// flagging a change over floating-point noise.
			var lossAmt = estData.Estimate.Adm.CoverageLossInfo.GetLossRecapRCLTotal(null);
			if (!SysMath.DoubleEQ(lossAmt, pctOfLoss.Loss))
			{
				pctOfLoss.Loss = lossAmt;
				estData.Changed = true;
			}

			// The fee is refreshed only after an earlier load succeeded; because the loaded flag
			// implies a cached document, GetNfipFee does not fetch here, and without a loaded
			// schedule the stored Fee is kept as is.
			if (IsNfipScheduleLoaded)
			{
				var nfipFeeAmt = GetNfipFee(estData, bsAmounts);

				if (!SysMath.DoubleEQ(nfipFeeAmt, nfipSchedule.Fee))
				{
					nfipSchedule.Fee = nfipFeeAmt;
					estData.Changed = true;
				}
			}

			double val;
			// The order T&E, flat rate, NFIP schedule, percent of loss sets precedence when more
			// than one box is checked; T&E includes clerical time, and percent of loss is the
			// fallback when none is checked.
			if (tAndE.IsChecked)
				val = tAndE.GetTotal() + tAndE.GetClericalTotal();
			else if (flatRate.IsChecked)
				val = flatRate.Fee;
			else if (nfipSchedule.IsChecked)
				val = nfipSchedule.Fee;
			else
				val = pctOfLoss.GetTotal();

			return val;
		}
		#endregion

		#region Public enums

		/// <summary>
		/// Selects which separator AppendSpecialChar writes; each value maps to one of the string
		/// constants below.
		/// </summary>
		public enum FloodFormChars
		{
			Comma,
			Ellipses,
			Hyphen,
			Space
		}
		#endregion

		#region Public vars
		public const string COMMA = ",";
		public const string ELLIPSES = "...";
		public const string SPACE = " ";
		public const string HYPHEN = "-";

		/// <summary>
		/// Maximum number of checked options named in a composite string before the rest are
		/// replaced by an ellipsis.
		/// </summary>
		public const int COMPOSITE_STRING_MAX = 3;

		#endregion

		#region Public enum methods

		/// <summary>
		/// Returns the position of target among the enum's values, in the order Enum.GetValues
		/// yields them, with unknownEnumVal skipped so it takes no slot. For values {A, Unknown,
		/// B}, B maps to 1. Returns -1 for a non-enum T, for a value not found, and for target
		/// equal to unknownEnumVal.
		/// </summary>
		public static int GetIndexFromEnum<T>(T target, T unknownEnumVal) where T : IComparable
		{
			if (!typeof(T).GetTypeInfo().IsEnum)
				return -1;
			var i = 0;
			// Skipping the unknown value keeps these positions aligned with lists that leave it
			// out, such as the string lists built below.
			foreach (var enumVal in Enum.GetValues(typeof(T)).Cast<T>().Where(enumVal => !enumVal.Equals(unknownEnumVal)))
			{
				if (enumVal.Equals(target))
					return i;
				++i;
			}
			return -1;
		}

		/// <summary>
		/// Inverse of GetIndexFromEnum under the same skipping rule; a negative or too-large index,
		/// or a non-enum T, yields unknownEnumVal.
		/// </summary>
		public static T GetEnumFromIndex<T>(int index, T unknownEnumVal) where T : IComparable
		{
			if (!typeof(T).GetTypeInfo().IsEnum)
				return unknownEnumVal;

			var i = 0;
			foreach (var enumVal in Enum.GetValues(typeof(T)).Cast<T>().Where(enumVal => !enumVal.Equals(unknownEnumVal)))
			{
				if (i == index)
					return enumVal;
				++i;
			}
			return unknownEnumVal;
		}

		/// <summary>
		/// Like the other EnumToString methods, returns true with a resource string for mapped
		/// values and false with an empty string for any other value, which the Get...EnumStrings
		/// lists use to leave values out.
		/// </summary>
		public static bool BuildingTypeEnumToString(BuildingTypeEnum buildingtype, out string buildingTypeStr)
		{
			switch (buildingtype)
			{
				case BuildingTypeEnum.SingleFamily:
					buildingTypeStr = RS.CLMDOC_SNG_FAM;
					return true;

				case BuildingTypeEnum.TwoToFourFamily:
					buildingTypeStr = RS.CLMDOC_MULT_FAM;
					return true;

				case BuildingTypeEnum.CondoAssn:
					buildingTypeStr = RS.CLMDOC_CONDO_ASSN;
					return true;

				case BuildingTypeEnum.CondoUnit:
					buildingTypeStr = RS.CLMDOC_CONDO_UNIT;
					return true;

				case BuildingTypeEnum.OtherResidential:
					buildingTypeStr = RS.CLMDOC_OTHER_RES;
					return true;

				case BuildingTypeEnum.NonResidential:
					buildingTypeStr = RS.CLMDOC_NON_RES;
					return true;

				case BuildingTypeEnum.Mobile:
					buildingTypeStr = RS.CLMDOC_MOBILE;
					return true;
			}
			buildingTypeStr = "";
			return false;
		}

		public static bool OccupancyEnumToString(OccupancyEnum occupancyType, out string occupancyTypeStr)
		{
			switch (occupancyType)
			{
				case OccupancyEnum.Owner:
					occupancyTypeStr = RS.CLMDOC_OWN;
					return true;

				case OccupancyEnum.Tenant:
					occupancyTypeStr = RS.CLMDOC_TENANT;
					return true;

				case OccupancyEnum.StateGovernment:
					occupancyTypeStr = RS.CLMDOC_ST_GOV;
					return true;

				case OccupancyEnum.Unoccupied:
					occupancyTypeStr = RS.CLMDOC_UNOCC;
					return true;
			}
			occupancyTypeStr = "";
			return false;
		}

		public static bool ResidencyEnumToString(ResidencyEnum residencyType, out string residencyTypeStr)
		{
			switch (residencyType)
			{
				case ResidencyEnum.Principal:
					residencyTypeStr = RS.CLMDOC_PRNC;
					return true;

				case ResidencyEnum.Seasonal:
					residencyTypeStr = RS.CLMDOC_SEAS;
					return true;

				case ResidencyEnum.None:
					residencyTypeStr = RS.CLMDOC_NONE;
					return true;
			}
			residencyTypeStr = "";
			return false;
		}

		/// <summary>
		/// One and Two map to literal digits rather than resource strings; only ThreeOrMore is
		/// localized.
		/// </summary>
		public static bool NumberOfFloorsEnumToString(NumberOfFloorsEnum numberOfFloorsType, out string numberOfFloorsTypeStr)
		{
			switch (numberOfFloorsType)
			{
				case NumberOfFloorsEnum.One:
					numberOfFloorsTypeStr = "1";
					return true;

				case NumberOfFloorsEnum.Two:
					numberOfFloorsTypeStr = "2";
					return true;

				case NumberOfFloorsEnum.ThreeOrMore:
					numberOfFloorsTypeStr = RS.CLMDOC_3_MORE;
					return true;
			}
			numberOfFloorsTypeStr = "";
			return false;
		}

		public static bool BasementTypeEnumToString(BasementTypeEnum basementType, out string basementTypeStr)
		{
			switch (basementType)
			{
				case BasementTypeEnum.None:
					basementTypeStr = RS.CLMDOC_BMT_NONE;
					return true;

				case BasementTypeEnum.Unfinished:
					basementTypeStr = RS.CLMDOC_BMT_UNFIN;
					return true;

				case BasementTypeEnum.Finished:
					basementTypeStr = RS.CLMDOC_BMT_FIN;
					return true;
			}
			basementTypeStr = "";
			return false;
		}

		/// <summary>
		/// None and the two finish values reuse the basement type strings, so both basement enums
		/// show the same text for them.
		/// </summary>
		public static bool BasementEnclosureEnumToString(BasementEnclosureEnum basementEnclosureType,
			out string basementEnclosureTypeStr)
		{
			switch (basementEnclosureType)
			{
				case BasementEnclosureEnum.None:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_NONE;
					return true;

				case BasementEnclosureEnum.Breakaway:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_BRK;
					return true;

				case BasementEnclosureEnum.Unfinished:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_UNFIN;
					return true;

				case BasementEnclosureEnum.Finished:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_FIN;
					return true;
			}
			basementEnclosureTypeStr = "";
			return false;
		}

		/// <summary>
		/// No shares its string with YesNoNaEnum.No, so the text alone does not tell which enum
		/// produced it.
		/// </summary>
		public static bool UnderConstEnumToString(UnderConstructionEnum underConstType, out string underConstTypeStr)
		{
			switch (underConstType)
			{
				case UnderConstructionEnum.No:
					underConstTypeStr = RS.CLMDOC_N;
					return true;

				case UnderConstructionEnum.New:
					underConstTypeStr = RS.CLMDOC_NEW_BLDG;
					return true;

				case UnderConstructionEnum.Improvement:
					underConstTypeStr = RS.CLMDOC_IMPR_PROG;
					return true;
			}
			underConstTypeStr = "";
			return false;
		}

		public static bool PriorCondEnumToString(PriorConditionEnum priorCond, out string priorCondStr)
		{
			switch (priorCond)
			{
				case PriorConditionEnum.Poor:
					priorCondStr = RS.CLMDOC_POOR;
					return true;

				case PriorConditionEnum.Fair:
					priorCondStr = RS.CLMDOC_FAIR;
					return true;

				case PriorConditionEnum.Good:
					priorCondStr = RS.CLMDOC_GOOD;
					return true;

				case PriorConditionEnum.VeryGood:
					priorCondStr = RS.CLMDOC_V_GOOD;
					return true;
			}
			priorCondStr = "";
			return false;
		}

		public static bool FloodingEnumToString(FloodingEnum flooding, out string floodingStr)
		{
			switch (flooding)
			{
				case FloodingEnum.Yes:
					floodingStr = RS.CLMDOC_YES_CAUSE;
					return true;

				case FloodingEnum.No:
					floodingStr = RS.CLMDOC_NO;
					return true;
			}
			floodingStr = "";
			return false;
		}

		public static bool CauseEnumToString(CauseEnum cause, out string causeStr)
		{
			switch (cause)
			{
				case CauseEnum.Tidal:
					causeStr = RS.CLMDOC_TIDAL_WATER;
					return true;

				case CauseEnum.Stream:
					causeStr = RS.CLMDOC_STRM_RIVER;
					return true;

				case CauseEnum.Alluvial:
					causeStr = RS.CLMDOC_ALLUVIAL;
					return true;

				case CauseEnum.Accumulation:
					causeStr = RS.CLMDOC_RAINFALL;
					return true;
			}
			causeStr = "";
			return false;
		}
		
		/// <summary>
		/// Inverse of CauseEnumToString using exact, case-sensitive comparison against the same
		/// resource strings; null or any other text yields CauseEnum.Unknown and false.
		/// </summary>
		public static bool StringToCauseEnum(string causeStr, out CauseEnum cause)
		{
			if (String.Equals(causeStr, RS.CLMDOC_TIDAL_WATER))
			{
				cause = CauseEnum.Tidal;
				return true;
			}
			if (String.Equals(causeStr, RS.CLMDOC_STRM_RIVER))
			{
				cause = CauseEnum.Stream;
				return true;
			}
			if (String.Equals(causeStr, RS.CLMDOC_ALLUVIAL))
			{
				cause = CauseEnum.Alluvial;
				return true;
			}
			if (String.Equals(causeStr, RS.CLMDOC_RAINFALL))
			{
				cause = CauseEnum.Accumulation;
				return true;
			}
			cause = CauseEnum.Unknown;
			return false;
		}

		public static bool CharacteristicEnumToString(CharacteristicEnum characteristic, out string characteristicStr)
		{
			switch (characteristic)
			{
				case CharacteristicEnum.Velocity:
					characteristicStr = RS.CLMDOC_VELOCITY;
					return true;

				case CharacteristicEnum.Low:
					characteristicStr = RS.CLMDOC_PONDING;
					return true;

				case CharacteristicEnum.Wave:
					characteristicStr = RS.CLMDOC_WAVE;
					return true;

				case CharacteristicEnum.Erosion:
					characteristicStr = RS.CLMDOC_EROSION;
					return true;
			}
			characteristicStr = "";
			return false;
		}

		public static bool YesNoNaEnumToString(YesNoNaEnum yesNoNa, out string qualifiesStr)
		{
			switch (yesNoNa)
			{
				case YesNoNaEnum.NA:
					qualifiesStr = RS.CLMDOC_NA;
					return true;

				case YesNoNaEnum.No:
					qualifiesStr = RS.CLMDOC_N;
					return true;

				case YesNoNaEnum.Yes:
					qualifiesStr = RS.CLMDOC_Y;
					return true;
			}
			qualifiesStr = "";
			return false;
		}

		public static bool DurationListEnumToString(DurationEnum durationType, out string durationTypeStr)
		{
			switch (durationType)
			{
				case DurationEnum.ZeroToTwoDays:
					durationTypeStr = RS.CLMDOC_0_2_DAY;
					return true;

				case DurationEnum.ThreeToSevenDays:
					durationTypeStr = RS.CLMDOC_3_7_DAY;
					return true;

				case DurationEnum.TwoToFourWeeks:
					durationTypeStr = RS.CLMDOC_2_4_WK;
					return true;

				case DurationEnum.OneToTwoMonths:
					durationTypeStr = RS.CLMDOC_1_2_MO;
					return true;

				case DurationEnum.MoreThanTwoMonths:
					durationTypeStr = RS.CLMDOC_MORE_2_MO;
					return true;
			}
			durationTypeStr = "";
			return false;
		}

		/// <summary>
		/// defaultToDays controls values other than Days and Months: with true they show the days
		/// string and count as mapped; with false they yield an empty string and false.
		/// </summary>
		public static bool FiledUnitsEnumToString(FiledUnitsEnum filedUnits, out string filedUnitsStr, bool defaultToDays)
		{
			switch (filedUnits)
			{
				case FiledUnitsEnum.Days:
					filedUnitsStr = RS.CLMDOC_DAYS;
					return true;

				case FiledUnitsEnum.Months:
					filedUnitsStr = RS.CLMDOC_MONTHS;
					return true;

				default:
					filedUnitsStr = defaultToDays ? RS.CLMDOC_DAYS : "";
					return defaultToDays;
			}
		}

		public static bool VerifiedFromEnumToString(VerifiedFromEnum enumVal, out string stringVal)
		{
			switch(enumVal)
			{
				case VerifiedFromEnum.NFIP:
					stringVal = RS.CLMDOC_NFIP;
					return true;

				case VerifiedFromEnum.Agents:
					stringVal = RS.CLMDOC_AGT_DAILY;
					return true;

				case VerifiedFromEnum.Policy:
					stringVal = RS.CLMDOC_INS_POL;
					return true;
			}

			stringVal = string.Empty;
			return false;
		}

		public static bool ProgramEnumToString(ProgramEnum enumVal, out string stringVal)
		{
			switch(enumVal)
			{
				case ProgramEnum.Emergency:
					stringVal = RS.CLMDOC_EMERGENCY;
					return true;

				case ProgramEnum.Regular:
					stringVal = RS.CLMDOC_REG;
					return true;
			}

			stringVal = string.Empty;
			return false;
		}

		public static bool FormEnumToString(FormEnum enumVal, out string stringVal)
		{
			switch (enumVal)
			{
				case FormEnum.Dwelling:
					stringVal = RS.CLMDOC_DWELL;
					return true;

				case FormEnum.GeneralProperty:
					stringVal = RS.CLMDOC_GEN_PROP;
					return true;

				case FormEnum.RCBAP:
					stringVal = RS.CLMDOC_RCBAP;
					return true;
			}
			stringVal = string.Empty;

			return false;
		}
		#endregion

		#region Public enum string methods
		/// <summary>
		/// Builds display lists in the order Enum.GetValues returns; values whose converter returns
		/// false, such as unmapped unknowns, are left out, so list positions match GetIndexFromEnum
		/// only when the unknown value is the single unmapped one.
		/// </summary>
		public static List<string> GetBuildingTypeEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(BuildingTypeEnum)))
			{
				string str;
				if (BuildingTypeEnumToString((BuildingTypeEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetYesNoNaEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(YesNoNaEnum)))
			{
				string str;
				if (YesNoNaEnumToString((YesNoNaEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetDurationListStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(DurationEnum)))
			{
				string str;
				if (DurationListEnumToString((DurationEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetFiledUnitsEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(FiledUnitsEnum)))
			{
				string str;
				// false is passed so values other than Days and Months are left out rather than
				// shown as days.
				if (FiledUnitsEnumToString((FiledUnitsEnum)val, out str, false))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		/// <summary>
		/// Pairs each display string with its enum value so a selection can be mapped back without
		/// parsing text; capacity covers every enum value, though unmapped ones are skipped.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, FiledUnitsEnum>> GetFiledUnitsEnumStringsAndValues()
		{
			var enumVals = Enum.GetValues(typeof(FiledUnitsEnum));
			var enumStrings = new List<KeyValuePair<string, FiledUnitsEnum>>(enumVals.Length);
			foreach (FiledUnitsEnum val in Enum.GetValues(typeof(FiledUnitsEnum)))
			{
				string str;
				if (FiledUnitsEnumToString(val, out str, false))
					enumStrings.Add(new KeyValuePair<string, FiledUnitsEnum>(str, val));
			}
			return enumStrings;
		}

		public static List<string> GetOccupancyEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(OccupancyEnum)))
			{
				string str;
				if (OccupancyEnumToString((OccupancyEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetResidencyEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(ResidencyEnum)))
			{
				string str;
				if (ResidencyEnumToString((ResidencyEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetNumberOfFloorsEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(NumberOfFloorsEnum)))
			{
				string str;
				if (NumberOfFloorsEnumToString((NumberOfFloorsEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetBasementTypeEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(BasementTypeEnum)))
			{
				string str;
				if (BasementTypeEnumToString((BasementTypeEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetBasementEnclosureTypeEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(BasementEnclosureEnum)))
			{
				string str;
				if (BasementEnclosureEnumToString((BasementEnclosureEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetUnderConstEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(UnderConstructionEnum)))
			{
				string str;
				if (UnderConstEnumToString((UnderConstructionEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetPriorCondEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(PriorConditionEnum)))
			{
				string str;
				if (PriorCondEnumToString((PriorConditionEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetFloodingEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(FloodingEnum)))
			{
				string str;
				if (FloodingEnumToString((FloodingEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetCauseEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(CauseEnum)))
			{
				string str;
				if (CauseEnumToString((CauseEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetCharacteristicEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(CharacteristicEnum)))
			{
				string str;
				if (CharacteristicEnumToString((CharacteristicEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetVerifiedFromEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(VerifiedFromEnum)))
			{
				string str;
				if (VerifiedFromEnumToString((VerifiedFromEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetProgramEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(ProgramEnum)))
			{
				string str;
				if (ProgramEnumToString((ProgramEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}

		public static List<string> GetFormEnumStrings()
		{
			var enumStrings = new List<string>();
			foreach (var val in Enum.GetValues(typeof(FormEnum)))
			{
				string str;
				if (FormEnumToString((FormEnum)val, out str))
					enumStrings.Add(str);
			}
			return enumStrings;
		}
		#endregion

		#region Public simple conversion methods
		/// <summary>
		/// Any basement type other than Finished, including None, shows as the "no" display value.
		/// </summary>
		public static string GetFinishedBasementString(BasementTypeEnum basementType)
		{
			return basementType == BasementTypeEnum.Finished
				? Strings.GetYesNoDisplay(true) : Strings.GetYesNoDisplay(false);
		}

		public static bool GetFinishedBasement(BasementTypeEnum basementType)
		{
			return basementType == BasementTypeEnum.Finished;
		}

		public static string GetCheckboxString(bool isChecked)
		{
			return Strings.GetYesNoDisplay(isChecked);
		}

		/// <summary>
		/// Returns a string containing the first checked foundation type
		/// </summary>
		public static string GetFoundationTypeString(IFoundationDoc foundationDoc, bool useOtherDesc)
		{
			// Precedence runs piles (wood, concrete, steel), then wood posts and concrete slab,
			// then piles other, piers and walls; the first checked option wins and later ones are
			// ignored.
			var piles = foundationDoc.Piles;
			if (piles.Wood)
				return RS.PILES_WOOD;

			if (piles.Concrete)
				return RS.PILES_CONCRETE;

			if (piles.Steel)
				return RS.PILES_STEEL;

			var other = foundationDoc.Other;
			if (other.WoodPosts)
				return RS.PILES_WOOD_POST;

			if (other.ConcreteSlab)
				return RS.PILES_CONCRETE_SLAB;

			// Piles other is checked only after wood posts and concrete slab, so either of those
			// outranks it.
			if (foundationDoc.Piles.Other)
				return GetOtherString(useOtherDesc, foundationDoc.Piles.OtherDesc);

			var piers = foundationDoc.Piers;
			if (piers.ReinforcedConcrete)
				return RS.PIERS_REINF_CONCRETE;

			if (piers.ReinforcedBlock)
				return RS.PIERS_REINF_BLOCK;

			if (piers.UnreinforcedBlock)
				return RS.PIERS_UNREINF_BLOCK;

			if (piers.Brick)
				return RS.PIERS_BRICK;

			if (piers.Other)
				return GetOtherString(useOtherDesc, piers.OtherDesc);

			var walls = foundationDoc.Walls;
			if (walls.ReinforcedConcrete)
				return RS.WALLS_REINF_CONCRETE;

			if (walls.ReinforcedConcreteShear)
				return RS.WALLS_REINF_CONCRETE_SHEAR;

			if (walls.Block)
				return RS.WALLS_BLOCK;

			if (walls.TreatedPlywood)
				return RS.WALLS_TREATED_PLYWOOD;

			if (walls.Brick)
				return RS.WALLS_BRICK;

			if (walls.Other)
				return GetOtherString(useOtherDesc, walls.OtherDesc);

			// Empty when nothing in piles, other, piers or walls is checked.
			return string.Empty;
		}

		/// <summary>
		/// The user's description replaces the generic text only when checkForDesc is true and desc
		/// is non-null and non-empty.
		/// </summary>
		public static string GetOtherString(bool checkForDesc, string desc)
		{
			return (checkForDesc && !String.IsNullOrEmpty(desc)) ? desc : RS.OTHER;
		}
		
		/// <summary>
		/// Returns a string containing the checked interior structure wall construction type
		/// </summary>
		public static string GetIntWallConstString(IExtStructDoc extStructDoc, bool useOtherDesc)
		{
			// The first checked option in this order is returned; later checked options are
			// ignored, and an empty string means none is checked.
			if (extStructDoc.ReinforcedConcrete)
				return RS.REINF_CONCRETE;

			if (extStructDoc.SteelAndGlass)
				return RS.STEEL_AND_GLASS;

			if (extStructDoc.ConcreteBlock)
				return RS.CONCRETE_BLOCK;

			if (extStructDoc.BrickOrStone)
				return RS.BRICK_OR_STONE;

			if (extStructDoc.WoodStud)
				return RS.WOOD_STUD;

			if (extStructDoc.Other)
				return GetOtherString(useOtherDesc, extStructDoc.Description);

			return string.Empty;
		}

		/// <summary>
		/// Returns a string containing the checked exterior surface material type
		/// </summary>
		public static string GetExtWallConstString(IExtWallsDoc extWallsDoc, bool useOtherDesc)
		{
			// Same first-match rule as above, with Unfinished taking precedence over every siding
			// type.
			if (extWallsDoc.Unfinished)
				return RS.UNFINISHED;

			if (extWallsDoc.MetalSiding)
				return RS.METAL_SHEATHING_SIDING;

			if (extWallsDoc.StoneBrickVeneer)
				return RS.STONE_BRICK_VENEER;

			if (extWallsDoc.VinylSiding)
				return RS.VINYL_SHEATHING_SIDING;

			if (extWallsDoc.Stucco)
				return RS.STUCCO;

			if (extWallsDoc.WoodSiding)
				return RS.WOOD_SIDING;

			if (extWallsDoc.Other)
				return GetOtherString(useOtherDesc, extWallsDoc.Description);

			return string.Empty;
		}

		/// <summary>
		/// Joins the names of checked pile and other foundation options with comma-space
		/// separators, naming at most three and then appending an ellipsis. Example: wood,
		/// concrete, steel and wood posts checked gives the three names followed directly by "...";
		/// with exactly three checked no ellipsis is added.
		/// </summary>
		public static string GetFoundationPilesString(IFoundationDoc foundationDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			// The first three options need no limit check, since at most two names precede any of
			// them.
			if (foundationDoc.Piles.Wood)
			{
				sb.Append(RS.IXRERIO_WOOD);
				i++;
			}

			if (foundationDoc.Piles.Concrete)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.CONCRETE);
				i++;
			}

			if (foundationDoc.Piles.Steel)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.STEEL);
				i++;
			}

			// i still counts options past the limit even when their name is not written, so the
			// ellipsis test below knows more were checked.
			if (foundationDoc.Other.WoodPosts)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.WOOD_POST);
				}
				i++;
			}

			if (foundationDoc.Other.ConcreteSlab)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.CONCRETE_SLAB);
				}
				i++;
			}

			if (foundationDoc.Piles.Other)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.OTHER);
				}
				i++;
			}

			// An ellipsis is added only when more than three were checked; the false argument
			// attaches it with no space.
			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// Same three-name limit and ellipsis rule as GetFoundationPilesString, applied to the pier
		/// options in their listed order.
		/// </summary>
		public static string GetFoundationPiersString(IFoundationPiersDoc piersDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			if (piersDoc.ReinforcedConcrete)
			{
				sb.Append(RS.REINF_CONCRETE);
				i++;
			}

			if (piersDoc.ReinforcedBlock)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.REINF_BLOCK);
				i++;
			}

			if (piersDoc.UnreinforcedBlock)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.UNREINF_BLOCK);
				i++;
			}

			if (piersDoc.Brick)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.FOUNDATION_BRICK);
				}
				i++;
			}

			if (piersDoc.Other)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.OTHER);
				}
				i++;
			}

			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// Same three-name limit and ellipsis rule as GetFoundationPilesString, applied to the
		/// foundation wall options.
		/// </summary>
		public static string GetFoundationWallsString(IFoundationWallsDoc wallsDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			if (wallsDoc.ReinforcedConcrete)
			{
				sb.Append(RS.REINF_CONCRETE);
				i++;
			}
			if (wallsDoc.ReinforcedConcreteShear)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.REINF_CONCRETE_SHEAR);
				i++;
			}
			if (wallsDoc.Block)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.FOUNDATION_BLOCK);
				i++;
			}
			if (wallsDoc.TreatedPlywood)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.TREATED_PLYWOOD);
				}
				i++;
			}
			if (wallsDoc.Brick)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.FOUNDATION_BRICK);
				}
				i++;
			}
			if (wallsDoc.Other)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.OTHER);
				}
				i++;
			}

			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// At most three names exist here, so no limit or ellipsis is needed; an empty string means
		/// no floor is checked.
		/// </summary>
		public static string GetFloorsOccupiedString(IOccupancyDoc occupancyDoc)
		{
			var sb = new StringBuilder();

			if (occupancyDoc.Basement)
				sb.Append(RS.OCCUPIED_FLOOR_BASEMENT);

			if (occupancyDoc.First)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.OCCUPIED_FLOOR_FIRST);
			}

			if (occupancyDoc.Second)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.OCCUPIED_FLOOR_SECOND_UP);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Names checked exterior structure options in their listed order, up to three, then an
		/// ellipsis when more were checked.
		/// </summary>
		public static string GetExteriorStructureString(IExtStructDoc extStructDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			if (extStructDoc.ReinforcedConcrete)
			{
				sb.Append(RS.REINF_CONCRETE);
				i++;
			}

			if (extStructDoc.SteelAndGlass)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.STEEL_AND_GLASS);
				i++;
			}

			if (extStructDoc.ConcreteBlock)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.CONCRETE_BLOCK);
				i++;
			}

			if (extStructDoc.BrickOrStone)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.BRICK_OR_STONE);
				}
				i++;
			}

			if (extStructDoc.WoodStud)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.WOOD_STUD);
				}
				i++;
			}

			if (extStructDoc.Other)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.OTHER);
				}
				i++;
			}

			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// Same three-name limit and ellipsis rule for exterior wall surfaces; its metal and vinyl
		/// strings differ from the ones GetExtWallConstString uses.
		/// </summary>
		public static string GetExteriorWallSurfaceString(IExtWallsDoc extWallsDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			if (extWallsDoc.Unfinished)
			{
				sb.Append(RS.UNFINISHED);
				i++;
			}

			if (extWallsDoc.MetalSiding)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.METAL_SHEATH_SIDING);
				i++;
			}

			if (extWallsDoc.StoneBrickVeneer)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.STONE_BRICK_VENEER);
				i++;
			}

			if (extWallsDoc.VinylSiding)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.VINYL_SHEATH_SIDING);
				}
				i++;
			}

			if (extWallsDoc.Stucco)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.STUCCO);
				}
				i++;
			}

			if (extWallsDoc.WoodSiding)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.WOOD_SIDING);
				}
				i++;
			}

			if (extWallsDoc.Other)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.OTHER);
				}
				i++;
			}

			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// Both, one or neither contents type may be listed; the comma is only added when household
		/// was written first.
		/// </summary>
		public static string GetContentsTypeString(IContentsDoc contentsDoc)
		{
			var sb = new StringBuilder();
			if (contentsDoc.Household)
				sb.Append(RS.CLMDOC_HHOLD);

			if (contentsDoc.OtherThanHousehold)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.CLMDOC_NOT_HHOLD);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Five possible locations, so the three-name limit and ellipsis apply as in the foundation
		/// strings.
		/// </summary>
		public static string GetContentsLocationString(IContentsDoc contentsDoc)
		{
			var sb = new StringBuilder();
			var i = 0;

			if (contentsDoc.Basement)
			{
				sb.Append(RS.CLMDOC_BMT);
				i++;
			}
			if (contentsDoc.FirstFloor)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.CLMDOC_FF);
				i++;
			}
			if (contentsDoc.BasementAndFirstFloor)
			{
				AppendSpecialChar(sb, FloodFormChars.Comma, true);
				sb.Append(RS.CLMDOC_BMT_FF);
				i++;
			}
			if (contentsDoc.FirstFloorAndAbove)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.CLMDOC_FF_UP);
				}
				i++;
			}
			if (contentsDoc.SecondFloorAndAbove)
			{
				if (i < COMPOSITE_STRING_MAX)
				{
					AppendSpecialChar(sb, FloodFormChars.Comma, true);
					sb.Append(RS.CLMDOC_SF_UP);
				}
				i++;
			}

			if (i > COMPOSITE_STRING_MAX)
				AppendSpecialChar(sb, FloodFormChars.Ellipses, false);

			return sb.ToString();
		}

		/// <summary>
		/// Does nothing on an empty builder, which keeps separators from appearing before the first
		/// item; every composite string above relies on this.
		/// </summary>
		public static void AppendSpecialChar(StringBuilder sb, FloodFormChars ffChar, bool includeSpace)
		{
			if (sb.Length == 0)
				return;

			switch (ffChar)
			{
				case FloodFormChars.Comma:
					sb.Append(COMMA);
					break;

				case FloodFormChars.Ellipses:
					sb.Append(ELLIPSES);
					break;

				case FloodFormChars.Hyphen:
					sb.Append(HYPHEN);
					break;

				case FloodFormChars.Space:
					sb.Append(SPACE);
					break;
			}

			// The optional space follows the separator, giving "a, b" rather than "a,b".
			if (includeSpace)
				sb.Append(SPACE);
		}

		/// <summary>
		/// An unset date (DateTime.MinValue, zero ticks) shows as empty; other dates use the
		/// current culture's short date format.
		/// </summary>
		public static string GetDateString(DateTime date)
		{
			return (date.Ticks <= 0) ? string.Empty : date.ToShortDateString();
		}

		/// <summary>
		/// Converts an input double representing the number of total inches into a human-readable
		/// string formatted in feet and inches
		/// </summary>
		/// <param name="val">input number of total inches</param>
		/// <returns>feet and inches string representation of val</returns>
		public static string GetFeetInchesString(double val)
		{
			// Formats val as feet and inches using the coordinate-unit, sixteenth-rounding
			// converter.
			return GetFeetInchesString(val, ConvertFormat.FtInch);
		}

		/// <summary>
		/// Same converter as GetFeetInchesString, formatted as inches only.
		/// </summary>
		public static string GetInchesString(double val)
		{
			return GetFeetInchesString(val, ConvertFormat.Inches);
		}

		/// <summary>
		/// Converts a human-readable string formatted in feet and inches into a double representing
		/// the number of total inches
		/// </summary>
		/// <param name="ftInchStr">human-readable feet and inches string representation</param>
		/// <returns>total inches as double</returns>
		public static double GetValueFromFeetInchesString(string ftInchStr)
		{
			// Uses the same converter settings as the private formatter, so a string it produced
			// parses back under the same rules.
			var unitConvert = new Jalterel.Core.Project.Calculations.UnitConvert
			{
				ConvertUnits = SketchDimensionUnit.Coordinate,
				Rounding = InchRoundingEnum.Sixteenth,
			};

			double val = 0.0;
			// val starts at 0.0 and is passed by reference; whatever MakeUnit leaves in it is
			// returned.
			unitConvert.MakeUnit(ftInchStr, ref val);
			return val;
		}

		/// <summary>
		/// Returns the date of loss for both dates once the preliminary report has run, or when
		/// neither origin date has been set; otherwise the stored origin dates are returned as they
		/// are.
		/// </summary>
		public static void GetWaterInfoDates(IClaimInfoDoc claimInfoDoc, IOriginDoc origin, ProjDoc.IAdmDoc adm, out DateTime dateEntered, out DateTime dateReceeded)
		{
			// && binds tighter than ||, so the MinValue test needs both dates unset; if only one
			// is unset, the stored pair is returned, including the MinValue.
			if (claimInfoDoc.HasPreliminaryRptRun()
				|| origin.Entered == DateTime.MinValue && origin.Receeded == DateTime.MinValue)
			{
				dateEntered = dateReceeded = adm.DateOfLoss;
			}
			else
			{
				dateEntered = origin.Entered;
				dateReceeded = origin.Receeded;
			}
		}

		public static void SetWaterInfoDates(IOriginDoc origin, DateTime dateEntered, DateTime dateReceeded)
		{
			origin.Entered = dateEntered;
			origin.Receeded = dateReceeded;
		}

		/// <summary>
		/// Elapsed hours between entry and recession with two decimals; 08:00 to 14:30 the next day
		/// gives 30.5 hours, shown as "30.50". A recession before entry gives a negative value.
		/// </summary>
		public static string GetWaterInfoHours(DateTime dateEntered, DateTime dateReceeded)
		{
			var waterHrsFormatInfo = new NumberFormatInfo
			{
				NumberDecimalDigits = 2
			};

			// A fresh NumberFormatInfo uses invariant-style separators, so the text does not vary
			// with the current culture.
			return dateReceeded.Subtract(dateEntered).TotalHours.ToString("N", waterHrsFormatInfo);
		}

		/// <summary>
		/// Cause of loss is only indicated when flooding is Yes; No and any other value return
		/// false.
		/// </summary>
		public static bool IndicateCauseOfLoss(FloodingEnum flooding)
		{
			return flooding == FloodingEnum.Yes;
		}

		/// <summary>
		/// Lists each level of each proposed sketch structure with its total square footage (TSF)
		/// rounded to cents; an estimate with no sketch document yields an empty list.
		/// </summary>
		public static List<KeyValuePair<string, double>> GetSketchLevelInfo(EstDataBase estData)
		{
			var sketchLevelInfo = new List<KeyValuePair<string, double>>();

			var sketchInterface = estData.Estimate.SketchDocument;
			if (sketchInterface == null)
				return sketchLevelInfo;

			var structsCount = sketchInterface.DocCount;
			for (var i = 0; i < structsCount; i++)
			{
				// Structures without a proposed version are skipped; GetSketchLevelIDInfo and
				// GetSketchLevelNames walk structures and levels the same way, so their entries
				// line up by position with these.
				var structure = estData.GetSketchProposedStructure(i);
				if (structure == null)
					continue;

				var structureName = sketchInterface.GetName(i);

				foreach (var level in structure.GetLevels())
				{
					var sketchLevelName = GetSketchLevelName(structureName, level.Name);
					// The TSF variable is read for the level's group and rounded to two decimals
					// before it is stored.
					var tsf = estData.GetSketchVariableForGroup(level.GroupID, "TSF", true, true);
					tsf = SysMath.Round(tsf, 2);
					sketchLevelInfo.Add(new KeyValuePair<string, double>(sketchLevelName, tsf));
				}
			}
			return sketchLevelInfo;
		}

		/// <summary>
		/// Pairs each level ID with its structure's position in the sketch document, in the same
		/// structure and level order as the other sketch-level lists.
		/// </summary>
		public static List<KeyValuePair<int, long>> GetSketchLevelIDInfo(EstDataBase estData)
		{
			var sketchLevelIDInfo = new List<KeyValuePair<int, long>>();

			var sketchInterface = estData.Estimate.SketchDocument;
			if (sketchInterface == null)
				return sketchLevelIDInfo;

			var structsCount = sketchInterface.DocCount;
			for (var i = 0; i < structsCount; i++)
			{
				var structure = estData.GetSketchProposedStructure(i);
				if (structure == null)
					continue;

				var sketchLevels = structure.GetLevels();
				// The lambda captures this per-iteration copy rather than the shared loop variable
				// i.
				var structureIndexCopy = i;
				sketchLevelIDInfo.AddRange(sketchLevels.Select(level => new KeyValuePair<int, long>(structureIndexCopy, (long)level.ID)));
			}
			return sketchLevelIDInfo;
		}

		/// <summary>
		/// Produces the display names that GetPerimeterIndexFromSketchIDInfo and
		/// SetSketchIDInfoFromPerimeterIndex index into.
		/// </summary>
		public static List<string> GetSketchLevelNames(EstDataBase estData)
		{
			var sketchLevelNames = new List<string>();

			var sketchInterface = estData.Estimate.SketchDocument;
			if (sketchInterface == null)
				return sketchLevelNames;

			var structsCount = sketchInterface.DocCount;
			for (var i = 0; i < structsCount; i++)
			{
				var structure = estData.GetSketchProposedStructure(i);
				if (structure == null)
					continue;

				var structureName = sketchInterface.GetName(i);
				var sketchLevels = structure.GetLevels();
				sketchLevelNames.AddRange(sketchLevels.Select(level => GetSketchLevelName(structureName, level.Name)));
			}
			return sketchLevelNames;
		}

		/// <summary>
		/// Builds "structure - level": "House" and "Level 1" give "House - Level 1". With an empty
		/// or null structure name the builder stays empty, both separators are skipped, and only
		/// the level name is returned.
		/// </summary>
		public static string GetSketchLevelName(string sketchName, string levelName)
		{
			var sb = new StringBuilder();
			sb.Append(sketchName);
			// The space goes in without a trailing space, then the hyphen with one, producing " -
			// " between the two names.
			AppendSpecialChar(sb, FloodFormChars.Space, false);
			AppendSpecialChar(sb, FloodFormChars.Hyphen, true);
			sb.Append(levelName);

			return sb.ToString();
		}

		/// <summary>
		/// The stored perimeter counts as valid only when its index is in range and the name at
		/// that position still equals the stored name; otherwise -1 is returned, so a renamed or
		/// reordered level list drops the selection.
		/// </summary>
		public static int GetPerimeterIndexFromSketchIDInfo(IBuildingWksDoc buildingWks, List<string> sketchLevelNames)
		{
			var perimeterIndex = buildingWks.PerimeterID;

			if (perimeterIndex < 0 || perimeterIndex >= sketchLevelNames.Count)
				return -1;

			var perimeterName = buildingWks.PerimeterName;
			return String.Equals(sketchLevelNames[perimeterIndex], perimeterName) ? perimeterIndex : -1;
		}

		/// <summary>
		/// Writes the index and its name together so the pair stays consistent; an out-of-range
		/// index clears both to -1 and an empty string.
		/// </summary>
		public static void SetSketchIDInfoFromPerimeterIndex(IBuildingWksDoc buildingWks, int index, List<string> sketchLevelNames)
		{
			if (index >= 0 && index < sketchLevelNames.Count)
			{
				buildingWks.PerimeterID = index;
				buildingWks.PerimeterName = sketchLevelNames[index];
			}
			else
			{
				buildingWks.PerimeterID = -1;
				buildingWks.PerimeterName = string.Empty;
			}
		}

		/// <summary>
		/// Whole years between the dates, rounded half up and never below one. 700 days: 700 / 365
		/// = 1 with remainder 335, which is at least 182.5, giving 2. 400 days gives 1. Ten days,
		/// or a later date before the earlier one, gives 0 or less and is raised to 1.
		/// </summary>
		public static int GetAgeInYears(DateTime laterDate, DateTime earlierDate)
		{
			var ts = laterDate.Subtract(earlierDate);
			// Integer division of whole days truncates; the remainder check below supplies the
			// rounding.
			var years = ts.Days / DAYS_IN_YEAR;
			// The remainder uses TotalDays, so fractional days count toward the half-year
			// threshold of 182.5 days.
			if (SysMath.CompareDoubles(ts.TotalDays % DAYS_IN_YEAR, DAYS_IN_YEAR / 2.0) >= 0)
				years++;

			years = Math.Max(years, 1);
			return years;
		}

		/// <summary>
		/// Convert a Days/Months enum to an int corresponding to the selected index in Jalterel's
		/// Days / Months combo boxes.
		/// </summary>
		/// <param name="filedUnits">the units with which to convert</param>
		/// <param name="forceToDays">false if you want to choose the selected index based on the
		/// value of the "filedUnits" parameter; true will ignore the value of "filedUnits" and
		/// force the return value to be that of "Days"</param>
		/// <returns>the int corresponding to the selected index in the Days / Months combo boxes</returns>
		public static int GetFiledUnitsSelectedIndex(FiledUnitsEnum filedUnits, bool forceToDays)
		{
			// The index comes from GetIndexFromEnum with Unknown excluded, so it matches lists
			// that leave Unknown out.
			int selectedIdx;
			if (forceToDays)
				selectedIdx = GetIndexFromEnum(FiledUnitsEnum.Days, FiledUnitsEnum.Unknown);
			else
			{
				// 1 = "Months"; anything else = Days
				selectedIdx = filedUnits == FiledUnitsEnum.Months ? GetIndexFromEnum(FiledUnitsEnum.Months, FiledUnitsEnum.Unknown)
					: GetIndexFromEnum(FiledUnitsEnum.Days, FiledUnitsEnum.Unknown);
			}
			return selectedIdx;
		}

		/// <summary>
		/// Pre-FIRM and post-FIRM are kept mutually exclusive only when one is set; clearing one
		/// leaves the other as it was, so both can be false.
		/// </summary>
		public static void SetPreFirm(bool isChecked, IBuildingDoc buildingDoc)
		{
			buildingDoc.PreFirm = isChecked;
			// if true, set the Post FIRM flag to false
			if (buildingDoc.PreFirm)
				buildingDoc.PostFirm = false;
		}

		/// <summary>
		/// Mirror of SetPreFirm: setting post-FIRM clears pre-FIRM, and clearing it changes nothing
		/// else.
		/// </summary>
		public static void SetPostFirm(bool isChecked, IBuildingDoc buildingDoc)
		{
			buildingDoc.PostFirm = isChecked;
			// if true, set the Pre FIRM flag to false
			if (buildingDoc.PostFirm)
				buildingDoc.PreFirm = false;
		}

		/// <summary>
		/// Returns a combined calc of structural, other structures and contents.
		/// </summary>
		/// <param name="estData">the estimate data</param>
		/// <param name="includeOtherStructures">whether to include Other Structures in total</param>
		/// <returns>Estimated total insurance amount.</returns>
		public static double GetTotalInsuranceAmt(EstDataBase estData, bool includeOtherStructures)
		{
			// Uses only the first policy of each coverage type; Calculate.TotalInsuranceAmt
			// receives the flag to decide whether other structures count.
			var structuralLimit = estData.GetFirstStructuralPolicyLimit();
			var contentsLimit = estData.GetFirstContentsPolicyLimit();
			var otherStructuresLimit = estData.GetFirstOtherStructuresPolicyLimit();

			return Calculate.TotalInsuranceAmt(structuralLimit, contentsLimit, otherStructuresLimit, includeOtherStructures);
		}

		/// <summary>
		/// Returns a combined caclulation of structural and Other Structures amounts
		/// </summary>
		/// <param name="estData">the estimate data</param>
		/// <param name="includeOtherStructures">whether to include Other Structures amount in the total</param>
		public static double GetBuildingInsuranceAmt(EstDataBase estData, bool includeOtherStructures)
		{
			// Contents are left out by passing 0.0 for the contents limit.
			var structuralLimit = estData.GetFirstStructuralPolicyLimit();
			var otherStructuresLimit = estData.GetFirstOtherStructuresPolicyLimit();

			return Calculate.TotalInsuranceAmt(structuralLimit, 0.0, otherStructuresLimit, includeOtherStructures);
		}

		/// <summary>
		/// Returns just a contents calc
		/// </summary>
		/// <param name="estData">the estimate data</param>
		public static double GetContentsInsuranceAmt(EstDataBase estData)
		{
			// Structural and other structures are zeroed and the flag is false, so only the
			// contents limit goes into the calculation.
			var contentsLimit = estData.GetFirstContentsPolicyLimit();

			return Calculate.TotalInsuranceAmt(0.0, contentsLimit, 0.0, false);
		}

		/// <summary>
		/// True when percent of loss is checked, or when none of the four billing methods is
		/// checked, matching the fallback branch in CalculateBSBillingAmount.
		/// </summary>
		public static bool IsBillingSheetPctOfLossChecked(IBillingSheetDoc billingSheet)
		{
			var pctOfLossChecked = billingSheet.PctOfLoss.IsChecked;
			return (!billingSheet.TAndE.IsChecked && !billingSheet.FlatRate.IsChecked
				&& !pctOfLossChecked && !billingSheet.NfipFeeSchedule.IsChecked) || pctOfLossChecked;
		}

		/// <summary>
		/// True only while _nfipSchedulesDoc holds a non-null document; the load methods reset it
		/// to false at the start of a fetch.
		/// </summary>
		public static bool IsNfipScheduleLoaded { get; private set; }

		/// <summary>
		/// Calculates NFIP fee using the NfipFeeSchedule doc and the actual NfipFeeSchedule on the estimate
		/// </summary>
		/// <param name="estData">the estimate data</param>
		/// <param name="bsAmounts">the BillingSheetAmounts to use for calculations</param>
		public static double GetNfipFee(EstDataBase estData, BillingSheetAmounts bsAmounts)
		{
			// Loads the schedule synchronously if it is not already cached; returns 0.0 when no
			// document could be obtained or the fee lookup fails.
			LoadNfipFeeSchedule(estData);
			if (!IsNfipScheduleLoaded || _nfipSchedulesDoc == null)
				return 0.0;

			double nfipFee;
			if (!GetNfipFeeFromDoc(estData, _nfipSchedulesDoc, out nfipFee, bsAmounts))
				return 0.0;

			return nfipFee;
		}

		/// <summary>
		/// Synchronously loads the NfipFeeSchedule doc
		/// </summary>
		public static void LoadNfipFeeSchedule(EstDataBase estData)
		{
			// A cached document is reused for every later estimate, even one whose general data
			// provider differs.
			if (IsNfipScheduleLoaded && _nfipSchedulesDoc != null)
				return;

			// The flag is cleared before the fetch, so readers see false until a document arrives.
			IsNfipScheduleLoaded = false;

			_nfipSchedulesDoc = estData.GetGeneralDataProvider().GetNfipSchedulesDoc();
			IsNfipScheduleLoaded = _nfipSchedulesDoc != null;
		}

		/// <summary>
		/// Asynchronously loads the NfipFeeSchedule doc
		/// </summary>
		public static void LoadNfipFeeScheduleAsync(EstDataBase estData, Action<bool> onComplete)
		{
			// With a cached document the callback runs at once with true and no fetch is made.
			if (IsNfipScheduleLoaded && _nfipSchedulesDoc != null)
			{
				if (onComplete != null)
					onComplete(true);
				return;
			}

			IsNfipScheduleLoaded = false;
			// The callback stores the document and reports whether it was non-null; until it runs,
			// IsNfipScheduleLoaded stays false.
			estData.GetGeneralDataProvider().GetNfipSchedulesDocAsync(doc =>
				{
					_nfipSchedulesDoc = doc;
					IsNfipScheduleLoaded = _nfipSchedulesDoc != null;
					if (onComplete != null)
						onComplete(IsNfipScheduleLoaded);
				});
		}

		/// <summary>
		/// Same as the two-argument overload with calculatingFullAmtIns false.
		/// </summary>
		public static CovBaseType[] RC_GetCoverageTypes(IReplacementCostRptDoc replCostDoc)
		{
			return RC_GetCoverageTypes(replCostDoc, false);
		}

		public static CovBaseType[] RC_GetCoverageTypes(IReplacementCostRptDoc replCostDoc,
			bool calculatingFullAmtIns)
		{
			var otherStructures = replCostDoc.IncludeOtherStructures;
			var addlAmountIns = replCostDoc.AddlAmountInsurance;
			var contents = replCostDoc.IncludeContents;

			// For a full amount of insurance calculation, other structures also require
			// AddlAmountInsurance; otherwise IncludeOtherStructures alone decides.
			var addOtherStruct = calculatingFullAmtIns ? otherStructures && addlAmountIns : otherStructures;
			// Structural is always first, followed by other structures and contents when included.
			// Example: other structures and contents included, additional amount off: [Structural,
			// OtherStructures, Contents] normally, [Structural, Contents] for a full amount of
			// insurance.
			var covTypes = new List<CovBaseType>()
			{
				CovBaseType.Structural,
			};
			if (addOtherStruct) covTypes.Add(CovBaseType.OtherStructures);
			if (contents) covTypes.Add(CovBaseType.Contents);

			return covTypes.ToArray();
		}

		/// <summary>
		/// Collects the first coverage of each requested type, skipping types with no coverage, and
		/// with includeRemovalProtection also every removal protection coverage of a requested
		/// structural or contents type.
		/// </summary>
		private static IEnumerable<ICoverageDoc> RC_GetFemaCoverages(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, bool includeRemovalProtection)
		{
			var femaCoverages = new List<ICoverageDoc>();
			var hasStruc = covTypes.Contains(CovBaseType.Structural);
			var hasStrucOth = covTypes.Contains(CovBaseType.OtherStructures);
			var hasContents = covTypes.Contains(CovBaseType.Contents);
			var coverages = lossInfo.Coverages;

			if (hasStruc)
			{
				var structural = coverages.GetFirstStructural();
				if (structural != null) femaCoverages.Add(structural);
			}
			if (hasStrucOth)
			{
				var structOther = coverages.GetFirstOtherStructures();
				if (structOther != null) femaCoverages.Add(structOther);
			}
			if (hasContents)
			{
				var contents = coverages.GetFirstContents();
				if (contents != null) femaCoverages.Add(contents);
			}

			// Without removal protection the result holds at most one coverage per requested type.
			if (!includeRemovalProtection)
				return femaCoverages;

			foreach (var cov in coverages.Items)
			{
				if (!cov.IsRemovalProtection)
					continue;

				// Removal protection is added only for structural and contents; an other
				// structures removal protection coverage is never included.
				if (cov.Type == CovBaseType.Structural && hasStruc
				    || cov.Type == CovBaseType.Contents && hasContents)
				{
					femaCoverages.Add(cov);
				}
			}
			return femaCoverages;
		}

		/// <summary>
		/// Sums policy limits for the requested types, rounded to cents; FEMA flood estimates use
		/// the first coverage of each type without removal protection.
		/// </summary>
		public static double RC_GetTotalInsuranceAmt(EstDataBase estData, CovBaseType[] covTypes)
		{
			double total = 0.0;
			// The FEMA branch is chosen from the estimate's own info here, while the other RC_
			// methods take it from the projType argument.
			if (estData.Estimate.Info.IsFemaFlood())
			{
				var femaCoverages = RC_GetFemaCoverages(estData.Estimate.Adm.CoverageLossInfo, covTypes, false);
				total += femaCoverages.Sum(cov => estData.Estimate.GetPolicyLimitAmount(cov));
			}
			else
				total += covTypes.Sum(covType => estData.GetSummedPolicyLimit(covType));

			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// In the FEMA flood branch, sums each chosen coverage's rounded RCV valuation, including
		/// removal protection; otherwise sums the loss recap RCV valuation per coverage type. The
		/// total is rounded to cents.
		/// </summary>
		public static double RC_GetFullReplacementCostAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_ValRCV());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapRCVValuationTotal(covType));
			}
			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// Same branching as RC_GetFullReplacementCostAmt, summing the RCL (repair) amounts.
		/// </summary>
		public static double RC_GetFullRepairAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_RCL());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapRCLTotal(covType));
			}
			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// Same branching, summing betterment and depreciation amounts.
		/// </summary>
		public static double RC_GetDepreciationAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_BettermentDepr());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapBettermentTotal(covType));
			}
			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// The difference between the ACV loss and ACV claim totals, each already rounded, so no
		/// further rounding is applied: 12500.00 minus 10000.00 gives 2500.00.
		/// </summary>
		public static double RC_GetDeductiblesAndExcessAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			return RC_GetACVLossAmt(lossInfo, covTypes, projType) - RC_GetACVClaimAmt(lossInfo, covTypes, projType);
		}

		/// <summary>
		/// Same branching, summing ACV loss amounts; it supplies the first term of
		/// RC_GetDeductiblesAndExcessAmt.
		/// </summary>
		public static double RC_GetACVLossAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_ACVLoss());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapACVLossTotal(covType));
			}
			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// In the FEMA branch each coverage adds its ACV claim plus prior payments, so prior
		/// payments shrink the deductibles-and-excess difference.
		/// </summary>
		public static double RC_GetACVClaimAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_ACVClaim() + cov.LossRecapData.GetRounded_PriorPayments());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapACVClaimTotal(covType, true, false));
			}
			return SysMath.Round(total, 2);
		}

		/// <summary>
		/// Same branching, summing the potential supplemental claim amounts.
		/// </summary>
		public static double RC_GetSuppClaimAmt(ICovLossInfoDoc lossInfo, CovBaseType[] covTypes, ProjectType projType)
		{
			double total = 0.0;
			if (projType == ProjectType.FemaFlood)
			{
				var femaCoverages = RC_GetFemaCoverages(lossInfo, covTypes, true);
				total += femaCoverages.Sum(cov => cov.LossRecapData.GetRounded_PotentialSupp());
			}
			else
			{
				total += covTypes.Sum(covType => lossInfo.GetLossRecapPotentialSupplementClaimTotal(covType));
			}
			return SysMath.Round(total, 2);
		}

		#endregion
	}
}
