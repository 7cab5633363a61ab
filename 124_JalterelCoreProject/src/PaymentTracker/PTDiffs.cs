/*
 * Totals the changes between two estimates: line items tagged added, removed, modified or direct
 * replacement, together with old and new permit/fee, deductible, lump salvage and settlement
 * factor amounts, deleted RCB paid, and payments already made. The internal fields are filled
 * elsewhere in the assembly; everything here only reads them. TotalACV and TotalRCV give one
 * signed net change, in which rises in deductible, salvage or settlement factor and any payments
 * lower the result. GetACVAdditionsAndDeletions splits the same kinds of change into separate
 * increase and decrease sums. The Has methods compare each non-item difference against zero with
 * SysMath.CompareDoubles and hand the difference back through an out parameter.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
	public class PTDiffs
	{
		#region Data

		/// <summary>
		/// Each item's Type decides which totals include it; items of type DeletedRCBpaid are
		/// counted by GetACVAdditionsAndDeletions and HasDeferredItems but by none of the Total
		/// properties.
		/// </summary>
		internal List<PTDiffItemInfo> _items = new List<PTDiffItemInfo>();
		internal double _oldPermitAndFees;
		internal double _newPermitAndFees;
		internal double _oldLumpSalvage;
		internal double _newLumpSalvage;
		internal double _oldDeduct;
		internal double _newDeduct;
		internal double _oldSettlementFactor;
		internal double _newSettlementFactor;
		/// <summary>
		/// Subtracted in TotalACV and TotalRCV but not read by GetACVAdditionsAndDeletions, which
		/// counts DeletedRCBpaid items instead.
		/// </summary>
		internal double _deletedRCBPaid;
		internal double _advancedPaymentsMade;
		internal double _acvPaymentsMade;

		#endregion

		#region Public Properties

		public PTDiffItemInfo this[int n]
		{
			get { return _items[n]; }
		}
		public int ItemCount
		{
			get { return _items.Count; }
		}
		public double OldPermitAndFees
		{
			get { return _oldPermitAndFees; }
		}
		public double NewPermitAndFees
		{
			get { return _newPermitAndFees; }
		}
		public double OldLumpSalvage
		{
			get { return _oldLumpSalvage; }
		}
		public double NewLumpSalvage
		{
			get { return _newLumpSalvage; }
		}
		public double OldDeduct
		{
			get { return _oldDeduct; }
		}
		public double NewDeduct
		{
			get { return _newDeduct; }
		}
		public double OldSettlementFactor
		{
			get { return _oldSettlementFactor; }
		}
		public double NewSettlementFactor
		{
			get { return _newSettlementFactor; }
		}
		public double DeletedRCBPaid
		{
			get { return _deletedRCBPaid; }
		}
		public double AdvancedPaymentsMade
		{
			get { return _advancedPaymentsMade; }
		}
		public double ACVPaymentsMade
		{
			get { return _acvPaymentsMade; }
		}
		/// <summary>
		/// Added items contribute only their new amount and removed items only their old amount,
		/// since the other side has nothing to compare against.
		/// </summary>
		public double TotalItemsAddedACV
		{
			get 
			{
				var added = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Added)
						continue;

					added += item.NewACVAmount;
				}
				return added;
			}
		}
		public double TotalItemsRemovedACV
		{
			get 
			{
				var subtracted = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Removed)
						continue;

					subtracted += item.OldACVAmount;
				}
				return subtracted;
			}
		}
		public double TotalItemsModifiedACV
		{
			get 
			{
				var modded = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Modified)
						continue;

					modded += (item.NewACVAmount - item.OldACVAmount);
						//	If it's a positive number, it's an increase.
						//	If it's a negative number, it's a decrease.
						//	Either way, we want to use it.
				}
				return modded;
			}
		}
		public double TotalDirectReplacementACV
		{
			get 
			{
				var modded = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.DirectReplacement)
						continue;

					modded += (item.NewACVAmount - item.OldACVAmount);
					//	If it's a positive number, it's an increase.
					//	If it's a negative number, it's a decrease.
					//	Either way, we want to use it.
				}
				return modded;
			}
		}
		public double TotalACV
		{
			get 
			{
				// Example: 300 added, 100 removed, modified items up 50, and the deductible raised
				// from 500 to 1000 gives 300 - 100 + 50 - 500 = -250.
				var tot = TotalItemsAddedACV - TotalItemsRemovedACV + TotalItemsModifiedACV + TotalDirectReplacementACV - DeletedRCBPaid;
				tot += (NewPermitAndFees - OldPermitAndFees);
				tot -= (NewDeduct - OldDeduct);
				tot -= (NewLumpSalvage - OldLumpSalvage);
				tot -= (NewSettlementFactor - OldSettlementFactor);
				tot -= AdvancedPaymentsMade;
				tot -= ACVPaymentsMade;
				return tot;
			}
		}
		public double TotalItemsAddedRCV
		{
			get 
			{
				var added = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Added)
						continue;

					added += item.NewRCVAmount;
				}
				return added;
			}
		}
		public double TotalItemsRemovedRCV
		{
			get 
			{
				var subtracted = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Removed)
						continue;

					subtracted += item.OldRCVAmount;
				}
				return subtracted;
			}
		}
		public double TotalItemsModifiedRCV
		{
			get 
			{
				var modded = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.Modified)
						continue;

					modded += (item.NewRCVAmount - item.OldRCVAmount);
						//	If it's a positive number, it's an increase.
						//	If it's a negative number, it's a decrease.
						//	Either way, we want to use it.
				}
				return modded;
			}
		}
		public double TotalDirectReplacementRCV
		{
			get 
			{
				var modded = 0.0;
				for (int max = _items.Count, i = 0; i < max; i++)
				{
					var item = this[i];
					if (item.Type != PTDiffType.DirectReplacement)
						continue;

					modded += (item.NewRCVAmount - item.OldRCVAmount);
					//	If it's a positive number, it's an increase.
					//	If it's a negative number, it's a decrease.
					//	Either way, we want to use it.
				}
				return modded;
			}
		}
		public double TotalRCV
		{
			get 
			{
				// The non-item adjustments are the same values used by TotalACV; only the item
				// amounts switch to RCV.
				var tot = TotalItemsAddedRCV - TotalItemsRemovedRCV + TotalItemsModifiedRCV + TotalDirectReplacementRCV - DeletedRCBPaid;
				tot += (NewPermitAndFees - OldPermitAndFees);
				tot -= (NewDeduct - OldDeduct);
				tot -= (NewLumpSalvage - OldLumpSalvage);
				tot -= (NewSettlementFactor - OldSettlementFactor);
				tot -= AdvancedPaymentsMade;
				tot -= ACVPaymentsMade;
				return tot;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Each signed change is sorted by direction: a positive item difference goes to additions,
		/// and otherwise its magnitude goes to deletions. Example: a modified item going from 200
		/// to 150 gives diff -50, so deletions grows by 50.
		/// </summary>
		public void GetACVAdditionsAndDeletions(out double additions, out double deletions, bool includeACVPayment)
		{
			additions = 0.0;
			deletions = 0.0;
			for (int max = _items.Count, i = 0; i < max; i++)
			{
				var item = this[i];
				switch (item.Type)
				{
					case PTDiffType.Added:
						additions += item.NewACVAmount;
						break;

					case PTDiffType.Removed:
					// Deferred deleted items are counted like removals, using their old ACV
					// amount.
					case PTDiffType.DeletedRCBpaid:
						deletions += item.OldACVAmount;
						break;

					case PTDiffType.Modified:
					case PTDiffType.DirectReplacement:
						{
							var diff = (item.NewACVAmount - item.OldACVAmount);
							if (SysMath.CompareDoubles(diff,0.0) > 0)
								additions += diff;
							else
								deletions -= diff;
						}
						break;
				}
			}
			var tempDiff = (NewPermitAndFees - OldPermitAndFees);
			if (SysMath.CompareDoubles(tempDiff,0.0) > 0)
				additions += tempDiff;
			else
				deletions -= tempDiff;

			// Deductible, salvage and settlement factor work the other way round from permits: a
			// rise reduces the payout, so it goes to deletions and a fall goes to additions.
			tempDiff = (NewDeduct - OldDeduct);
			if (SysMath.CompareDoubles(tempDiff,0.0) > 0)
				deletions += tempDiff;
			else
				additions -= tempDiff;

			tempDiff = (NewLumpSalvage - OldLumpSalvage);
			if (SysMath.CompareDoubles(tempDiff,0.0) > 0)
				deletions += tempDiff;
			else
				additions -= tempDiff;

			tempDiff = (NewSettlementFactor - OldSettlementFactor);
			if (SysMath.CompareDoubles(tempDiff,0.0) > 0)
				deletions += tempDiff;
			else
				additions -= tempDiff;

			// Advance payments are always added to deletions, whatever their sign.
			deletions += AdvancedPaymentsMade;

			// ACV payments are counted only when the caller asks; a positive amount goes to
			// deletions, and otherwise its magnitude goes to additions.
			if (includeACVPayment)
			{
				if (SysMath.CompareDoubles(ACVPaymentsMade,0.0) > 0)
					deletions += ACVPaymentsMade;
				else
					additions -= ACVPaymentsMade;
			}
		}
		/// <summary>
		/// Any item at all counts as a difference, even one whose amounts are equal. The checks
		/// short-circuit left to right, and the out values are discarded.
		/// </summary>
		public bool ContainsDifferences()
		{
			double diff;
			return (_items.Count > 0 ||
				HasPermitOrFeeDifference(out diff) ||
				HasSalvageDifference(out diff) ||
				HasDeductibleDifference(out diff) ||
				HasSettlementFactorDifference(out diff) ||
				!SysMath.IsZero(_deletedRCBPaid) ||
				!SysMath.IsZero(_advancedPaymentsMade) ||
				!SysMath.IsZero(_acvPaymentsMade));
		}
		/// <summary>
		/// Returns true as soon as one item of type DeletedRCBpaid is found; an empty list gives
		/// false.
		/// </summary>
		public bool HasDeferredItems()
		{
			for (int max = ItemCount, i = 0; i < max; i++)
			{
				if (this[i].Type == PTDiffType.DeletedRCBpaid)
					return true;
			}
			return false;
		}
		/// <summary>
		/// The difference is returned even when it compares equal to zero, so callers can use it
		/// either way.
		/// </summary>
		public bool HasPermitOrFeeDifference(out double permitFeeDiff)
		{
			permitFeeDiff = (NewPermitAndFees - OldPermitAndFees);
			return (SysMath.CompareDoubles(permitFeeDiff,0.0) != 0);
		}
		public bool HasDeductibleDifference(out double deductDiff)
		{
			deductDiff = (NewDeduct - OldDeduct);
			return (SysMath.CompareDoubles(deductDiff,0.0) != 0);
		}
		public bool HasSalvageDifference(out double salvageDiff)
		{
			salvageDiff = (NewLumpSalvage - OldLumpSalvage);
			return (SysMath.CompareDoubles(salvageDiff,0.0) != 0);
		}
		public bool HasSettlementFactorDifference(out double settlementFactorDiff)
		{
			settlementFactorDiff = (NewSettlementFactor - OldSettlementFactor);
			return (SysMath.CompareDoubles(settlementFactorDiff,0.0) != 0);
		}
		/// <summary>
		/// Reports the raw payment amount rather than a difference, since payments have no old and
		/// new value.
		/// </summary>
		public bool HasAdvancePayments(out double payments)
		{
			payments = AdvancedPaymentsMade;
			return (SysMath.CompareDoubles(payments,0.0) != 0);
		}
		public bool HasACVPayments(out double payments)
		{
			payments = ACVPaymentsMade;
			return (SysMath.CompareDoubles(payments,0.0) != 0);
		}

		#endregion
	}
}
