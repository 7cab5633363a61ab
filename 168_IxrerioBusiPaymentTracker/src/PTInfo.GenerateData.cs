/*
 * Builds a payment tracker worksheet from estimate data, grouped either by category from summary
 * items or by room from the grouping tree, then copies permits, salvage, deductible and rate
 * totals into the tracker. The default contents tax rate and the per-coverage apply-to map are
 * cached first, because every activity record reads them while it is filled by
 * FillPTItemActFromItemDist. Each tracker item gets one activity per summary activity that has
 * distributed amounts, and is dropped if it has none. An Order counter lets an adjacent "+"/"-"
 * pair of otherwise identical items share one order value. Room mode also records upgrade items
 * and later adds replaced costs onto the chosen upgrade item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.PaymentTracker
{
	public partial class PTInfo
	{
		/// <summary>
		/// SetDefTaxRate and SetCoverageApplyTo must run before either generator, since the item
		/// loops read _defContentsTaxRate and FillPTItemActFromItemDist reads _covApplyTo; the
		/// totals fills run after the items, and LastGenerated is stamped last.
		/// </summary>
		private void GenerateData(PaymentTrackerType ptType)
		{
			SetDefTaxRate();
            SetCoverageApplyTo();

			// Any type other than ByCategory, including unexpected values, builds the room layout.
			if (ptType == PaymentTrackerType.ByCategory) {
				GenerateDataByCategory();
			}
			else {
				GenerateDataByRoom();
			}
			PaymentTracker.PayActRepCost = _estData.Xm8State.IsAvailable(AvailableEnum.PayActualRepCost);
			FillPermitsAndFees();
			FillLumpSalvage();
			FillDeducts();
			FillGlobals();
			PaymentTracker.LastGenerated = new XWDateTime(true, SaveFormat.DateTime);
		}

        /// <summary>
        /// Rebuilds the coverage-ID to apply-to map from the report totals; clearing first means no
        /// entry from an earlier generation survives.
        /// </summary>
        private void SetCoverageApplyTo()
        {
            _covApplyTo.Clear();
            CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc cov;
            if (covs.GetFirst(true, out cov) && cov != null) {
                ReportTotals reportTotals = ProjAmts.ReportTots;
                do {
                    CovApplyTo covApplyTo = reportTotals.GetCoverageApplyTo(cov);
                    _covApplyTo.Add(cov.ID, covApplyTo);
                } while (covs.GetNext(true, ref cov));
            }
        }

		/// <summary>
		/// Headers are opened whenever the category changes from the previous summary item, so a
		/// category that reappears after another one gets a second header rather than joining the
		/// first.
		/// </summary>
		private void GenerateDataByCategory()
		{
			SumItemDoc sumItem;
			string lastCategory = string.Empty;
			PTHeaderDoc ptHeader = null;
			int ptItemActOrder = 0;
			bool hasMultipleActsPerItem = false;
			int labMinID;

			// The loop ends when GetNextSum fails or yields null, whether reached from the skip
			// branch or the normal advance at the bottom.
			if (LaborMinimumVirtualizor.GetFirstSum(null, null, null, null, SumType.All, out sumItem) && sumItem != null) {
				while (true) {
					// Labor minimum items are never skipped by the exclusion test; only ordinary
					// summary items that are fully excluded, or fully marked for replacement when
					// _isBraveBex is set, are passed over.
					if (!LaborMinimumVirtualizor.IsSumItemLaborMinimum(sumItem.ID, out labMinID)) {
						// A skipped item advances the cursor itself, so the order counter and
						// pairing flag are not touched for it.
						if (_estData.IsSummaryItemCompletelyExcluded(null, sumItem.ID) ||
						    (_isBraveBex && _estData.IsSummaryItemCompleteMarkedForReplacement(sumItem.ID))) {
							if (!LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out sumItem)) {
								break;
							}
							if (sumItem != null) {
								continue;
							}
							break;
						}
					}
					// Order and the pairing flag restart for each new header, so Order values
					// count from 0 within a category.
					if (sumItem.Cat != lastCategory) {
						ptHeader = GenerateNewCategoryHeader(sumItem.Cat);
						lastCategory = sumItem.Cat;
						ptItemActOrder = 0;
						hasMultipleActsPerItem = false;
					}
					var ptItem = new PTItemDoc();
					ptItem.ID = PaymentTracker.NextAvailPTID;
					ptItem.RefID = sumItem.ID;
					int coverageID = sumItem.CoverageID;
					ptItem.CoverageID = coverageID;
					ptItem.SubCoverage = sumItem.SublimitCoverage;
					ptItem.IsMIL = sumItem.IsFromMIL;
					var notes = string.Empty;
					var notesCount = 0;
					bool replacementItem;
					// Labor minimum items keep their labor minimum ID and are never flagged as
					// direct replacements.
					if (LaborMinimumVirtualizor.IsSumItemLaborMinimum(sumItem.ID, out labMinID)) {
						ptItem.RefLabMinID = labMinID;
						replacementItem = false;
					}
					else {
						replacementItem = _estData.IsSummaryItemCompleteMarkedForReplacement(sumItem.ID);
					}
					ptItem.Cat = sumItem.Cat;
					ptItem.Sel = sumItem.Sel;
					ptItem.Desc = sumItem.Desc;
					ptItem.Unit = sumItem.Unit;
					// Category mode leaves notes empty; only room mode fills them through
					// GetNotesForItem.
					ptItem.Notes = notes;
					ptItem.NotesCount = notesCount;

					SumActivitiesDoc sumActs = sumItem.SumActivities;
					bool actotsExist = false;
					SumActivityDoc sumAct;
					// Activities with no distributed amounts for this summary item are skipped, so
					// an item may carry fewer activities than its summary has.
					if (sumActs.GetFirst(out sumAct)) {
						do {
							ItemDistributed itemDist = ProjAmts.ItemDistributedAmounts.GetSumInfo(sumItem.ID, sumAct.Act);
							if (itemDist != null) {
								var ptItemAct = new PTItemActDoc();
								ptItemAct.Act = sumAct.Act;
								ptItemAct.Order = ptItemActOrder;
								ptItemAct.IsPWI = sumItem.PaidIfIncurred;
								ptItemAct.IsDirectReplacement = replacementItem;
								FillPTItemActFromItemDist(ptItemAct, itemDist, coverageID);
								ptItemAct.ID = PaymentTracker.NextAvailPTID;
								// The default contents rate is copied to ARCTax only when the
								// activity has nonzero sales tax and a positive rate was found.
								if (!ptItemAct.SalesTax.Equals(0) && _defContentsTaxRate > 0) {
									ptItemAct.ARCTax = _defContentsTaxRate;
								}
								ptItem.Add(ptItemAct);
								actotsExist = true;
							}
						} while (sumActs.GetNext(ref sumAct));
					}
					// An item without any filled activity is never attached to the header.
					if (actotsExist) {
						ptHeader.Add(ptItem);
					}
				    SumItemDoc nextSumItem;
				    if (!LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out nextSumItem) || nextSumItem == null) {
				        break;
				    }
				    // Pairing trace: for A(+), B(-), C(+) with equal category, selection and
				    // description, A to B sets the flag and keeps Order 0, so B also gets 0; B to
				    // C sees the flag, bumps Order to 1 and clears it, so a pair never grows to
				    // three.
				    if (!hasMultipleActsPerItem) {
				        if (ShouldItemsBeInSameOrder(sumItem, nextSumItem)) {
				            hasMultipleActsPerItem = true;
				        }
				        else {
				            ptItemActOrder++;
				        }
				    }
				    else {
				        ptItemActOrder++;
				        hasMultipleActsPerItem = false;
				    }
				    // The next item is copied into the existing sumItem reference, which is then
				    // the cursor for the next GetNextSum call.
				    sumItem.CloneReferenceFrom(nextSumItem);
				}
			}
            PaymentTracker.Type = PaymentTrackerType.ByCategory;
        }

		/// <summary>
		/// Adds the new header to the worksheet at once, named from the category description when
		/// the category is found, otherwise from the bare code.
		/// </summary>
		private PTHeaderDoc GenerateNewCategoryHeader(string cat)
		{
			var ptHeader = new PTHeaderDoc();
			ptHeader.ID = PaymentTracker.NextAvailPTID;
			PaymentTracker.Worksheet.Add(ptHeader);
			CategoryDoc category;
			if (LaborMinimumVirtualizor.Get(cat, out category) && category != null) {
				ptHeader.Name = _estData.Xm8State.Translator.CatDescToDisplay(cat, category.Desc);
			}
			else {
				ptHeader.Name = _estData.Xm8State.Translator.CatCodeToDisplay(cat);
			}

			return ptHeader;
		}

        /// <summary>
        /// After the tree walk, ReplaceCodeUpgradeIDs uses the item-to-tracker ID pairs gathered by
        /// AddRoomItem, and only then are upgrade costs computed from the ReplacedBy lists.
        /// </summary>
        private void GenerateDataByRoom()
        {
            var grp = _estData.RootGroup;
            GenerateDataByRoom(grp);
            
            PaymentTrackerDoc.ReplaceCodeUpgradeIDs(_ws, CodeUpgradeItemsMatching);
            SetModifiedReplacementCostForMostExpensiveUpgradeItems();
        }

		/// <summary>
		/// Depth-first pre-order walk: a group's header is added before its children's, so
		/// worksheet order follows tree order; groups without summary reference items get no header
		/// but their children are still visited.
		/// </summary>
		private void GenerateDataByRoom([NotNull] GroupingDoc grp)
		{
			if (grp.SummaryRefItemsExist) {
				var ptHeader = new PTHeaderDoc();
				ptHeader.ID = PaymentTracker.NextAvailPTID;
				var name = LaborMinimumVirtualizor.BuildGroupPath(grp.ID, true, false, "  -  ");
				var oldName = LaborMinimumVirtualizor.BuildGroupPath(grp.ID, false, false, "  -  ");
				ptHeader.Name = name;
				// Keeps the alternate path built with the second flag false for a header name,
				// only when it differs, and the first mapping for a given name wins.
				if (!oldName.Equals(name) && !_optionalOldHeaderNames.ContainsKey(name)) {
					_optionalOldHeaderNames.Add(name, oldName);
				}
				// The header stays in the worksheet even if AddRoomItem later removes every item
				// it adds.
				_ws.Add(ptHeader);
				AddRoomItems(grp, ptHeader);
			}
			GroupingDoc childGrp;
			if (LaborMinimumVirtualizor.GetFirstChild(grp, out childGrp) && childGrp != null) {
				do {
					GenerateDataByRoom(childGrp);
				} while (LaborMinimumVirtualizor.GetNextChild(grp, ref childGrp) && childGrp != null);
			}
			PaymentTracker.Type = PaymentTrackerType.ByRoom;
		}

		/// <summary>
		/// Uses the same "+"/"-" pairing as category mode, but over line items; items that are
		/// filtered out still advance the order counter.
		/// </summary>
		private void AddRoomItems([NotNull] GroupingDoc grp, PTHeaderDoc ptHeader)
		{
			ItemsDoc items = grp.Items;
			ItemDoc item;
			int itemOrder = 0;
			bool isFirstActSameAsPrevAct = false;

			ItemDoc nextItem;
			if (items.GetFirst(out item)) {
				while (true) {
					// Only summary reference items that accumulate are added, and with _isBraveBex
					// set, items marked for replacement are left out.
					if (item.Type == ItemType.SummaryRef && _estData.LIN_DoesItemAccumulate(item.Availability, item.ID)) {
						if (!_isBraveBex || item.MarkedForReplacement == false) {
							AddRoomItem(ptHeader, item, itemOrder);
						}
					}
					if (!items.GetNext(item, out nextItem)) {
						return;
					}
					if (!isFirstActSameAsPrevAct) {
						if (ShouldItemsBeInSameOrder(item, nextItem)) {
							isFirstActSameAsPrevAct = true;
						}
						else {
							itemOrder++;
						}
					}
					else {
						itemOrder++;
						isFirstActSameAsPrevAct = false;
					}
					item.CloneReferenceFrom(nextItem);
				}
			}
		}

		/// <summary>
		/// Resolves both line items to their summary items; if either lookup fails the pair is not
		/// merged and gets separate orders.
		/// </summary>
		private bool ShouldItemsBeInSameOrder([NotNull] ItemDoc item, [NotNull] ItemDoc nextItem)
		{
			SumItemDoc sumItem, nextSumItem;
			if (LaborMinimumVirtualizor.Get(LaborMinimumVirtualizor.GetSumIDFromLinID(item.ID), out sumItem) && sumItem != null &&
			    LaborMinimumVirtualizor.Get(LaborMinimumVirtualizor.GetSumIDFromLinID(nextItem.ID), out nextSumItem) && nextSumItem != null) {
				return ShouldItemsBeInSameOrder(sumItem, nextSumItem);
			}
			return false;
		}

		/// <summary>
		/// True only when category, selection and description match, both activities are "+" or
		/// "-", and they differ: "+" then "-" gives true, "+" then "+" gives false.
		/// </summary>
		private static bool ShouldItemsBeInSameOrder([NotNull] SumItemDoc sumItem, [NotNull] SumItemDoc nextSumItem)
		{
			if (sumItem.Cat != nextSumItem.Cat || sumItem.Sel != nextSumItem.Sel || sumItem.Desc != nextSumItem.Desc) {
				return false;
			}
			if (sumItem.Act != "+" && sumItem.Act != "-") {
				return false;
			}
			if (nextSumItem.Act != "+" && nextSumItem.Act != "-") {
				return false;
			}
			if (sumItem.Act == nextSumItem.Act) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Throws when the line item has no summary reference or its summary item is missing. The
		/// item is added to the header before its activities and removed again at the end if none
		/// survive.
		/// </summary>
		private void AddRoomItem([NotNull] PTHeaderDoc ptHeader, [NotNull] ItemDoc item, int order)
		{
			var ptItem = new PTItemDoc();
			ptItem.RefID = item.ID;
			ptItem.ID = PaymentTracker.NextAvailPTID;
			int labMinID;
			if (LaborMinimumVirtualizor.IsItemLaborMinimum(item.ID, out labMinID)) {
				ptItem.RefLabMinID = labMinID;
			}
			ItemSummaryRefDoc sumRef;
			if (!item.GetSummaryRef(out sumRef)) {
				throw new System.Exception("Line item is not a price type");
			}
			ptItem.LineNumber = sumRef.LineNumber;
			int sumID = sumRef.SumRef;
			SumItemDoc sumItem;
			if (!LaborMinimumVirtualizor.Get(sumID, out sumItem)) {
				throw new System.Exception("Summary item not found");
			}
			// Unlike category mode, the description is expanded per line item using its group,
			// calculation, age, depreciation use and tags.
			_estData.ExpandDesc(item.GrpID, sumItem.Desc, sumRef.Calc, sumRef.Age, sumRef.DepreciationUse, sumRef.Tags, out var desc);
			GetNotesForItem(ptItem.RefID, out var notes, out var notesCount);
			ptItem.Cat = sumItem.Cat;
			ptItem.Sel = sumItem.Sel;
			ptItem.Desc = desc;
			ptItem.Unit = sumItem.Unit;
			int coverageID = sumItem.CoverageID;
			ptItem.CoverageID = coverageID;
			ptItem.SubCoverage = sumItem.SublimitCoverage;
			ptItem.IsMIL = sumItem.IsFromMIL;
			bool replacementItem = item.MarkedForReplacement;
			ptItem.Notes = notes;
			ptItem.NotesCount = notesCount;
			ptHeader.Add(ptItem);

			bool itemActExists = false;
			
			IDRefList replacedByForQuickLook;
			ItemReplacedByType replacedByTypeForQuickLook;
			_estData.QuickLookup.GetReplacedBy(item.ID, out replacedByForQuickLook, out replacedByTypeForQuickLook);
			
			// For upgrade or upgraded items the replace lists are copied and the estimate item ID
			// is paired with the new tracker ID, for ReplaceCodeUpgradeIDs to remap later.
			if (ItemDoc.IsUpgradeItem(item.Availability) || ItemDoc.IsUpgradedItem(replacedByTypeForQuickLook)) {
				ptItem.Availability = item.Availability;
				ptItem.ReplacedByType = replacedByTypeForQuickLook;
				ptItem.Replaces = new IDRefList(item.Replaces);
				ptItem.ReplacedBy = new IDRefList(replacedByForQuickLook);

				CodeUpgradeItemsMatching.Add(item.ID, ptItem.ID);
			}
			
			PTItemActDoc ptPlusAct = null;
			SumActivitiesDoc sumActs = sumItem.SumActivities;
			SumActivityDoc sumAct;
			if (sumActs.GetFirst(out sumAct)) {
				do {
					var ptItemAct = new PTItemActDoc();
					ptItemAct.Act = sumAct.Act;
					ptItemAct.Order = order;
					ptItemAct.IsPWI = sumItem.PaidIfIncurred;
					ptItemAct.IsDirectReplacement = replacementItem;
					// Amounts come per line item here, versus per summary item in category mode.
					ItemDistributed itemDist = ProjAmts.ItemDistributedAmounts.GetLinInfo(item.ID, sumAct.Act);
					if (itemDist != null) {
						FillPTItemActFromItemDist(ptItemAct, itemDist, coverageID);
						if (!ptItemAct.SalesTax.Equals(0) && _defContentsTaxRate > 0) {
							ptItemAct.ARCTax = _defContentsTaxRate;
						}
						// A "+" activity is held back and added after all others, so it ends up
						// last with the latest ID; if several "+" activities exist, only the last
						// one is kept.
						if (ptItemAct.Act == "+") {
							ptPlusAct = ptItemAct;
						}
						else {
							ptItemAct.ID = PaymentTracker.NextAvailPTID;
							ptItem.Add(ptItemAct);
							itemActExists = true;
						}
						// Each filled activity also carries the item's note text.
						ptItemAct.Notes = notes;
					}
				} while (sumActs.GetNext(ref sumAct));
			}

			if (ptPlusAct != null) {
				ptPlusAct.ID = PaymentTracker.NextAvailPTID;
				ptItem.Add(ptPlusAct);
				itemActExists = true;
			}
			if (!itemActExists) {
				ptHeader.Remove(ptItem);
			}
		}

        /// <summary>
        /// Collects up to the item's attachment count of following siblings as note entries,
        /// numbering only the siblings actually found, starting at 1.
        /// </summary>
        public ObservableCollection<QuickEntryNote> GetNotesForItem(int id)
        {
            var ret = new ObservableCollection<QuickEntryNote>();

            ItemDoc item;
            if (EstData.Get(id, out item)) {
                int numNotes = item.GetNumAttachments();
                if (numNotes > 0) {
                    var noteItem = item;
                    int noteCount = 1;
                    while (numNotes > 0) {
                        if (noteItem.GetNextSibling(out noteItem)) {
                            ret.Add(new QuickEntryNote(EstData) 
                                { 
                                    ItemDoc = noteItem,
                                    NoteNumberForDisplay = string.Format("{0}.  ", noteCount++)
                                });
                        }
                        numNotes--;
                    }
                }
            }

            return ret;
        }

		/// <summary>
		/// Builds one text block of the item's attachments, each line as the number,
		/// LINE_NUM_POST_PEND and the note text; numbering advances even when a sibling is not
		/// found, and notesCount is the attachment count, not the lines written.
		/// </summary>
		public void GetNotesForItem(int id, out string notes, out int notesCount)
		{
			notes = string.Empty;
			notesCount = 0;
			ItemDoc item;
			if (EstData.Get(id, out item)) {
				var sb = new StringBuilder();
				int numNotes = item.GetNumAttachments();
				notesCount = numNotes;
				int noteCount = 1;
				if (numNotes > 0) {
					// Siblings are walked from a copy, so item itself stays the owner passed to
					// ExpandNote.
					var noteItem = new ItemDoc();
					noteItem.CloneReferenceFrom(item);
					while (numNotes > 0) {
						if (noteItem.GetNextSibling(out noteItem)) {
							var noteText = string.Empty;
							// Text source by type: note text, image description falling back to
							// the image type when blank, sound description, and empty for anything
							// else.
							switch (noteItem.Type) {
								case ItemType.Note: {
									ItemNoteDoc noteDoc;
									if (noteItem.GetNote(out noteDoc)) {
										noteText = noteDoc.Text;
									}
									break;
								}
								case ItemType.Image: {
									ItemImageDoc noteDoc;
									if (noteItem.GetImage(out noteDoc)) {
										noteText = noteDoc.Desc;
										if (string.IsNullOrWhiteSpace(noteText)) {
											noteText = noteDoc.Type;
										}
									}
									break;
								}
								case ItemType.Sound: {
									ItemSoundDoc noteDoc;
									if (noteItem.GetSound(out noteDoc)) {
										noteText = noteDoc.Desc;
									}
									break;
								}
								default: {
									noteText = string.Empty;
									break;
								}
							}
							// RTF is reduced to plain text and trailing CR/LF removed before note
							// expansion and length checks.
							noteText = RtfParser.PlainTextFromRtf(noteText);
							noteText = noteText.TrimEnd('\r', '\n');
							if (_estData != null) {
								noteText = _estData.ExpandNote(noteText, item);
							}
							// With a limit of 10, a 15-character note becomes its first 10
							// characters plus "...", 13 in all; shorter notes are unchanged.
							if (noteText.Length > 0) {
								bool isTruncated = false;
								var truncatedNotePiece = System.Math.Min(noteText.Length, MAX_DESC_LENGTH);
								if (noteText.Length > MAX_DESC_LENGTH) {
									isTruncated = true;
								}
								noteText = noteText.Substring(0, truncatedNotePiece);
								if (isTruncated) {
									noteText = noteText + "...";
								}
							}
							sb.Append(noteCount.ToString());
							sb.Append(LINE_NUM_POST_PEND);
							sb.Append(noteText);
							// numNotes counts down, so a value above 1 means more attachments
							// follow and a line break is added; none follows the last line.
							if (numNotes > 1) {
								sb.AppendLine();
							}
						}
						numNotes--;
						noteCount++;
					}
				}
				notes = sb.ToString();
			}
		}

		/// <summary>
		/// Missing coverage IDs fall back to the default apply-to value; both supplement fields
		/// take the tracker's current supplement number.
		/// </summary>
		private void FillPTItemActFromItemDist([NotNull] PTItemActDoc ptItemAct, [NotNull] ItemDistributed itemDist, [NotNull] int coverageID)
		{
		    CovApplyTo covApply = _covApplyTo.Keys.Contains(coverageID) ? _covApplyTo[coverageID] : default(CovApplyTo);
			ptItemAct.CovApplyTo = covApply;
			ptItemAct.SupplementNum = PaymentTracker.SupplementNum;
			ptItemAct.AddedOnSupplement = PaymentTracker.SupplementNum;
			ptItemAct.BaseAmount = itemDist.Base;
			ptItemAct.BSCAmount = itemDist.BSCAmount;
			ptItemAct.BSCCode = itemDist.BSCCode;
			ptItemAct.BaseSalesTax = itemDist.Tax;
            ptItemAct.SalesTaxOnBSC = itemDist.TaxOnBSC;
			ptItemAct.BaseAddons = itemDist.Addons;
            ptItemAct.AddonsOnBSC = itemDist.AddonsOnBSC;
			// ReplacementCost is read here after the amount fields above are assigned, and for
			// paid-if-incurred activities all depreciation is recoverable and equals it.
			if (ptItemAct.IsPWI) {
				ptItemAct.RecDepreciation = ptItemAct.ReplacementCost;
				ptItemAct.NonRecDepreciation = 0;
			}
            else if (_28Reprice && covApply == CovApplyTo.ACV) {
                ptItemAct.NonRecDepreciation = itemDist.NonRecDepreciation + itemDist.RecDepreciation;
                ptItemAct.RecDepreciation = 0;
            }
			else {
				ptItemAct.RecDepreciation = itemDist.RecDepreciation;
				ptItemAct.NonRecDepreciation = itemDist.NonRecDepreciation;
			}
			ptItemAct.SalvageInsured = itemDist.SalvagedInsured;
			// Other salvage is the remainder: total 100 with 30 insured gives 70.
			ptItemAct.SalvageOther = itemDist.SalvagedTotal - itemDist.SalvagedInsured;
			ptItemAct.Quantity = itemDist.Qty;
		}

		/// <summary>
		/// For each upgrade-related tracker item, picks the first replacing ID, or with several,
		/// the most expensive upgrade from the project amounts; each activity of that upgrade is
		/// flagged and given its own replacement cost plus the summed cost of a replaced item, for
		/// example 500 plus 200 and 100 gives 800.
		/// </summary>
		private void SetModifiedReplacementCostForMostExpensiveUpgradeItems()
		{
			foreach (PTHeaderDoc ptHeader in _ws) {
				foreach (PTItemDoc ptItem in ptHeader) {
					IDRefList replacedBy = ptItem.ReplacedBy;
					if (replacedBy.Count > 0) {
						if (ItemDoc.IsUpgradeItem(ptItem.Availability) || ItemDoc.IsUpgradedItem(ptItem.ReplacedByType)) {
							// original replaced by one upgrade
							int upgrdItmID = replacedBy[0];
							if (replacedBy.Count > 1) {
								// original replaced by multiple upgrades
								SingleOrigToMultUpgradeInfo sinOrigToMultUpgradeInfo;
								if (ProjAmts.OrigItemReplacedByMultUpgrdItems.TryGetValue(ptItem.ID, out sinOrigToMultUpgradeInfo)) {
									upgrdItmID = sinOrigToMultUpgradeInfo.MostExpensiveUpgrdItmID;
								}
							}
							
							PTItemDoc ptUpgrItem;
							if (EstData.Get(upgrdItmID, out ptUpgrItem)) {
								foreach (int replaceID in ptUpgrItem.Replaces) {
									// The sum restarts at zero for each replaced ID, and the write
									// below is repeated for every one of them.
									double costsOfItemsBeingReplaced = 0;

									// iterate thru Replaces list (i.e. all original items that were replaced by upgrd item)
									PTItemDoc ptReplacedItem;
									if (EstData.Get(replaceID, out ptReplacedItem)) {
										// iterate thru all acts for replaced items
										foreach (PTItemActDoc replacedItemAct in ptReplacedItem) {
											// add repl cost of replaced item to total costs of all items replaced
											costsOfItemsBeingReplaced += replacedItemAct.ReplacementCost;
										}
									}
									// iterate thru all acts for replacing upgrade item
									foreach (PTItemActDoc ptUpgrdItemAct in ptUpgrItem) {
										ptUpgrdItemAct.MostExpensiveUpgradeItem = true;
										ptUpgrdItemAct.ModifiedReplacementCostForMostExpensiveUpgradeItem =
											ptUpgrdItemAct.ReplacementCost + costsOfItemsBeingReplaced;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes the first sales tax with a positive rate as the default contents rate, or 0 when
		/// none is positive.
		/// </summary>
		private void SetDefTaxRate()
		{
			_defContentsTaxRate = 0;
			SalesTaxesDoc salesTaxes = _estData.SalesTaxes;
			SalesTaxDoc salesTax;
			if (salesTaxes.GetFirst(out salesTax)) {
				do {
					if (salesTax.Rate > 0) {
						_defContentsTaxRate = salesTax.Rate;
						break;
					}
				} while (salesTaxes.GetNext(ref salesTax));
			}
			SysMath.Round(_defContentsTaxRate, 3);
		}

		#region Fill Forward from Estimate Data

		/// <summary>
		/// With the reset flag clear, one total from the call with -1 is stored; otherwise each
		/// coverage gets its own rounded amount in AdditionalChargesAmts, created on first use.
		/// </summary>
		[MethodCertified]
		private void FillPermitsAndFees()
		{
            if (!_estData.IsDefect27_5ResetRepriceFlagSet())
            {
                PaymentTracker.PermitsAndFees = SysMath.Round(ProjAmts.ReportTots.GetPermitAndFeesWithAddonsAndTaxesByCov(-1), 2);
            }
            else
            {
                CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov;
                if (covs.GetFirst(true, out cov))
                {
                    do
                    {
                        int id = cov.ID;
                        double val = SysMath.Round(ProjAmts.ReportTots.GetPermitAndFeesWithAddonsAndTaxesByCov(id), 2);
                        PTAdditionalChargesAmtDoc addChAmt = PaymentTracker.AdditionalChargesAmts.GetByIDCreateIfNecessary(id);
                        addChAmt.Amount = val;
                    } while (covs.GetNext(true, ref cov));
                }
            }
		}

		private void FillLumpSalvage()
		{
            // Retention is carried only for the lump-sum salvage option; any other option gives 0.
            PaymentTracker.LumpSalvage = _estData.Prm.SalvageOption == SalvageOptionEnum.LumpSum ? _estData.Prm.SalvageRetention : 0;
		}

		/// <summary>
		/// Copies per-coverage deductible, coinsurance, excess and settlement values, created on
		/// first use, then per-sublimit excess amounts from the policy limit info.
		/// </summary>
		private void FillDeducts()
		{
            CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc cov;
            if (covs.GetFirst(true, out cov))
            {
                ReportTotals rpAmts = ProjAmts.ReportTots;
                do
                {
                    int id = cov.ID;
                    PTDeductDoc ptd = PaymentTracker.Deducts.GetByIDCreateIfNecessary(id);
                    ptd.Deduct = rpAmts.GetDeductByCov(id);
                    ptd.CoInsACV = rpAmts.GetCoinsuranceACVAdjustedByCov(id);
                    ptd.CoInsRC = rpAmts.GetCoinsuranceRCAdjustedByCov(id);
                    ptd.ExcessACV = rpAmts.GetAmountOverLimitsAdjByCov(id);
                    ptd.ExcessRC = rpAmts.GetAmountOverLimitsResidualByCov(id);
                    ptd.DeductAbsorbed = rpAmts.GetDeductAbsorbedByCov(id);
                    ptd.SettlementFactor = rpAmts.GetFactorDeductionByCov(id);
                    bool bContentSigOnly = false;
                    // For coverages applying to both, an ACV result zeroes RC coinsurance and RC
                    // excess, and sublimit RC excess below; otherwise ACV coinsurance is zeroed.
                    if (cov.GetApplyTo() == CovApplyTo.BOTH)
                    {
                        if (rpAmts.GetCoverageApplyTo(cov) == CovApplyTo.ACV)
                        {
                            ptd.CoInsRC = 0;
                            ptd.ExcessRC = 0;
                            bContentSigOnly = true;
                        }
                        else
                        {
                            ptd.CoInsACV = 0;
                        }
                    }

                    LimitInfo limInfo;
                    if (ProjAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(id, out limInfo))
                    {
                        foreach (int sublimID in limInfo.Sublimits.Keys)
                        {
                            SingleAndAggLimitInfo sinAggLimInfo = limInfo.Sublimits[sublimID];
                            PTSubDeductDoc ptSubDed = ptd.SubDeductsDoc.GetByIDCreateIfNecessary(sublimID);
                            ptSubDed.ExcessACV = sinAggLimInfo.ACVOverageAmount;
                            ptSubDed.ExcessRC = bContentSigOnly ? 0 : sinAggLimInfo.RCOverageAmount;
                        }
                    }
                } while (covs.GetNext(true, ref cov));
            }
		}

		/// <summary>
		/// Copies the estimate's tax, overhead, profit and price adjustment settings and always
		/// marks the overhead, profit and tax info as present.
		/// </summary>
		private void FillGlobals()
		{
			PaymentTracker.SalesTaxes = _estData.Prm.SalesTaxes;
			PaymentTracker.Overhead = _estData.Prm.Overhead;
			PaymentTracker.Profit = _estData.Prm.Profit;
			PaymentTracker.CumulativeOP = _estData.Prm.CumulativeOP;
			PaymentTracker.PriceAdjustments = _estData.PriceAdjustments;
			PaymentTracker.HasOPTaxInfo = true;
		}

        #endregion
    }
}
