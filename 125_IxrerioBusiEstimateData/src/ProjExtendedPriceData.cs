using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
	public class ProjExtendedPriceData
	{
		public ProjExtendedPriceData()
		{

		}
		
		public ProjExtendedPriceData(ProjExtendedPriceData peer)
		{
			SetInformationFromPeer(peer);
		}

		public void Reset()
		{
			_item = null;
			_recDeprec = null;
			_nonRecDeprec = null;
			_qty = null;
			_salvageInsured = null;
			_salvageSalvor = null;
		}

		public void Assign(ProjExtendedPriceData peer)
		{
			Reset();
			SetInformationFromPeer(peer);
		}


		/// <summary>
		/// These helpers create an empty bucket only when it is missing, so the arithmetic can
		/// treat null as zero.
		/// </summary>
		private static void AllocateItemIfNeeded([NotNull] ProjExtendedPriceData retVal)
		{
			if (retVal._item == null)
				retVal._item = new CovExtendedAmounts();
		}


		private static void AllocateRecDeprecIfNeeded([NotNull] ProjExtendedPriceData retVal)
		{
			if (retVal._recDeprec == null)
				retVal._recDeprec = new CovExtendedAmounts();
		}


		private static void AllocateNonRecDeprecIfNeeded([NotNull] ProjExtendedPriceData retVal)
		{
			if (retVal._nonRecDeprec == null)
				retVal._nonRecDeprec = new CovExtendedAmounts();
		}


		private static void AllocateSalvInsuredIfNeeded([NotNull] ProjExtendedPriceData retVal)
		{
			if (retVal._salvageInsured == null)
				retVal._salvageInsured = new BreakdownByIdDoubleVal();
		}


		private static void AllocateSalvSalvorIfNeeded([NotNull] ProjExtendedPriceData retVal)
		{
			if (retVal._salvageSalvor == null)
				retVal._salvageSalvor = new BreakdownByIdDoubleVal();
		}


		/// <summary>
		/// Works on a copy of left, so neither operand changes. A bucket that is null in right is
		/// left as left had it, and a bucket null in left is created empty before right is added.
		/// </summary>
		public static ProjExtendedPriceData operator +([NotNull] ProjExtendedPriceData left, [NotNull] ProjExtendedPriceData right)
		{
			var retVal = new ProjExtendedPriceData(left);

			// NOTE: left could have null data so we shouldn't use left references

			if (right._item != null)
			{
				AllocateItemIfNeeded(retVal);
				CovExtendedAmounts.Add(retVal._item, right._item);
			}

			if (right._recDeprec != null)
			{
				AllocateRecDeprecIfNeeded(retVal);
				CovExtendedAmounts.Add(retVal._recDeprec, right._recDeprec);
			}

			if (right._nonRecDeprec != null)
			{
				AllocateNonRecDeprecIfNeeded(retVal);
				CovExtendedAmounts.Add(retVal._nonRecDeprec, right._nonRecDeprec);
			}

			if (right._salvageInsured != null)
			{
				AllocateSalvInsuredIfNeeded(retVal);
				retVal._salvageInsured.Add(right._salvageInsured);
			}

			if (right._salvageSalvor != null)
			{
				AllocateSalvSalvorIfNeeded(retVal);
				retVal._salvageSalvor.Add(right._salvageSalvor);
			}
			return retVal;
		}


		/// <summary>
		/// Buckets that are null in right are skipped, and buckets missing in left start empty, so
		/// the result holds the negative of right.
		/// </summary>
		public static ProjExtendedPriceData operator -(ProjExtendedPriceData left, [NotNull] ProjExtendedPriceData right)
		{
			// Left is not marked NotNull, but the copy constructor reads its fields, so a null
			// left throws.
			var retVal = new ProjExtendedPriceData(left);

			// NOTE: left could have null data so we shouldn't use left references

			if (right._item != null)
			{
				AllocateItemIfNeeded(retVal);
				CovExtendedAmounts.Subtract(retVal._item, right._item);
			}

			if (right._recDeprec != null)
			{
				AllocateRecDeprecIfNeeded(retVal);
				CovExtendedAmounts.Subtract(retVal._recDeprec, right._recDeprec);
			}

			if (right._nonRecDeprec != null)
			{
				AllocateNonRecDeprecIfNeeded(retVal);
				CovExtendedAmounts.Subtract(retVal._nonRecDeprec, right._nonRecDeprec);
			}

			if (right._salvageInsured != null)
			{
				AllocateSalvInsuredIfNeeded(retVal);
				retVal._salvageInsured.Subtract(right._salvageInsured);
			}

			if (right._salvageSalvor != null)
			{
				AllocateSalvSalvorIfNeeded(retVal);
				retVal._salvageSalvor.Subtract(right._salvageSalvor);
			}
			return retVal;
		}


		private static bool IsItemQualifiedForDepreciation([NotNull] ProjExtendedPriceCalculator epc, [NotNull] TransferItemDoc trItem, string act)
		{
			if (!(epc.IsDepreciateMaterial || epc.IsDepreciateNonMaterial))
				return false;

			if (trItem.PaidIfIncurred)
				return false;

			// Remove lines depreciate only when removal depreciation is turned on.
			if (!epc.IsDepreciateRemoval && act == "-")
				return false;

			if (epc._estData.CoverageIsFactored(trItem))
				return false;

			return true;
		}


		[MethodCertified]
		public double GetDepreciationBase([NotNull] ProjExtendedPriceCalculator epc, [NotNull] TransferItemDoc trItem, string act)
		{
			// "&" is the combined activity, and its base is the sum of the remove and install
			// bases, each qualified on its own.
			if (act == "&")
				return GetDepreciationBase(epc, trItem, "-") + GetDepreciationBase(epc, trItem, "+");

			if (!IsItemQualifiedForDepreciation(epc, trItem, act))
				return 0;

			double depBase = 0;

			double qty = trItem.Qty;
			double extPrice = trItem.GetExtendedPrice(act, qty, epc.NumUnitPriceDecPlaces);
			if (epc.IsDepreciateMaterial && epc.IsDepreciateNonMaterial)
			{
				// All of it
				depBase = extPrice;
			}
			else
			{
				// Just material or just non-material
				var actItem = trItem.FindActivity(act);
				if (actItem != null)
				{
					// Material extended cost is signed like the extended price for credit items,
					// so the non-material difference keeps a consistent sign.
					double matExt = Calculate.ExtendedCost(actItem.MatTotal, qty, null);
					if (trItem.CreditItem)
						matExt = Calculate.CreditAmount(matExt);

					if (epc.IsDepreciateNonMaterial == false)
					{
						// Materials only
						depBase = matExt;
					}
					else
					{
						// NonMaterials only
						depBase = extPrice - matExt;
					}
				}
			}
			return depBase;
		}


		/// <summary>
		/// Remove is always evaluated, even when act is "&amp;"; mat and nonMat cover only the
		/// install side and stay 0 when act is "-".
		/// </summary>
		public void GetDepreciationBaseBreakdown([NotNull] ProjExtendedPriceCalculator epc, [NotNull] TransferItemDoc trItem, string act, out double mat, out double nonMat, out double remove)
		{
			// Only regular and remove are valid parameters for act

			// Remove
			if (IsItemQualifiedForDepreciation(epc, trItem, "-"))
				remove = GetDepreciationBase(epc, trItem, "-");
			else
				remove = 0;

			// Base
			mat = 0;
			nonMat = 0;
			if (act != "-")
			{
				string realAct;
				if (act == "&")
					realAct = "+";
				else
					realAct = act;

				if (IsItemQualifiedForDepreciation(epc, trItem, realAct))
				{
					var actItem = trItem.FindActivity(realAct);
					if (actItem != null)
					{
						double qty = trItem.Qty;
						double extPrice = trItem.GetExtendedPrice(realAct, qty, epc.NumUnitPriceDecPlaces);
						double matExt = Calculate.ExtendedCost(actItem.MatTotal, qty, null);
						if (trItem.CreditItem)
							matExt = Calculate.CreditAmount(matExt);
						if (epc.IsDepreciateMaterial)
							mat = matExt;
						if (epc.IsDepreciateNonMaterial)
							nonMat = extPrice - matExt;
					}
				}
			}
		}


		/// <summary>
		/// For "+" this fetches the remove ("-") base, and for any other act the install ("+")
		/// base, from the item itself when it is a combo, or else from the combo item that
		/// RefItemID points at. Returns false when no combo is found, leaving the out value 0.
		/// </summary>
		private bool GetOtherActDepBase(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act, out double otherActDepBase)
		{
			bool forRemove = act == "+";
			otherActDepBase = 0;

			// This item is a combo?
			if (trItem.Act == "&")
			{
				if (forRemove)
					otherActDepBase = GetDepreciationBase(epc, trItem, "-");
				else
					otherActDepBase = GetDepreciationBase(epc, trItem, "+");
				return true;
			}

			// Is there a combo activity for this item?
			if (trItem.RefItemID > 0)
			{
				int refItemId = trItem.RefItemID;
				var comboItem = TransferItemDoc.Create();
				if (comboItem.GetFromLinObj(epc._estData, refItemId) == ErrorStatus.Success && comboItem.Act == "&")
				{
					if (forRemove)
						otherActDepBase = GetDepreciationBase(epc, comboItem, "-");
					else
						otherActDepBase = GetDepreciationBase(epc, comboItem, "+");
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Amount-type depreciation: trItem.Deprec is a fixed amount capped at MaxDepRate of the
		/// base. Example: base 200, rate 0.8, Deprec 300 gives min(300, 160) = 160.
		/// </summary>
		private double GetAmountDepreciation(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act, double totDepBase)
		{
			bool isRemove = act == "-";
			bool isInstall = act == "+";
			double itemDeprec = trItem.Deprec;

			// First get depreciation assuming no remove
			double maxDepBase = SysMath.Round(totDepBase * epc.MaxDepRate, 2);
			double depAmt = Math.Min(itemDeprec, maxDepBase);

			// If this is an divisible item then the max deprec between it and its remove (or its install's remove) should be handled
			if (epc.IsDepreciateRemoval && (isRemove || isInstall))
			{
				double otherActDepBase;
				bool otherActFound = GetOtherActDepBase(epc, trItem, act, out otherActDepBase);
				// When a remove/install pair exists, the cap is taken over both bases together and
				// the requested amount is split in proportion. Install keeps its share up to its
				// own cap, and remove gets the rest of the combined amount.
				if (otherActFound)
				{
					// Get max deprec based on both items
					double combinedDepBase = totDepBase + otherActDepBase;
					maxDepBase = SysMath.Round(combinedDepBase * epc.MaxDepRate, 2);
					depAmt = Math.Min(itemDeprec, maxDepBase);
	
					// Get deprec for each item separate
					double depPortion;
					double depLimit;
					if (isInstall)
					{
						// Example: install base 300, remove base 100, rate 0.5, Deprec 150.
						// Combined cap is 200, so depAmt = 150. Install portion 0.75 gives 112.50,
						// under its 150 cap; remove gets 150 - 112.50 = 37.50.
						depPortion = totDepBase / combinedDepBase;
						depLimit = SysMath.Round(totDepBase * epc.MaxDepRate, 2);
					}
					else
					{
						// On the remove side, act is "-" but otherActDepBase holds the install
						// ("+") base, so the portion and limit computed here are the install's and
						// the remainder is returned.
						depPortion = otherActDepBase / combinedDepBase;
						depLimit = SysMath.Round(otherActDepBase * epc.MaxDepRate, 2);
					}

					// Keep deprec on this item as close to its remove as possible but obey the max deprec of each item separately
					double requestedDep = SysMath.Round(itemDeprec * depPortion, 2);
					double modDep = Math.Min(requestedDep, depLimit);
					if (isInstall)
						return modDep;
					else
						return depAmt - modDep;
				}
			}
			return depAmt;
		}


		private double GetDepreciationBeforeAddons([NotNull] ProjExtendedPriceCalculator epc, [NotNull] TransferItemDoc trItem, string act, double totDepBase)
		{
			// If nothing selected for depreciation then there's no deprec
			if (SysMath.IsZero(totDepBase) || trItem.MarkedForReplacement)
				return 0;

			double unroundedDepreciatedValue = 0;
			switch (trItem.DeprecType)
			{
				case DeprecType.Percent:
				{
					// The allowed value for deprec never exceeds the setting in CustRpt.Ini
					double maxDepRatePct = Math.Min(1, epc.MaxDepRate);
					// Deprec is held as a whole percent, so 25 becomes 0.25 and is then capped by
					// MaxDepRate and by 100%.
					double depRatePct = Math.Min(trItem.Deprec * 0.01, maxDepRatePct);
					unroundedDepreciatedValue = totDepBase * depRatePct;
					break;
				}
				case DeprecType.Amount:
				{
					unroundedDepreciatedValue = GetAmountDepreciation(epc, trItem, act, totDepBase);

					// Credits are handled opposite from others, the depreciation must be negative.
					if (trItem.CreditItem)
						unroundedDepreciatedValue = Calculate.CreditAmount(unroundedDepreciatedValue);
					break;
				}
				case DeprecType.Age:
				{
					// The allowed value for deprec never exceeds the setting in CustRpt.Ini
					double maxDepRatePct = Math.Min(trItem.MaxDeprecPercent * 0.01, epc.MaxDepRate);
					unroundedDepreciatedValue = totDepBase * Calculate.DepreciationByAgeRate(trItem.Age, trItem.GetLifeExpectancy(), trItem.DeprecUse, trItem.MaxDeprecPercent, maxDepRatePct);
					break;
				}
			}

			// The magnitude of deprec can't exceed the magnitude of the item (taking into account the sign too)
			// Except for items marked as credit - their signs are reversed
			if (trItem.CreditItem || SysMath.IsNegative(totDepBase))
				unroundedDepreciatedValue = Math.Max(unroundedDepreciatedValue, totDepBase);
			else
				unroundedDepreciatedValue = Math.Min(unroundedDepreciatedValue, totDepBase);

			// Round the result
			unroundedDepreciatedValue = SysMath.Round(unroundedDepreciatedValue, 2);

			if (epc._estData != null && epc._estData.LIN_ShouldDisableDepreciationOptions(trItem) && epc._estData.IsDefect28Su8ResetRepriceFlagSet())
				unroundedDepreciatedValue = 0;


			return unroundedDepreciatedValue;
		}


		public double GetDepreciationBeforeAddons(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act)
		{
			double result;
			if (act == "&")
			{
				result = GetDepreciationBeforeAddonsSingleAct(epc, trItem, "-") + GetDepreciationBeforeAddonsSingleAct(epc, trItem, "+");
				if (IgnoreDepreciation(epc, trItem, result))
					return 0;
				return result;
			}

			if (act == "-" || act == "+")
			{
				// A single act whose own depreciation passes the ignore threshold is kept as is.
				// Otherwise it is judged together with its paired act, but only this act's amount
				// is returned when the sum passes.
				double thisActResult = GetDepreciationBeforeAddonsSingleAct(epc, trItem, act);
				if (!IgnoreDepreciation(epc, trItem, thisActResult))
					return thisActResult;

				double otherActResult = GetDepreciationBeforeAddonsSingleOtherAct(epc, trItem, act);
				result = thisActResult + otherActResult;
				if (IgnoreDepreciation(epc, trItem, result))
					return 0;
				return thisActResult;
			}

			result = GetDepreciationBeforeAddonsSingleAct(epc, trItem, act);
			if (IgnoreDepreciation(epc, trItem, result))
				return 0;
			return result;
		}


		private double GetDepreciationBeforeAddonsSingleAct(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act)
		{
			double totDepBase = GetDepreciationBase(epc, trItem, act);
			double totDepBeforeAddons = GetDepreciationBeforeAddons(epc, trItem, act, totDepBase);

			return totDepBeforeAddons;
		}


		private double GetDepreciationBeforeAddonsSingleOtherAct(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act)
		{
			double otherActDepBase;
			if (GetOtherActDepBase(epc, trItem, act, out otherActDepBase))
			{
				double totDepBeforeAddons = GetDepreciationBeforeAddons(epc, trItem, act, otherActDepBase);
				return totDepBeforeAddons;
			}
			else
			{
				return 0;
			}
		}


		/// <summary>
		/// The threshold applies only to Percent and DeprecByAge. For EA and RL units it is
		/// compared per unit, so a zero Qty divides by zero here.
		/// </summary>
		private static bool IgnoreDepreciation(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, double totDepBeforeAddons)
		{
			// Item depreciation limits don't apply to percent or amount
			DeprecType deprecType = trItem.DeprecType;
			if (SysMath.CompareDoubles(epc.IgnoreItemDeprUnder, 0) > 0 && (deprecType == DeprecType.Percent || deprecType == DeprecType.Age))
			{
				double totalCost;
				if (trItem.Unit == "EA" || trItem.Unit == "RL")
					totalCost = totDepBeforeAddons / trItem.Qty;
				else
					totalCost = totDepBeforeAddons;
				if (SysMath.CompareDoubles(Math.Abs(totalCost), epc.IgnoreItemDeprUnder) < 0)
					return true;
			}
			return false;
		}


		public bool GetFromTransferItem(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, out string errMsg)
		{
			return GetFromTransferItem(epc, trItem, trItem.Act, out errMsg);
		}


		public bool GetFromTransferItem(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act, out string errMsg)
		{
			bool ignoreDeprec = false;
			// The ignore decision is made once over the whole act, including "&", so both halves
			// of a combo share the same flag instead of each being tested alone.
			if (SysMath.CompareDoubles(epc.IgnoreItemDeprUnder, 0) > 0 && SysMath.CompareDoubles(GetDepreciationBeforeAddons(epc, trItem, act), 0) == 0)
				ignoreDeprec = true;

			if (act == "&")
			{
				// If a combination activity, just use the ext price from it.
				var data1 = new ProjExtendedPriceData();
				var data2 = new ProjExtendedPriceData();
				if (!data1.GetFromTransferItem(epc, trItem, "+", out errMsg, ignoreDeprec))
					return false;
				if (!data2.GetFromTransferItem(epc, trItem, "-", out errMsg, ignoreDeprec))
					return false;
				this.Assign(data1 + data2);
				return true;
			}
			else
			{
				return GetFromTransferItem(epc, trItem, act, out errMsg, ignoreDeprec);
			}
		}


		private bool GetFromTransferItem([NotNull] ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act, out string errMsg, bool ignoreDeprec)
		{
			errMsg = String.Empty;
			// Reset clears all buckets first, so non-line items come back with every bucket null
			// rather than with stale values.
			Reset();

			// Only handle line items
			if (trItem.Type != Jalterel.Core.Project.TransferItemType.Item)
				return true;

			int covID;
			int subID;
			epc._estData.ResolveCoverageIDs(trItem, false, out covID, out subID);

			// IMPORTANT:
			//	These initial values are here in order to simplify dependent code (i.e. getters).  The pattern is this (roughly):
			//		ProjExtendedPriceData epData = ...;
			//		ExtendedPriceData item = epData.GetItem();
			//		ExtendedPriceData recDeprec = epData.GetRecDeprec();
			//		ExtendedPriceData nonRecDeprec = epData.GetNonRecDeprec();
			//		return item + recDeprec + nonRecDeprec
			//	The implied example below has gone as far as the deprec updating.  Any number of scenarios would result in the above 4 calls
			//		all returning null within the parent in GetFromTransferItem() - this is the case if there's no item or deprec amounts and no
			//		salvage was found.  In this case users of this class would have to manually creath the returned instance with all zero value ExtendedPriceData
			_item = new CovExtendedAmounts();
			_qty = new BreakdownByIdDoubleVal();
			_salvageInsured = new BreakdownByIdDoubleVal();
			_salvageSalvor = new BreakdownByIdDoubleVal();

			// Salvage is recorded only for install and "M" acts, so a combo's salvage is counted
			// once, through its "+" half.
			if (act == "+" || act == "M")
			{
				// Salvage affects price not deprec, so it's just parsed if an install activity, note also only one activity will be processed for salvage, not all of them.
				double salvageBase = trItem.SalvageAmount;
				if (epc._estData.IsDefect28Su4ResetRepriceFlagSet() && trItem.CreditItem)
					salvageBase = 0;
				else if (salvageBase > 0)
				{
					double extPrice = trItem.GetExtendedPrice(act, trItem.Qty, epc.NumUnitPriceDecPlaces);
					// Salvage is capped at the extended price. A credit item can get 0 when the
					// flag is set, and that 0 is still stored under the salvage type.
					if (SysMath.CompareDoubles(salvageBase, extPrice) > 0)
						salvageBase = extPrice;
				}

				if (trItem.SalvageType == SalvageType.Insured)
					_salvageInsured.Set(covID, salvageBase);
				else if (trItem.SalvageType == SalvageType.Salvor)
					_salvageSalvor.Set(covID, salvageBase);
			}

			double qty = trItem.Qty;
			LaborEfficienciesType rateEfType = epc._estData.LaborEfficienciesType;

			var trItemData = new ExtendedPriceData();
			if (!trItemData.GetFromTransferItem(epc, trItem, epc.UsingTaxableDefaultsPricelist, act, true, true, true, true, rateEfType, out errMsg))
				return false;

			_item.Add(covID, subID, trItemData);

			// Handle depreciation
			if (!ignoreDeprec)
			{
				double totDepBase = GetDepreciationBase(epc, trItem, act);
				double totDepBeforeAddons = GetDepreciationBeforeAddons(epc, trItem, act, totDepBase);

				// find the percent of the base that is being depreciated -- we must apply this percent to the calculated value
				double basis = 0;
				// Basis is the fraction of the base that is depreciated. Example: base 200 with 50
				// of depreciation gives 0.25, and every component of the price data, addons and
				// taxes included, is scaled by it.
				if (!SysMath.IsZero(totDepBase))
					basis = totDepBeforeAddons / totDepBase;

				if (!SysMath.IsZero(basis))
				{
					// Use computed values rather than cached because the above steps may have modified the cached values.
					// This call should return computed values since no parts of the data has been cached (.)
					ExtendedPriceData fullTrItemData;
					// The price data used for depreciation must include only the components
					// configured as depreciable, so it is rebuilt whenever any flag is off.
					if (!epc.IsDepreciateMaterial || !epc.IsDepreciateNonMaterial || !epc.IsDepreciateAddons || !epc.IsDepreciateTaxes)
					{
						// The trItemData can't be used if it doesn't capture all the depreciation criteria, so we need a new one
						fullTrItemData = new ExtendedPriceData();
						if (!fullTrItemData.GetFromTransferItem(epc, trItem, epc.UsingTaxableDefaultsPricelist, act, epc.IsDepreciateMaterial, epc.IsDepreciateNonMaterial, epc.IsDepreciateAddons, epc.IsDepreciateTaxes, rateEfType, out errMsg))
							return false;
					}
					else
						fullTrItemData = trItemData;

					if (trItem.Recoverable)
					{
						AllocateRecDeprecIfNeeded(this);
						_recDeprec.Add(covID, subID, fullTrItemData.Multiply(basis, epc));
					}
					else
					{
						AllocateNonRecDeprecIfNeeded(this);
						_nonRecDeprec.Add(covID, subID, fullTrItemData.Multiply(basis, epc));
					}
				}
			}

			_qty.Set(covID, qty);

			return true;
		}


		[CanBeNull]
		public ExtendedPriceData GetItem([CanBeNull] CoverageAndSublimitCollection coveragesAndSublimits)
		{
			if (_item == null)
				return null;

			return _item.GetExtPriceData(coveragesAndSublimits);
		}


		[CanBeNull]
		public ExtendedPriceData GetItem(int covID)
		{
			if (_item == null)
				return null;

			return _item.GetExtPriceData(covID);
		}


		[CanBeNull]
		public ExtendedPriceData GetItem()
		{
			return GetItem(null);
		}


		public double GetRcvTotal()
		{
			var rcvData = GetItem(null);
			if (rcvData == null)
				return 0;

			return rcvData.TotalPrice;
		}


		public double GetRcvSubtotal()
		{
			var rcvData = GetItem(null);
			if (rcvData == null)
				return 0;

			return rcvData.BasePrice;
		}


		public double GetTaxTotal()
		{
			var rcvData = GetItem(null);
			if (rcvData == null)
				return 0;

			return rcvData.GetTax();
		}


		[CanBeNull]
		public ExtendedPriceData GetRecDeprec([CanBeNull] CoverageAndSublimitCollection coveragesAndSublimits)
		{
			if (_recDeprec == null)
				return null;

			return _recDeprec.GetExtPriceData(coveragesAndSublimits);
		}


		[CanBeNull]
		public ExtendedPriceData GetRecDeprec(int covID)
		{
			if (_recDeprec == null)
				return null;

			return _recDeprec.GetExtPriceData(covID);
		}


		[CanBeNull]
		public ExtendedPriceData GetRecDeprec()
		{
			return GetRecDeprec(null);
		}


		[CanBeNull]
		public ExtendedPriceData GetNonRecDeprec([CanBeNull] CoverageAndSublimitCollection coveragesAndSublimits)
		{
			if (_nonRecDeprec == null)
				return null;
			
			return _nonRecDeprec.GetExtPriceData(coveragesAndSublimits);
		}


		[CanBeNull]
		public ExtendedPriceData GetNonRecDeprec(int covID)
		{
			if (_nonRecDeprec == null)
				return null;

			return _nonRecDeprec.GetExtPriceData(covID);
		}


		[CanBeNull]
		public ExtendedPriceData GetNonRecDeprec()
		{
			return GetNonRecDeprec(null);
		}


		/// <summary>
		/// Returns the sum when both exist, otherwise whichever one is not null, or null when
		/// neither exists.
		/// </summary>
		[CanBeNull]
		private static ExtendedPriceData GetDeprec([CanBeNull] ExtendedPriceData recDeprec, [CanBeNull] ExtendedPriceData nonRecDeprec)
		{
			if (recDeprec != null && nonRecDeprec != null)
				return recDeprec + nonRecDeprec;
			else
				return recDeprec ?? nonRecDeprec;
		}


		[CanBeNull]
		public ExtendedPriceData GetDeprec([CanBeNull] CoverageAndSublimitCollection coveragesAndSublimits)
		{
			return GetDeprec(GetRecDeprec(coveragesAndSublimits), GetNonRecDeprec(coveragesAndSublimits));
		}

		
		[CanBeNull]
		public ExtendedPriceData GetDeprec(int covID)
		{
			return GetDeprec(GetRecDeprec(covID), GetNonRecDeprec(covID));
		}


		[CanBeNull]
		public ExtendedPriceData GetDeprec()
		{
			return GetDeprec(null);
		}


		public double GetDeprecTotal()
		{
			var deprecData = GetDeprec(null);
			if (deprecData == null)
				return 0;

			return deprecData.TotalPrice;
		}


		public double GetQty([CanBeNull] IEnumerable<int> covIDs)
		{
			if (_qty == null)
				return 0;

			return _qty.GetTotal(covIDs);
		}


		public double GetQty(int covID)
		{
			if (_qty == null)
				return 0;

			// A negative covID means the total over all coverages; the dump passes -1 for its
			// overall section.
			return covID >= 0 ? _qty.GetAmountByID(covID) : _qty.GetTotal();
		}


		public double GetQty()
		{
			return GetQty(null);
		}


		public double GetSalvage([CanBeNull] IEnumerable<int> covIDs, SalvageType salvType)
		{
			switch (salvType)
			{
				case SalvageType.Insured:
					return _salvageInsured != null ? _salvageInsured.GetTotal(covIDs) : 0;
				case SalvageType.Salvor:
					return _salvageSalvor != null ? _salvageSalvor.GetTotal(covIDs) : 0;
				default:
					return 0;
			}
		}


		public double GetSalvageTotal([CanBeNull] IEnumerable<int> covIDs)
		{
			return GetSalvage(covIDs, SalvageType.Insured) + GetSalvage(covIDs, SalvageType.Salvor);
		}


		/// <summary>
		/// _item must be set, so call this after GetFromTransferItem on a line item. With two or
		/// more coverages, a per-coverage section is written for each and then an overall total.
		/// </summary>
		public string GetInformationDump(ExtendedPriceCalculator epc)
		{
			string retStr = "";
			for (int i = 0; i < _item.Count; ++i)
			{
				if (_item.Count < 2)
					retStr += "EXTENDED PRICE TOTALS:";
				else
					retStr += "Extended Price Totals for Coverage #" + (i + 1) + ":";
				retStr += "\n\n";
				GetInformationDump(epc, _item.Keys[i], ref retStr);
			}

			if (_item.Count >= 2)
			{
				retStr += "EXTENDED PRICE TOTALS:";
				retStr += "\n\n";
				GetInformationDump(epc, -1, ref retStr);
			}

			return retStr;
		}


		private void GetInformationDump(ExtendedPriceCalculator epc, int covID, ref string retStr)
		{
			ExtendedPriceData epd;

			if (_qty != null)
				retStr += "  Quantity:" + GetQty(covID) + "\n";
  
			epd = GetItem(covID);
			if (epd != null)
			{
				retStr += "  Item Amounts:\n";
				retStr += epd.GetInformationDump(epc, 4);
				retStr += "\n";
			}

			epd = GetRecDeprec(covID);
			if (epd != null)
			{
				retStr += "\n";
				retStr += "  Recoverable Depreciation Amounts:\n";
				retStr += epd.GetInformationDump(epc, 4);
				retStr += "\n";
			}

			epd = GetNonRecDeprec(covID);
			if (epd != null)
			{
				retStr += "\n";
				retStr += "  Non-Recoverable Depreciation Amounts:\n";
				retStr += epd.GetInformationDump(epc, 4);
				retStr += "\n";
			}

			epd = GetDeprec(covID);
			if (epd != null)
			{
				retStr += "\n";
				retStr += "  Total Depreciation Amounts:\n";
				retStr += epd.GetInformationDump(epc, 4);
				retStr += "\n";
			}

			retStr += "\n";
		}



		/// <summary>
		/// Each bucket is copied through its constructor, so later Add or Subtract on this instance
		/// leaves the peer alone. Buckets that are null in the peer are not touched here, which is
		/// why Assign calls Reset first.
		/// </summary>
		private void SetInformationFromPeer(ProjExtendedPriceData peer)
		{
			if (peer._item != null)
				_item = new CovExtendedAmounts(peer._item);
			if (peer._recDeprec != null)
				_recDeprec = new CovExtendedAmounts(peer._recDeprec);
			if (peer._nonRecDeprec != null)
				_nonRecDeprec = new CovExtendedAmounts(peer._nonRecDeprec);
			if (peer._qty != null)
				_qty = new BreakdownByIdDoubleVal(peer._qty);
			if (peer._salvageInsured != null)
				_salvageInsured = new BreakdownByIdDoubleVal(peer._salvageInsured);
			if (peer._salvageSalvor != null)
				_salvageSalvor = new BreakdownByIdDoubleVal(peer._salvageSalvor);
		}


		#region Data members

		private CovExtendedAmounts _item;
		private CovExtendedAmounts _recDeprec;
		private CovExtendedAmounts _nonRecDeprec;
		private BreakdownByIdDoubleVal _qty; // Qty is here because of the structure of Estimate prior to the multi-coverage change.  \
											 // Under that structure we had a single LineItemInfoLite class that would contain both \
											 // prices and quantity \"for a specified period\".  All of these values were denomalized on the \
											 // class so we had to it would have to be recreated when switching the period, which could also \
											 // change the coverages/sublimits.  Now with the multi-coverage change, this class is made up of \
											 // smaller CovExtendedAmounts classes, and each of these have no memory of the period they are for, so \
											 // the period is always specified in the calling methods.  This class and the \"summarized base\" class all follow \
											 // the mean as the smaller CovExtendedAmounts instances - for items, the sum total of quantities for each of the individual \
											 // coverages would need to pulled instead of the quantity from one set of values (i.e. LineItemInfoLite.Qty value).  
		private BreakdownByIdDoubleVal _salvageInsured;
		private BreakdownByIdDoubleVal _salvageSalvor;

		#endregion Data members


	}
}
