using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PaymentTracker
{
	/// <summary>Contains business logic for PT estimates</summary>
	public partial class PTInfo
	{
		/// <summary>Distributes the total among the provided (allowed) act ids taking into account locked acts</summary>
		/// <param name="actIDs">allowed actIDs</param>
		/// <param name="lockedIDs">locked ActIDs</param>
		/// <param name="total">the allowed total</param>
		void DistributeAllowed([NotNull]ItemActIDList actIDs, [NotNull]ItemActIDList lockedIDs, double total)
		{
			ItemActIDList list = new ItemActIDList();
			double totalDeferred = 0.0d;
			double totalPaid = 0.0d;
			double totalRC = 0;
			double totalACV = 0;
			double totalReceiptsOrACV = 0;
			// Deleted and direct replacement acts count toward no total and are never
			// redistributed; only unlocked live acts get the new amounts.
			foreach (int id in actIDs)
			{
				PTItemActDoc item;
				if (_estData.Get(id, out item) && !item.Deleted && !item.IsDirectReplacement)
				{
					totalRC += item.ReplacementCost;
					totalACV += item.ACV;
					totalReceiptsOrACV += item.ACV + item.RCBPaid;
					if (lockedIDs.Contains(id))
					{
						// Locked acts add their deferred and paid RCB only when they carry a
						// receipt value; locked acts with an empty ARC still count in RC, ACV and
						// ACV plus paid.
						if (!item.ActualReplacementCostIsEmpty)  //locked item with value means there is a receipt with value in RCV column
						{
							totalDeferred += item.RCBDeferredPayment;
							totalPaid += item.RCBPaid;
						}
					}
					else
						list.Add(id);
				}
			}
			// With every act locked or skipped there is nothing to change, so all three bands are
			// skipped.
			if (list.Count == 0)
				return;

			// Three bands by allowed total: above total RC the surplus goes over RC, below total
			// ACV only the GT deferred options are cleared, and anything between is split between
			// ACV and RC.
			if (SysMath.CompareDoubles(total, totalRC) > 0) //distribute to RC b/c allowed is higher than RC
			{
				double maxAmount = GetMaxOverridePossible(list);
				// Surplus over RC is the allowed total less ACV, already paid RCB and deferred
				// amounts on locked receipts, capped by what the open items can take. Example:
				// total 1200, ACV plus paid 1000, deferred 50 gives 150, capped by the max
				// override.
				double overAmount = Math.Min(SysMath.Round((total - totalReceiptsOrACV) - totalDeferred, 2), maxAmount);
				bool deferredTooHigh = false;
				// A negative surplus means locked deferred amounts already exceed the allowed
				// total; the flag lets the setter treat the over-RC total as zero.
				if (SysMath.CompareDoubles(overAmount, 0) < 0)
				{
					overAmount = 0;
					deferredTooHigh = true;
				}
				//206834: when the deferred amount is too high we set over RC items total as 0 and create new receipt with total as allowed total
				SetOverrideDeferredAmountOverRC(list, overAmount, deferredTooHigh);	
			}
			else  
				if (SysMath.CompareDoubles(total, totalACV) < 0) //203818: distribute to LT ACV
				{
					//158098 unselect all acceptable for GTs
					PTItemActDoc lItem;
					foreach (int id in list)
					{
						if (_estData.Get(id, out lItem) && !lItem.Deleted && !lItem.IsDirectReplacement && lItem.IsOverrideDeferredOptionAvailableForGT)
						{
							lItem.OverrideDeferredAmount(0, null, null, null);
						}
					}
				} 
				else { //distribute between RC and ACV
					double maxRCAmount = GetMaxRCPossible(list); 
					// The RC share is the allowed total less ACV and less what locked receipts
					// already paid or deferred. Example: total 900, ACV 700, paid 100, deferred 50
					// gives 50, capped by the max RC of the open items.
					double rcAmount = Math.Min(SysMath.Round((total - totalACV) - totalPaid - totalDeferred, 2), maxRCAmount);
					bool paidTooHigh = false;
					if (SysMath.CompareDoubles(rcAmount, 0) < 0)
					{
						rcAmount = 0;
						paidTooHigh = true;
					} else
						if (SysMath.CompareDoubles(total - totalReceiptsOrACV, 0) < 0)
							paidTooHigh = true;
							
					//206834: when the paid amount is too high we set over RC items total as 0 and create new receipt 
					//with a total as allowed total less the sum of payments
					SetOverrideDeferredAmountLessRC(list, rcAmount, paidTooHigh);
				}
		}

		/// <summary>Changes the allowed amount (over RC)</summary>
		/// <param name="lockedActs">the locked act ids</param>
		/// <param name="itemActs">all act ids</param>
		/// <param name="allowed">amount</param>
		public void SetReceiptAllowedRC([NotNull]ItemActIDList lockedActs, [NotNull]ItemActIDList itemActs, double allowed)
		{
			DistributeAllowed(itemActs, lockedActs, allowed);
		}

		/// <summary>Changes the ACV override amount if ACV is selected</summary>
		/// <param name="lockedActs">the locked act ids</param>
		/// <param name="itemActs">all act ids</param>
		/// <param name="overrideAmount">amount</param>
		public void SetReceiptRCOverride([NotNull]ItemActIDList lockedActs, [NotNull]ItemActIDList itemActs, double overrideAmount)
		{
			DistributeOverride(itemActs, lockedActs, overrideAmount);
		}

		/// <summary>Gets a receipt group ids as list from a single receipt id</summary>
		public static List<int> GetGroupRecIDsFromRecID([NotNull]PaymentTrackerDoc pt, int recID)
		{
			// Returns every receipt ID of the first group that holds recID, or null when no group
			// holds it.
			foreach (PTGroupReceiptGroupDoc group in pt.GroupReceipts)
			{
				bool foundIt = false;
				List<int> list = new List<int>();
				foreach (PTGroupReceiptDoc recDoc in group)
				{
					list.Add(recDoc.ID);
					if (recDoc.ID == recID)
						foundIt = true;
				}
				if (foundIt)
					return list;
			}
			return null;
		}

		/// <summary>Gets an item actIDs for the receipt</summary>
		ItemActIDList GetActsForReceipt(int receiptID)
		{
			//get the group receipt, if it's there
			List<int> recIDs;
			// A receipt outside every group gives null here, and then no acts are returned.
			recIDs = GetGroupRecIDsFromRecID(PaymentTracker, receiptID);
			if (recIDs == null)
				return new ItemActIDList();

			ItemActIDList actIDs = new ItemActIDList();
			foreach (PTHeaderDoc hDoc in PaymentTracker.Worksheet)
				foreach (PTItemDoc iDoc in hDoc)
					foreach (PTItemActDoc aDoc in iDoc) 
						if(recIDs.Contains(aDoc.GroupReceiptID))
							actIDs.Add(aDoc.ID);
			return actIDs;

		}

		/// <summary>Sets an ARC amount for acts (Distributes total)</summary>
		/// <param name="actIDs">the act ids</param>
		/// <param name="lockedIDs">the locked act ids</param>
		/// <param name="arcTotal">the total</param>
		/// <param name="reason">the disribution failure reason - it's null when succeedes</param>
		/// <param name="gtMode">indicates if the distribution mode is GT</param>
		/// <returns>true when was able to distribute</returns>
		bool DistributeARC([NotNull]ItemActIDList actIDs, [NotNull]ItemActIDList lockedIDs, double arcTotal, out string reason, bool gtMode, out ItemActIDList changedActIDList)
		{
			reason = string.Empty;

			ItemActIDList itemActIDs = new ItemActIDList();
			changedActIDList = new ItemActIDList(); 
			double lockedTotal = 0.0d; 
			foreach (int id in actIDs)
			{
				PTItemActDoc item;
				// Deleted acts are still counted here, unlike in DistributeAllowed; only direct
				// replacement acts are skipped.
				if (_estData.Get(id, out item) && !item.IsDirectReplacement)
				{
					if (lockedIDs.Contains(id))
					{
						// A locked act without a receipt value holds ACV plus non-recoverable
						// depreciation; one with a receipt holds its ARC.
						if (item.ActualReplacementCostIsEmpty)
							lockedTotal += item.ACV + item.NonRecDepreciation;
						else
							lockedTotal += item.ARC;
					}
					else
						itemActIDs.Add(id);
				}
			}
			// Only the part of the receipt total above what locked acts already hold is spread
			// over the unlocked acts. Example: total 500, locked 320 gives 180.
			double actionableARC = SysMath.Round(arcTotal - lockedTotal, 2);
			if (itemActIDs.Count == 0 || SysMath.CompareDoubles(actionableARC, 0) < 0)
			{
				// In GT mode the unlocked acts are zeroed even though the call reports failure, so
				// changedActIDList can be non-empty on a false return.
				if (gtMode && itemActIDs.Count > 0)
				{
					double amtChanged;
					SetActualReplacementCost(itemActIDs, 0, out amtChanged, true, out changedActIDList);
				}
				// The reason is never null on return; it stays empty only when the distribution
				// succeeds.
				reason = itemActIDs.Count == 0 ? "All items are locked." : "The receipt total is less than the locked amount.";
				return false;
			}
			else
			{
				double amtChanged;
				bool retVal = SetActualReplacementCost(itemActIDs, actionableARC, out amtChanged, gtMode, out changedActIDList);
				if(!retVal)
					reason = "Couldn't set actual replacement cost because the receipt total is too low.";
				return retVal;
			}
		}


		/// <summary>Distributes the group check amount content between upgrade items and base items (Distributes total)  comp 162926-58</summary>
		/// <param name="lockedActs">the locked act ids</param>
		/// <param name="receiptTotal">the total</param>
		/// <param name="applyToOriginal">the flag if to apply amount to the original check</param>
		/// <param name="reason">the disribution failure reason - it's null when succeedes</param>
		/// <returns>true when was able to distribute</returns>
		public bool DistributeReceiptTotalWithUpgradeItems([NotNull]ItemActIDList lockedActs, double receiptTotal, bool applyToOriginal, out string reason)
		{
			ItemActIDList actIDs = new ItemActIDList(); //base items
			ItemActIDList upgradeActIDs = new ItemActIDList(); //upgrade items
			double baseRC = 0, baseLockedAmt = 0;
			bool lockedUpgradesOnly = true;
			PTItemActDoc item;
			PTItemDoc itemDoc = default(PTItemDoc);
			// Acts whose item or coverage cannot be found fall in neither list and are ignored by
			// the split.
			foreach (int id in GroupActIDs)
			{
				if (_estData.Get(id, out item) && item.GetItem(out itemDoc))
				{
					int covID = itemDoc.CoverageID;
					CoverageDoc covDoc;
					if (_estData.Get(covID, out covDoc))
					{
						if (!covDoc.IsAdditionalUpgradeCoverage)
						{
							actIDs.Add(id);
							baseRC += item.ReplacementCost;
						}
						else  //additional coverage upgrade
						{
							upgradeActIDs.Add(id);
							if (lockedActs.Contains(id))
								baseLockedAmt += item.ARC;
							else
								lockedUpgradesOnly = false;
						}
					}
				}
			}
			
			ItemActIDList itemActIDsTBD;
			// With the total at or below base RC, base items take the whole receipt; upgrades take
			// what is left only when not applying to the original check.
			if (receiptTotal <= baseRC)  //if we have a new receipt total <= RC 
			{
				if (applyToOriginal)
				{
					bool retVal = DistributeARC(actIDs, lockedActs, receiptTotal - baseLockedAmt, out reason, true, out itemActIDsTBD);
					// The second call overwrites reason, so a failure message from the base call
					// is lost when the upgrade call succeeds.
					if (DistributeARC(upgradeActIDs, lockedActs, 0, out reason, true, out itemActIDsTBD) == false)
						return retVal;
					return true;	
				}
				else
				{
					bool retVal = DistributeARC(actIDs, lockedActs, receiptTotal - baseLockedAmt, out reason, true, out itemActIDsTBD);
					// Upgrades get whatever the base acts did not absorb, read back from their new
					// ARC after the first call.
					if (DistributeARC(upgradeActIDs, lockedActs, receiptTotal - TotalARCofActs(actIDs), out reason, true, out itemActIDsTBD) == false)
						return retVal;
					return true;
				}	
			}
			else //receipt total > RC
			{
				// When every upgrade is locked or the amount goes to the original check, upgrade
				// acts are driven to zero and base acts take the rest.
				if (lockedUpgradesOnly || applyToOriginal)
				{
					bool retVal = DistributeARC(actIDs, lockedActs, receiptTotal - baseLockedAmt, out reason, true, out itemActIDsTBD);
					if (DistributeARC(upgradeActIDs, lockedActs, 0, out reason, true, out itemActIDsTBD) == false)
						return retVal;
					return true;	
				}
				else
				{
					double maxAmountPossible;
					// Base acts are capped at base RC so that the excess above RC flows to
					// unlocked upgrade items. Example: total 1500, locked upgrades 100, base RC
					// 1000 gives 1000 to base.
					if ((receiptTotal - baseLockedAmt) < baseRC)
						maxAmountPossible = receiptTotal - baseLockedAmt;
					else
						maxAmountPossible = baseRC;
					bool retVal = DistributeARC(actIDs, lockedActs, maxAmountPossible, out reason, true, out itemActIDsTBD);
					if (DistributeARC(upgradeActIDs, lockedActs, receiptTotal - TotalARCofActs(actIDs), out reason, true, out itemActIDsTBD) == false)
						return retVal;
					return true;
				}
			}

		}



		/// <summary>Gets a sum of ARCs for acts</summary>
		double TotalARCofActs([NotNull]ItemActIDList acts)
		{
			double retVal = 0;
			foreach(int i in acts)
			{
				PTItemActDoc item;
				if(_estData.Get(i, out item))
					retVal += item.ARC;
			}
			return retVal;
		}


		/// <summary>Sets an receipt amount for the item</summary>
		/// <param name="lockedActs">the locked act ids</param>
		/// <param name="receiptTotal">the total</param>
		/// <param name="reason">the the disribution failure reason - it's null when succeedes</param>
		/// <returns>true when was able to distribute</returns>
		public bool DistributeReceiptTotal([NotNull]ItemActIDList lockedActs, double receiptTotal, out string reason)
		{
			ItemActIDList itemActIDsTBD;
			return DistributeARC(GroupActIDs, lockedActs, receiptTotal, out reason, true, out itemActIDsTBD);
		}


		/// <summary>Distributes a receipt amount among acts for the item (sets an ARC amount)</summary>
		/// <param name="lockedActs"></param>
		/// <param name="receiptTotal"></param>
		/// <param name="groupActs"></param>
		/// <param name="groupTotal"></param>
		/// <param name="applyToOriginal"></param>
		/// <param name="reason">the error message</param>
		/// <returns></returns>
		public bool DistributeReceiptARCGroup([NotNull]ItemActIDList lockedActs, double receiptTotal, [NotNull]ItemActIDList groupActs, double groupTotal, bool applyToOriginal, out string reason)
		{
			ItemActIDList itemActIDsTBD;
			// The group total is set first; its acts then join the locked list so the remaining
			// receipt spread leaves them as set.
			if (DistributeARC(groupActs, lockedActs, groupTotal, out reason, true, out itemActIDsTBD))  //try to distribute groupTotal to the group
			{
				// This adds to the caller's list, so the caller sees the group acts as locked
				// after the call.
				lockedActs.AddRange(groupActs);  //include previously set actuals as locked
				return DistributeReceiptTotalWithUpgradeItems(lockedActs, receiptTotal, applyToOriginal, out reason); 
			}
			else
				return false;
		}

		/// <summary>Sets the ARC values </summary>
		/// <param name="arcTotal">The amount</param>
		/// <param name="itemActs">the act ids lists</param>
		/// <returns></returns>
		public bool DistributeARCGroup(double arcTotal, [NotNull]ItemActIDList itemActs, bool force, out ItemActIDList changedActIDList)
		{
			string reason;
			// No locked acts are passed, so the whole total is spread over every given act that is
			// not a direct replacement.
			return DistributeARC(itemActs, new ItemActIDList(), arcTotal, out reason, force, out changedActIDList);
		}


		/// <summary>Gets the ACV of acts</summary>
		/// <param name="itemActIDs">the act ids</param>
		/// <returns>the sum of acv</returns>
		public double GetACV([NotNull]ItemActIDList itemActIDs)
		{
			double retVal = 0;
			PTItemActDoc item;
			foreach (int id in itemActIDs)
				if (_estData.Get(id, out item))
					retVal += item.ACV;

			return SysMath.Round(retVal, 2);
		}

		/// <summary>Gets the RC of acts</summary>
		/// <param name="itemActIDs">the act ids</param>
		/// <returns>the sum of RCs</returns>
		public double GetReplacementCost([NotNull]ItemActIDList itemActIDs)
		{
			double retVal = 0;
			PTItemActDoc item;
			foreach (int id in itemActIDs)
				if (_estData.Get(id, out item))
					retVal += item.ReplacementCost;

			return SysMath.Round(retVal, 2);
		}
		/// <summary>Gets the ARC of acts</summary>
		/// <param name="itemActIDs">the act ids</param>
		/// <returns>the sum of ARCs</returns>
		public double GetActualReplacementCost([NotNull]ItemActIDList itemActIDs)
		{
			double retVal = 0;
			PTItemActDoc item;
			foreach (int id in itemActIDs)
				if (_estData.Get(id, out item))
					retVal += item.ARC;

			return SysMath.Round(retVal, 2);
		}

		/// <summary>Gets an ARC base amount</summary>
		/// <param name="itemActIDs">the act ids</param>
		/// <returns>the ARC base without any tax</returns>
		public double GetARCBase([NotNull]ItemActIDList itemActIDs)
		{
			double retVal = 0;
			PTItemActDoc itemAct;
			foreach (int id in itemActIDs)
				if (_estData.Get(id, out itemAct))
					retVal += itemAct.ARCBase;
			return SysMath.Round(retVal, 2);
		}

		/// <summary>Gets the ARC tax</summary>
		/// <param name="itemActIDs">the act ids</param>
		/// <returns>the arc tax amount (0 if multiple taxes)</returns>
		public double GetARCTax([NotNull]ItemActIDList itemActIDs)
		{
			// Returns the shared ARC tax when all found acts agree, and 0 when they differ or none
			// are found, so 0 cannot tell mixed taxes from no tax.
			double? lastVal = null;
			foreach (int id in itemActIDs)
			{
				PTItemActDoc itemAct;
				if (_estData.Get(id, out itemAct))
				{
					if (lastVal == null)
						lastVal = itemAct.ARCTax;
					else
					{
						if (SysMath.CompareDoubles(lastVal.Value, itemAct.ARCTax) != 0)
							return 0;
					}
				}
			}
			return (lastVal == null) ? 0 : lastVal.Value;
		}

		/// <summary>Gets the tax string</summary>
		/// <param name="itemActIDs">the ids</param>
		/// <returns>the string to display</returns>
		public string GetARCTaxStr([NotNull]ItemActIDList itemActIDs)
		{
			double retVal = 0;
			bool firstTime = true;
			double taxAmount;
			foreach (int id in itemActIDs)
			{
				PTItemActDoc item;
				if (_estData.Get(id, out item))
				{
					if (item.HasReceipts())
					{
						// Acts with receipts take the receipt tax percent, scaled to a fraction so
						// it matches ARCTax; mixed receipt taxes show the multiple marker at once.
						bool isSameTaxAmount = PTItemActDoc.GetTotalReceiptsTaxPct(item.Receipts, out taxAmount);
						if (!isSameTaxAmount)
							return MiscStrings.MULTString;
						taxAmount*=0.01;  //convert into % amount
					}
					else
						taxAmount = item.ARCTax;
					if (firstTime)
					{
						firstTime = false;
						retVal = taxAmount;
					}
					else
					{
						if (SysMath.CompareDoubles(retVal, taxAmount) != 0)
							return MiscStrings.MULTString;
					}
				}
			}
			// The value is formatted as a percent with three decimals, so 0.0825 prints as 8.250
			// %; with no found acts it prints zero percent.
			return retVal.ToString("p3");
		}
		#region changes

		/// <summary>
		/// Compares the 2 worksheets and returns all diffs found
		/// </summary>
		/// <param name="pt">The PaymentTrackerDoc we want the diff report for</param>
		/// <param name="ptInfo">The PTInfo we want the diff report for</param>
		/// <param name="includeAcvPayments">Flag indicating whether the Supplement PT section is the most recent one and includes ACV Payments</param>
		/// <returns>A PTDiffs with all the differences found</returns>
		[NotNull]
		public static PTDiffs GetListOfDifferences([NotNull] PaymentTrackerDoc pt, [NotNull] PTInfo ptInfo, [NotNull] CoverageIDList covIDList, bool includeAcvPayments, bool printNotes, bool printSystemNotes, bool printInternalNotes)
		{
			PTDiffs retVal = new PTDiffs();

			//- if PT contains permit and permit fees coverage, print permits and fees fields; otherwise don't print
			if (!ptInfo.EstData.IsDefect27_5ResetRepriceFlagSet())
			{
				if (PaymentTrackerDoc.IsPermitCoverage((ProjectDoc) ptInfo.EstData, covIDList))
				{
					retVal._oldPermitAndFees = pt.PermitsAndFeesAtLastSupplement;
					retVal._newPermitAndFees = pt.PermitsAndFees;
				}
			}
			else
			{
				retVal._oldPermitAndFees = pt.GetAdditionalChargesAmtAtLastSupplement(covIDList);
				retVal._newPermitAndFees = pt.GetAdditionalChargesAmt(covIDList);
			}


	
			if (covIDList.Contains(ptInfo.EstData.Prm.SalvageCoverageID))
			{
				retVal._oldLumpSalvage = pt.LumpSalvageAtLastSupplement;
				retVal._newLumpSalvage = pt.LumpSalvage;
			}

			retVal._oldDeduct = pt.GetDeductAtLastSupplement(covIDList);
			retVal._newDeduct = pt.GetDeduct(covIDList);

			// The flag picks the reduced or the total paid RCB of deleted items for this
			// supplement.
			retVal._deletedRCBPaid = ptInfo.EstData.IsDefect50982FlagSet() ? pt.GetReducedRCBPaidOfDeletedItems(covIDList, pt.SupplementNum) : pt.GetTotalRCBPaidOfDeletedItems(covIDList, pt.SupplementNum);

			retVal._oldSettlementFactor = pt.GetSettlementFactorAtLastSupplement(covIDList);
			retVal._newSettlementFactor = pt.GetSettlementFactor(covIDList);

			retVal._advancedPaymentsMade = pt.Payments.GetAdvancedPaymentsTotal(covIDList, pt.SupplementNum);

			//- if Supplement PT section is the most recent one, print ACV Payments Made field; otherwise don't print
			if (includeAcvPayments)
				retVal._acvPaymentsMade = pt.GetACVPayments(covIDList, pt.SupplementNum);

			PTWorksheetDoc sheet = pt.Worksheet;
			PTHeaderDoc pHDoc;
			int currSupNum = pt.SupplementNum;
			if (sheet.GetFirst(out pHDoc))
			{
				do
				{
					PTItemDoc pIDoc;
					bool toPrintLineNumbers = ptInfo.EstData.Setting.PrintOpts.PTIncludeLineNumbers; 
					if (pHDoc.GetFirst(out pIDoc))
					{
						do
						{
							if (covIDList.Contains(pIDoc.CoverageID))
							{
								PTItemActDoc aDoc;
								bool hasActDiff = false;
								PTDiffType type = PTDiffType.Modified;

								if (pIDoc.GetFirst(out aDoc))
								{
									do
									{
										bool foundDiff = true;
										bool createEntry = false;
										PTDiffItemInfo diff = new PTDiffItemInfo();
										diff.Cat = pIDoc.Cat;
										diff.Sel = pIDoc.Sel;
										diff.Act = aDoc.Act;
										diff.Desc = ptInfo.GetTranslatedItemDesc(pIDoc.ID, aDoc.Act, aDoc.IsPWI, false);
										diff.LinNum = toPrintLineNumbers ? aDoc.LineNumber : null;
										diff.Unit = pIDoc.Unit;

										if (aDoc.Deleted)
										{
											// Items deleted in an earlier supplement were reported
											// then and are skipped here.
											if (aDoc.SupplementNum == currSupNum)
											{
												diff.Type = PTDiffType.Removed;

												diff.OldACVAmount = aDoc.AdjustedTotal;
												diff.NewACVAmount = 0;
												// Old RCV is net of non-recoverable depreciation and
												// salvage at the last supplement, matching the net
												// new RCV used for added and modified items.
												diff.OldRCVAmount = aDoc.ReplacementCost - (aDoc.NonRecDepreciation + aDoc.SalvageAtLastSupplement);
												diff.NewRCVAmount = 0;
												diff.OldQty = aDoc.Quantity;
												diff.NewQty = 0;

												createEntry = true;
											}
											else
											{
												foundDiff = false;
											}
										}
										else if (SysMath.CompareDoubles(aDoc.ACVAtLastSupplement, 0) == 0
											&& (!aDoc.ACVPaid || aDoc.AddedOnSupplement == currSupNum))
										{
											diff.Type = PTDiffType.Added;

											diff.OldACVAmount = 0;
											diff.NewACVAmount = aDoc.AdjustedTotal;
											diff.OldRCVAmount = 0;
											diff.NewRCVAmount = aDoc.ReplacementCost - (aDoc.NonRecDepreciation + aDoc.SalvageInsured);
											diff.OldQty = 0;
											diff.NewQty = aDoc.Quantity;
										}
										else if (SysMath.CompareDoubles((aDoc.ACVAtLastSupplement - aDoc.SalvageAtLastSupplement), aDoc.AdjustedTotal) != 0
											|| aDoc.IsDirectReplacement != aDoc.DRAtLastSupplement
											|| (ptInfo.IsBraveBex
												&& ptInfo.EstData.HasRCVAtLastSup()
												&& SysMath.CompareDoubles(aDoc.RCVAtLastSupplement - (aDoc.NRDAtLastSupplement + aDoc.SalvageAtLastSupplement),
																aDoc.ReplacementCost - (aDoc.NonRecDepreciation + aDoc.SalvageInsured)) != 0))
										{
											diff.Type = PTDiffType.Modified;

											diff.OldACVAmount = aDoc.ACVAtLastSupplement - aDoc.SalvageAtLastSupplement;
											diff.NewACVAmount = aDoc.AdjustedTotal;
											diff.OldRCVAmount = aDoc.RCVAtLastSupplement - (aDoc.NRDAtLastSupplement + aDoc.SalvageAtLastSupplement);
											diff.NewRCVAmount = aDoc.ReplacementCost - (aDoc.NonRecDepreciation + aDoc.SalvageInsured);
											diff.OldQty = aDoc.QtyAtLastSupplement;
											diff.NewQty = aDoc.Quantity;

											if (aDoc.IsDirectReplacement != aDoc.DRAtLastSupplement)
											{
												diff.Desc += RS.PTD_REPLACE_CHANGED;
											}
										}
										else
										{
											foundDiff = false;
										}

										if (foundDiff)
										{
											diff.Header = pHDoc.Name;
											retVal._items.Add(diff);
											type = diff.Type;
											hasActDiff = true;
										}
										// Paid RCB on removed or direct replacement acts gets its
										// own line so the payment shows as reversed.
										if (createEntry || aDoc.IsDirectReplacement)
										{
											if (SysMath.CompareDoubles(aDoc.RCBPaid, 0) > 0)
											{
												PTDiffItemInfo rcbpaidDiff = new PTDiffItemInfo();
												rcbpaidDiff.Type = PTDiffType.DeletedRCBpaid;
												rcbpaidDiff.OldACVAmount = aDoc.RCBPaid;
												rcbpaidDiff.NewACVAmount = 0;
												rcbpaidDiff.OldQty = aDoc.Quantity;
												rcbpaidDiff.NewQty = 0;
												rcbpaidDiff.Cat = pIDoc.Cat;
												rcbpaidDiff.Sel = pIDoc.Sel;
												rcbpaidDiff.Act = aDoc.Act;
												rcbpaidDiff.Desc = diff.Desc;
												rcbpaidDiff.LinNum = aDoc.LineNumber;
												rcbpaidDiff.Unit = pIDoc.Unit;
												rcbpaidDiff.Header = pHDoc.Name;
												retVal._items.Add(rcbpaidDiff);
												type = rcbpaidDiff.Type;
											}
										}
										// createEntry is only set where foundDiff stays true, so
										// this runs only for acts that got a diff line.
										if (createEntry || foundDiff)
										{
											if (aDoc.IsDirectReplacement || aDoc.DRAtLastSupplement)
											{
												PTDiffItemInfo replDiff = new PTDiffItemInfo();
												replDiff.Type = PTDiffType.DirectReplacement;
												replDiff.Cat = pIDoc.Cat;
												replDiff.Sel = pIDoc.Sel;
												replDiff.Act = aDoc.Act;
												replDiff.Desc = diff.Desc;
												replDiff.LinNum = aDoc.LineNumber;
												replDiff.Unit = pIDoc.Unit;
												replDiff.Header = pHDoc.Name;
												replDiff.OldQty = diff.OldQty;
												replDiff.NewQty = diff.NewQty;
												// Removed acts and acts that stopped being direct
												// replacements reverse the old amounts; acts that
												// became direct replacements reverse the new
												// amounts.
												if (createEntry || (!aDoc.IsDirectReplacement && aDoc.DRAtLastSupplement))
												{
													replDiff.OldACVAmount = -diff.OldACVAmount;
													replDiff.OldRCVAmount = -diff.OldRCVAmount;
													replDiff.NewACVAmount = 0;
													replDiff.NewRCVAmount = 0;
												}
												else if (diff.Type == PTDiffType.Added || (aDoc.IsDirectReplacement && !aDoc.DRAtLastSupplement))
												{
													replDiff.OldACVAmount = 0;
													replDiff.OldRCVAmount = 0;
													replDiff.NewACVAmount = -diff.NewACVAmount;
													replDiff.NewRCVAmount = -diff.NewRCVAmount;
												}
												else if (aDoc.IsDirectReplacement && aDoc.DRAtLastSupplement)
												{
													replDiff.OldACVAmount = -diff.OldACVAmount;
													replDiff.OldRCVAmount = -diff.OldRCVAmount;
													replDiff.NewACVAmount = -diff.NewACVAmount;
													replDiff.NewRCVAmount = -diff.NewRCVAmount;
												}
												else
												{
													replDiff.OldACVAmount = 0;
													replDiff.OldRCVAmount = 0;
													replDiff.NewACVAmount = diff.NewACVAmount;
													replDiff.NewRCVAmount = diff.NewRCVAmount;
												}

												retVal._items.Add(replDiff);
											}
										}
									} while (pIDoc.GetNext(ref aDoc));

									//Print notes for modified items
									if (printNotes)
									{
										// Notes print once per item and only when one of its acts
										// produced a diff; they take the type of the last diff
										// line added for that item.
										if (hasActDiff)
										{
											var notes = ptInfo.EstData.GetNotesForItem(pIDoc.RefID, true, true, printSystemNotes, printInternalNotes, covIDList);
											if (notes != null)
											{
												foreach (var n in notes)
												{
													PTDiffItemInfo noteDiff = new PTDiffItemInfo();
													noteDiff.Desc = n.NoteText;
													noteDiff.Type = type;
													noteDiff.DescOnly = true;
													noteDiff.Header = pHDoc.Name;
													retVal._items.Add(noteDiff);
												}
											}
										}
									}
								}
							}

						} while (pHDoc.GetNext(ref pIDoc));
					}
				} while (sheet.GetNext(ref pHDoc));
			}

			return retVal;
		}

		#endregion
	}
}
