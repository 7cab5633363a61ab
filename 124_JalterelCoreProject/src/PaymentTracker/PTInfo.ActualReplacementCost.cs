/*
 * Sets and queries actual replacement cost (ARC) figures, ARC bases, ARC tax and deferred override
 * amounts for a selection of item activities in the estimate. Every method looks items up by ID
 * through the estimate cast to IProjectDoc, and most skip IDs that are missing, deleted or direct
 * replacements. An item counts as locked when it has receipts, is ARC-locked outside gtMode, or is
 * not shown; CanARCBeSet and SetARCBase rely on that test. The setters spread a requested total
 * over the eligible items with SysMath.ProportionallyAdjustTotal, cap each share and write the
 * results back. Their parallel arrays are indexed by k, which advances only for eligible items, so
 * every pass must apply the same filter in the same order.
 */
using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// Spreads amount as the pre-tax ARC base over the selected items whose ARC can be set.
		/// Returns false, writing nothing, when no item is unlocked or when GetNetAmount reports
		/// false. Which of three distributions is used depends on where netAmount falls against the
		/// eligible items' ACV total and replacement cost total.
		/// </summary>
		public bool SetARCBase(ItemActIDList itemActIDs, double amount, out ItemActIDList changedActIDList)
		{
			changedActIDList = new ItemActIDList();
			int numSelectedItemActs = itemActIDs.Count;
			int unlockedCount;
			// The locked items' base cannot change, so GetNetAmount derives netAmount from amount
			// and this locked part.
			double lockedARCBase = GetLockedARCBase(itemActIDs, out unlockedCount, false);
			if (unlockedCount == 0)
			{
				return false;
			}
			double netAmount;
			if (!GetNetAmount(amount, lockedARCBase, out netAmount))
			{
				return false;
			}
			// Totals cover only items that pass CanARCBeSet(int), the same per-item test that
			// later assigns the k slots.
			double acvTotal = 0.0;
			double recDepTotal = 0.0;
			double replacementCostTotal = 0.0;
			foreach (int itemActID in itemActIDs)
			{
				IPTItemActDoc item;
				if ((((IProjectDoc)_estData.Estimate).Get(itemActID, out item) && CanARCBeSet(itemActID)))
				{
					acvTotal += item.GetACV();
					recDepTotal += item.RecDepreciation;
					replacementCostTotal += item.GetReplacementCost();
				}
			}
			// Sized to the whole selection, but only the first k slots get filled; the rest stay 0
			// and null.
			double[] arcBaseValues = new double[numSelectedItemActs];
			double?[] arcBaseMaxValues = new double?[numSelectedItemActs];
			// First case: netAmount is at most the ACV total, so it is spread in proportion to
			// each item's ACV.
			if (SysMath.CompareDoubles(netAmount, acvTotal) <= 0)
			{
				int k = 0;
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if ((((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && CanARCBeSet(itemActIDs[i])))
					{
						// Dividing by 1 + ARCTax turns a tax-inclusive figure into a pre-tax cap;
						// ARCAtLastPayment 110, ACV 200 and tax 0.1 give min(110, 200) / 1.1 =
						// 100.
						arcBaseMaxValues[k] = Math.Min(item.ARCAtLastPayment, item.GetACV()) / (1.0 + item.ARCTax);
						arcBaseValues[k++] += item.GetACV();
					}
				}
				SysMath.ProportionallyAdjustTotal(arcBaseValues, arcBaseMaxValues, netAmount, 2, false);
			}
			else if (SysMath.CompareDoubles(netAmount, replacementCostTotal) <= 0)
			{
				// Second case: netAmount lies between the ACV total and the replacement cost
				// total. ACV is paid in full, recoverable depreciation takes the surplus first,
				// and non-recoverable depreciation gets only what exceeds ACV plus recoverable
				// depreciation.
				double[] nonRecDepArray = new double[numSelectedItemActs];
				// With acvTotal 1000 and recDepTotal 300, netAmount 1400 leaves 100 for
				// non-recoverable depreciation and 300 for recoverable, while netAmount 1200
				// leaves 0 and 200.
				double remainingNetAmount = (SysMath.CompareDoubles(netAmount, acvTotal + recDepTotal) > 0) ?
					(netAmount - acvTotal - recDepTotal) : 0.0;
				int k = 0;
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if ((((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && CanARCBeSet(itemActIDs[i])))
					{
						// The recoverable share is capped by the smallest of RCBPaid,
						// RecDepreciation and the part of ARCAtLastPayment above ACV (floored at
						// 0), converted to pre-tax.
						arcBaseMaxValues[k] = Math.Min(Math.Min(item.RCBPaid, item.RecDepreciation), Math.Max(item.ARCAtLastPayment - item.GetACV(), 0.0)) / (1.0 + item.ARCTax);
						nonRecDepArray[k] += item.NonRecDepreciation;
						arcBaseValues[k++] += item.RecDepreciation;
					}
				}
				// The non-recoverable share has no per-item caps.
				SysMath.ProportionallyAdjustTotal(nonRecDepArray, null, remainingNetAmount, 2, false);
				SysMath.ProportionallyAdjustTotal(arcBaseValues, arcBaseMaxValues, netAmount - acvTotal - remainingNetAmount, 2, false);
				k = 0;
				// Adds ACV and the non-recoverable share back, so each base ends as ACV plus both
				// depreciation shares.
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if ((((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && CanARCBeSet(itemActIDs[i])))
					{
						arcBaseValues[k] += item.GetACV() + nonRecDepArray[k];
						++k;
					}
				}
			}
			else
			{
				// Third case: netAmount exceeds the replacement cost total. Items with no
				// recoverable depreciation keep their full replacement cost, and the rest share
				// what is left, capped at min(ARCAtLastPayment, ACV + RCBPaid) before tax.
				double nonRecTotal = 0.0;
				bool hasReceipts = false;
				int k = 0;
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if ((((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && CanARCBeSet(itemActIDs[i])))
					{
						if (SysMath.CompareDoubles(item.RecDepreciation, 0.0) == 0)
						{
							nonRecTotal += item.GetReplacementCost();
						}
						else
						{
							arcBaseMaxValues[k] = Math.Min(item.ARCAtLastPayment, item.GetACV() + item.RCBPaid) / (1.0 + item.ARCTax);
							arcBaseValues[k] += item.GetReplacementCost();
							hasReceipts = true;
						}
						++k;
					}
				}

				// hasReceipts is set by a nonzero RecDepreciation, not by the Receipts collection.
				if (hasReceipts)
				{
					SysMath.ProportionallyAdjustTotal(arcBaseValues, arcBaseMaxValues, netAmount - nonRecTotal, 2, false);
				}

				// Slots of items without recoverable depreciation were left at 0 in the pass above
				// and get their replacement cost here, after the proportional spread.
				k = 0;
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if ((((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && CanARCBeSet(itemActIDs[i])))
					{
						if (SysMath.CompareDoubles(item.RecDepreciation, 0.0) == 0)
						{
							arcBaseValues[k] = item.GetReplacementCost();
						}
						++k;
					}
				}

				// With no recoverable depreciation anywhere, every slot holds replacement cost,
				// every cap is null, and the whole netAmount is spread over them.
				if (!hasReceipts)
				{
					SysMath.ProportionallyAdjustTotal(arcBaseValues, arcBaseMaxValues, netAmount, 2, false);
				}
			}
			{
				// Write-back pass with the same filter order as the passes above, so
				// arcBaseValues[k] matches its item. A zero base clears ARC to null, and any
				// deferred override is cleared because the base changed.
				int k = 0;
				for (int i = 0; i < numSelectedItemActs; i++)
				{
					IPTItemActDoc item;
					if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item))
					{
						int i_itemActID = itemActIDs[i];
						if (CanARCBeSet(i_itemActID))
						{
							changedActIDList.Add(i_itemActID);
							item.ARCBase = arcBaseValues[k++];
							if (SysMath.CompareDoubles(item.ARCBase, 0.0) == 0)
							{
								item.ARC = null;
							}
							item.ClearOverrideDeferredAmount();
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Stores the same ARC tax on each item whose ARC can be set. SetARCBase divides by 1 +
		/// ARCTax, so amount is a fraction such as 0.08.
		/// </summary>
		public void SetARCTax(ItemActIDList itemActIDs, double amount, out ItemActIDList changedActIDList)
		{
			changedActIDList = new ItemActIDList();
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && CanARCBeSet(i))
				{
					changedActIDList.Add(i);
					item.ARCTax = amount;
				}
			}
		}

		/// <summary>
		/// Recomputes an item's ARC from its receipts, or 0 when there are none, and stores it
		/// through SetARC.
		/// </summary>
		public void SetActualReplacementCostFromReceipts(int itemActID)
		{
			IPTItemActDoc item;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out item))
			{
				double actReplacementCost;
				if (item.Receipts.Items.Count == 0)
				{
					actReplacementCost = 0.0;
				}
				else
				{
					actReplacementCost = item.GetActualReplacementCost(PaymentTracker, item.Receipts);
				}
				SetARC(item, actReplacementCost, false, true);
			}
		}

		public double GetLockedActualReplacementCost(ItemActIDList itemActIDs, out int unlockedCount)
		{
			return GetLockedActualReplacementCost(itemActIDs, out unlockedCount, false);
		}

		/// <summary>
		/// Sums the effective ARC of locked items and counts unlocked ones. In gtMode the ARCLocked
		/// flag is ignored. Missing, deleted and direct-replacement IDs add to neither, so a
		/// selection of only those returns 0 with unlockedCount 0.
		/// </summary>
		public double GetLockedActualReplacementCost(ItemActIDList itemActIDs, out int unlockedCount, bool gtMode)
		{
			unlockedCount = 0;
			double lockedActualReplacementCost = 0.0;
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					if (item.Receipts.Items.Count > 0 || (item.ARCLocked && !gtMode) || !item.Show())
					{
						lockedActualReplacementCost += item.GetEffectiveARC();
					}
					else
					{
						unlockedCount++;
					}
				}
			}
			return lockedActualReplacementCost;
		}

		/// <summary>
		/// Same lock test as GetLockedActualReplacementCost. A locked item adds its stored ARCBase,
		/// or, when that is zero, its effective ARC minus sales tax.
		/// </summary>
		public double GetLockedARCBase(ItemActIDList itemActIDs, out int unlockedCount, bool gtMode)
		{
			unlockedCount = 0;
			double lockedARCBase = 0.0;
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					if (item.Receipts.Items.Count > 0 || (item.ARCLocked && !gtMode) || !item.Show())
					{
						double arcBase = item.ARCBase;
						if (SysMath.CompareDoubles(arcBase, 0.0) != 0)
						{
							lockedARCBase += arcBase;
						}
						else
						{
							lockedARCBase += item.GetEffectiveARC() - item.GetSalesTax();
						}
					}
					else
					{
						unlockedCount++;
					}
				}
			}
			return lockedARCBase;
		}

		/// <summary>
		/// True as soon as one ID names an existing, non-deleted, non-direct-replacement item.
		/// </summary>
		public bool IsModifiable(ItemActIDList itemActIDs)
		{
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike most checks here, deleted and direct-replacement items are not skipped.
		/// </summary>
		public bool HasRecoverable(ItemActIDList itemActIDs)
		{
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && SysMath.CompareDoubles(item.RecDepreciation, 0.0) != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only eligible items count, so an empty or fully ineligible selection returns true.
		/// </summary>
		public bool IsARCEmpty(ItemActIDList itemActIDs)
		{
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					if (item.ARC.HasValue) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when at least one selected item is unlocked under the non-gt lock test. The
		/// single-ID overload builds a one-element list on each call.
		/// </summary>
		public bool CanARCBeSet(ItemActIDList itemActIDs)
		{
			int unlockedCount;
			GetLockedActualReplacementCost(itemActIDs, out unlockedCount);
			return unlockedCount > 0;
		}

		public bool CanARCBeSet(int itemActID)
		{
			ItemActIDList itemActIDs = new ItemActIDList { itemActID };
			return CanARCBeSet(itemActIDs);
		}

		/// <summary>
		/// An item with RCBPaid above 0 counts as paid; otherwise positive recoverable depreciation
		/// counts it as unpaid. Items with neither are ignored, and both kinds must occur.
		/// </summary>
		public bool SomeButNotAllInSetHasRCBPaid(ItemActIDList itemActIDs)
		{
			bool anyPaid = false;
			bool anyNotPaid = false;
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					if (SysMath.CompareDoubles(item.RCBPaid, 0.0) > 0)
					{
						anyPaid = true;
					}
					else if (SysMath.CompareDoubles(item.RecDepreciation, 0.0) > 0)
					{
						anyNotPaid = true;
					}
				}
			}
			return (anyPaid && anyNotPaid);
		}

		/// <summary>
		/// Walks the whole worksheet, header to item to item activity, rather than a selection.
		/// </summary>
		public bool AnyItemHasApprovedOverride()
		{
			foreach (IPTHeaderDoc h in PaymentTracker.Worksheet.Items)
			{
				foreach (IPTItemDoc i in h.Items)
				{
					foreach (IPTItemActDoc ia in i.Items)
					{
						if (!ia.Deleted && ia.RCBDeferredPaymentOverwritten)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool AnyCovHasRCBEstRem()
		{
			return false;
		}

		/// <summary>
		/// Sums the per-ID estimate, passing the same item to each call; ineligible IDs contribute
		/// 0.
		/// </summary>
		public double GetRCBEstimatedRemaining(ItemActIDList itemActIDs, IPTItemDoc item)
		{
			double estimatedRemaining = 0.0;
			foreach (int i in itemActIDs)
			{
				estimatedRemaining += GetRCBEstimatedRemaining(i, item);
			}
			return estimatedRemaining;
		}

		public double GetRCBEstimatedRemaining(int itemActID, IPTItemDoc item)
		{
			IPTItemActDoc itemAct;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement)
			{
				return itemAct.RCBEstimatedRemaining(PaymentTracker, item);
			}
			return 0.0;
		}

		public double GetRCBEstimatedTotal(ItemActIDList itemActIDs, IPTItemDoc item)
		{
			double estimatedTotal = 0.0;
			foreach (int i in itemActIDs)
			{
				estimatedTotal += GetRCBEstimatedTotal(i, item);
			}
			return estimatedTotal;
		}

		public double GetRCBEstimatedTotal(int itemActID, IPTItemDoc item)
		{
			IPTItemActDoc itemAct;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement)
			{
				return itemAct.RCBEstimatedTotal(PaymentTracker, item, null);
			}
			return 0.0;
		}

		public double GetRCBPaid(ItemActIDList itemActIDs)
		{
			double rcbPaid = 0.0;
			foreach (int i in itemActIDs)
			{
				rcbPaid += GetRCBPaid(i);
			}
			return rcbPaid;
		}

		public double GetRCBPaid(int itemActID)
		{
			IPTItemActDoc itemAct;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement)
			{
				return itemAct.RCBPaid;
			}
			return 0.0;
		}

		public bool IsOverrideDeferredOptionAvailable(ItemActIDList itemActIDs)
		{
			int numLegalItemActs;
			return IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs);
		}

		private bool IsOverrideDeferredOptionAvailable(ItemActIDList itemActIDs, out int numLegalItemActs)
		{
			return IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs, false);
		}

		/// <summary>
		/// Counts eligible items; in gtMode an item also qualifies through
		/// IsOverrideDeferredOptionAvailableForGT.
		/// </summary>
		private bool IsOverrideDeferredOptionAvailable(ItemActIDList itemActIDs, out int numLegalItemActs, bool gtMode)
		{
			numLegalItemActs = 0;
			foreach (int i in itemActIDs)
			{
				if (IsOverrideDeferredOptionAvailable(i, gtMode))
				{
					++numLegalItemActs;
				}
			}
			return numLegalItemActs > 0;
		}

		public bool IsOverrideDeferredOptionAvailable(int itemActID)
		{
			return IsOverrideDeferredOptionAvailable(itemActID, false);
		}

		public bool IsOverrideDeferredOptionAvailable(int itemActID, bool gtMode)
		{
			IPTItemActDoc itemAct;
			IPTItemDoc item;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out itemAct, out item) && !itemAct.Deleted && !itemAct.IsDirectReplacement)
			{
				if (itemAct.IsOverrideDeferredOptionAvailable(PaymentTracker, item) || (gtMode && itemAct.IsOverrideDeferredOptionAvailableForGT()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each item adds the larger of RCBPaid and ARC minus ACV, with a null ARC read as 0; ARC
		/// 500, ACV 400 and RCBPaid 150 add 150, but ARC 600 adds 200. Deleted items are not
		/// skipped.
		/// </summary>
		public double GetMaxRCPossible(ItemActIDList itemActIDs)
		{
			double maxRCP = 0.0;
			IPTItemActDoc itemAct;
			foreach (int i in itemActIDs)
			{
				if (((IProjectDoc)_estData.Estimate).Get(i, out itemAct))
				{
					if (SysMath.CompareDoubles(itemAct.ARC ?? 0.0, itemAct.GetACV() + itemAct.RCBPaid) < 0)
					{
						maxRCP += itemAct.RCBPaid;
					}
					else
					{
						maxRCP += (itemAct.ARC ?? 0.0) - itemAct.GetACV();
					}
				}
			}

			return SysMath.Round(maxRCP, 2);
		}

		/// <summary>
		/// Adds how far each item's effective ARC exceeds ACV plus RCBPaid, floored at 0; it skips
		/// no deleted items and needs no override availability, unlike GetMaximumOverrideAmount.
		/// </summary>
		public double GetMaxOverridePossible(ItemActIDList itemActIDs)
		{
			double maxOP = 0.0;
			IPTItemActDoc itemAct;
			foreach (int i in itemActIDs)
			{
				if (((IProjectDoc)_estData.Estimate).Get(i, out itemAct))
				{
					maxOP += Math.Max(itemAct.GetEffectiveARC() - itemAct.GetACV() - itemAct.RCBPaid, 0.0);
				}
			}

			return SysMath.Round(maxOP, 2);
		}

		public double GetMaximumOverrideAmount(ItemActIDList itemActIDs)
		{
			double maximumOverrideAmount = 0.0;
			foreach (int i in itemActIDs)
			{
				maximumOverrideAmount += GetMaximumOverrideAmount(i);
			}
			return maximumOverrideAmount;
		}

		public double GetMaximumOverrideAmount(int itemActID)
		{
			IPTItemActDoc itemAct;
			IPTItemDoc item;
			if (((IProjectDoc)_estData.Estimate).Get(itemActID, out itemAct, out item) && !itemAct.Deleted && !itemAct.IsDirectReplacement && itemAct.IsOverrideDeferredOptionAvailable(PaymentTracker, item))
			{
				return Math.Max(itemAct.GetEffectiveARC() - itemAct.GetACV() - itemAct.RCBPaid, 0.0);
			}
			return 0.0;
		}

		/// <summary>
		/// Sums DefaultRCBPayment over items where the deferred override option is available.
		/// </summary>
		public double GetDefaultOverrideAmount(ItemActIDList itemActIDs)
		{
			double defaultOverrideAmount = 0.0;
			foreach (int i in itemActIDs)
			{
				IPTItemActDoc itemAct;
				IPTItemDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(i, out itemAct, out item) && !itemAct.Deleted && !itemAct.IsDirectReplacement && itemAct.IsOverrideDeferredOptionAvailable(PaymentTracker, item))
				{
					defaultOverrideAmount += itemAct.DefaultRCBPayment(PaymentTracker);
				}
			}
			return defaultOverrideAmount;
		}

		/// <summary>
		/// Spreads amount as deferred override amounts over items where the option is available.
		/// When PayActualRepCost is available, amount is first capped at the default total. Array
		/// sizes come from the count check, whose per-item test matches the loops' filter, so k
		/// stays in bounds.
		/// </summary>
		public void SetOverrideDeferredAmount(ItemActIDList itemActIDs, double amount, string note, string overrideReason, string overrideReasonOther)
		{
			if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.PayActualRepCost))
				amount = Math.Min(GetDefaultOverrideAmount(itemActIDs), amount);

			int numLegalItemActs;
			IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs);
			double[] overrideAmounts = new double[numLegalItemActs];
			double?[] overrideAmountsMaxValues = new double?[numLegalItemActs];
			double[] acvPlusReplacementAmounts = new double[numLegalItemActs];

			int k = 0;
			int numSelectedItemActs = itemActIDs.Count;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				IPTItemDoc headerItem;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item, out headerItem) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailable(PaymentTracker, headerItem))
				{
					// Each share is capped at RCBPaid and limited again below by ARC. An item with
					// recoverable depreciation but nothing paid is weighted by that depreciation,
					// others by their default payment.
					overrideAmountsMaxValues[k] = item.RCBPaid;
					acvPlusReplacementAmounts[k] = item.ARC ?? 0.0;
					if (SysMath.CompareDoubles(item.RecDepreciation, 0.0) > 0 && SysMath.CompareDoubles(item.RCBPaid, 0.0) == 0)
					{
						overrideAmounts[k++] = item.RecDepreciation;
					}
					else
					{
						overrideAmounts[k++] = item.DefaultRCBPayment(PaymentTracker);
					}
				}
			}

			SysMath.ProportionallyAdjustTotal(overrideAmounts, overrideAmountsMaxValues, amount, 2, true);

			// Any share above the item's ARC is cut back and pooled, then the pool tops up later
			// items below their ARC in list order. With ARC 100 and 300 and shares 150 and 200,
			// the first drops to 100 and the second rises to 250. Pool money left once every item
			// reaches its ARC is dropped.
			double extraWhipRemaningToVel = 0.0;
			k = 0;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				IPTItemDoc headerItem;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item, out headerItem) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailable(PaymentTracker, headerItem))
				{
					if (SysMath.CompareDoubles(overrideAmounts[k], acvPlusReplacementAmounts[k]) > 0)
					{
						extraWhipRemaningToVel += (overrideAmounts[k] - acvPlusReplacementAmounts[k]);
						overrideAmounts[k] = acvPlusReplacementAmounts[k];
					}
					k++;
				}
			}

			k = 0;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				IPTItemDoc headerItem;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item, out headerItem) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailable(PaymentTracker, headerItem))
				{
					if (SysMath.CompareDoubles(extraWhipRemaningToVel, 0.0) > 0 && SysMath.CompareDoubles(overrideAmounts[k], acvPlusReplacementAmounts[k]) < 0)
					{
						double increaseForThisItem = Math.Min(extraWhipRemaningToVel,
								               acvPlusReplacementAmounts[k] - overrideAmounts[k]);
						overrideAmounts[k] = SysMath.Round(overrideAmounts[k] + increaseForThisItem, 2);
						extraWhipRemaningToVel -= increaseForThisItem;
					}
					item.OverrideDeferredAmount(overrideAmounts[k++], note, overrideReason, overrideReasonOther);
				}
			}
		}

		/// <summary>
		/// GT variant: the loops accept items by IsOverrideDeferredOptionAvailableForGT. The arrays
		/// are sized by the gtMode count, which includes every item these loops accept.
		/// </summary>
		private void SetOverrideDeferredAmountOverRC(ItemActIDList itemActIDs, double amount, bool ignoreMinTotal)
		{
			int numLegalItemActs;
			IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs, true);
			double[] overrideAmounts = new double[numLegalItemActs];
			double?[] overrideAmountsMaxValues = new double?[numLegalItemActs];
			double?[] overrideAmountsMinValues = new double?[numLegalItemActs];
			double[] replacementMinusACVMinusRCBPaidAmounts = new double[numLegalItemActs];

			int k = 0;
			int numSelectedItemActs = itemActIDs.Count;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailableForGT())
				{
					// The cap is effective ARC minus ACV and RCBPaid, floored at 0. With effective
					// ARC 1000, replacement cost 900, ACV 600 and RCBPaid 100, the cap is 300 and
					// the minimum 200. That minimum is reserved from amount up front when the item
					// has positive recoverable depreciation.
					replacementMinusACVMinusRCBPaidAmounts[k] = Math.Max(item.GetEffectiveARC() - item.GetACV() - item.RCBPaid, 0.0);
					double minAmount = Math.Max(Math.Min(item.GetReplacementCost(), item.GetEffectiveARC()) - item.GetACV() - item.RCBPaid, 0.0);
					if (SysMath.CompareDoubles(item.RecDepreciation, 0.0) > 0 && SysMath.CompareDoubles(minAmount, 0.0) > 0)
					{
						overrideAmountsMinValues[k] = minAmount;
						amount -= minAmount;
					}
					// The weight excludes the reserved minimum, which is added back after the
					// spread.
					overrideAmounts[k] = item.DefaultRCBPayment(PaymentTracker) + item.RCBPaid - (overrideAmountsMinValues[k] ?? 0.0);
					k++;
				}
			}
			// When the reserved minimums exceed amount, nothing is left to spread, and
			// ignoreMinTotal is forced on.
			if (SysMath.CompareDoubles(amount, 0.0) < 0)
			{
				amount = 0;
				ignoreMinTotal = true;
			}
			// The max array is never filled, so caps are applied only afterwards through the
			// pooling passes.
			SysMath.ProportionallyAdjustTotal(overrideAmounts, overrideAmountsMaxValues, amount, 2, true, ignoreMinTotal);

			double extraWhipRemaningToVel = 0.0;

			k = 0;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailableForGT())
				{
					// Restores the reserved minimum, then cuts the share to its cap and pools the
					// excess, as in SetOverrideDeferredAmount.
					overrideAmounts[k] += overrideAmountsMinValues[k] ?? 0.0;
					if (SysMath.CompareDoubles(overrideAmounts[k], replacementMinusACVMinusRCBPaidAmounts[k]) > 0)
					{
						extraWhipRemaningToVel += (overrideAmounts[k] - replacementMinusACVMinusRCBPaidAmounts[k]);
						overrideAmounts[k] = replacementMinusACVMinusRCBPaidAmounts[k];
					}
					k++;
				}
			}

			k = 0;
			for (int i = 0; i < numSelectedItemActs; ++i)
			{
				IPTItemActDoc item;
				if (((IProjectDoc)_estData.Estimate).Get(itemActIDs[i], out item) && !item.Deleted && !item.IsDirectReplacement && item.IsOverrideDeferredOptionAvailableForGT())
				{
					if (SysMath.CompareDoubles(extraWhipRemaningToVel, 0.0) > 0 && SysMath.CompareDoubles(overrideAmounts[k], replacementMinusACVMinusRCBPaidAmounts[k]) < 0)
					{
						double increaseForThisItem = Math.Min(extraWhipRemaningToVel,
											   replacementMinusACVMinusRCBPaidAmounts[k] - overrideAmounts[k]);
						overrideAmounts[k] = SysMath.Round(overrideAmounts[k] + increaseForThisItem, 2);
						extraWhipRemaningToVel -= increaseForThisItem;
					}
					// Written without a note or reasons.
					item.OverrideDeferredAmount(overrideAmounts[k++], null, null, null);
				}
			}
		}
	}
}
