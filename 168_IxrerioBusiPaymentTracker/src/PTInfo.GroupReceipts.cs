/*
 * Works out payment adjustments and manages group receipts for the payment tracker, reading
 * worksheet items, their acts and per-payment snapshots. A group receipt is unpaid when the last
 * receipt in its group has PaidOnCheck below zero; several methods find unpaid receipts this way
 * and map their acts back to coverage ids. Coverage id lists that share an id are merged by
 * CombineLists until none overlap. Editing a receipt is a sequence: StartGroupReceipt fills
 * GroupActIDs and saves the worksheet, then PostGroupReceipt writes receipt ids onto the acts, or
 * CancelGroupReceipt restores the saved worksheet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// Returns a PTPaymentAdjustments object containing totals of required payment amount adjustments 
		/// (ee. deductible, coinsurance, overpayment) for the payment being considered.
		/// Coinsurance and Excess amounts are accumulated across all coverages
		/// </summary>
		/// <param name="projDoc">ProjectDoc used to get PTItemActDocs from</param>
		/// <param name="paymentPos">Position of payment being considered in PaymentTracker.Payments</param>
		/// <returns>A PTPaymentAdjustments object containing totals of required payment amount adjustments</returns>
		public PTPaymentAdjustments GetPaymentAdjustmentsAllCovs(ProjectDoc projDoc, int paymentPos)
		{
			// If no payment exists at paymentPos, the result carries only the position and every
			// amount keeps its default.
			var result = new PTPaymentAdjustments();
			result.PmtPosition = paymentPos;
			PTPaymentDoc payment;
			if ( PaymentTracker.Payments.GetNth(paymentPos, out payment))
			{
				var wsAmts = Amounts.WSAmounts.GetAmountsForPayment(paymentPos);
				var ptSnapshot = payment.PaymentTrackerSnapShot;
				var covsAccumedForSalvage = new CoverageIDList();
				PTDeductDoc ptDeduct;
				var outstandingACVS = 0.0;
				var deducts = 0.0;
				// With no deductibles in the snapshot, covsAccumedForSalvage stays empty, so
				// salvage, overpayment and the excess totals below are queried with an empty
				// coverage list.
				if ( ptSnapshot.Deducts.GetFirst(out ptDeduct))
				{
					do
					{
						deducts += ptDeduct.Deduct;
						var covID = ptDeduct.CovID;
						var covs = new CoverageIDList { covID };
						var sumACVOfItemsPaid = ptSnapshot.GetSummedACVOfItemsPaid(covs);
						// The deductible counts only up to the ACV already paid on its own
						// coverage, for example Deduct 500 with 300 paid adds 300, and nothing is
						// added when the paid ACV is zero or less.
						if ( SysMath.CompareDoubles(sumACVOfItemsPaid, 0) > 0 )
							result.Deduct += Math.Min(ptDeduct.Deduct, Math.Max(sumACVOfItemsPaid, 0));
						var ciPossible = ptDeduct.CoInsACV + ptDeduct.CoInsRC;
						var estimateAmt = wsAmts.GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, -1);
						var totalRCPaid = wsAmts.GetRCPaid(covID);
						// The coinsurance credit is the unpaid RCB, capped to the range
						// 0..ciPossible, for example estimate 1000, RC paid 800 and ciPossible 300
						// gives 200.
						var maxCredit = Math.Max(0.0,Math.Min(estimateAmt - totalRCPaid, ciPossible));
						// The credit goes to the ACV bucket when ACV coinsurance is positive,
						// otherwise to the RC bucket, and is dropped when both are zero or less.
						if ( SysMath.CompareDoubles(ptDeduct.CoInsACV, 0.0) > 0 )
							result.CoInsACV += maxCredit;
						else if ( SysMath.CompareDoubles(ptDeduct.CoInsRC, 0.0) > 0 )
							result.CoInsRC += maxCredit;
						result.ExcessACV += ptDeduct.ExcessACV;
						result.SettlementFactor += ptDeduct.SettlementFactor;
						outstandingACVS += wsAmts.GetOutstandingACVSettlementCov(covID);
						covsAccumedForSalvage.Add(covID);
					} while ( ptSnapshot.Deducts.GetNext(ref ptDeduct) );
				}
				result.Salvage = wsAmts.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covsAccumedForSalvage);
				var reducedForAdvances = projDoc.IsDefect50982FlagSet();
				// A negative payment ACV reduces the overpayment by that ACV plus the RCB of
				// deleted items minus the ACV of credit items; otherwise that term is 0. The
				// reserved deductible from GetResDedFromPayment is always subtracted.
				result.OverPayment = wsAmts.GetOverpayment(covsAccumedForSalvage) - (SysMath.CompareDoubles(payment.ACVAmount, 0) < 0
					? payment.ACVAmount
					+ (
						reducedForAdvances
						? wsAmts.GetReducedRCBPaidOfDeletedItems(covsAccumedForSalvage, payment.SupplementNum)
						: wsAmts.GetTotalRCBPaidOfDeletedItems(covsAccumedForSalvage, payment.SupplementNum)
					)
					- wsAmts.GetTotalACVOfCreditItems(covsAccumedForSalvage, true)
					: 0.0)
					- GetResDedFromPayment(payment);

				// The same flag that selects the reduced deleted-item RCB above also switches on
				// this extra ACV excess.
				if (reducedForAdvances)
				{
					// Whatever ACV is left after deductibles, outstanding settlements, salvage,
					// coinsurance, the excess gathered so far, the settlement factor, overpayment,
					// ACV paid and direct replacement is added to ExcessACV, and never less than
					// 0.
					result.ExcessACV += Math.Max(
						wsAmts.GetACVTotal(covsAccumedForSalvage) - deducts
						- outstandingACVS
						- result.Salvage
						- result.CoInsACV
						- result.ExcessACV
						- result.SettlementFactor
						- result.OverPayment
						- wsAmts.GetACVPaid(covsAccumedForSalvage)
						- wsAmts.GetDirectReplacement(covsAccumedForSalvage)
						, 0);
					// Advances already paid are taken off afterward, so ExcessACV can end up
					// negative.
					result.ExcessACV -= wsAmts.GetAdvancesPaid(covsAccumedForSalvage);
				}

				// The clamp to 0 applies before the reserved deductible is subtracted, so ExcessRC
				// itself can be negative.
				result.ExcessRC = Math.Max(wsAmts.GetWorksheetDataPiece(PTDataPiece.RCBPaid, covsAccumedForSalvage)
					- wsAmts.GetRCPaid(covsAccumedForSalvage)
					- result.CoInsRC
					- result.OverPayment
				,0) - GetResDedFromPayment(payment);
				
			}
			return result;
		}
		
		/// <summary>
		/// Returns the ids of unpaid receipts that acts on items of the given coverages point to,
		/// either directly or through the receipt chain of an act with a deferred RCB payment. Each
		/// id appears once.
		/// </summary>
		public List<int> GetUpaidReceiptsForCoverages([NotNull] CoverageIDList covs)
		{
			var unpaidGrpReceiptIds = new List<int>();
			foreach (PTGroupReceiptGroupDoc pmtGrp in PaymentTracker.GroupReceipts)
			{
				PTGroupReceiptDoc grcLast;
				if ( pmtGrp.GetLast(out grcLast) && grcLast.PaidOnCheck < 0)
				{
					unpaidGrpReceiptIds.Add(grcLast.ID);
				}
			}
			// If no group has an unpaid last receipt, the worksheet scan is skipped and the empty
			// list is returned.
			if ( unpaidGrpReceiptIds.Count == 0 )
				return unpaidGrpReceiptIds;
			var grpReceiptIds = new List<int>();
			foreach (PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach (PTItemDoc item in header)
				{
					if ( covs.Contains(item.CoverageID))
					{
						foreach (PTItemActDoc act in item)
						{
							var recID = act.GroupReceiptID;
							if ( recID >= 0)
							{
								// A direct reference to an unpaid receipt is taken as is;
								// otherwise an act with a positive deferred payment is checked
								// through the last id of its receipt chain.
								if ( unpaidGrpReceiptIds.Contains(recID) && !grpReceiptIds.Contains(recID))
								{
									grpReceiptIds.Add(recID);
								}
								else if ( SysMath.CompareDoubles(act.RCBDeferredPayment, 0.0) > 0)
								{
									var grpRecIds = GetGroupRecIDsFromRecID(PaymentTracker, recID);
									var earliestForAct = grpRecIds[grpRecIds.Count - 1];
									if ( unpaidGrpReceiptIds.Contains(earliestForAct) && !grpReceiptIds.Contains(earliestForAct))
									{
										grpReceiptIds.Add(earliestForAct);
									}
								}
							}
						}
					}
				}
			}
			return grpReceiptIds;
		}

		/// <summary>
		/// Builds the UI coverage groups for the coverages in filter, marking the group that holds
		/// covID as selected. Coverages in filter that fall in no set each get a group of their
		/// own.
		/// </summary>
		public ObservableCollection<PTUICovGroup> GetCoverageGroups(int covID, [NotNull] CoverageIDList filter)
		{
			var covSets = GetCoveragesSharingPolicyLimit(filter);
			var unpaidGrpReceiptIds = new List<int>();
			foreach (PTGroupReceiptGroupDoc pmtGrp in PaymentTracker.GroupReceipts)
			{
				PTGroupReceiptDoc grcLast;
				if ( pmtGrp.GetLast(out grcLast) && grcLast.PaidOnCheck < 0)
				{
					unpaidGrpReceiptIds.Add(grcLast.ID);
				}
			}
			// Coverages tied to the same unpaid receipt are added as extra sets, then merged with
			// the shared-limit sets, so a coverage appears in only one group.
			if ( unpaidGrpReceiptIds.Count > 0 )
			{
				covSets.AddRange(GetCovListsFromGrpReceipts(unpaidGrpReceiptIds));
				CombineLists(covSets);
			}
			var accountedCovIDs = new List<int>();
			var retVal = new ObservableCollection<PTUICovGroup>();
			// Members are taken in filter order. A set with no id in filter still yields a group,
			// with an empty coverage list.
			foreach (var covSet in covSets)
			{
				var isSelected = false;
				var covList = new List<PTUICov>();
				var covIDs = new CoverageIDList();
				foreach (var iCovID in filter)
				{
					if ( covSet.Contains(iCovID))
					{
						covList.Add(new PTUICov(iCovID, EstData.GetCovNameFromID(iCovID)));
						if ( iCovID == covID)
						{
							isSelected = true;
						}
						accountedCovIDs.Add(iCovID);
						covIDs.Add(iCovID);
					}
				}
				var group = new PTUICovGroup(covList, isSelected, CombinedACVRCDeferredPaymentIsPossible(covIDs));
				retVal.Add(group);
			}
			// Example: filter {1,2,3} where 1 and 2 share a limit gives groups [1,2] and [3].
			foreach (var iCovID in filter)
			{
				if ( !accountedCovIDs.Contains(iCovID) )
				{
					var list = new List<PTUICov>{new PTUICov(iCovID, EstData.GetCovNameFromID(iCovID))};
					var ids = new CoverageIDList();
					ids.Add(iCovID);
					var covIDs = ids;
					var group = new PTUICovGroup(list, iCovID == covID, CombinedACVRCDeferredPaymentIsPossible(covIDs));
					retVal.Add(group);
				}
			}
			return retVal;
		}

		/// <summary>
		/// For every act whose receipt id lies in the chain of any unpaid receipt, collects that
		/// act's coverage under its receipt id, then merges the per-receipt lists that overlap.
		/// </summary>
		[NotNull]
		private List<List<int>> GetCovListsFromGrpReceipts([NotNull] IEnumerable<int> unpaidGroupReceipts)
		{
			var result = new SysSortedList<int, List<int>>();
			foreach (PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach (PTItemDoc item in header)
				{
					foreach (PTItemActDoc act in item)
					{
						var recID = act.GroupReceiptID;
						if ( recID >= 0)
						{
							var inPayment = false;
							foreach (var rec in unpaidGroupReceipts)
							{
								var recList = GetGroupRecIDsFromRecID(PaymentTracker, rec);
								// A null chain is skipped, so that receipt matches nothing.
								if ( recList != null && recList.Contains(recID))
								{
									inPayment = true;
									break;
								}
							}
							if (inPayment)
							{
								if ( result.ContainsKey(recID))
								{
									if (!result[recID].Contains(item.CoverageID))
									{
										result[recID].Add(item.CoverageID);
									}
								}
								else
								{
									var covList = new List<int>{item.CoverageID};
									result.Add(recID, covList);
								}
							}
						}
					}
				}
			}
			var retList = new List<List<int>>(result.Values);
			CombineLists(retList);
			return retList;
		}

		/// <summary>
		/// Returns a list of lists of coverages ids where each group are coverages that share the same policy limit
		/// </summary>
		/// <param name="covIDs">list of coverage ids to be considered</param>
		/// <returns>list of lists where each sub list is a set of coverages sharing the same policy limit</returns>
		[NotNull]
		private List<List<int>> GetCoveragesSharingPolicyLimit([NotNull] IEnumerable<int> covIDs)
		{
			// Coverages with no info or an unshared limit are left out here; callers put them in
			// single groups. The done set keeps any coverage from landing in two lists, including
			// partner ids from _covsSharingLimit that are not in covIDs themselves.
			var retval = new List<List<int>>();
			var done = new SysDictionary<int>();
			var covList = GetCoverageList();
			foreach (var iCovID in covIDs)
			{
				if ( !done.Contains(iCovID))
				{
					var covInfo = covList.GetFromCoverageID(iCovID);
					if ( covInfo != null && covInfo.LimitIsShared)
					{
						var covs = new List<int>{iCovID};
						done.Add(iCovID);
						foreach (var otherCovID in covInfo._covsSharingLimit)
							if ( !done.Contains(otherCovID))
							{
								covs.Add(otherCovID);
								done.Add(otherCovID);
							}
						if ( covs.Count > 0 )
							retval.Add(covs);
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Merges lists in place until no two share an id: the first overlapping pair i&lt;j has
		/// j's missing ids added to i, j is removed, and the scan starts over by recursion.
		/// Example: [[1,2],[3],[2,4]] becomes [[1,2,4],[3]]; chains merge too, as [[1],[2],[1,2]]
		/// goes to [[1,2],[2]] and then [[1,2]].
		/// </summary>
		private static void CombineLists([NotNull] List<List<int>> list)
		{
			for (var i = 0; i < list.Count; ++i)
			{
				for (var j = i + 1; j < list.Count; ++j)
				{
					foreach (var id in list[i])
					{
						if ( list[j].Contains(id) )
						{
							foreach (var id2 in list[j])
							{
								if (!list[i].Contains(id2))
								{
									list[i].Add(id2);
								}
							}
							// After removing an element the indexes are stale, so the method
							// returns right after the recursive call instead of going on.
							list.RemoveAt(j);
							CombineLists(list);
							return;
						}
					}
				}
			}
		}

		public PTCoverageList GetCoverageList()
		{
			return _ptAmounts.WSAmounts.GetCoverageList();
		}
		
		/// <summary>
		/// Coverages of type Contents have a tax column.
		/// </summary>
		public bool CovHasTaxColumn(int covID)
		{
			// The set is built on the first call and then reused, so later changes to coverages
			// are only seen if _covsWithTaxColumn is set back to null.
			if ( _covsWithTaxColumn == null )
			{
				_covsWithTaxColumn = new CoverageIDList();
				var coverages = EstData.Adm.CoverageLossInfo.Coverages;
				CoverageDoc cov;
				if ( coverages.GetFirst(true, out cov) )
				{
					do
					{
						if ( cov.Type == CovBaseType.Contents )
							_covsWithTaxColumn.Add(cov.ID);
					} while (coverages.GetNext(true, ref cov));
				}
			}
			return _covsWithTaxColumn.Contains(covID);
		}

		/// <summary>
		/// Builds one row per receipt paid on this payment, plus an ungrouped row, and adds each
		/// act's amounts to the row its receipt id matches.
		/// </summary>
		public PTPaymentGrpReceipts GetPaymentGrpReceipts(int paymentPos)
		{
			var result = new PTPaymentGrpReceipts(paymentPos);
			// PaidOnCheck is counted from 1, so payment position 0 matches receipts with
			// PaidOnCheck 1.
			var paymentNum = paymentPos + 1;
			PTPaymentDoc payment;
			if ( PaymentTracker.Payments.GetNth(paymentPos, out payment))
			{
				var ptSnapshot = payment.PaymentTrackerSnapShot;
				foreach (PTGroupReceiptGroupDoc group in ptSnapshot.GroupReceipts)
				{
					foreach (PTGroupReceiptDoc receipt in group)
					{
						// only the receipts for the payment in question
						// also disallow duplicates - should be sorted left to right, this will catch it
						if ( receipt.PaidOnCheck == paymentNum && !result.ContainsRecID(receipt.ID))
						{
							result.Add(receipt.ID, GetGroupRecIDsFromRecID(ptSnapshot,receipt.ID), group.Name, receipt.Total);
						}
					}
				}
				// The ungrouped row is added last and lists id -1, the value on acts without a
				// receipt. The removal further down depends on it staying the last row.
				var ungrouped = new List<int>{-1};
				result.Add(-1, ungrouped, RS.PTD_UNGROUPED, 0.0);
				var covIDs = payment.PTPaymentDists.GetCoverageIDList();
				foreach (PTHeaderDoc header in ptSnapshot.Worksheet)
				{
					foreach (PTItemDoc item in header)
					{
						// When _isBraveBex is false, hidden items and acts are included as well.
						if ( item.Show() || !_isBraveBex)
						{
							foreach (PTItemActDoc act in item)
							{
								if ( covIDs.Contains(item.CoverageID) || ( act.GroupReceiptID >= 0 && result.AnyContainsRecID(act.GroupReceiptID)) )
								{
									if ( act.Show() || !_isBraveBex)
									{
										if ( result.AnyContainsRecID(act.GroupReceiptID))
										{
											// we're going to assume that if the RC has been adjusted(or there's a grouped receipt)
											// something on this receipt changed. 
											if ( act.GroupReceiptID >= 0 || SysMath.CompareDoubles(act.RCBCurrentPayment,0.0) != 0 || SysMath.CompareDoubles(act.ARC, act.ARCAtLastPayment) != 0 )
											{
												var grpRow = result.Get(act.GroupReceiptID);
												if ( grpRow != null )
												{
													//RCB paid on this payment is actually RCB paid to date minus RCB current payment
													var amt = SysMath.CompareDoubles(act.ARC, act.ACV) < 0
														? act.ARC
														: act.ACV + act.RCBPaid + act.RCBDeferredPayment;
													// The amount is ARC when ARC is below ACV, otherwise
													// ACV plus RCB paid plus deferred. For example ARC
													// 80 and ACV 100 gives 80, while ARC 150, ACV 100,
													// paid 20 and deferred 10 gives 130. The RCB is
													// rounded to 2 places, and the last argument tells
													// whether nonrecoverable depreciation is positive.
													grpRow.AddAmounts(amt, act.ACV, SysMath.Round(act.RCBPaid - act.RCBCurrentPayment, 2), SysMath.CompareDoubles(act.NonRecDepreciation,0) > 0);
													// ungrouped amounts for comparing to total at the end
													if ( grpRow.ReceiptID == -1)
													{
														grpRow.Amount += act.ARC;
													}
												}
											}
										}
									}
								}
							}
						}								
					}
				}
				// ungrouped amounts for comparing to total at the end
				var ungroupedRow = result.Get(-1);
				// the ungrouped row is just an attempt to make sure everything adds up right
				// we will only display the ungroup row if there is something in that active that does not show up in a group
				// so we loop here to try to figure out if we need that row. 
				if ( SysMath.CompareDoubles(ungroupedRow.Subtotal, 0.0) <= 0)
				{
					// Even with a subtotal of zero or less, the row is kept when some payment ref
					// points to an ungrouped act whose ARC was adjusted below ACV.
					var displayRow = false;
					foreach (PTPaymentRefDoc paymentRef in payment.PTPaymentRefs)
					{
						PTItemActDoc act;
						if ( paymentRef.ARCAdjustedBelowACV && _estData.Get(paymentRef.refID, out act) && act.GroupReceiptID < 0 )
						{
							displayRow = true;
							break;
						}
					}
					if (!displayRow)
					{
						// hasn't been any changed, it doesn't need to be displayed
						result.RemoveAt(result.Count - 1);
					}
				}
			}
			return result;			
		}
		public bool StartGroupReceipt(ItemActIDList itemActs)
		{
			return StartGroupReceipt(-1, itemActs);
		}
		public bool StartGroupReceipt(int receiptID)
		{
			return StartGroupReceipt(receiptID, null);
		}
		/// <summary>
		/// Begins a group-receipt edit. It fails if an edit is already in progress or no acts
		/// result. _groupRecID is set even when it fails.
		/// </summary>
		public bool StartGroupReceipt(int receiptID, ItemActIDList itemActs)
		{
			if (GroupActIDs == null)
			{
				_groupRecID = receiptID;
				// A receipt id of 0 or more loads the acts already on that receipt.
				if ( receiptID >= 0)
				{
					GroupActIDs = GetActsForReceipt(receiptID);
				}
				if (itemActs != null && itemActs.Count > 0 )
				{
					// The loop runs over a copy, so removing ids from the caller's itemActs is
					// allowed. Acts already on a different receipt are dropped.
					foreach (var id in itemActs.ToArray())
					{
						PTItemActDoc act;
						if ( _estData.Get(id, out act) && (act.GroupReceiptID >= 0 && act.GroupReceiptID != receiptID) )
						{
							itemActs.Remove(id);
						}
					}
					if (GroupActIDs == null)
					{
						GroupActIDs = itemActs;
					}
					else
					{
						GroupActIDs.AddRange(itemActs.ToArray());
					}
				}
				// The current worksheet is kept so CancelGroupReceipt can put it back.
				if (GroupActIDs != null)
				{
					_origWS = _ws;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the receipt to post to. An unpaid receipt with the given id is updated in place.
		/// A receipt already paid on a check stays as it is, and a new receipt with a fresh id is
		/// added to its group. name is used only when a new group is created, which happens for a
		/// negative id or one that is not found.
		/// </summary>
		private PTGroupReceiptDoc GetOrAddGroupRec(int receiptID, string name, XWDateTime date, double receiptTotal, string note)
		{
			if (receiptID >= 0)
			{
				foreach (PTGroupReceiptGroupDoc grcGrp in PaymentTracker.GroupReceipts)
				{
					foreach (PTGroupReceiptDoc grcRec in grcGrp)
					{
						if (grcRec.ID == receiptID)
						{
							if (grcRec.PaidOnCheck >= 0)
							{
								var grcNextRec = new PTGroupReceiptDoc();
								grcNextRec.ID = PaymentTracker.NextAvailPTID;
								grcNextRec.Date = date;
								grcNextRec.Total = receiptTotal;
								grcNextRec.Note = note;
								grcGrp.Add(grcNextRec);
								return grcNextRec;
							}
							grcRec.Date = date;
							grcRec.Total = receiptTotal;
							grcRec.Note = note;
							return grcRec;
						}
					}
				}
			}
			var grcModGrp = new PTGroupReceiptGroupDoc();
			grcModGrp.Name = name;
			var grcMod = new PTGroupReceiptDoc();
			grcMod.ID = PaymentTracker.NextAvailPTID;
			grcMod.Date = date;
			grcMod.Total = receiptTotal;
			grcMod.Note = note;
			grcModGrp.Add(grcMod);
			PaymentTracker.GroupReceipts.Add(grcModGrp);
			return grcMod;
		}

		/// <summary>
		/// Fails unless StartGroupReceipt succeeded. Ends the edit and keeps the edited worksheet.
		/// </summary>
		public bool PostGroupReceipt(string name, XWDateTime date, double receiptTotal, string note)
		{
			if (GroupActIDs == null)
			{
				return false;
			}
			var receipt = GetOrAddGroupRec(_groupRecID, name, date, receiptTotal, note);
			foreach (int actID in GroupActIDs)
			{
				PTItemActDoc act;
				
				// Only acts with no receipt yet get the new id; acts that already carry an id keep
				// it.
				if ( _estData.Get(actID, out act) && act.GroupReceiptID < 0 )
				{
					act.GroupReceiptID = receipt.ID;
				}
			}
			GroupActIDs = null;
			_groupRecID = -1;
			_origWS = null;
			return true;
		}

		/// <summary>
		/// Drops the pending edit and restores the worksheet saved at start. With no edit in
		/// progress, only _ws is re-read from the tracker.
		/// </summary>
		public void CancelGroupReceipt()
		{
			GroupActIDs = null;
			_groupRecID = -1;
			if (_origWS != null)
				PaymentTracker.Worksheet = _origWS;
			_ws = PaymentTracker.Worksheet;
			_origWS = null;
		}

		public ItemActIDList GroupActIDs { get; private set; }
		/// <summary>
		/// A name counts as taken only by groups other than the one holding the receipt being
		/// edited, so that group can keep its own name.
		/// </summary>
		public bool IsGroupReceiptNameUsed(string name)
		{
			foreach (PTGroupReceiptGroupDoc grcGrp in PaymentTracker.GroupReceipts)
			{
				if ( ! grcGrp.ContainsRecID(_groupRecID) && grcGrp.Name == name )
					return true;
			}
			return false;			
		}
		/// <summary>
		/// Remove a receipt from the PaymentTracker - must be a group receipt NOT on all checks
		/// </summary>
		/// <param name="receiptIDs">Receipt Ids of receipts to be removed</param>
		/// <param name="changedActIDs">the act ids of changed acts <b>out</b></param>
		public void RemoveReceipts([NotNull] List<int> receiptIDs, out List<int> changedActIDs)
		{
			// Only unpaid receipts (PaidOnCheck below zero) are removed; other ids are silently
			// ignored.
			var removedGroupIDs = new List<int>();
			// we don't want to affect other receipts so we have to do something a little weird here.
			// this is sorta two pass, first we figure out what we're actually going to remove from the DOC
			// in the second part we mark any acts currently attached to removed receipt groups as un-grouped and then update ARC's as appropriate
			// locked, etc
			var unChangeable = new List<int>();
			changedActIDs = new List<int>();
			PTGroupReceiptDoc grcRec;
			foreach (var receiptID in receiptIDs)
			{
				// if its on all checks, it cannot be removed.
				if (_estData.Get(receiptID, out grcRec) && grcRec.PaidOnCheck < 0)
				{
					// A group left empty is removed. Otherwise its remaining receipts are marked
					// unChangeable, and their acts also get their ARC reset in the second pass.
					var grcGrp = (PTGroupReceiptGroupDoc)grcRec.GetGroup();
					if (grcGrp != null)
					{
						grcGrp.Remove(grcRec);
						removedGroupIDs.Add(receiptID);
						if ( grcGrp.Count == 0 )
						{
							PaymentTracker.GroupReceipts.Remove(grcGrp);
						}
						else
						{
							foreach (PTGroupReceiptDoc receipt in grcGrp)
							{
								unChangeable.Add(receipt.ID);
							}
						}
					}
				}
			}
			foreach (PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach (PTItemDoc item in header)
				{
					foreach (PTItemActDoc act in item)
					{
						if ( removedGroupIDs.Contains(act.GroupReceiptID))
						{
							act.GroupReceiptID = -1;
							// ARC is compared exactly, so any difference at all resets it to the
							// value at the last payment and records the act once in changedActIDs.
							if (act.ARC != act.ARCAtLastPayment)
							{
								SetARC(act, act.ARCAtLastPayment, true);

								var id = act.ID;
								if (!changedActIDs.Contains(id))
								{
									changedActIDs.Add(id);
								}
							}
						}
						else if ( unChangeable.Contains(act.GroupReceiptID) && act.ARC != act.ARCAtLastPayment )
						{
							SetARC(act, act.ARCAtLastPayment, true);
							var id = act.ID;
							if (!changedActIDs.Contains(id))
							{
								changedActIDs.Add(id);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Spreads an override of deferred amounts over the acts that are not locked so the receipt
		/// total is covered. Totals are summed over all acts, locked or not.
		/// </summary>
		private void DistributeOverride([NotNull] ItemActIDList actIDs, [NotNull] ItemActIDList lockedIDs,
																		double total)
		{
			var changeableIDs = new ItemActIDList();
			var deferredAmounts = 0.0;
			var paidRepCost = 0.0;
			var paidACV = 0.0;
			var paidRCB = 0.0;
			var paidOutstanding = 0.0;
			foreach (var actId in actIDs)
			{
				PTItemActDoc act;
				if (_estData.Get(actId, out act))
				{
					paidRepCost += act.ReplacementCost;
					paidRCB += act.RCBPaid;
					paidACV += act.ACV;
					// Outstanding is the lower of replacement cost and effective ARC, minus ACV
					// and RCB paid, and never below 0.
					paidOutstanding += Math.Max(Math.Min(act.ReplacementCost, act.EffectiveARC) - act.ACV - act.RCBPaid, 0.0);
					// Locked acts add only their deferred payment, and only when their ARC is set.
					if ( lockedIDs.Contains(actId))
					{
						if (!act.ActualReplacementCostIsEmpty)
						{
							deferredAmounts += act.RCBDeferredPayment;
						}
					}
					else
					{
						changeableIDs.Add(actId);
					}
				}
			}
			if (changeableIDs.Count == 0)
			{
				return;
			}
			// Example: replacement cost 1000, ACV 600, RCB paid 100, total 400 and nothing
			// outstanding or deferred give 1100, which reaches the cost, so the override is
			// min(100, overrideMax).
			var neededRCB = paidRCB + total + deferredAmounts + paidACV + paidOutstanding;
			if ( SysMath.CompareDoubles(neededRCB, paidRepCost) >= 0 )
			{
				// sets the max possible on this receipt to the max possible for the changeables
				var overrideMax = GetMaxOverridePossible(changeableIDs);
				var overrideAmt = Math.Min(SysMath.Round(neededRCB - paidRepCost + paidOutstanding, 2), overrideMax);
				var keepRecOpen = false;
				// Because neededRCB is at least paidRepCost here, a negative amount can only come
				// from overrideMax. The amount then becomes 0 and the receipt stays open.
				if ( SysMath.CompareDoubles(overrideAmt, 0) < 0)
				{
					overrideAmt = 0;
					keepRecOpen = true;
				}
				SetOverrideDeferredAmountOverRC(changeableIDs, overrideAmt, keepRecOpen);
			}
			else
			{
				// need to clear out the deferred amounts for all non locked items
				foreach (var id in changeableIDs)
				{
					PTItemActDoc ptAct;
					// When the total cannot reach replacement cost, overrides are cleared on
					// changeable acts that are not deleted, not direct replacements, and have the
					// override option available.
					if ( _estData.Get(id, out ptAct) && !ptAct.Deleted && !ptAct.IsDirectReplacement && ptAct.IsOverrideDeferredOptionAvailableForGT)
					{
						ptAct.OverrideDeferredAmount(0.0, null, null, null);
					}
				}
			}
		}
		
	}
}
