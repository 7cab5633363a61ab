/*
 * Builds the payment tracker worksheet of headers, items and item activities from the estimate,
 * and regenerates it when the estimate or tracker has moved on. Headers come from summary item
 * categories, from the room group tree, or from both when grouping by coverage splits coverage IDs
 * between the two. GenerateDataIfNecessary drives the work under a lock: it snapshots the current
 * tracker, builds a fresh one, seeds its ID counter and supplement number, runs GenerateData,
 * merges the old data back and copies the result into the estimate's stored tracker. The methods
 * share _ws, the worksheet being filled, and _optionalOldHeaderNames, which maps renamed room
 * header paths to their older form so deleted entries can still find their header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;


namespace Jalterel.Core.Project.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// Copies one deleted activity from the old worksheet into the new one. The header and item
		/// are passed by ref so the caller can reuse them for further deleted activities under the
		/// same old header and item; each is looked up or created only while still null.
		/// </summary>
		private void AddDeletedItem(IPTHeaderDoc oldHeader, IPTItemDoc oldItem, IPTItemActDoc oldItemAct, ref IPTHeaderDoc newHeader, ref IPTItemDoc newItem, bool updateSupplementNum, IDictionary<int, int> orders)
		{
			if (newHeader == null)
			{
				//check to see if a matching header already exists in the new pt
				string headerName = oldHeader.Name;
				bool found = false;
				// newHeader is assigned before the name test so that after a break it holds the
				// match; if nothing matches it is replaced by a created header below.
				foreach (IPTHeaderDoc iNewHeader in _ws.Items)
				{
					newHeader = iNewHeader;
					if (newHeader.Name == headerName)
					{
						found = true;
						break;
					}
				}

				// Second pass for room grouping only: headers whose path was renamed during
				// generation are matched through the map from new path to old path that
				// GenerateDataByRoom fills.
				if (!found && PaymentTracker.Type == PaymentTrackerType.ByRoom && _optionalOldHeaderNames.Count > 0)
				{
					headerName = ConvertOldGrouping(headerName);

					// Look under original header names that were changed.
					foreach (IPTHeaderDoc iNewHeader in _ws.Items)
					{
						newHeader = iNewHeader;
						if (_optionalOldHeaderNames.TryGetValue(newHeader.Name, out var value))
						{
							if (value == headerName)
							{
								found = true;
								break;
							}
						}
					}
				}
				// With no match, a header is cloned from the old one, emptied of items and given a
				// new ID so it does not share the old worksheet's ID.
				if (!found)
				{
					newHeader = _ws.CreateItem();
					oldHeader.CopyTo(newHeader);
					newHeader.Items.Clear();
					newHeader.ID = PaymentTracker.GetNextAvailPTID();
					_ws.Items.Add(newHeader);
				}
			}

			// The cloned item loses its child activities and gets a new ID; RefID, which
			// generation sets to the summary item ID, is cleared to 0.
			if (newItem == null)
			{
				newItem = newHeader.CreateItem();
				oldItem.CopyTo(newItem);
				newItem.Items.Clear();
				newItem.ID = PaymentTracker.GetNextAvailPTID();
				newItem.RefID = 0;
				newHeader.Items.Add(newItem);
			}

			IPTItemActDoc newItemAct = newItem.CreateItem();
			oldItemAct.CopyTo(newItemAct);
			newItemAct.Deleted = true;
			newItemAct.ID = PaymentTracker.GetNextAvailPTID();
			// The supplement number is either stamped with the tracker's current one or kept from
			// the old activity, so the supplement in which the deletion happened can be preserved.
			newItemAct.SupplementNum = updateSupplementNum
				? PaymentTracker.SupplementNum
				: oldItemAct.SupplementNum;
			// orders maps old sibling order to new order; without an entry the copied old order is
			// kept.
			if (orders.TryGetValue(oldItemAct.Order, out var newOrder))
			{
				newItemAct.Order = newOrder;
			}
			newItem.Items.Add(newItemAct);
		}

		private void TransferDeletedItems(IPaymentTrackerDoc oldPT)
		{
			// Find deleted items in the old worksheet.
			// Place them in the worksheet as the last items in their appropriate order, preserving the supplement number in which the item was deleted.
			// This assumes an item is only deleted once, in the supplement when the deletion was first noticed.

			foreach (IPTHeaderDoc oldHeader in oldPT.Worksheet.Items)
			{
				// The order map is built at most once per old header, and only if that header has
				// a deleted activity; newHeader is reset per old header and newItem per old item.
				Dictionary<int, int> orders = null;
				IPTHeaderDoc newHeader = null;
				foreach (IPTItemDoc oldItem in oldHeader.Items)
				{
					IPTItemDoc newItem = null;
					foreach (IPTItemActDoc oldItemAct in oldItem.Items)
					{
						if (oldItemAct.Deleted)
						{
							if (orders == null)
							{
								orders = GetNewOrderHash(oldHeader);
							}

							// Passing false keeps each deleted activity's original supplement
							// number.
							AddDeletedItem(oldHeader, oldItem, oldItemAct, ref newHeader, ref newItem, false, orders);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as the forcing overload with forceGeneration false.
		/// </summary>
		public bool GenerateDataIfNecessary(out bool changed)
		{
			return GenerateDataIfNecessary(false, out changed);
		}

		/// <summary>
		/// Returns true when the worksheet was regenerated; changed reports whether the merge found
		/// differences, or true on first generation. The lock keeps two callers from rebuilding
		/// PaymentTracker and _ws at once.
		/// </summary>
		public bool GenerateDataIfNecessary(bool forceGeneration, out bool changed)
		{
			lock (GenerateDataLockObject)
			{
				changed = false;
				// Cleared because room generation refills this map on every run.
				_optionalOldHeaderNames.Clear();
				// A tracker never generated before is built directly, with no old data to merge
				// and without the coverage checks below.
				if (PaymentTracker.LastGenerated == null)
				{
					PaymentTracker.SetFlagsForNew();
					GenerateData();
					changed = true;
					return true;
				}

				// Ensure the deducts are filled.
				FillDeducts();

				// Even if this triggers, the purpose of calling this is to add any new coverages to the projjobfileinfo, we need the new cov when inserting items below otherwise the item will be lost. 
				CheckForMissingCovs();
				CheckForNewCoveragesAddIfNeccessary();

				DateTime? oldDate = _estData.Estimate.PaymentTracker.LastGenerated;

				// Regenerates when forced, when the tracker is flagged as changed, when the last
				// generation predates the estimate's status change or lies in the future, or
				// whenever the estimate is in progress.
				if (forceGeneration || _estData.PaymentTrackerChanged || oldDate < _estData.Estimate.Info.DateTimeStatusChanged || oldDate > DateTime.Now || _estData.Estimate.Info.Status == ProjectStatus.InProgress)
				{
					// The current tracker is copied aside as oldPt before PaymentTracker is
					// replaced by an empty document, so the merge can compare against it.
					IPaymentTrackerDoc oldPt = _estData.CreateNewPaymentTrackerDoc();
					PaymentTracker.CopyTo(oldPt);
					PaymentTracker = _estData.CreateNewPaymentTrackerDoc();

					// Ensure last upgrade settings are persisted when supplement worksheet is created.
					PTPaymentsDocExtensions.CopyTo(oldPt.Payments, PaymentTracker.Payments);

					// Generation writes through _ws, so it must point at the new worksheet before
					// GenerateData runs.
					_ws = PaymentTracker.Worksheet;
					PaymentTracker.SupplementNum = oldPt.SupplementNum;
					// The ID counter is seeded from the old payment snapshots and group receipts
					// before GenerateData starts handing out IDs.
					PaymentTracker.LastPTID = GetHighestLastPTID(oldPt);
					// Carrying the coverage split over keeps group-by-coverage generation from
					// rebuilding it from project defaults.
					PaymentTracker.GroupByRoomCoverageIDs =
						oldPt.GroupByRoomCoverageIDs;
					PaymentTracker.GroupByCategoryCoverageIDs =
						oldPt.GroupByCategoryCoverageIDs;
					bool supplementNumberIncremented = false;
					// The supplement number is raised tentatively; if the merge reports no change
					// it is lowered again, so it only advances when regenerated data differs from
					// the old.
					if (ShouldSupplementNumberBeIncremented(oldPt))
					{
						PaymentTracker.SupplementNum += 1;
						supplementNumberIncremented = true;
					}

					PaymentTracker.SetFlagsFromExisting(oldPt);
					GenerateData();
					MergeDataFromOld(oldPt, supplementNumberIncremented, out changed);
					if (supplementNumberIncremented)
					{
						if (!changed)
						{
							PaymentTracker.SupplementNum -= 1;
						}
						else
						{
							AssignPreviousInformation(oldPt,
								PaymentTracker);
						}
					}

					// The result is copied into the estimate's stored tracker and PaymentTracker
					// and _ws are pointed back at it, so later edits land in the stored document.
					PaymentTracker.CopyTo(_estData.Estimate.PaymentTracker);
					PaymentTracker = _estData.Estimate.PaymentTracker;
					PaymentTracker.RemoveOrphanedExtFiles();
					_ws = PaymentTracker.Worksheet;
					return true;
				}
			}

			// No regeneration was needed; changed stays false.
			return false;
		}

		/// <summary>
		/// Finds the largest ID in use across payment snapshots, searched recursively, and group
		/// receipts, starting from 1. Example: snapshot LastPTID 40, a nested snapshot 55 and a
		/// receipt ID 60 give 60; with no payments or receipts the result is 1.
		/// </summary>
		private int GetHighestLastPTID(IPaymentTrackerDoc oldPt)
		{
			int result = 1;

			foreach (IPTPaymentDoc iPayment in oldPt.Payments.Items)
			{
				if (iPayment.PaymentTrackerSnapShot.LastPTID > result)
				{
					result = iPayment.PaymentTrackerSnapShot.LastPTID;
				}

				int subresult = GetHighestLastPTID(iPayment.PaymentTrackerSnapShot);
				if (subresult > result)
				{
					result = subresult;
				}
			}

			foreach (IPTGroupReceiptGroupDoc iGroup in oldPt.GroupReceipts.Items)
			{
				foreach (IPTGroupReceiptDoc iReceipt in iGroup.Items)
				{
					if (iReceipt.ID > result)
					{
						result = iReceipt.ID;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Works on the estimate's stored tracker: any worksheet item with coverage ID 0 is moved
		/// to coverage 1.
		/// </summary>
		private void CheckForMissingCovs()
		{
			foreach (IPTHeaderDoc header in _estData.Estimate.PaymentTracker.Worksheet.Items)
			{
				// Loop through the items. Verify each item's coverage is > 0. Set it to >=1 = default coverage.
				foreach (IPTItemDoc item in header.Items)
				{
					if (item.CoverageID == 0)
					{
						item.CoverageID = 1;
					}
				}
			}
		}

		/// <summary>
		/// Tax rate and coverage apply-to are set first because item generation reads them;
		/// LastGenerated is stamped last and is what GenerateDataIfNecessary compares dates
		/// against.
		/// </summary>
		private void GenerateData()
		{
			SetDefTaxRate();
			SetCoverageApplyTo();

			if (PaymentTracker.GroupByCoverage)
			{
				GenerateDataForGroupByCoverage();
			}
			else if (PaymentTracker.Type == PaymentTrackerType.ByCategory)
			{
				GenerateDataByCategory(null);
			}
			else
			{
				GenerateDataByRoom((List<int>)null);
			}

			PaymentTracker.PayActRepCost = _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.PayActualRepCost);
			FillPermitsAndFees();
			FillLumpSalvage();
			FillDeducts();
			FillGlobals();
			PaymentTracker.LastGenerated = DateTime.Now;
		}

		/// <summary>
		/// Appends coverages that are in neither the room list nor the category list. A project
		/// default flag set to true sends that coverage type to category grouping, false sends it
		/// to room grouping; other coverage types are ignored. Example: a new Contents coverage 3
		/// with PaymentTrackerGroupByContentsCategory true is appended to the category list. A list
		/// is only replaced when something was added.
		/// </summary>
		private void CheckForNewCoveragesAddIfNeccessary()
		{
			IProjectDefaultsDoc projectDefaultsDoc = _estData.GetGeneralDataProvider().GetProjectDefaultsDoc();
			bool structurePlacement = !projectDefaultsDoc.PaymentTrackerGroupByStructuralCategory;
			bool otherStructurePlacement = !projectDefaultsDoc.PaymentTrackerGroupByOtherStructuresCategory;
			bool contentsPlacement = !projectDefaultsDoc.PaymentTrackerGroupByContentsCategory;
			List<int> roomIDs = PaymentTracker.GroupByRoomCoverageIDs.ToList();
			List<int> catIDs = PaymentTracker.GroupByCategoryCoverageIDs.ToList();

			Dictionary<int, PaymentTrackerType> newCovs = new Dictionary<int, PaymentTrackerType>();
			foreach (ICoverageDoc cov in _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
			{
				CovBaseType type = cov.Type;
				int covID = cov.ID;
				switch (type)
				{
					case CovBaseType.Structural:
						if (!roomIDs.Contains(covID) && !catIDs.Contains(covID))
						{
							newCovs.Add(covID, structurePlacement ? PaymentTrackerType.ByRoom : PaymentTrackerType.ByCategory);
						}
						break;
					case CovBaseType.OtherStructures:
						if (!roomIDs.Contains(covID) && !catIDs.Contains(covID))
						{
							newCovs.Add(covID, otherStructurePlacement ? PaymentTrackerType.ByRoom : PaymentTrackerType.ByCategory);
						}
						break;
					case CovBaseType.Contents:
						if (!roomIDs.Contains(covID) && !catIDs.Contains(covID))
						{
							newCovs.Add(covID, contentsPlacement ? PaymentTrackerType.ByRoom : PaymentTrackerType.ByCategory);
						}
						break;
				}
			}

			List<int> newRoomCovs = newCovs
				.Where(x => x.Value == PaymentTrackerType.ByRoom)
				.Select(pair => pair.Key)
				.ToList();
			if (newRoomCovs.Any())
			{
				roomIDs.AddRange(newRoomCovs);
				PaymentTracker.GroupByRoomCoverageIDs = new ReadOnlyList<int>(roomIDs);
			}

			List<int> newCatCovs = newCovs
				.Where(x => x.Value == PaymentTrackerType.ByCategory)
				.Select(pair => pair.Key)
				.ToList();
			if (newCatCovs.Any())
			{
				catIDs.AddRange(newCatCovs);
				PaymentTracker.GroupByCategoryCoverageIDs = new ReadOnlyList<int>(catIDs);
			}
		}

		/// <summary>
		/// When neither list holds any coverage, both are built from project defaults with the same
		/// placement rule as CheckForNewCoveragesAddIfNeccessary; otherwise the stored lists are
		/// used as they are.
		/// </summary>
		private void GenerateDataForGroupByCoverage()
		{
			if (PaymentTracker.GroupByCategoryCoverageIDs.Count == 0 &&
			    PaymentTracker.GroupByRoomCoverageIDs.Count == 0)
			{
				IProjectDefaultsDoc projectDefaultsDoc = _estData.GetGeneralDataProvider().GetProjectDefaultsDoc();
				bool structurePlacement =
					!projectDefaultsDoc.PaymentTrackerGroupByStructuralCategory;
				bool otherStructurePlacement =
					!projectDefaultsDoc.PaymentTrackerGroupByOtherStructuresCategory;
				bool contentsPlacement =
					!projectDefaultsDoc.PaymentTrackerGroupByContentsCategory;
				Dictionary<int, PaymentTrackerType> newCovs = new Dictionary<int, PaymentTrackerType>();

				foreach (ICoverageDoc cov in _estData
					.Estimate
					.Adm
					.CoverageLossInfo
					.Coverages
					.GetList(true))
				{
					CovBaseType type = cov.Type;
					int covID = cov.ID;
					switch (type)
					{
						case CovBaseType.Structural:
							if (!newCovs.ContainsKey(covID))
							{
								newCovs.Add(covID,
									structurePlacement
										? PaymentTrackerType.ByRoom
										: PaymentTrackerType.ByCategory);
							}

							break;
						case CovBaseType.OtherStructures:
							if (!newCovs.ContainsKey(covID))
							{
								newCovs.Add(covID,
									otherStructurePlacement
										? PaymentTrackerType.ByRoom
										: PaymentTrackerType.ByCategory);
							}

							break;
						case CovBaseType.Contents:
							if (!newCovs.ContainsKey(covID))
							{
								newCovs.Add(covID,
									contentsPlacement
										? PaymentTrackerType.ByRoom
										: PaymentTrackerType.ByCategory);
							}

							break;
					}
				}

				List<int> roomIDs = newCovs
					.Where(x => x.Value == PaymentTrackerType.ByRoom)
					.Select(pair => pair.Key)
					.ToList();
				List<int> catIDs = newCovs
					.Where(x => x.Value == PaymentTrackerType.ByCategory)
					.Select(pair => pair.Key)
					.ToList();
				PaymentTracker.GroupByRoomCoverageIDs = new ReadOnlyList<int>(roomIDs);
				PaymentTracker.GroupByCategoryCoverageIDs = new ReadOnlyList<int>(catIDs);
			}

			GenerateDataForGroupByCoverage(PaymentTracker.GroupByRoomCoverageIDs.ToList(),
				PaymentTracker.GroupByCategoryCoverageIDs.ToList());
		}

		/// <summary>
		/// Category headers are appended to the worksheet before room headers. Both calls set
		/// PaymentTracker.Type, so it ends as ByRoom.
		/// </summary>
		private void GenerateDataForGroupByCoverage(List<int> groupByRoomIDs, List<int> groupByCatIDs)
		{
			GenerateDataByCategory(groupByCatIDs);
			GenerateDataByRoom(groupByRoomIDs);
		}

		/// <summary>
		/// Rebuilds the map from coverage ID to how report totals apply that coverage.
		/// </summary>
		private void SetCoverageApplyTo()
		{
			_covApplyTo.Clear();
			ICoveragesDoc covs = EstData.Estimate.Adm.CoverageLossInfo.Coverages;
			ReportTotals totals = ProjAmts.ReportTots;
			foreach (ICoverageDoc cov in covs.GetList(true))
			{
				CovApplyTo applyTo = totals.GetCoverageApplyTo(cov);
				_covApplyTo.Add(cov.ID, applyTo);
			}
		}

		/// <summary>
		/// Walks the summary items in the order LaborMinimumVirtualizor returns them and adds one
		/// item per included summary item under a header for its category; coverageIDs null means
		/// no coverage filter.
		/// </summary>
		private void GenerateDataByCategory(List<int> coverageIDs)
		{
			string category = string.Empty;
			IPTHeaderDoc header = null;
			int currentSiblingAssignment = 0;
			bool sameOrderAsPreviousItem = false;
			// Labor minimum items are always kept; completely excluded items, and under
			// _isBraveBex items fully marked for replacement, are skipped. Each skip fetches the
			// next summary item and uses continue, which in this do-while re-enters the body while
			// it is non-null.
			if (LaborMinimumVirtualizor.GetFirstSum(null, null, null, null, SumType.All, out ISumItemDoc sumItem) && sumItem != null)
			{
				do
				{
					// Should the summary item be included on the worksheet?
					if (LaborMinimumVirtualizor.IsSumItemLaborMinimum(sumItem.ID, out int masterSumID))
					{
						// Labor minimum items are always included
					}
					else if (_estData.IsSummaryItemCompletelyExcluded(null, sumItem.ID))
					{
						if (LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out sumItem) && sumItem != null)
						{
							continue;
						}

						break;
					}
					else if (_isBraveBex && _estData.IsSummaryItemCompleteMarkedForReplacement(sumItem.ID))
					{
						if (LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out sumItem) && sumItem != null)
						{
							continue;
						}

						break;
					}

					if (coverageIDs != null && coverageIDs.Contains(sumItem.CoverageID) == false)
					{
						if (LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out sumItem) && sumItem != null)
						{
							continue;
						}

						break;
					}

					// Create a new category header and item, if necessary
					if (sumItem.Cat != category)
					{
						header = GenerateNewCategoryHeader(sumItem.Cat);

						category = sumItem.Cat;

						currentSiblingAssignment = 0;
						sameOrderAsPreviousItem = false;
					}

					// Create the new item
					IPTItemDoc item = header.CreateItem();
					item.ID = PaymentTracker.GetNextAvailPTID();
					item.RefID = sumItem.ID;
					int covID = sumItem.CoverageID;
					item.CoverageID = covID;
					item.SubCoverage = sumItem.SublimitCoverage;
					item.IsMIL = sumItem.IsFromMIL();
					string itemNotes = string.Empty;
					int itemNotesCount = 0;


					// Labor minimum items record their master summary ID and are never flagged as
					// direct replacement.
					bool markedAsDirectRep;
					if (LaborMinimumVirtualizor.IsSumItemLaborMinimum(sumItem.ID, out int masterSumIDRef))
					{
						item.RefLabMinID = masterSumIDRef;
						markedAsDirectRep = false;
					}
					else
					{
						markedAsDirectRep = _estData.IsSummaryItemCompleteMarkedForReplacement(sumItem.ID);
					}

					item.Cat = sumItem.Cat;
					item.Sel = sumItem.Sel;
					item.Desc = sumItem.Desc;
					item.Unit = sumItem.Unit;
					item.Notes = itemNotes;
					item.NotesCount = itemNotesCount;

					// Create the item activities
					ISumActivitiesDoc sumActivities = sumItem.SumActivities;
					bool hasActivities = false;
					// One activity per summary activity that has distributed amounts; activities
					// without distribution are left out.
					foreach (ISumActivityDoc sumAct in sumActivities.Items)
					{
						ItemDistributed itemDistributed = ProjAmts.ItemDistributedAmounts.GetSumInfo(sumItem.ID, sumAct.Act);
						if (itemDistributed == null)
						{
							// Item must not be distributed.
							continue;
						}

						IPTItemActDoc act = item.CreateItem();
						act.Act = sumAct.Act;
						act.Order = currentSiblingAssignment;
						act.IsPWI = sumItem.PaidIfIncurred;
						act.IsDirectReplacement = markedAsDirectRep;

						FillPTItemActFromItemDist(act,
							itemDistributed, covID);
						act.ID = PaymentTracker.GetNextAvailPTID();
						// The default contents tax rate is applied only to taxable items and only
						// when it is nonzero.
						if (sumItem.Taxable)
						{
							if (SysMath.CompareDoubles(_defContentsTaxRate, 0) != 0)
							{
								act.ARCTax = _defContentsTaxRate;
							}
						}

						item.Items.Add(act);
						hasActivities = true;
					}

					// An item with no distributed activity is not added to its header.
					if (hasActivities)
					{
						header.Items.Add(item);
					}

					// Order assignment pairs an item with the next one when
					// ShouldItemsBeInSameOrder holds, and caps a pair at two. Example: A(+), A(-),
					// B gives orders 0, 0, 1; A(+), A(-), A(+) gives 0, 0, 1.
					if (!LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out ISumItemDoc nextSumItem))
					{
						nextSumItem = null;
					}
					if (nextSumItem != null)
					{
						if (sameOrderAsPreviousItem == false)
						{
							if (ShouldItemsBeInSameOrder(sumItem, nextSumItem))
							{
								sameOrderAsPreviousItem = true;
							}
							else
							{
								currentSiblingAssignment += 1;
							}
						}
						else
						{
							currentSiblingAssignment += 1;
							sameOrderAsPreviousItem = false;
						}
					}

					sumItem = nextSumItem;
				} while (sumItem != null);
			}

			PaymentTracker.Type = PaymentTrackerType.ByCategory;
		}

		/// <summary>
		/// The header's name is built from the category description when the category is found, and
		/// from its code otherwise.
		/// </summary>
		private IPTHeaderDoc GenerateNewCategoryHeader(string cat)
		{
			IPTHeaderDoc result = _ws.CreateItem();
			result.ID = PaymentTracker.GetNextAvailPTID();
			PaymentTracker.Worksheet.Items.Add(result);
			if (LaborMinimumVirtualizor.Get(cat, out ICategoryDoc category) && category != null)
			{
				result.Name = _estData.GetGeneralDataProvider().GetTranslator().CatDescToDisplay(cat,
					category.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
			}
			else
			{
				result.Name = _estData.GetGeneralDataProvider().GetTranslator().CatCodeToDisplay(cat,
					EstData.Estimate.EmbeddedPL.NonEnglishBased);
			}

			return result;
		}

		/// <summary>
		/// Builds room headers from the root group down, then runs the code upgrade ID replacement
		/// and replacement cost step once all room headers exist.
		/// </summary>
		private void GenerateDataByRoom(List<int> coverageIDs)
		{
			IGroupingDoc group = _estData.Estimate.RootGroup;
			GenerateDataByRoom(group, coverageIDs);
			PaymentTrackerDocExtensions.ReplaceCodeUpgradeIDs(_ws, CodeUpgradeItemsMatching);
			SetModifiedReplacementCostForMostExpensiveUpgradeItems();
		}

		/// <summary>
		/// Depth first: a group's header, if any, comes before its children's headers. A header is
		/// made only when the group holds summary references that pass the coverage filter.
		/// </summary>
		private void GenerateDataByRoom(IGroupingDoc grp, List<int> coverageIDs)
		{
			if (GroupSummaryRefItemsExist(grp, coverageIDs))
			{
				IPTHeaderDoc header = _ws.CreateItem();
				header.ID = PaymentTracker.GetNextAvailPTID();
				string fullPath = LaborMinimumVirtualizor.BuildGroupPath(grp.ID, true, false, "  -  ");
				string oldFullPath = LaborMinimumVirtualizor.BuildGroupPath(grp.ID, false, false, "  -  ");
				header.Name = fullPath;

				// When the two built paths differ, the new path is mapped to the old one so
				// AddDeletedItem can match headers saved under the old name.
				if (oldFullPath != fullPath && !_optionalOldHeaderNames.ContainsKey(fullPath))
				{
					_optionalOldHeaderNames.Add(fullPath, oldFullPath);
				}

				_ws.Items.Add(header);
				AddRoomItems(grp, header, coverageIDs);
			}

			if (LaborMinimumVirtualizor.GetFirstChild(grp, out IGroupingDoc nextGroup) && nextGroup != null)
			{
				do
				{
					GenerateDataByRoom(nextGroup, coverageIDs);
				} while (LaborMinimumVirtualizor.GetNextChild(grp, ref nextGroup) && nextGroup != null);
			}

			PaymentTracker.Type = PaymentTrackerType.ByRoom;
		}

		/// <summary>
		/// Without a filter, any summary reference counts. With a filter, returns true at the first
		/// reference whose summary item has a listed coverage, and false at once if a reference's
		/// summary item cannot be found.
		/// </summary>
		private bool GroupSummaryRefItemsExist(IGroupingDoc grp, List<int> coverageIDs)
		{
			if (grp.Items.SummaryRefItemsExist())
			{
				if (coverageIDs == null)
				{
					return true;
				}

				foreach (IItemDoc item in grp.Items.Items)
				{
					if (item.GetSummaryRef(out IItemSummaryRefDoc sumRef))
					{
						int sumRefID = sumRef.SumRef;
						if (!LaborMinimumVirtualizor.Get(sumRefID, out ISumItemDoc sumItem))
						{
							return false;
						}

						int covID = sumItem.CoverageID;
						if (coverageIDs.Contains(covID))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Walks the group's items by index. Only summary references that accumulate, and under
		/// _isBraveBex are not marked for replacement, are added, yet every item, added or not,
		/// takes part in the sibling order pairing used in GenerateDataByCategory.
		/// </summary>
		private void AddRoomItems(IGroupingDoc grp, IPTHeaderDoc ptHeader, List<int> coverageIDs)
		{
			IItemsDoc items = grp.Items;

			IItemDoc item = items.Items.FirstOrDefault();
			int currentSiblingAssignment = 0;
			bool sameOrderAsPreviousItem = false;
			for (int i = 0; item != null;)
			{
				if (item.Type == ItemDocType.SummaryRef && _estData.LIN_DoesItemAccumulate(item.Availability, item.ID, false))
				{
					if (!_isBraveBex || !item.MarkedForReplacement)
					{
						AddRoomItem(ptHeader, item, grp, currentSiblingAssignment, coverageIDs);
					}
				}

				// The index is advanced before the lookup, and the loop ends when no item exists
				// at it.
				IItemDoc nextItem = items.Items.ElementAtOrDefault(++i);
				if (nextItem != null)
				{
					if (sameOrderAsPreviousItem == false)
					{
						if (ShouldItemsBeInSameOrder(item, nextItem))
						{
							sameOrderAsPreviousItem = true;
						}
						else
						{
							currentSiblingAssignment += 1;
						}
					}
					else
					{
						currentSiblingAssignment += 1;
						sameOrderAsPreviousItem = false;
					}
				}

				item = nextItem;
			}
		}

		/// <summary>
		/// Resolves both line items to their summary items; if either cannot be resolved they are
		/// not paired.
		/// </summary>
		private bool ShouldItemsBeInSameOrder(IItemDoc item, IItemDoc nextItem)
		{
			if (LaborMinimumVirtualizor.Get(LaborMinimumVirtualizor.GetSumIDFromLinID(item.ID), out ISumItemDoc sumItem)
					&& sumItem != null
					&& LaborMinimumVirtualizor.Get(LaborMinimumVirtualizor.GetSumIDFromLinID(nextItem.ID),
						out ISumItemDoc nextSumItem)
					&& nextSumItem != null
				)
			{
				return ShouldItemsBeInSameOrder(sumItem, nextSumItem);
			}

			return false;
		}

		/// <summary>
		/// Two summary items pair when Cat, Sel and Desc match and one Act is "+" and the other
		/// "-". Example: "+" then "-" pairs; "+" then "+", or any other Act, does not.
		/// </summary>
		private static bool ShouldItemsBeInSameOrder(ISumItemDoc sumItem, ISumItemDoc nextSumItem)
		{
			if (sumItem.Cat != nextSumItem.Cat
			    || sumItem.Sel != nextSumItem.Sel
			    || sumItem.Desc != nextSumItem.Desc)
			{
				return false;
			}

			if (sumItem.Act != "+" && sumItem.Act != "-")
			{
				return false;
			}

			if (nextSumItem.Act != "+" && nextSumItem.Act != "-")
			{
				return false;
			}

			if (sumItem.Act == nextSumItem.Act)
			{
				return false;
			}

			return true;
		}
	}
}
