/*
 * Splits a requested amount across a set of item activities looked up in _estData, and writes each
 * share back as that activity's ARCBase, ARCTax or override deferred amount; the rest of the code
 * sums per-activity values for the same sets. SetARCBase first takes out the value of locked
 * activities through GetLockedARCBase and GetNetAmount. It then picks one of three bands by
 * comparing the net amount with the summed ACV and ReplacementCost, and splits it with
 * SysMath.ProportionallyAdjustTotal. Whether an activity may be changed is decided by CanARCBeSet,
 * which reuses the lock test in GetLockedActualReplacementCost. The override methods count
 * eligible activities to size their arrays, then fill, split, cap and redistribute in repeated
 * passes that apply the same filter, so index i refers to the same activity in every pass.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		//========================================================

		#region MANAGE ACV & RCB & DEPRECIATION - GENERAL

		#region ACV, RCB & DEPRECIATION

		/// <summary>
		/// Overall value engine
		/// </summary>
		public bool SetARCBase(
			[NotNull]
			ItemActIDList itemActIDs,
		  double amount,
		  out ItemActIDList changedActIDList)
		{
			// Stays empty when the method returns false early, so callers get a non-null list in
			// every case.
			changedActIDList = new ItemActIDList();

			// Arrays are sized to the full list, but only the first j entries (settable
			// activities) are filled; the trailing entries stay 0 or null.
			int countActs = itemActIDs.Count;

			//Do nothing if all items in set are locked
			int unlockedCount;
			// Locked activities (receipts, ARCLocked, or hidden) keep their value, and only what
			// is left of amount is spread over the unlocked ones.
			double lockedARC = GetLockedARCBase(itemActIDs, out unlockedCount, false);
			if (unlockedCount == 0)
				return false;

			double netAmount;
			// If GetNetAmount refuses the amount, nothing is written and the caller sees false
			// with an empty change list.
			if (!GetNetAmount(amount, lockedARC, out netAmount))
				return false;

			PTItemActDoc activityDoc;

			#region calculate total ACV, RecDep, ReplCost

			// These sums cover only settable activities and decide which band below handles
			// netAmount.
			var sumACV = 0.00;
			var sumRecDepreciation = 0.00;
			var sumReplacements = 0.00;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc))
				{
					if (CanARCBeSet(id))
					{
						sumACV += activityDoc.ACV;
						sumRecDepreciation += activityDoc.RecDepreciation;
						sumReplacements += activityDoc.ReplacementCost;
					}
				}
			}
			#endregion

			var amountArray = new double[countActs];
			var adjustArray = new double?[countActs];
			// j indexes settable activities only; every pass below applies the same Get and
			// CanARCBeSet filter, so amountArray[j] always belongs to the same activity across
			// passes.
			int j = 0;

			#region SUM <= ACV

			// Band one: the net amount fits within the summed ACV, so each activity starts at its
			// ACV and the total is scaled to netAmount.
			if (SysMath.CompareDoubles(netAmount, sumACV) <= 0)
			{
				j = 0;
				for (int i = 0; i < countActs; i++)
				{
					if (_estData.Get(itemActIDs[i], out activityDoc))
					{
						if (CanARCBeSet(itemActIDs[i]))
						{
							// Adjust value is the smaller of ARCAtLastPayment and ACV with tax
							// removed; with ARCAtLastPayment 220, ACV 300 and ARCTax 0.1 it is
							// 200.
							adjustArray[j] = Math.Min(activityDoc.ARCAtLastPayment, activityDoc.ACV) / (1 + activityDoc.ARCTax);
							amountArray[j++] += activityDoc.ACV;
						}
					}
				}
				SysMath.ProportionallyAdjustTotal(amountArray, adjustArray, netAmount, 2, false);
			}
			#endregion

			#region ACV < SUM <= RC
			else if (SysMath.CompareDoubles(netAmount, sumReplacements) <= 0)
			{
				// Band two: every activity keeps its full ACV, and the part above ACV is split
				// between non-recoverable and recoverable depreciation.
				var nonRecDepreciationArray = new double[countActs];
				// Recoverable depreciation is filled first, and only the overflow beyond sumACV +
				// sumRecDepreciation goes to non-recoverable depreciation; with sumACV 1000,
				// sumRecDepreciation 300 and netAmount 1500 this is 200, and with netAmount 1200
				// it is 0.
				var recDepreciationRemaining = SysMath.CompareDoubles(netAmount, sumACV + sumRecDepreciation) > 0 ? netAmount - sumACV - sumRecDepreciation : 0.00;

				#region calculate total remaining Rec Depreciation

				j = 0;
				for (int i = 0; i < countActs; i++)
				{
					if (_estData.Get(itemActIDs[i], out activityDoc))
					{
						if (CanARCBeSet(itemActIDs[i]))
						{
							//set the maximum possible RCB for each line item
							//AND set the depreciation amount for each line item
							adjustArray[j] = Math.Min(Math.Min(activityDoc.RCBPaid, activityDoc.RecDepreciation), Math.Max(activityDoc.ARCAtLastPayment - activityDoc.ACV, 0.00)) / (1 + activityDoc.ARCTax);
							nonRecDepreciationArray[j] += activityDoc.NonRecDepreciation;
							amountArray[j++] += activityDoc.RecDepreciation;
						}
					}
				}
				#endregion

				#region total Non recoverble Depreciation
				// Non-recoverable depreciation shares are scaled to the overflow (200 in the
				// example above), with no adjust limits.
				SysMath.ProportionallyAdjustTotal(nonRecDepreciationArray, null, recDepreciationRemaining, 2, false);

				// Recoverable shares get the remainder, 1500 - 1000 - 200 = 300 in the example, so
				// the three parts add back to netAmount.
				SysMath.ProportionallyAdjustTotal(amountArray, adjustArray, netAmount - sumACV - recDepreciationRemaining, 2, false);

				j = 0;
				for (int i = 0; i < countActs; i++)
				{
					if (_estData.Get(itemActIDs[i], out activityDoc))
					{
						if (CanARCBeSet(itemActIDs[i]))
						{
							// Each final value is its recoverable share plus its full ACV plus its
							// non-recoverable share.
							amountArray[j] += activityDoc.ACV + nonRecDepreciationArray[j];
							j++;
						}
					}
				}
				#endregion
			}
			#endregion

			#region amount > RC
			else
			{
				// Band three: the net amount exceeds summed replacement cost. Activities with no
				// recoverable depreciation are pinned at their ReplacementCost, and only the
				// others take part in the split.
				double sumNonReplableItemActIDs = 0.00;

				// Set to true as soon as one settable activity has non-zero RecDepreciation; the
				// name is used as it stands.
				bool noRecoverableDepreciation = false;
				j = 0;
				for (int i = 0; i < countActs; i++)
				{
					if (_estData.Get(itemActIDs[i], out activityDoc))
					{
						if (CanARCBeSet(itemActIDs[i]))
						{
							if (SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)) == 0)
							{
								sumNonReplableItemActIDs += activityDoc.ReplacementCost;
							}
							else
							{
								// Pinned activities keep amountArray 0 and a null adjust here, so
								// the first split below only moves the activities that have
								// recoverable depreciation.
								adjustArray[j] = Math.Min(activityDoc.ARCAtLastPayment, activityDoc.ACV + activityDoc.RCBPaid) / (1 + activityDoc.ARCTax);
								amountArray[j] += activityDoc.ReplacementCost;

								noRecoverableDepreciation = true;
							}
							j++;
						}
					}
				}

				if (noRecoverableDepreciation)
				{
					// The target excludes the pinned replacement costs so that, once they are
					// filled in next, the grand total is netAmount.
					SysMath.ProportionallyAdjustTotal(amountArray, adjustArray, netAmount - sumNonReplableItemActIDs, 2, false);
				}

				j = 0;
				for (int i = 0; i < countActs; i++)
				{
					if (_estData.Get(itemActIDs[i], out activityDoc))
					{
						if (CanARCBeSet(itemActIDs[i]))
						{
							if (SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)) == 0)
							{
								// Filled only after the split, so the pinned value is not scaled
								// by the adjustment above.
								amountArray[j] = activityDoc.ReplacementCost;
							}
							j++;
						}
					}

				}

				// When every activity is pinned, the whole array (all ReplacementCost, all adjusts
				// null) is scaled straight to netAmount instead.
				if (!noRecoverableDepreciation)
				{
					SysMath.ProportionallyAdjustTotal(amountArray, adjustArray, netAmount, 2, false);
				}

			}
			#endregion

			// Write-back pass: each settable activity gets its share, is reported in
			// changedActIDList, and has any override deferred amount cleared because its base
			// changed.
			j = 0;
			for (int i = 0; i < countActs; i++)
			{
				if (_estData.Get(itemActIDs[i], out activityDoc))
				{
					int actID = itemActIDs[i];
					if (CanARCBeSet(actID))
					{
						changedActIDList.Add(actID);
						activityDoc.ARCBase = amountArray[j++];
						// A zero share marks the replacement cost as empty rather than storing an
						// explicit zero.
						if (SysMath.CompareDoubles(activityDoc.ARCBase, (0.00)) == 0)
						{ //no longer use a replacement cost, set back to default
							activityDoc.SetActualReplacementCostIsEmpty();
						}
						activityDoc.ClearOverrideDeferredAmount();
					}
				}
			}
			return true;

		}

		/// <summary>
		/// Stores the same tax value on every settable activity and reports which ones changed;
		/// ARCBase is not recalculated here.
		/// </summary>
		public void SetARCTax(
			[NotNull]
			ItemActIDList itemActIDs,
		  double amount,
		  out ItemActIDList changedActIDList)
		{
			changedActIDList = new ItemActIDList();
			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
				if (_estData.Get(id, out activityDoc))
				{
					if (CanARCBeSet(id))
					{
						changedActIDList.Add(id);
						activityDoc.ARCTax = amount;
					}
				}
		}

		/// <summary>
		/// Set Actual Replacement Cost from the activity's receipts
		/// </summary>
		/// <param name="itemActID"></param>
		public void SetActualReplacementCostFromReceipts(int itemActID)
		{
			// An id missing from _estData is ignored.
			PTItemActDoc activityDoc;
			if (_estData.Get(itemActID, out activityDoc))
			{
				double arc;
				// With no receipts the ARC is invalidated and 0 is passed on; otherwise the
				// activity derives it from its receipts. In both cases SetARC applies the result.
				if (activityDoc.Receipts.Count == 0)
				{
					arc = 0;
					activityDoc.InvalidateARC();
				}
				else
				{
					arc = activityDoc.GetActualReplacementCost(activityDoc.Receipts);
				}

				SetARC(activityDoc, arc, false);
			}
		}


		#region Formatting and Copy

		/// <summary>
		/// Same lock test as the overload below with gtMode false, so the ARCLocked flag counts.
		/// </summary>
		public double GetLockedActualReplacementCost(
		  [NotNull]
			ItemActIDList itemActIDs, out int unlockedCount)
		{
			return GetLockedActualReplacementCost(itemActIDs, out unlockedCount, false);
		}

		/// <summary>
		/// Returns the summed EffectiveARC of locked activities and counts the unlocked ones;
		/// deleted and direct-replacement activities count as neither.
		/// </summary>
		public double GetLockedActualReplacementCost(
		  [NotNull]
			ItemActIDList itemActIDs, out int unlockedCount, bool gtMode)
		{
			unlockedCount = 0;
			double lockedARC = 0.00;

			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
				{
					// && binds tighter than ||, so ARCLocked only locks outside gtMode, while
					// receipts or Show() returning false lock in either mode.
					if (activityDoc.Receipts.Count > 0 || activityDoc.ARCLocked && !gtMode || !activityDoc.Show())
					{ //if it has receipts, always lock it
						lockedARC += activityDoc.EffectiveARC;
					}
					else
					{
						unlockedCount++;
					}
				}
			}

			return lockedARC;
		}

		/// <summary>
		/// Same lock test as GetLockedActualReplacementCost, but sums each locked activity's
		/// pre-tax base rather than EffectiveARC.
		/// </summary>
		public double GetLockedARCBase(
			[NotNull]
			ItemActIDList itemActIDs, out int unlockedCount, bool gtMode)
		{
			unlockedCount = 0;
			double lockedARC = 0.00;

			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
				{
					if (activityDoc.Receipts.Count > 0 || activityDoc.ARCLocked && !gtMode || !activityDoc.Show())
					{ //if it has receipts, always lock it
						var arcBase = activityDoc.ARCBase;

						// A zero ARCBase falls back to EffectiveARC minus SalesTax, so locked
						// activities without a stored base still reduce the amount to split.
						if (SysMath.CompareDoubles(arcBase, (0.00)) != 0)
						{
							lockedARC += arcBase;
						}
						else
						{
							lockedARC += activityDoc.EffectiveARC - activityDoc.SalesTax;
						}
					}
					else
					{
						unlockedCount++;
					}
				}
			}

			return lockedARC;
		}

		// any activities where you can manually edit ARC
		public bool IsModifiable(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			// True on the first retrievable activity that is neither deleted nor a direct
			// replacement; an empty list gives false.
			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
					return true;
			}

			return false;
		}

		// any activities with RecDepreciation
		public bool HasRecoverable(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				// Unlike most checks here, Deleted and IsDirectReplacement are not tested, so any
				// retrievable activity with non-zero RecDepreciation counts.
				if (_estData.Get(id, out activityDoc) && !SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)).Equals(0))
					return true;
			}

			return false;
		}

		// any activities that are empty
		public bool IsARCEmpty(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			// True for an empty list, or when every eligible activity reports an empty actual
			// replacement cost; the first non-empty one gives false.
			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
				{
					if (!activityDoc.ActualReplacementCostIsEmpty)
						return false;
				}
			}

			return true;
		}

		#endregion

		#region helper methods

		/// <summary>
		/// True when at least one activity in the set is unlocked; deleted and direct-replacement
		/// activities never count as unlocked, so they are never settable.
		/// </summary>
		public bool CanARCBeSet(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			int unlockedCount;
			GetLockedActualReplacementCost(itemActIDs, out unlockedCount);

			return unlockedCount > 0;
		}

		/// <summary>
		/// Wraps the id in a one-item list so a single activity gets the same lock rules as a set.
		/// </summary>
		public bool CanARCBeSet(
			int itemActID)
		{
			ItemActIDList list;

			var temp = new ItemActIDList { itemActID };
			list = temp;

			return CanARCBeSet(list);
		}

		#endregion

		#endregion

		#region RCB

		/// <summary>
		/// Activities with neither RCBPaid nor RecDepreciation above zero affect neither flag, so a
		/// set of such activities plus RCB-paid ones returns false.
		/// </summary>
		public bool SomeButNotAllInSetHasRCBPaid(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var hasRCB = false;
			var doesntHaveRCB = false;

			PTItemActDoc activityDoc;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted
						&& !activityDoc.IsDirectReplacement)
				{
					if (SysMath.CompareDoubles(activityDoc.RCBPaid, (0.00)) > 0)
						hasRCB = true;

					else if (SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)) > 0)
						doesntHaveRCB = true;
				}
			}

			return hasRCB && doesntHaveRCB;
		}

		#endregion

		#region ESTIMATED

		#region ESTIMATED REMAINING

		/// <summary>
		/// Sums the per-activity values below; unknown, deleted and direct-replacement ids add 0.
		/// </summary>
		public double GetRCBEstimatedRemaining(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var estimatedTotalRemaining = 0.00;

			foreach (int id in itemActIDs)
				estimatedTotalRemaining += GetRCBEstimatedRemaining(id);

			return estimatedTotalRemaining;
		}

		public double GetRCBEstimatedRemaining(
			int itemActID)
		{
			PTItemActDoc activityDoc;

			if (_estData.Get(itemActID, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
			{
				return activityDoc.RCBEstimatedRemaining;
			}

			return 0.00;
		}

		#endregion

		#region ESTIMATED TOTAL

		/// <summary>
		/// Sums per-activity totals; ineligible ids add 0.
		/// </summary>
		public double GetRCBEstimatedTotal(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var estimatedTotal = 0.00;

			foreach (int id in itemActIDs)
				estimatedTotal += GetRCBEstimatedTotal(id);

			return estimatedTotal;
		}

		public double GetRCBEstimatedTotal(
			int itemActID)
		{
			PTItemActDoc activityDoc;

			if (_estData.Get(itemActID, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
			{
				return activityDoc.RCBEstimatedTotal;
			}

			return 0.00;
		}

		#endregion

		#endregion

		#region PAID

		/// <summary>
		/// Sums RCBPaid over eligible activities; ineligible ids add 0.
		/// </summary>
		public double GetRCBPaid(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var paid = 0.00;

			foreach (int id in itemActIDs)
				paid += GetRCBPaid(id);

			return paid;
		}

		public double GetRCBPaid(
			int itemActID)
		{
			PTItemActDoc activityDoc;

			if (_estData.Get(itemActID, out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
			{
				return activityDoc.RCBPaid;
			}

			return 0.00;
		}

		#endregion

		#endregion

		#region Manage ACV & RCB

		#region DEFERRED OPTION

		/// <summary>
		/// True when at least one activity in the set offers the override option, outside gtMode.
		/// </summary>
		public bool IsOverrideDeferredOptionAvailable(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var numLegalItemActs = 0;

			return IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs);
		}

		private bool IsOverrideDeferredOptionAvailable(
			[NotNull]
			ItemActIDList itemActIDs, out int numLegalItemActs)
		{
			return IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs, false);
		}

		/// <summary>
		/// numLegalItemActs sizes the arrays in the override setters, so its filter must match the
		/// filter used in their loops.
		/// </summary>
		private bool IsOverrideDeferredOptionAvailable(
			[NotNull]
			ItemActIDList itemActIDs, out int numLegalItemActs, bool gtMode)
		{
			numLegalItemActs = 0;

			foreach (int id in itemActIDs)
				if (IsOverrideDeferredOptionAvailable(id, gtMode))
					numLegalItemActs++;

			return numLegalItemActs > 0;
		}

		public bool IsOverrideDeferredOptionAvailable(
			int itemActID)
		{
			return IsOverrideDeferredOptionAvailable(itemActID, false);
		}

		public bool IsOverrideDeferredOptionAvailable(
			int itemActID, bool gtMode)
		{
			PTItemActDoc activityDoc;
			if (_estData.Get(itemActID, out activityDoc)
					&& !activityDoc.Deleted && !activityDoc.IsDirectReplacement)
			{
				// In gtMode an activity also qualifies through its ForGT flag.
				if (activityDoc.IsOverrideDeferredOptionAvailable || (gtMode && activityDoc.IsOverrideDeferredOptionAvailableForGT))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Not filtered by Deleted or direct replacement. For ACV 500 and RCBPaid 100, an ARC of
		/// 550 (below 600) adds 100, while an ARC of 700 adds 200.
		/// </summary>
		public double GetMaxRCPossible(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			PTItemActDoc activityDoc;
			var maxPossible = 0.00;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc))
				{
					if (SysMath.CompareDoubles(activityDoc.ARC, (activityDoc.ACV + activityDoc.RCBPaid)) < 0)
					{
						maxPossible += activityDoc.RCBPaid;
						continue;
					}

					maxPossible += (activityDoc.ARC - activityDoc.ACV);
				}
			}

			return SysMath.Round(maxPossible, 2);
		}

		/// <summary>
		/// Adds EffectiveARC - ACV - RCBPaid, floored at 0, for every retrievable activity; 700 -
		/// 500 - 100 adds 100. The sum is rounded to 2 places.
		/// </summary>
		public double GetMaxOverridePossible(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			PTItemActDoc activityDoc;
			var maxPossible = 0.00;

			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc))
				{
					maxPossible += Math.Max(activityDoc.EffectiveARC - activityDoc.ACV - activityDoc.RCBPaid, 0);
				}
			}

			return SysMath.Round(maxPossible, 2);
		}

		/// <summary>
		/// Same per-activity formula as GetMaxOverridePossible, but only for eligible activities
		/// that offer the override option, and the sum is not rounded.
		/// </summary>
		public double GetMaximumOverrideAmount(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var maxOverridePossible = 0.00;

			foreach (int id in itemActIDs)
				maxOverridePossible += GetMaximumOverrideAmount(id);

			return maxOverridePossible;
		}

		public double GetMaximumOverrideAmount(
				int itemActID)
		{
			PTItemActDoc activityDoc;
			if (_estData.Get(itemActID, out activityDoc) && !activityDoc.Deleted
					&& !activityDoc.IsDirectReplacement && activityDoc.IsOverrideDeferredOptionAvailable)
			{
				return Math.Max(activityDoc.EffectiveARC - activityDoc.ACV - activityDoc.RCBPaid, 0);
			}

			return 0.00;
		}

		/// <summary>
		/// Sums DefaultRCBPayment over the activities that the override setter below would change.
		/// </summary>
		public double GetDefaultOverrideAmount(
			[NotNull]
			ItemActIDList itemActIDs)
		{
			var defaultOverrideAmount = 0.00;

			PTItemActDoc activityDoc;
			foreach (int id in itemActIDs)
			{
				if (_estData.Get(id, out activityDoc) && !activityDoc.Deleted
					&& !activityDoc.IsDirectReplacement && activityDoc.IsOverrideDeferredOptionAvailable)
				{
					defaultOverrideAmount += activityDoc.DefaultRCBPayment;
				}
			}

			return defaultOverrideAmount;
		}

		public void SetOverrideDeferredAmount(
			[NotNull]
			ItemActIDList itemActIDs,
			double amount, string note,
		  string overrideReason,
		  string overrideReasonOther)
		{
			// When this state is available, the request cannot exceed the summed default payments.
			if (_estData.Xm8State.IsAvailable(AvailableEnum.PayActualRepCost))
				amount = Math.Min(GetDefaultOverrideAmount(itemActIDs), amount);

			int numLegalItemActs;
			IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs, false);

			var percentArray = new double[numLegalItemActs];
			var adjustsArray = new double?[numLegalItemActs];
			var arcArray = new double[numLegalItemActs];

			var i = 0;

			int count = itemActIDs.Count;
			PTItemActDoc activityDoc;
			for (int c = 0; c < count; c++)
			{
				if (_estData.Get(itemActIDs[c], out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement
						&& activityDoc.IsOverrideDeferredOptionAvailable)
				{
					adjustsArray[i] = activityDoc.RCBPaid;
					arcArray[i] = activityDoc.ARC;

					// Weight is RecDepreciation for activities with depreciation but nothing paid
					// yet, otherwise their DefaultRCBPayment.
					if (SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)) > 0 && SysMath.CompareDoubles(activityDoc.RCBPaid, (0.00)) == 0)
						percentArray[i++] = activityDoc.RecDepreciation;
					else
						percentArray[i++] = activityDoc.DefaultRCBPayment;
				}
			}

			// Splits amount by those weights, with each activity's RCBPaid as its adjust value.
			SysMath.ProportionallyAdjustTotal(percentArray, adjustsArray, amount, 2, true, false);

			var totalAdjust = 0.0;
			i = 0;
			for (int c = 0; c < count; c++)
			{
				if (_estData.Get(itemActIDs[c], out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement
						&& activityDoc.IsOverrideDeferredOptionAvailable)
				{
					// Caps each share at the activity's ARC and collects the excess; for shares
					// 150 and 50 with ARCs 100 and 200, the first drops to 100 and totalAdjust
					// becomes 50.
					if (SysMath.CompareDoubles(percentArray[i], arcArray[i]) > 0)
					{
						totalAdjust += percentArray[i] - arcArray[i];
						percentArray[i] = arcArray[i];
					}
					i++;
				}
			}

			i = 0;
			for (int c = 0; c < count; c++)
			{
				if (_estData.Get(itemActIDs[c], out activityDoc) && !activityDoc.Deleted && !activityDoc.IsDirectReplacement
						&& activityDoc.IsOverrideDeferredOptionAvailable)
				{
					// The excess is handed out in list order to activities still below their ARC;
					// in the example the second share rises to 100. Any excess that no activity
					// can absorb is not applied.
					if (SysMath.CompareDoubles(totalAdjust, (0.00)) > 0)
					{
						if (SysMath.CompareDoubles(percentArray[i], arcArray[i]) < 0)
						{
							var increase = Math.Min(totalAdjust, arcArray[i] - percentArray[i]);
							percentArray[i] = SysMath.Round(percentArray[i] + increase, 2);
							totalAdjust -= increase;
						}
					}

					activityDoc.OverrideDeferredAmount(percentArray[i++], note, overrideReason, overrideReasonOther);
				}
			}
		}

		/// <summary>
		/// Variant for gtMode: activities qualify through IsOverrideDeferredOptionAvailableForGT,
		/// and part of the amount is reserved for each activity's replacement-cost gap before the
		/// proportional split.
		/// </summary>
		private void SetOverrideDeferredAmountOverRC(
			[NotNull]
			ItemActIDList itemActIDs,
			double amount, bool ignoreMinTotal)
		{
			int numLegalItemActs;
			IsOverrideDeferredOptionAvailable(itemActIDs, out numLegalItemActs, true);

			var percentArray = new double[numLegalItemActs];
			var adjustArray = new double?[numLegalItemActs];
			var initialArcArray = new double?[numLegalItemActs];		//Actually = initialArcMinusRC
			var diffArray = new double[numLegalItemActs];

			var i = 0;

			int count = itemActIDs.Count;
			PTItemActDoc activityDoc;
			double defaultOverridePayment;
			for (int overrideNum = 0; overrideNum < count; overrideNum++)
			{
				if (_estData.Get(itemActIDs[overrideNum], out activityDoc) && !activityDoc.Deleted
						&& !activityDoc.IsDirectReplacement && activityDoc.IsOverrideDeferredOptionAvailableForGT)
				{
					// Estimated Remaining RCB
					diffArray[i] = Math.Max(activityDoc.EffectiveARC - activityDoc.ACV - activityDoc.RCBPaid, 0);

					//Compare ARC0 with ARC
					var initialArcMinusRC = Math.Max(Math.Min(activityDoc.ReplacementCost, activityDoc.EffectiveARC) - activityDoc.ACV - activityDoc.RCBPaid, 0);
					// With RC 800, EffectiveARC 900, ACV 500 and RCBPaid 100, the gap is 200; when
					// RecDepreciation is positive it is reserved and taken out of amount. The cap
					// from diffArray is 300.
					if (SysMath.CompareDoubles(activityDoc.RecDepreciation, (0.00)) > 0 && SysMath.CompareDoubles(initialArcMinusRC, (0.00)) > 0)
					{
						initialArcArray[i] = initialArcMinusRC;
						amount -= initialArcMinusRC;
					}

					// Weight is the default payment plus what is already paid, less the reserved
					// gap.
					defaultOverridePayment = activityDoc.DefaultRCBPayment + activityDoc.RCBPaid - (initialArcArray[i] ?? 0);
					percentArray[i++] = defaultOverridePayment;
				}
			}

			// If the reservations exceed the amount, the split runs on 0 with the minimum-total
			// check disabled.
			if (SysMath.CompareDoubles(amount, (0.00)) < 0)
			{
				amount = 0.00;
				ignoreMinTotal = true;
			}
			SysMath.ProportionallyAdjustTotal(percentArray, adjustArray, amount, 2, true, ignoreMinTotal);

			var totalAdjust = 0.0;
			i = 0;
			for (int overrideNum = 0; overrideNum < count; overrideNum++)
			{
				if (_estData.Get(itemActIDs[overrideNum], out activityDoc) && !activityDoc.Deleted
						&& !activityDoc.IsDirectReplacement && activityDoc.IsOverrideDeferredOptionAvailableForGT)
				{
					// Reserved gaps are added back after the split, then each total is capped at
					// diffArray.
					percentArray[i] += initialArcArray[i] ?? (double)0;
					if (SysMath.CompareDoubles(percentArray[i], diffArray[i]) > 0)
					{
						totalAdjust += percentArray[i] - diffArray[i];
						percentArray[i] = diffArray[i];
					}
					i++;
				}
			}

			// The capped excess goes to activities below their cap in list order, as in
			// SetOverrideDeferredAmount.
			i = 0;
			for (int overrideNum = 0; overrideNum < count; overrideNum++)
			{
				if (_estData.Get(itemActIDs[overrideNum], out activityDoc) && !activityDoc.Deleted
						&& !activityDoc.IsDirectReplacement && activityDoc.IsOverrideDeferredOptionAvailableForGT)
				{
					if (SysMath.CompareDoubles(totalAdjust, (0.00)) > 0)
					{
						if (SysMath.CompareDoubles(percentArray[i], diffArray[i]) < 0)
						{
							var increase = Math.Min(totalAdjust, diffArray[i] - percentArray[i]);
							percentArray[i] = SysMath.Round(percentArray[i] + increase, 2);
							totalAdjust -= increase;
						}
					}

					// Applied with no note or reason, unlike the public setter.
					activityDoc.OverrideDeferredAmount(percentArray[i++], null, null, null);
				}
			}
		}

		#endregion


		#endregion



	}
}
