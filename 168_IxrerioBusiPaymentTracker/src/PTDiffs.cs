/*
 * Collects the item-level and claim-level differences between an old and a new state and reduces
 * them to money totals. Each PTDiffItemInfo is counted by its PTDiffType: added items by their new
 * amount, removed items by their old amount, and modified or direct-replacement items by new minus
 * old. The old/new pairs for permits and fees, deductible, salvage and settlement factor, and the
 * payment fields, feed TotalACV and TotalRCV and the additions/deletions split. The fields are
 * internal, so only code in the same assembly fills an instance, and every getter recomputes from
 * the current values.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.PaymentTracker
{
	public class PTDiffs
	{
		/// <summary>
		/// Item order does not affect any total, and an empty list gives zero for every item sum.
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
		internal double _deletedRCBPaid;
		internal double _advancedPaymentsMade;
		internal double _acvPaymentsMade;

		public PTDiffItemInfo this[int n] => _items[n];

		public int ItemCount => _items.Count;

		public double OldPermitAndFees => _oldPermitAndFees;

		public double NewPermitAndFees => _newPermitAndFees;

		public double OldLumpSalvage => _oldLumpSalvage;

		public double NewLumpSalvage => _newLumpSalvage;

		public double OldDeduct => _oldDeduct;

		public double NewDeduct => _newDeduct;

		public double OldSettlementFactor => _oldSettlementFactor;

		public double NewSettlementFactor => _newSettlementFactor;

		public double DeletedRCBPaid => _deletedRCBPaid;

		public double AdvancedPaymentsMade => _advancedPaymentsMade;

		public double ACVPaymentsMade => _acvPaymentsMade;

		/// <summary>
		/// Only Added items count, by NewACVAmount: Added items at 100 and 50 plus a Removed item
		/// give 150.
		/// </summary>
		public double TotalItemsAddedACV
		{
			get
			{
				var t = 0.0;
				var nr = _items.Count;
				for (var i = 0; i < nr; i++)
				{
					var tmp = this[i];
					if (tmp.Type == PTDiffType.Added)
						t += tmp.NewACVAmount;
				}
				return t;
			}
		}

		public double TotalItemsRemovedACV
		{
			get
			{
				var t = 0.0;
				var nr = _items.Count;
				for (var i = 0; i < nr; ++i)
				{
					var tmp = this[i];
					if (tmp.Type == PTDiffType.Removed)
						t += tmp.OldACVAmount;
				}
				return t;
			}
		}

		/// <summary>
		/// This is signed: an item going from 200 to 150 contributes -50, so a decrease lowers this
		/// total rather than counting as a removal.
		/// </summary>
		public double TotalItemsModifiedACV
		{
			get
			{
				double t = 0;
				int nr = _items.Count;
				for (int i = 0; i < nr; ++i)
				{
					PTDiffItemInfo tmp = this[i];
					if (tmp.Type == PTDiffType.Modified)
						t += tmp.NewACVAmount - tmp.OldACVAmount;
				}
				return t;
			}
		}

		public double TotalDirectReplacementACV
		{
			get
			{
				double t = 0;
				int nr = _items.Count;
				for (int i = 0; i < nr; ++i)
				{
					PTDiffItemInfo tmp = this[i];
					if (tmp.Type == PTDiffType.DirectReplacement)
						t += tmp.NewACVAmount - tmp.OldACVAmount;
				}
				return t;
			}
		}

		/// <summary>
		/// Permit and fee increases add to the net change. Rises in deductible, salvage or
		/// settlement factor subtract, as do DeletedRCBPaid and both payment amounts. Example: 300
		/// added, 100 removed and the deductible raised from 500 to 1000 give 300 - 100 - 500 =
		/// -300.
		/// </summary>
		public double TotalACV => TotalItemsAddedACV - TotalItemsRemovedACV + TotalItemsModifiedACV + TotalDirectReplacementACV
			- DeletedRCBPaid + (NewPermitAndFees - OldPermitAndFees) - (NewDeduct - OldDeduct) - (NewLumpSalvage - OldLumpSalvage)
			- (NewSettlementFactor - OldSettlementFactor) - AdvancedPaymentsMade - ACVPaymentsMade;

		public double TotalItemsAddedRCV
		{
			get
			{
				var t = 0.0;
				var nr = _items.Count;
				for (var i = 0; i < nr; i++)
				{
					var tmp = this[i];
					if (tmp.Type == PTDiffType.Added)
						t += tmp.NewRCVAmount;
				}
				return t;
			}
		}

		public double TotalItemsRemovedRCV
		{
			get
			{
				var t = 0.0;
				var nr = _items.Count;
				for (var i = 0; i < nr; i++)
				{
					var tmp = this[i];
					if (tmp.Type == PTDiffType.Removed)
						t += tmp.OldRCVAmount;
				}
				return t;
			}
		}

		public double TotalItemsModifiedRCV
		{
			get
			{
				double t = 0;
				int nr = _items.Count;
				for (int i = 0; i < nr; ++i)
				{
					PTDiffItemInfo tmp = this[i];
					if (tmp.Type == PTDiffType.Modified)
						t += tmp.NewRCVAmount - tmp.OldRCVAmount;
				}
				return t;
			}
		}

		public double TotalDirectReplacementRCV
		{
			get
			{
				double t = 0;
				int nr = _items.Count;
				for (int i = 0; i < nr; ++i)
				{
					PTDiffItemInfo tmp = this[i];
					if (tmp.Type == PTDiffType.DirectReplacement)
						t += tmp.NewRCVAmount - tmp.OldRCVAmount;
				}
				return t;
			}
		}

		/// <summary>
		/// Item sums use RCV amounts, but the scalar adjustments are the same ones TotalACV
		/// applies, including both payment amounts.
		/// </summary>
		public double TotalRCV => TotalItemsAddedRCV - TotalItemsRemovedRCV + TotalItemsModifiedRCV + TotalDirectReplacementRCV - DeletedRCBPaid + (NewPermitAndFees - OldPermitAndFees) - (NewDeduct - OldDeduct) - (NewLumpSalvage - OldLumpSalvage)
						 - (NewSettlementFactor - OldSettlementFactor) - AdvancedPaymentsMade - ACVPaymentsMade;

		/// <summary>
		/// Splits the ACV change into two non-negative sums instead of one net figure. Unlike
		/// TotalACV, items typed DeletedRCBpaid count here through their OldACVAmount, and the
		/// DeletedRCBPaid field is not read.
		/// </summary>
		public void GetACVAdditionsAndDeletions(out double additions, out double deletions, bool includeACVPayment)
		{
			additions = 0;
			deletions = 0;

			var nr = _items.Count;
			double changeAmount;
			for (var i = 0; i < nr; ++i)
			{
				var tmp = this[i];
				switch (tmp.Type)
				{
					case PTDiffType.Added:
						additions += tmp.NewACVAmount;
						break;
					case PTDiffType.Removed:
					case PTDiffType.DeletedRCBpaid:
						deletions += tmp.OldACVAmount;
						break;
					case PTDiffType.Modified:
					case PTDiffType.DirectReplacement:
						changeAmount = tmp.NewACVAmount - tmp.OldACVAmount;
						// A zero change falls to the else branch and adds nothing, while a drop
						// from 80 to 60 adds 20 to deletions.
						if (SysMath.CompareDoubles(changeAmount, 0) > 0)
							additions += changeAmount;
						else
							deletions += -changeAmount;
						break;
				}
			}

			changeAmount = NewPermitAndFees - OldPermitAndFees;
			if (SysMath.CompareDoubles(changeAmount, 0) > 0)
				additions += changeAmount;
			else
				deletions += -changeAmount;

			// Deductible, salvage and settlement factor run opposite to fees: a rise from 500 to
			// 700 adds 200 to deletions, and a fall adds to additions.
			changeAmount = NewDeduct - OldDeduct;
			if (SysMath.CompareDoubles(changeAmount, 0) > 0)
				deletions += changeAmount;
			else
				additions += -changeAmount;

			changeAmount = NewLumpSalvage - OldLumpSalvage;
			if (SysMath.CompareDoubles(changeAmount, 0) > 0)
				deletions += changeAmount;
			else
				additions += -changeAmount;

			changeAmount = NewSettlementFactor - OldSettlementFactor;
			if (SysMath.CompareDoubles(changeAmount, 0) > 0)
				deletions += changeAmount;
			else
				additions += -changeAmount;

			// Advance payments go to deletions whatever their sign.
			deletions += AdvancedPaymentsMade;

			// ACV payments are counted only when the caller passes true, and a negative amount
			// moves to additions as its absolute value.
			if (includeACVPayment)
			{
				// We are currently forcing all ACV payments in this to be a deletion... this is something we may have to reconsider
				if (SysMath.CompareDoubles(ACVPaymentsMade, 0) > 0)
					deletions += ACVPaymentsMade;
				else
					additions += -ACVPaymentsMade;
			}
		}

		/// <summary>
		/// Returns true for any item at all, even one whose old and new amounts match, as well as
		/// for any differing pair or any non-zero payment field.
		/// </summary>
		public bool ContainsDifferences()
		{
			double diff;
			return _items.Count > 0
				|| HasPermitOrFeeDifference(out diff) || HasSalvageDifference(out diff) || HasDeductibleDifference(out diff)
				|| HasSettlementFactorDifference(out diff)
				|| !SysMath.IsZero(_deletedRCBPaid)
				|| !SysMath.IsZero(_advancedPaymentsMade) || !SysMath.IsZero(_acvPaymentsMade);
		}

		/// <summary>
		/// Matches only items typed DeletedRCBpaid, not the Deferred member.
		/// </summary>
		public bool HasDeferredItems()
		{
			var n = ItemCount;
			for (var i = 0; i < n; i++)
			{
				var tmp = this[i];
				if (tmp.Type == PTDiffType.DeletedRCBpaid)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The signed new-minus-old difference is returned through the out parameter even when the
		/// method returns false.
		/// </summary>
		public bool HasPermitOrFeeDifference(out double permitFeeDiff)
		{
			permitFeeDiff = NewPermitAndFees - OldPermitAndFees;
			return (SysMath.CompareDoubles(permitFeeDiff, 0) != 0);
		}

		public bool HasDeductibleDifference(out double deductDiff)
		{
			deductDiff = NewDeduct - OldDeduct;
			return (SysMath.CompareDoubles(deductDiff, 0) != 0);
		}

		public bool HasSalvageDifference(out double salvageDiff)
		{
			salvageDiff = NewLumpSalvage - OldLumpSalvage;
			return (SysMath.CompareDoubles(salvageDiff, 0) != 0);
		}

		public bool HasSettlementFactorDifference(out double settlementFactorDiff)
		{
			settlementFactorDiff = NewSettlementFactor - OldSettlementFactor;
			return (SysMath.CompareDoubles(settlementFactorDiff, 0) != 0);
		}

		public bool HasAdvancePayments(out double payments)
		{
			payments = AdvancedPaymentsMade;
			return (SysMath.CompareDoubles(payments, 0) != 0);
		}

		public bool HasACVPayments(out double payments)
		{
			payments = ACVPaymentsMade;
			return (SysMath.CompareDoubles(payments, 0) != 0);
		}
	}

	/// <summary>
	/// Items typed Deferred are ignored by every total and by the split in PTDiffs. DeletedRCBpaid
	/// items are read only by GetACVAdditionsAndDeletions and HasDeferredItems.
	/// </summary>
	public enum PTDiffType
	{
		Added,
		Removed,
		Modified,
		DeletedRCBpaid,
		DirectReplacement,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		Deferred
	};

	/// <summary>
	/// Holds one line's before and after values, and Type decides which of the Old or New amounts
	/// PTDiffs reads.
	/// </summary>
	public class PTDiffItemInfo
	{
		public PTDiffType Type;
		public string Header = null;

		public string Cat = null;
		public string Sel = null;
		public string Act = null;
		public string Desc = null;

		public double OldACVAmount;
		public double NewACVAmount;

		public double OldRCVAmount;
		public double NewRCVAmount;

		public double OldQty;
		public double NewQty;

		public string Unit = null;
		public string LinNum = null;
		public bool DescOnly = false;
	}

	public class PTPaymentAdjustments
	{
		public double CoInsACV;
		public double CoInsRC;
		public double ExcessACV;
		public double ExcessRC;
		public double Deduct;
		public double Salvage;
		public double SettlementFactor;
		public double OverPayment;
		public int PmtPosition = -1;

		/// <summary>
		/// Writes one "name =", tab, value line per amount and replaces any existing file. Numbers
		/// use the current culture, and PmtPosition is not written.
		/// </summary>
		public void ToFile([NotNull] string filename)
		{
			var text = $"CoInsACV =\t{CoInsACV}\nCoInsRC =\t{CoInsRC}\nExcessACV =\t{ExcessACV}\nExcessRC =\t{ExcessRC}\nDeduct =\t{Deduct}\nSalvage =\t{Salvage}\nSettlementFactor =\t{SettlementFactor}\nOverPayment =\t{OverPayment}";
			System.IO.File.WriteAllText(filename, text);
		}
	}
}
