using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// Spreads a requested override amount across the eligible item acts in proportion to their
		/// current deferred amounts, then caps each at what is still payable. The eligibility
		/// filter appears in all three loops and must stay identical, because the arrays are
		/// indexed by eligible position i, not by list position.
		/// </summary>
		private void SetOverrideDeferredAmountLessRC([NotNull] ItemActIDList itemActIDs, double amount, bool ignoreMinTotal)
		{
			int idCount;
			// Sizes the arrays to the number of eligible item acts. If this count and the filters
			// below ever disagree, i runs past the arrays or leaves trailing slots unused.
			IsOverrideDeferredOptionAvailable(itemActIDs, out idCount, true);
			double[] replacementWithoutOverride = new double[idCount];
			double?[] priorOverrides = new double?[idCount];
			double[] maxAmount = new double[idCount];
			int i = 0;

			int count = itemActIDs.Count;
			for(int index = 0; index < count; index++)
			{
				PTItemActDoc itemActDoc;
				if(_estData.Get(itemActIDs[index], out itemActDoc)
					&& !itemActDoc.Deleted
					&& !itemActDoc.IsDirectReplacement
					&& itemActDoc.IsOverrideDeferredOptionAvailableForGT
				)
				{
					// Prior overrides are passed to the proportional adjustment so that items
					// already overridden are treated differently from those still at their
					// default.
					priorOverrides[i] = itemActDoc.RCBPaid;
					// Ceiling for this item: the lesser of RC and effective ARC, minus ACV and
					// what has already been paid, floored at zero. For example, RC 500, effective
					// ARC 450, ACV 300 and RCBPaid 100 give 50.
					maxAmount[i] = Math.Max(Math.Min(itemActDoc.ReplacementCost, itemActDoc.EffectiveARC) - itemActDoc.ACV - itemActDoc.RCBPaid, 0);

					// An item with recoverable depreciation and nothing yet paid starts from that
					// depreciation. Otherwise it starts from its default payment plus what has
					// already been paid, so both cases are compared on the same basis.
					if(SysMath.CompareDoubles(itemActDoc.RecDepreciation, 0) > 0
						&& SysMath.CompareDoubles(itemActDoc.RCBPaid, 0) == 0)
					{
						replacementWithoutOverride[i++] = itemActDoc.RecDepreciation;
					}
					else
					{
						replacementWithoutOverride[i++] = itemActDoc.DefaultRCBPayment + itemActDoc.RCBPaid;
					}
				}
			}

			// Rescales the values in place so they total amount, rounded to 2 decimals.
			SysMath.ProportionallyAdjustTotal(replacementWithoutOverride, priorOverrides, amount, 2, true, ignoreMinTotal);

			double extra = 0;

			i = 0;
			for(int index = 0; index < count; index++)
			{
				PTItemActDoc itemActDoc;
				if(_estData.Get(itemActIDs[index], out itemActDoc)
					&& !itemActDoc.Deleted
					&& !itemActDoc.IsDirectReplacement
					&& itemActDoc.IsOverrideDeferredOptionAvailableForGT
				)
				{
					// Converts each adjusted total back to the new payment by removing what was
					// already paid, clamped at zero below.
					replacementWithoutOverride[i] -= itemActDoc.RCBPaid;

					if(SysMath.CompareDoubles(replacementWithoutOverride[i], 0) < 0)
					{
						replacementWithoutOverride[i] = 0;
					}

					// Any amount above the item's ceiling is taken off and collected in extra, to
					// be given to items that still have room. For example, adjusted 80 against a
					// max of 50 moves 30 into extra.
					if(SysMath.CompareDoubles(replacementWithoutOverride[i], maxAmount[i]) > 0)
					{
						extra += replacementWithoutOverride[i] - maxAmount[i];
						replacementWithoutOverride[i] = maxAmount[i];
					}
					i++;
				}
			}

			i = 0;
			for(int index = 0; index < count; index++)
			{
				PTItemActDoc itemActDoc;
				if(_estData.Get(itemActIDs[index], out itemActDoc)
					&& !itemActDoc.Deleted
					&& !itemActDoc.IsDirectReplacement
					&& itemActDoc.IsOverrideDeferredOptionAvailableForGT
				)
				{
					// The second pass hands out extra in list order until it runs out. Whatever
					// cannot fit under any ceiling is dropped.
					if(SysMath.CompareDoubles(extra, 0) > 0
						&& SysMath.CompareDoubles(replacementWithoutOverride[i], maxAmount[i]) < 0)
					{
						double adj = Math.Min(extra, maxAmount[i] - replacementWithoutOverride[i]);
						replacementWithoutOverride[i] = SysMath.Round(replacementWithoutOverride[i] + adj, 2);
						extra -= adj;
					}

					// i advances only for eligible items, matching the two loops above.
					itemActDoc.OverrideDeferredAmount(replacementWithoutOverride[i++], null, null, null);
				}
			}
		}

		#region Partial Payment

		/// <summary>
		/// Boolean indicating whether or not the partial payment field should be available for editing for the itemAct.
		/// Editing is available if the item was not deleted in a later supplement (<see cref="PTItemActDoc.Deleted"/>),
		/// is not a direct replacement, has an ARC greater than zero and its ARC is not locked.
		/// </summary>
		public bool CanBePartialPayment(int itemActID)
		{
			PTItemActDoc itemActDoc;
			if(_estData.Get(itemActID, out itemActDoc) && !itemActDoc.Deleted
				&& !itemActDoc.IsDirectReplacement
				&& SysMath.CompareDoubles(itemActDoc.ARC, 0) > 0
				// It does not make sense to create a partial payment for the entire set of related line items
				&& !itemActDoc.ARCLocked)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Boolean indicating whether or not partial payments can be applied to the group of itemActs.
		/// <see cref="CanBePartialPayment(int)"/> for more information.
		/// </summary>
		public bool CanBePartialPayment([NotNull] ItemActIDList itemActIDs)
		{
			// An empty list returns true.
			foreach(int itemActID in itemActIDs)
			{
				if(!CanBePartialPayment(itemActID))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Boolean indicating whether or not the PT for the specified itemAct is part of a partial payment.
		/// </summary>
		public bool IsPartialPayment(int itemActID)
		{
			PTItemActDoc itemActDoc;
			if(_estData.Get(itemActID, out itemActDoc))
			{
				return itemActDoc.IsPartial;
			}
			return false;
		}

		/// <summary>
		/// Boolean indicating whether or not the PT for the specified itemAct is part of a partial payment.
		/// </summary>
		public bool IsPartialPayment([NotNull] ItemActIDList itemActIDs)
		{
			// All item acts must be partial; an empty list returns true. An ID that is not found
			// counts as not partial.
			foreach(int itemActID in itemActIDs)
			{
				if(!IsPartialPayment(itemActID))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Setter for <see cref="PTItemActDoc.IsPartial"/>, <see cref="PTInfo.IsPartialPayment(int)"/> for more information.
		/// </summary>
		public void SetPartialPayment(int itemActID, bool partial)
		{
			PTItemActDoc itemActDoc;
			if(_estData.Get(itemActID, out itemActDoc))
			{
				itemActDoc.IsPartial = partial;
			}
		}

		/// <summary>
		/// Setter for <see cref="PTItemActDoc.IsPartial"/>, <see cref="PTInfo.IsPartialPayment(int)"/> for more information.
		/// </summary>
		public void SetPartialPayment([NotNull] ItemActIDList itemActIDs, bool partial)
		{
			foreach(int itemActID in itemActIDs)
			{
				SetPartialPayment(itemActID, partial);
			}
		}
		#endregion Partial Payment

		/// <summary>
		/// Checks whether the specified itemAct has excess ARC.
		/// </summary>
		/// <param name="itemActID">The ID of the <see cref="PTItemActDoc"/> in this <see cref="PTInfo"/>.</param>
		/// <returns>
		/// True if the item has excess ARC; otherwise, False.
		/// </returns>
		public bool ExcessARC(int itemActID)
		{
			PTItemActDoc itemActDoc;
			return _estData.Get(itemActID, out itemActDoc) && itemActDoc.ExcessARC();
		}

		/// <summary>
		/// If any itemact is determined to have excess ARC, true is returned.  See <see cref="ExcessARC(int)"/> for more information.
		/// <param name="itemActIDs">An Int32 list that represents a collection of item ACT IDs.</param>
		/// </summary>
		public bool ExcessARC([NotNull] ItemActIDList itemActIDs)
		{
			// An empty list returns false.
			foreach(int id in itemActIDs)
			{
				if(ExcessARC(id))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// If ptItem doesn't have an item after it, or if there is not a special labor minimum is needed, 
		/// should always return false.  Otherwise, return true, and set the out ptNextItem parameter to the appropriate item doc.
		/// </summary>
		private bool ShouldNextItemBeInSameOrder([NotNull] PTItemDoc ptItem, out PTItemDoc ptNextItem)
		{
			// Decides whether the item after ptItem must be grouped with it because of a labor
			// minimum. By-room trackers check ItemDoc siblings; other tracker types check
			// SumItemDoc siblings. The PT next sibling is only fetched once the estimate-side
			// siblings qualify.
			ptNextItem = null;

			if(PaymentTracker.Type == PaymentTrackerType.ByRoom)
			{
				ItemDoc item;
				if(!LaborMinimumVirtualizor.Get(ptItem, out item) || item == null)
				{
					return false;
				}

				ItemDoc nextItem;
				if(item.GetNextSibling(out nextItem) && nextItem != null && ShouldItemsBeInSameOrder(item, nextItem))
				{
					ptItem.GetNextSibling(out ptNextItem);
					return true;
				}
			}
			else
			{
				SumItemDoc item;
				if(!LaborMinimumVirtualizor.Get(ptItem, out item) || item == null)
				{
					return false;
				}

				SumItemDoc nextItem;
				if(item.GetNextSibling(out nextItem) && nextItem != null && ShouldItemsBeInSameOrder(item, nextItem))
				{
					ptItem.GetNextSibling(out ptNextItem);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a collection of the itemact IDs that are contained (vertically) in the worksheet represented by the specified <paramref name="item"/>.
		/// </summary>
		/// <param name="item">An item that represents a part of the worksheet where we want to get itemact IDs.</param>
		/// <returns>An Int32 ItemActIDList that has the item act IDs for the <paramref name="item"/> </returns>
		public ItemActIDList GetItemActIDs([NotNull] PTItemDoc item)
		{
			// At most one following item is pulled in; the item after that is never checked.
			ItemActIDList ids = GetItemActIDsInternal(item);
			PTItemDoc nextItem;
			if(ShouldNextItemBeInSameOrder(item, out nextItem))
			{
				ItemActIDList nextIDs = GetItemActIDsInternal(nextItem);
				ids.AddRange(nextIDs);
			}
			return ids;
		}

		/// <summary>
		/// Returns an int collection that represents the item act IDs contained (vertically) by the PTItem.
		/// </summary>
		[NotNull]
		private static ItemActIDList GetItemActIDsInternal([NotNull] PTItemDoc item)
		{
			ItemActIDList ptIDs = new ItemActIDList();

			PTItemActDoc itemAct;
			if(item.GetFirst(out itemAct))
			{
				do
				{
					// Item acts marked Deleted are left out of every ID collection built here.
					if(!itemAct.Deleted)
					{
						ptIDs.Add(itemAct.ID);
					}
				} while(item.GetNext(ref itemAct));
			}

			return ptIDs;
		}

		/// <summary>
		/// Alternative method to GetItemActIDs(PTItemDoc item). This method takes in the itemID as a parameter instead of PTItemDoc.
		/// </summary>
		/// <param name="itemID">The key ID to search for an item doc in the Estimate.</param>
		/// <returns>An Int32 ItemActIDList that has all of the item ACT ids for the item, or null if the item isn't found</returns>
		public ItemActIDList GetItemActIDsFromItem(int itemID)
		{
			PTItemDoc ptItem;
			if(_estData.Get(itemID, out ptItem))
			{
				return GetItemActIDs(ptItem);
			}
			return null;
		}

		/// <summary>
		/// Returns a collection of the itemact IDs that are contained in the header with the specified ID.
		/// </summary>
		/// <param name="headerID">The ID of the header whose itemact IDs we want.</param>
		/// <param name="covID">The coverage to restrict to (negative for all coverages).</param>
		/// <returns>An Int32 ItemActIDList that has the item act IDs for the header, or null if the header isn't found</returns>
		public ItemActIDList GetItemActIDsFromHeader(int headerID, int covID)
		{
			PTHeaderDoc ptHeader;
			if(_estData.Get(headerID, out ptHeader))
			{
				return GetItemActIDs(ptHeader, covID);
			}

			return null;
		}

		/// <summary>
		/// Returns an itemact ID collection that represents all items in the header.
		/// </summary>
		public static ItemActIDList GetItemActIDs([NotNull] PTHeaderDoc header, int covID)
		{
			ItemActIDList ids = new ItemActIDList();

			PTItemDoc item;
			if(header.GetFirst(out item))
			{
				do
				{
					// A negative covID means all coverages.
					if(covID < 0 || item.CoverageID == covID)
					{
						PTItemActDoc itemAct;
						if(item.GetFirst(out itemAct))
						{
							do
							{
								if(!itemAct.Deleted)
								{
									ids.Add(itemAct.ID);
								}
							} while(item.GetNext(ref itemAct));
						}
					}
				} while(header.GetNext(ref item));
			}
			return ids;
		}

		/// <summary>
		/// Returns an itemact ID collection for the entire PT.
		/// </summary>
		/// <param name="covID">If not -1, only the specified coverage (-1 for all coverages)</param>
		public ItemActIDList GetItemActIDs(int covID)
		{
			ItemActIDList ids = new ItemActIDList();
			foreach(PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach(PTItemDoc item in header)
				{
					if(covID < 0 || item.CoverageID == covID)
					{
						foreach(PTItemActDoc itemAct in item)
						{
							if(!itemAct.Deleted)
							{
								ids.Add(itemAct.ID);
							}
						}
					}
				}
			}
			return ids;
		}

		// The members below account for stuff that occurs only when a PT is
		// being integrated with a new version of the estimate either due to an estimate
		// change or due to a supplement question (new or revised).

		/// <summary>
		/// This guy merges data from the old PT into our new one to be saved (preserving payment
		/// data etc.).
		/// </summary>
		/// <param name="oldPT">the PT from the older version of the estimate</param>
		/// <param name="isSupplement">true if the integration is because of a supplemental question</param>
		/// <param name="changed">true if a change was made in the data that's being integrated with</param>
		private void MergeDataFromOld([NotNull] PaymentTrackerDoc oldPT,
			bool isSupplement, out bool changed)
		{
			// Merges payment history from oldPT into the new version of the tracker. The order of
			// the steps matters: ID and key matching fill the diff fields that ApplyBscDiffs and
			// ApplyFloatingDiffs consume afterwards, and receipt ARCs are recomputed only after
			// the transfers.
			changed = false;

			// Copy over payments, which don't change.
			PaymentTracker.Payments.Assign(oldPT.Payments);

			// Copy over prior supplement figures as we need to preserve them!
			PaymentTracker.PermitsAndFeesAtLastSupplement = oldPT.PermitsAndFeesAtLastSupplement;
			// These carry forward the figures from the last supplement, not oldPT's current
			// values. AssignPreviousInformation is the routine that snapshots current values
			// instead.
			PaymentTracker.AdditionalChargesAmts.FillLastSupplementAmts(oldPT.AdditionalChargesAmts);
			PaymentTracker.LumpSalvageAtLastSupplement = oldPT.LumpSalvageAtLastSupplement;
			// Deductibles are matched by coverage ID. A new coverage with no old match keeps its
			// own last-supplement values.
			foreach(PTDeductDoc deductDoc in PaymentTracker.Deducts.Items)
			{
				foreach(PTDeductDoc oldDeductDoc in oldPT.Deducts.Items)
				{
					if(oldDeductDoc.CovID == deductDoc.CovID)
					{
						deductDoc.DeductAtLastSupplement = oldDeductDoc.DeductAtLastSupplement;
						deductDoc.SettlementFactorAtLastSupplement = oldDeductDoc.SettlementFactorAtLastSupplement;
					}
				}
			}

			// Copy over group receipts; these never change with group fee scale changes.  Group fee scale
			// changes are handled via the receipt adjustment right now (only the reduce case is considered)
			PaymentTracker.GroupReceipts.Assign(oldPT.GroupReceipts);

			// The second argument to Equals is passed as false; the flag's meaning is not visible
			// here.
			bool salesTaxesChanged = !PaymentTracker.SalesTaxes.Equals(oldPT.SalesTaxes, false);

			// A change in taxes, overhead and profit, or price adjustments marks a global change,
			// but only when the old tracker already carried that information.
			if(oldPT.HasOPTaxInfo &&
				(salesTaxesChanged || (SysMath.CompareDoubles(PaymentTracker.Overhead, oldPT.Overhead) != 0) ||
				(SysMath.CompareDoubles(PaymentTracker.Profit, oldPT.Profit) != 0) ||
				(PaymentTracker.CumulativeOP != oldPT.CumulativeOP) ||
				!PaymentTracker.PriceAdjustments.Equals(oldPT.PriceAdjustments)))
			{
				_globalChange = true;
			}

			// Initialize these == if no previous tax info.
			_salesTaxesChanged = !oldPT.HasOPTaxInfo ? false : salesTaxesChanged;
	
			// Resets the per-merge accumulators so nothing is left over from an earlier merge.
			_floatingAddonsDiff = 0;
			_floatingSalesTaxDiff = 0;
			_floatingRecDeprecDiff = 0;
			_floatingNonRecDeprecDiff = 0;

			_lastDiffAddons = null;
			_lastSameAddons = null;
			_lastDiffSalesTax = null;
			_lastSameSalesTax = null;
			_lastDiffRecDeprec = null;
			_lastSameRecDeprec = null;
			_lastDiffNonRecDeprec = null;
			_lastSameNonRecDeprec = null;
			_bscDifferences = new SysSortedList<string, BscDiffs>();
			_notNewItemActIDs = new SysSortedList<int>();
			_processedActIDs = new List<int>();

			// Builds the set of new item act IDs before matching; the transfer steps work against
			// this list.
			FillNewItemList();

			// First attempt to match up based on IDs.  This can be done in pass 1 because
			// it doesn't change anything based on projections.
			if(!TransferToNewUsingExactID(oldPT))
			{
				// Now match up anything remaining based on item keys;
				// this part requires 2 passes through the set of search criteria as
				// values changed in Pass 1 might affect other values, so we need all
				// files to be updated with data in pass 1 prior to running pass 2.
				TransferToNewUsingItemKey(oldPT, isSupplement);
			}

			// Do this after we try to match up everything against new items; there's no sense otherwise.
			TransferDeletedItems(oldPT);
			// A pending correction clears ACV payments after the transfer, and the flag is then
			// turned off so the next merge does not repeat it.
			if(oldPT.NextIsCorrection)
			{
				WipeACVPayments();
				NextIsCorrection = false;
			}

			ApplyBscDiffs();
			ApplyFloatingDiffs();
			// Receipts may have come over from old item acts, so ARC is recomputed from them.
			ResetReceiptARCs();

			if(PaymentTracker.SupplementNum > 0)
			{
				// Re-fill this after making changes above; TransferToNewUsingItemKey
				// can modify new items list so any previous list isn't up to date.
				FillNewItemList();
				// Must run after the new item list has been rebuilt.
				ResetSupplementNumbers(oldPT);
			}

			// Save any images associated with receipts we've transferred over.
			IEnumerable<int> receiptImageIDs = GetReceiptImageIDsInUse(PaymentTracker);
			// Only receipt images still referenced by a transferred receipt are copied over.
			foreach(ProjImageDoc projImg in oldPT.ReceiptImages.Cast<ProjImageDoc>().Where(i => receiptImageIDs.Contains(i.ID)))
			{
				PaymentTracker.ReceiptImages.Add(projImg);
			}

			// changed is set only when the worksheets differ after the merge.
			if(!ComparePaymentTrackerWorksheets(oldPT, PaymentTracker))
			{
				changed = true;
			}
		}

		private void ResetReceiptARCs()
		{
			foreach(PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach(PTItemDoc item in header)
				{
					foreach(PTItemActDoc itemAct in item)
					{
						if(itemAct.HasReceipts())
						{
							// ARC follows the receipts whenever an item act has any.
							itemAct.ARC = itemAct.GetActualReplacementCost(itemAct.Receipts);
						}
					}
				}
			}
		}

		[NotNull]
		private static IEnumerable<int> GetReceiptImageIDsInUse(PaymentTrackerDoc pt)
		{
			// Flattens headers, items, item acts and receipts into the distinct image IDs of
			// receipts that have an image.
			return pt.Worksheet.Cast<PTHeaderDoc>().SelectMany(header => header.Cast<PTItemDoc>(), (header, item) => new { header, item }).SelectMany(e => e.item.Cast<PTItemActDoc>(), (e, itemAct) => new { e, itemAct })
			.SelectMany(e => e.itemAct.Receipts.Cast<PTReceiptDoc>(), (e, receipt) => new { e, receipt })
			.Where(e => e.receipt.HasImage).Select(e => e.receipt.ImageID).Distinct();
		}

		/// <summary>
		/// Copy over prior supplement data for all itemacts that are in the old estimate/PT.
		/// </summary>
		/// <param name="oldPT">the "old" version of this payment tracker as of last supplement</param>
		/// <param name="pt">The ptInfo as it currently exists</param>
		private void AssignPreviousInformation([NotNull] PaymentTrackerDoc oldPT, [NotNull] PaymentTrackerDoc pt)
		{
			// Given another doc's values of ACV, set up this pt's
			// respective ACVAtLastSupplement value fields.
			AssignPrevACVsToACVAtLastSupplement(oldPT, pt);
			// Takes oldPT's current values as the new last-supplement snapshot.
			PaymentTracker.PermitsAndFeesAtLastSupplement = oldPT.PermitsAndFees;
			PaymentTracker.AdditionalChargesAmts.FillLastSupplementAmts(oldPT.AdditionalChargesAmts);
			PaymentTracker.LumpSalvageAtLastSupplement = oldPT.LumpSalvage;

			foreach(PTDeductDoc deductDoc in PaymentTracker.Deducts.Items)
			{
				// Creates a deduct entry in oldPT for any coverage it lacks, so oldPT can be
				// changed as a side effect.
				var oldAtSupDeductDoc = oldPT.Deducts.GetByIDCreateIfNecessary(deductDoc.CovID);
				deductDoc.DeductAtLastSupplement = oldAtSupDeductDoc.Deduct;
				deductDoc.SettlementFactorAtLastSupplement = oldAtSupDeductDoc.SettlementFactor;
			}
		}

		/// <summary>
		/// Given another PT's current ACV representation, update this one's
		/// ACVAtLastSupplement field.  Note we only modify the previous ACV
		/// (i.e., ACVAtLastSupplement) when the itemActIDs are the same!
		/// <see cref="EstimateData.EstimateHelper.GenerateItemActIDs"/> for
		/// more information on how these IDs are generated and guaranteed
		/// to remain the same across versions of the estimate for revised
		/// items that do not get removed.
		/// </summary>
		/// <param name="oldPT">the "old" variant</param>
		/// <param name="pt">our current/new variant</param>
		private static void AssignPrevACVsToACVAtLastSupplement([NotNull] PaymentTrackerDoc oldPT, [NotNull] PaymentTrackerDoc pt)
		{
			PTHeaderDoc header;
			PTItemDoc item;
			PTItemActDoc itemAct;
			PTItemActDoc priorItemAct = null;
			if(pt.Worksheet.GetFirst(out header))
			{
				do
				{
					if(header.GetFirst(out item))
					{
						do
						{
							if(item.GetFirst(out itemAct))
							{
								do
								{
									if(!itemAct.Deleted)
									{
										// Looks up the prior item act by OldItemActID.
										// priorItemAct is used without a check on the result, and
										// is reused from the previous iteration if the lookup does
										// not replace it.
										oldPT.Get(itemAct.OldItemActID, out priorItemAct);
										itemAct.ACVAtLastSupplement = priorItemAct.ACV;
										itemAct.SalvageAtLastSupplement = priorItemAct.SalvageInsured;
										itemAct.RCVAtLastSupplement = priorItemAct.ReplacementCost;
										itemAct.NRDAtLastSupplement = priorItemAct.NonRecDepreciation;

										// Set or clear DR flags.
										itemAct.DRAtLastSupplement = priorItemAct.IsDirectReplacement;
										itemAct.QtyAtLastSupplement = priorItemAct.Quantity;
									}
								} while(item.GetNext(ref itemAct));
							}
						} while(header.GetNext(ref item));
					}
				} while(pt.Worksheet.GetNext(ref header));
			}
		}

		/// <summary>
		/// Create of list of all item act IDs for items that are new (i.e., that aren't
		/// mapped from another estimate).  Make the list fast to access via binary search.
		/// </summary>
		private void FillNewItemList()
		{
			// Rebuilt from scratch on each call. At this point every item act counts as new,
			// deleted ones included; later steps are expected to take out the ones that get
			// matched.
			_newItems = new SysSortedList<int>();
			foreach(PTHeaderDoc header in PaymentTracker.Worksheet)
			{
				foreach(PTItemDoc item in header)
				{
					foreach(PTItemActDoc itemAct in item)
					{
						_newItems.Add(itemAct.ID);
					}
				}
			}
		}
	}
}
