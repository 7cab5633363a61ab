/*
 * Accumulates line items for one component into quantities and amounts split across three buckets:
 * non-PWI, PWI, and upgraded-not-used-for-settlement. It also keeps flags recording whether any,
 * or all, of the items had a given property. Items enter through the constructor and then the item
 * Add. Whole accumulators are merged with Add(ComponentInfo) or copied with Assign. Getters sum
 * the chosen buckets for one coverage or in total. A BSC amount stored through PutBscAmt is spread
 * over coverages in proportion to old-version adjusted quantity; GetBscCovBD excludes some
 * coverages according to settings and then reconciles the shares with the total.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class ComponentInfo
	{
		/// <summary>
		/// Each incoming item lands in exactly one of these three buckets. A bucket stays null
		/// until an item or peer supplies it, so every reader checks for null before summing.
		/// </summary>
		ComponentInfoAmounts _upgradedAmtsNotUsedForSettlement;
		ComponentInfoAmounts _nonPwiAmts, _pwiAmts;

		/// <summary>
		/// Every coverage ID seen from items or merged peers. GetBscCovBD and ContainsNonZeroBscAmt
		/// iterate it to decide how the BSC amount is split.
		/// </summary>
		HashSet<int> _covIDs;

		/// <summary>
		/// Set only through PutBscAmt, Assign or the summing in Add(ComponentInfo); adding single
		/// items never changes it.
		/// </summary>
		double _bscAmt;
		bool _bscIsOP;
		/// <summary>
		/// Flags ending in Only start from the first item and are AND-combined as items or peers
		/// arrive, so they stay true only while every contribution has the property. AtLeastOne
		/// flags are OR-combined and stay true once set.
		/// </summary>
		bool _bscPwiOnly;
		bool _atLeastOneItemIsAddlUpgrdCov;
		bool _atLeastOneItemIsPwi;
		bool _bscIsAddlUpgrdCovOnly;
		bool _atLeastOneItemTaxable;
		bool _atLeastOneItemNonCredit;


		public ComponentInfo(int cmpID, string div, double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice, bool applyBsc, int covID,
			bool taxable, bool nonCredit, bool pwi, bool bscIsAddlUpgrdCov, bool contSup, bool upgradedNotUsedForSettlement, bool upgradedUsedForSettlement,
			IReadOnlySet<int> upgradedByLinIDs)
		{
			CmpID = cmpID;
			Div = div;
			ApplyBsc = applyBsc;
			_bscPwiOnly = pwi;
			_atLeastOneItemIsAddlUpgrdCov = bscIsAddlUpgrdCov;
			_atLeastOneItemIsPwi = pwi;
			_bscIsAddlUpgrdCovOnly = bscIsAddlUpgrdCov;
			BscIsUpgradedUsedForSettlementOnly = upgradedUsedForSettlement;
			BscIsUpgradedOnly = upgradedUsedForSettlement || upgradedNotUsedForSettlement;
			_atLeastOneItemTaxable = taxable;
			_atLeastOneItemNonCredit = nonCredit;
			ContractorSupplied = contSup;

			// Upgraded items get a set of upgrading line IDs even when none are passed, so right
			// after construction UpgradedByLineItemIDs is null only if the first item was not
			// upgraded.
			if (upgradedUsedForSettlement || upgradedNotUsedForSettlement)
			{
				UpgradedByLineItemIDs = upgradedByLinIDs == null ? new ReadOnlySet<int>() : new ReadOnlySet<int>(upgradedByLinIDs);
			}

			// The not-used-for-settlement flag takes precedence over the PWI flag, so an upgraded
			// PWI item goes into the upgraded bucket, not the PWI one.
			if (upgradedNotUsedForSettlement)
			{
				_upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
			}
			else if (!pwi)
			{
				_nonPwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
			}
			else
			{
				_pwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
			}

			_covIDs = new HashSet<int> { covID };
		}

		/// <summary>
		/// Copies through Assign; because a new instance's buckets start null, every bucket the
		/// peer has is created here as a new ComponentInfoAmounts copy.
		/// </summary>
		public ComponentInfo(ComponentInfo peer)
		{
			Assign(peer);
		}
		

		/// <summary>
		/// Routes the item's quantities with the same precedence as the constructor, creating the
		/// bucket on first use, then folds the item's flags into the accumulated ones. Unlike
		/// Add(ComponentInfo), it leaves the BSC amount, CmpID, Div and ContractorSupplied
		/// unchanged.
		/// </summary>
		public void Add(double qty, double unadjustedQty, double oldVerAdjustedQty, double unitPrice, bool applyBsc, int covID, bool atLeastOneItemTaxable, bool nonCredit, bool isPwi, bool isAddlUpgrdCov, bool upgradedNotUsedForSettlement, bool upgradedUsedForSettlement, IReadOnlySet<int> upgradedByLinIDs)
		{
			if (upgradedNotUsedForSettlement)
			{
				if (_upgradedAmtsNotUsedForSettlement == null)
				{
					_upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
				}
				else
				{
					_upgradedAmtsNotUsedForSettlement.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
				}
			}
			else if (!isPwi)
			{
				if (_nonPwiAmts == null)
				{
					_nonPwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
				}
				else
				{
					_nonPwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
				}
			}
			else if (_pwiAmts == null)
			{
				_pwiAmts = new ComponentInfoAmounts(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
			}
			else
			{
				_pwiAmts.Add(covID, qty, unadjustedQty, oldVerAdjustedQty, unitPrice, nonCredit);
			}

			if (!_covIDs.Contains(covID))
			{
				_covIDs.Add(covID);
			}

			if (applyBsc)
			{
				ApplyBsc = true;
			}

			if (atLeastOneItemTaxable)
			{
				AtLeastOneItemTaxable = true;
			}

			if (nonCredit)
			{
				AtLeastOneItemNonCredit = true;
			}

			_atLeastOneItemIsAddlUpgrdCov = _atLeastOneItemIsAddlUpgrdCov || isAddlUpgrdCov;
			_atLeastOneItemIsPwi = _atLeastOneItemIsPwi || isPwi;

			// Example: after one PWI item and one non-PWI item, _bscPwiOnly is false and
			// _atLeastOneItemIsPwi is true. GetBscCovBD treats this mixed state as the case for
			// excluding PWI coverages.
			_bscPwiOnly = _bscPwiOnly && isPwi;
			_bscIsAddlUpgrdCovOnly = _bscIsAddlUpgrdCovOnly && isAddlUpgrdCov;
			BscIsUpgradedUsedForSettlementOnly = BscIsUpgradedUsedForSettlementOnly && upgradedUsedForSettlement;
			BscIsUpgradedOnly = BscIsUpgradedOnly && (upgradedUsedForSettlement || upgradedNotUsedForSettlement);

			// Line IDs are added only when this item is upgraded and brings at least one ID. The
			// union keeps each ID once.
			if ((upgradedUsedForSettlement || upgradedNotUsedForSettlement) && upgradedByLinIDs != null && upgradedByLinIDs.Count > 0)
			{
				if (UpgradedByLineItemIDs == null)
				{
					UpgradedByLineItemIDs = new ReadOnlySet<int>(upgradedByLinIDs);
				}
				else
				{
					UpgradedByLineItemIDs = new ReadOnlySet<int>(System.Linq.Enumerable.Union(UpgradedByLineItemIDs, upgradedByLinIDs));
				}
			}
		}

		/// <summary>
		/// Merges a whole accumulator. BSC amounts are summed and flags are combined as in the item
		/// Add. Each missing bucket becomes a copy of the peer's, while an existing bucket has the
		/// peer's merged in. A null peer is ignored.
		/// </summary>
		public void Add(ComponentInfo peer)
		{
			if (peer == null)
			{
				return;
			}

			_bscAmt += peer._bscAmt;
			_bscIsOP = _bscIsOP || peer._bscIsOP;
			ApplyBsc = ApplyBsc || peer.ApplyBsc;
			_bscPwiOnly = _bscPwiOnly && peer.BscIsPwiOnly;
			_atLeastOneItemIsAddlUpgrdCov = _atLeastOneItemIsAddlUpgrdCov || peer._atLeastOneItemIsAddlUpgrdCov;
			_atLeastOneItemIsPwi = _atLeastOneItemIsPwi || peer._atLeastOneItemIsPwi;
			_bscIsAddlUpgrdCovOnly = _bscIsAddlUpgrdCovOnly && peer._bscIsAddlUpgrdCovOnly;
			BscIsUpgradedUsedForSettlementOnly = BscIsUpgradedUsedForSettlementOnly && peer.BscIsUpgradedUsedForSettlementOnly;
			BscIsUpgradedOnly = BscIsUpgradedOnly && peer.BscIsUpgradedOnly;
			_atLeastOneItemTaxable = _atLeastOneItemTaxable || peer._atLeastOneItemTaxable;
			_atLeastOneItemNonCredit = _atLeastOneItemNonCredit || peer._atLeastOneItemNonCredit;

			if (_upgradedAmtsNotUsedForSettlement == null && peer._upgradedAmtsNotUsedForSettlement != null)
			{
				_upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(peer._upgradedAmtsNotUsedForSettlement);
			}
			else if (_upgradedAmtsNotUsedForSettlement != null)
			{
				_upgradedAmtsNotUsedForSettlement.Add(peer._upgradedAmtsNotUsedForSettlement);
			}

			if (_nonPwiAmts == null && peer._nonPwiAmts != null)
			{
				_nonPwiAmts = new ComponentInfoAmounts(peer._nonPwiAmts);
			}
			else if (_nonPwiAmts != null)
			{
				_nonPwiAmts.Add(peer._nonPwiAmts);
			}

			if (_pwiAmts == null && peer._pwiAmts != null)
			{
				_pwiAmts = new ComponentInfoAmounts(peer._pwiAmts);
			}
			else if (_pwiAmts != null)
			{
				_pwiAmts.Add(peer._pwiAmts);
			}

			foreach (int covID in peer._covIDs)
			{
				if (!_covIDs.Contains(covID))
				{
					_covIDs.Add(covID);
				}
			}

			if (UpgradedByLineItemIDs == null && peer.UpgradedByLineItemIDs != null)
			{
				UpgradedByLineItemIDs = new ReadOnlySet<int>(peer.UpgradedByLineItemIDs);
			}
			else if (UpgradedByLineItemIDs != null && peer.UpgradedByLineItemIDs != null)
			{
				UpgradedByLineItemIDs = new ReadOnlySet<int>(System.Linq.Enumerable.Union(UpgradedByLineItemIDs, peer.UpgradedByLineItemIDs));
			}
		}

		/// <summary>
		/// Overwrites identity, BSC amount and flags with the peer's values. A bucket is updated in
		/// place or copied only where the peer has one. The coverage ID set is replaced by a new
		/// copy rather than shared with the peer.
		/// </summary>
		public void Assign(ComponentInfo peer)
		{
			CmpID = peer.CmpID;
			Div = peer.Div;
			ContractorSupplied = peer.ContractorSupplied;
			_bscAmt = peer._bscAmt;
			_bscIsOP = peer._bscIsOP;
			ApplyBsc = peer.ApplyBsc;
			_bscPwiOnly = peer._bscPwiOnly;
			_atLeastOneItemIsAddlUpgrdCov = peer._atLeastOneItemIsAddlUpgrdCov;
			_atLeastOneItemIsPwi = peer._atLeastOneItemIsPwi;
			_bscIsAddlUpgrdCovOnly = peer._bscIsAddlUpgrdCovOnly;
			BscIsUpgradedUsedForSettlementOnly = peer.BscIsUpgradedUsedForSettlementOnly;
			BscIsUpgradedOnly = peer.BscIsUpgradedOnly;
			_atLeastOneItemTaxable = peer._atLeastOneItemTaxable;
			_atLeastOneItemNonCredit = peer._atLeastOneItemNonCredit;
			
			if (peer._upgradedAmtsNotUsedForSettlement != null)
			{
				if (_upgradedAmtsNotUsedForSettlement != null)
				{
					_upgradedAmtsNotUsedForSettlement.Assign(peer._upgradedAmtsNotUsedForSettlement);
				}
				else
				{
					_upgradedAmtsNotUsedForSettlement = new ComponentInfoAmounts(peer._upgradedAmtsNotUsedForSettlement);
				}
			}

			if (peer._nonPwiAmts != null)
			{
				if (_nonPwiAmts != null)
				{
					_nonPwiAmts.Assign(peer._nonPwiAmts);
				}
				else
				{
					_nonPwiAmts = new ComponentInfoAmounts(peer._nonPwiAmts);
				}
			}

			if (peer._pwiAmts != null)
			{
				if (_pwiAmts == null)
				{
					_pwiAmts = new ComponentInfoAmounts(peer._pwiAmts);
				}
				else
				{
					_pwiAmts.Assign(peer._pwiAmts);
				}
			}

			_covIDs = new HashSet<int>(peer._covIDs);
			UpgradedByLineItemIDs = new ReadOnlySet<int>(peer.UpgradedByLineItemIDs);
		}

		/// <summary>
		/// Sums the selected buckets for one coverage and skips absent buckets; with all three
		/// include flags false the result is 0.
		/// </summary>
		public double GetQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			double q = 0.0;

			if (includeNonPwi && _nonPwiAmts != null)
			{
				q += _nonPwiAmts.GetQty(covID);
			}

			if (includePwi && _pwiAmts != null)
			{
				q += _pwiAmts.GetQty(covID);
			}

			if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
			{
				q += _upgradedAmtsNotUsedForSettlement.GetQty(covID);
			}

			return q;
		}

		/// <summary>
		/// Passes -1 as the coverage ID, the value this class uses for totals over every coverage,
		/// as GetBscCovBD does for its totQty.
		/// </summary>
		public double GetQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			return GetQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
		}
		
		/// <summary>
		/// Uses the same bucket selection as GetQty, applied to the unadjusted quantity.
		/// </summary>
		public double GetUnadjustedQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			double q = 0.0;

			if (includeNonPwi && _nonPwiAmts != null)
			{
				q += _nonPwiAmts.GetUnadjustedQty(covID);
			}

			if (includePwi && _pwiAmts != null)
			{
				q += _pwiAmts.GetUnadjustedQty(covID);
			}

			if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
			{
				q += _upgradedAmtsNotUsedForSettlement.GetUnadjustedQty(covID);
			}

			return q;
		}

		public double GetUnadjustedQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			return GetUnadjustedQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
		}

		/// <summary>
		/// Uses the same bucket selection for the old-version adjusted quantity, which is the basis
		/// for splitting the BSC amount across coverages.
		/// </summary>
		public double GetOldVerAdjustedQty(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			double q = 0.0;

			if (includeNonPwi && _nonPwiAmts != null)
			{
				q += _nonPwiAmts.GetOldVerAdjustedQty(covID);
			}

			if (includePwi && _pwiAmts != null)
			{
				q += _pwiAmts.GetOldVerAdjustedQty(covID);
			}

			if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
			{
				q += _upgradedAmtsNotUsedForSettlement.GetOldVerAdjustedQty(covID);
			}

			return q;
		}

		public double GetOldVerAdjustedQty(bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			return GetOldVerAdjustedQty(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement);
		}

		/// <summary>
		/// Unlike the ExtendedAmount property, this lets the caller include the
		/// upgraded-not-used-for-settlement bucket.
		/// </summary>
		public double GetExtendedAmount(int covID, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			double q = 0.0;

			if (includeNonPwi && _nonPwiAmts != null)
			{
				q += _nonPwiAmts.GetExtendedAmount(covID);
			}

			if (includePwi && _pwiAmts != null)
			{
				q += _pwiAmts.GetExtendedAmount(covID);
			}

			if (includeUpgradedAmtsNotUsedForSettlement && _upgradedAmtsNotUsedForSettlement != null)
			{
				q += _upgradedAmtsNotUsedForSettlement.GetExtendedAmount(covID);
			}

			return q;
		}

		/// <summary>
		/// Overwrites the non-PWI extended amount. With no bucket and a non-zero amount, it creates
		/// one with coverage 1, quantities of 1 and unit price |amount|. The sixth argument, which
		/// other calls pass as the non-credit flag, is true when the amount is not negative. A zero
		/// amount with no bucket leaves the bucket null.
		/// </summary>
		public void SetNonPwiExtendedAmount(double amount)
		{
			if (_nonPwiAmts != null)
			{
				_nonPwiAmts.ExtendedAmount = amount;
			}
			else if (!SysMath.IsZero(amount))
			{
				_nonPwiAmts = new ComponentInfoAmounts(1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
			}
		}

		/// <summary>
		/// Same handling as SetNonPwiExtendedAmount, applied to the PWI bucket.
		/// </summary>
		public void SetPwiExtendedAmount(double amount)
		{
			if (_pwiAmts != null)
			{
				_pwiAmts.ExtendedAmount = amount;
			}
			else if (!SysMath.IsZero(amount))
			{
				_pwiAmts = new ComponentInfoAmounts(1, 1, 1, 1, Math.Abs(amount), !SysMath.IsNegative(amount));
			}
		}

		/// <summary>
		/// Moves the non-PWI amounts into the PWI bucket, by copying when no PWI bucket exists and
		/// otherwise through MakeNonPwiAmtsPwiAndShiftToPwiCovs. Afterwards non-PWI queries
		/// contribute nothing until another non-PWI item arrives.
		/// </summary>
		public void MakeNonPwiAmountsPwi()
		{
			if (_nonPwiAmts != null)
			{
				if (_pwiAmts == null)
				{
					_pwiAmts = new ComponentInfoAmounts(_nonPwiAmts);
				}
				else
				{
					_pwiAmts.MakeNonPwiAmtsPwiAndShiftToPwiCovs(_nonPwiAmts);
				}

				_nonPwiAmts = null;
			}
		}


		/// <summary>
		/// Returns the whole BSC amount for -1 and returns early when that amount is 0. Otherwise
		/// it rebuilds the full per-coverage breakdown on every call and reads one coverage from
		/// it.
		/// </summary>
		public double GetBscAmt(int covID, Settings settings)
		{
			if (covID == -1 || _bscAmt == 0.0)
			{
				return _bscAmt;
			}

			return GetBscCovBD(settings).GetAmountByID(covID);
		}
		
		/// <summary>
		/// Splits _bscAmt across coverages in proportion to old-version adjusted quantity over all
		/// three buckets. With a total quantity of 0 it returns an empty breakdown.
		/// </summary>
		BreakdownByIdDoubleVal GetBscCovBD(Settings settings)
		{
			var covBscAmts = new BreakdownByIdDoubleVal();
			double totQty = GetOldVerAdjustedQty(
				true, //include non pwi
				true, //include pwi
				true //include upgraded amts not used for settlement. We need to include it, because BSC should probably only change if old version coverage changes (FB 89820)
			);

			if (totQty == 0.0)
			{
				return covBscAmts;
			}

			// These are true only in the mixed case: some but not all items were
			// additional-upgrade coverage, or some but not all were PWI. If every item shared the
			// property, no coverage is excluded because of it.
			bool atLeastOneCovIsAddlUpgrdCov = !_bscIsAddlUpgrdCovOnly && _atLeastOneItemIsAddlUpgrdCov;
			bool atLeastOneCovIsPwi = !_bscPwiOnly && _atLeastOneItemIsPwi;

			foreach (int covID in _covIDs)
			{
				// Example: coverage 5 holds a non-PWI item and coverage 7 holds a PWI item.
				// Coverage 7 has non-zero PWI quantity, so with the defect flag enabled it gets 0,
				// while 5 gets its proportional share.
				if (atLeastOneCovIsAddlUpgrdCov && settings.AdditionalUpgradeCovs.ContainsKey(covID) ||
					atLeastOneCovIsPwi && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false)) && settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_4ResetReprice))
				{	//DE23762: If originally both AddlUpgrdCov and PWI covs were set, use only PWI, unless exclude from BSC = No. If originally addl upgrd cov, then exclude these ( + if originallly PWI, then also exclude them).
					covBscAmts.Set(covID, 0.0);
				}
				else
				{
					SetBscCoverageAmt(ref covBscAmts, covID, settings, totQty);
				}
			}

			// Fallback when no entry was recorded. Shares go only to coverages carrying both PWI
			// and non-PWI quantity, and additional-upgrade coverages are still skipped in the
			// mixed case.
			if (covBscAmts.Count == 0)
			{	//DE10476. This happens when:
				//1. there is both pwi and non-pwi item and pwi and non-pwi coverages, the non-pwi coverage amt = 0, and PWI BSC includes non-pwi coverage (= yes)
				//2. there is a pwi item and at least 2 coverage - one of the coverages is pwi and another one is non-pwi, and "exclude from BSC" (because it is pwi) = no.

				foreach (int covID in _covIDs)
				{
					if ((!atLeastOneCovIsAddlUpgrdCov || !settings.AdditionalUpgradeCovs.ContainsKey(covID))
						&& atLeastOneCovIsPwi && !SysMath.IsZero(GetOldVerAdjustedQty(covID, false, true, false)) && !SysMath.IsZero(GetOldVerAdjustedQty(covID, true, false, false)))
					{
						SetBscCoverageAmt(ref covBscAmts, covID, settings, totQty);
					}
				}
			}

			//DE13643: if there are leftover pennies in BSC amt were distributing then add then to the first coverage. 
			if (settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
			{
				covBscAmts.ProportionallyAdjustTotal(_bscAmt, 2);
			}
			else
			{
				covBscAmts.AdjustTotal(_bscAmt);
			}

			return covBscAmts;
		}

		/// <summary>
		/// Example: _bscAmt 100 and totQty 3, with this coverage holding 1, gives 100 × 1/3 =
		/// 33.333…, stored as 33.33. Three such coverages sum to 99.99, and GetBscCovBD's
		/// reconciliation handles that gap.
		/// </summary>
		void SetBscCoverageAmt(ref BreakdownByIdDoubleVal bscAmtByCov, int covID, Settings settings, double totQty)
		{
			double oldVerAdjustedQty = GetOldVerAdjustedQty(covID, true, true, true);

			// A negative coverage quantity would produce a negative share; with the defect fix
			// enabled, it is treated as 0 instead.
			if (SysMath.IsNegative(oldVerAdjustedQty) && settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice))
			{
				oldVerAdjustedQty = 0;
			}

			bscAmtByCov.Set(covID, SysMath.Round(_bscAmt * (oldVerAdjustedQty / totQty), 2));
		}

		public double GetBscAmt(Settings settings)
		{
			return GetBscAmt(-1, settings);
		}
		
		/// <summary>
		/// Builds the breakdown once and sums it over the given coverages.
		/// </summary>
		public double GetBscAmt(IEnumerable<int> covIDs, Settings settings)
		{
			return GetBscCovBD(settings).GetTotal(covIDs);
		}

		/// <summary>
		/// Each coverage check rebuilds the breakdown through GetBscAmt. The method returns at the
		/// first non-zero share, and returns false when there are no coverage IDs.
		/// </summary>
		public bool ContainsNonZeroBscAmt(Settings settings)
		{
			foreach (int covID in _covIDs)
			{
				if (SysMath.CompareDoubles(GetBscAmt(covID, settings), 0.0) != 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Non-zero only while every merged item was PWI.
		/// </summary>
		public double GetBscPWIAmt(int covID, Settings settings)
		{
			return (BscIsPwiOnly) ? GetBscAmt(covID, settings) : 0.0;
		}
		
		public double GetBscPWIAmt(Settings settings)
		{
			return GetBscPWIAmt(-1, settings);
		}
		
		/// <summary>
		/// With -1 this returns the total old-version adjusted quantity, not a fraction. For a
		/// given coverage it returns that coverage's BSC share divided by the total BSC amount.
		/// When the BSC amount is 0, it returns the coverage's quantity share instead, or 0 if the
		/// total quantity is 0.
		/// </summary>
		public double GetBscQtyFrac(int covID, Settings settings)
		{
			double qty = GetOldVerAdjustedQty(true, true, true);

			if (covID == -1)
			{
				return qty;
			}

			double bscAmt = GetBscAmt(settings);
			if (bscAmt == 0.0)
			{
				return qty == 0.0 ? 0.0 : GetOldVerAdjustedQty(covID, true, true, true) / qty;
			}

			return GetBscAmt(covID, settings) / bscAmt;
		}

		public double GetBscQtyFrac(Settings settings)
		{
			return GetBscQtyFrac(-1, settings);
		}

		/// <summary>
		/// Replaces the stored value rather than adding to it; Add(ComponentInfo) later sums it
		/// with the amounts of merged peers.
		/// </summary>
		public void PutBscAmt(double amount)
		{
			_bscAmt = amount;
		}

		/// <summary>
		/// Rounds the unit price to 3 places and the selected total quantity to 2, then recomputes
		/// an extended cost at 2 places. Reports whether that result differs from the stored
		/// extended amount rounded to 2 places.
		/// </summary>
		public bool HasRoundingIssue(double unitPrice, bool includeNonPwi, bool includePwi, bool includeUpgradedAmtsNotUsedForSettlement)
		{
			double extAmtFromRoundedUPAndRoundedQty = Calculate.ExtendedCost(SysMath.Round(unitPrice, 3), SysMath.Round(GetQty(includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement), 2), 2);

			return SysMath.CompareDoubles(SysMath.Round(GetExtendedAmount(-1, includeNonPwi, includePwi, includeUpgradedAmtsNotUsedForSettlement), 2), extAmtFromRoundedUPAndRoundedQty) != 0;
		}

		public int CmpID
		{
			get;
			private set;
		}

		public int FakeCmpOrigID
		{
			get;
			set;
		}

		public string Div
		{
			get;
			private set;
		}

		/// <summary>
		/// Sums only the non-PWI and PWI buckets and leaves out the
		/// upgraded-not-used-for-settlement bucket, matching GetExtendedAmount when its last flag
		/// is false.
		/// </summary>
		public double ExtendedAmount
		{
			get
			{
				double ea = 0.0;

				if (_nonPwiAmts != null)
				{
					ea += _nonPwiAmts.ExtendedAmount;
				}

				if (_pwiAmts != null)
				{
					ea += _pwiAmts.ExtendedAmount;
				}

				return ea;
			}
		}

		public bool BscIsOP
		{
			get { return _bscIsOP; }
			set { _bscIsOP = value; }
		}

		public bool BscIsPwiOnly
		{
			get { return _bscPwiOnly; }
			set { _bscPwiOnly = value; }
		}

		public bool BscIsAdditionalUpgradeCoverageOnly
		{
			get { return _bscIsAddlUpgrdCovOnly; }
			set { _bscIsAddlUpgrdCovOnly = value; }
		}

		public bool BscIsUpgradedUsedForSettlementOnly
		{
			get;
			private set;
		}

		public bool BscIsUpgradedOnly
		{
			get;
			private set;
		}

		public bool ApplyBsc
		{
			get;
			private set;
		}

		public IReadOnlySet<int> UpgradedByLineItemIDs
		{
			get;
			private set;
		}

		/// <summary>
		/// Taken from the first item or copied by Assign; neither Add method combines it.
		/// </summary>
		public bool ContractorSupplied
		{
			get;
			private set;
		}

		public bool AtLeastOneItemTaxable
		{
			get { return _atLeastOneItemTaxable; }
			set { _atLeastOneItemTaxable = value; }
		}

		public bool AtLeastOneItemNonCredit
		{
			get { return _atLeastOneItemNonCredit; }
			set { _atLeastOneItemNonCredit = value; }
		}
	}
}
