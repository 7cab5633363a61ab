/*
 * Finds estimate line items eligible for waste, offers them for editing as percentages, and writes
 * changed percentages back. ProcessSummaryItems walks the summary items and keeps those with
 * activity "+", "&" or "M", no sketch algorithm, not from a component, and a code on the waste
 * list. For each, it visits every line item and builds a WasteXpertItem from the item's
 * calculation with any existing waste factor split off. AddWasteToItems then handles each entry
 * whose Waste differs from OldWaste: it rewrites the calculation with a factor of 1 + waste/100,
 * splits "&" items into "-" and "+" lines, saves the item, and adds, updates or deletes its
 * attached waste note.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi {

    public class WasteMasterData {

        private readonly EstData _estData;
        private readonly SumItemsDoc _sumItems;
        private readonly double _percentWaste;

        public WasteMasterData(EstData estData) {
            _estData = estData;
            _sumItems = _estData.SumItems;
            // Reads the maximum value of the master waste inspection setting.
            _percentWaste = _estData.Xm8State.InspectionSettings.GetDoubleValue("Inspect_Master_Waste", Core.Data.InspSettingsEnum.Maximum);
        }

        public ObservableCollection<WasteXpertItem> ProcessSummaryItems(double percentWaste) {
            var wasteXpertItems = new ObservableCollection<WasteXpertItem>();
            SumItemDoc sumItem;
            if (_sumItems.GetFirst(out sumItem)) {
                do {
                    // Sketch-driven and component-generated items are left out before the activity
                    // and waste-list checks.
                    if (sumItem.SketchAlgorithmType == 0 && sumItem.FromComponent == false) {
                        string act = sumItem.Act;
                        if (act == "+" || act == "&" || act == "M") {
                            if (Core.Data.Item.IsItemInListForWaste(Core.Data.Item.BuildCode(sumItem.Cat, sumItem.Sel))) {
                                ProcessSummaryItem(sumItem.ID, percentWaste, wasteXpertItems);
                            }
                        }
                    }
                } while (_sumItems.GetNext(ref sumItem));
            }
            return wasteXpertItems;
        }

        private void ProcessSummaryItem(int sumID, double percentWaste, ObservableCollection<WasteXpertItem> wasteXpertItems) {
            ItemDoc item;
            // A summary with no line items adds nothing.
            if (_estData.GetFirstItemForSum(sumID, out item) == false) {
                return;
            }
            do {
                ItemSummaryRefDoc summaryRef;
                item.GetSummaryRef(out summaryRef);

                string calc = summaryRef.Calc;
                ProcessCalc(item, calc, percentWaste, wasteXpertItems);
            } while (_estData.GetNextItemForSum(sumID, item, out item));
        }

        private void ProcessCalc(ItemDoc item, string calc, double percentWaste, ObservableCollection<WasteXpertItem> wasteXpertItems) {
            string cleanedCalc;
            double existingWaste;
            double oldWaste = 0;
            // existingWaste comes back as a multiplier, for example 1.1; the return value tells
            // whether the calculation was split.
            bool calcSplit = EstData.SplitCalculation(calc, out cleanedCalc, out existingWaste);
            if (existingWaste != 0) {
                // Converts the multiplier to a whole percent: (1.1 - 1) * 100 rounds to 10, which
                // is also kept as oldWaste for change detection.
                existingWaste = Math.Round((existingWaste - 1) * 100, 0);
                oldWaste = existingWaste;
            } else if (calcSplit) {
                existingWaste = percentWaste;
            }
            TransferItemDoc trItem = TransferItemDoc.Create();
            trItem.GetFromLinObj(_estData, item);

            // Line items with zero quantity are not offered.
            if (SysMath.DoubleEQ(0, trItem.Qty) == false) {
                if (calcSplit) {
                    // Storing the calculation without its waste factor means a new factor replaces
                    // the old one instead of stacking on it.
                    trItem.Calc = cleanedCalc;
                }

                int catID = item.GrpID;
                string catPath = _estData.BuildGroupPath(catID, true, false);
                var wi = new WasteXpertItem(trItem, catID, catPath, existingWaste, oldWaste, calcSplit);
                wasteXpertItems.Add(wi);
            }
        }

        public bool AddWasteToItems(ObservableCollection<WasteXpertItem> wasteXpertItems) {
            bool changesMade = false;
            foreach (WasteXpertItem wi in wasteXpertItems) {
                // Only entries whose percent changed are written, and the method returns true if
                // any were.
                if (wi.Waste != wi.OldWaste) {
                    AddWasteToItem(wi);
                    changesMade = true;
                }
            }
            return changesMade;
        }

        private void AddWasteToItem(WasteXpertItem wi) {
            if (wi.TrItem != null) {
                TransferItemDoc trItem = wi.TrItem;
                double waste = wi.Waste;
                string calc = wi.Calc;
                // A waste of 0 leaves the calculation without a factor, which removes the waste;
                // 15 gives a factor of 1.15.
                if (waste != 0) {
                    calc = EstData.AddWasteToCalculation(calc, 1 + waste / 100);
                }

                // The split runs before trItem.Calc is replaced, so the cloned "-" line keeps the
                // earlier calculation and only the "+" line gets the waste factor.
                SplitItem(trItem, waste);
                trItem.Calc = calc;

                ModifyItemIgnoreSplit(trItem.RefItemID, trItem);
                AddWasteNote(wi, trItem, waste);
            }
        }

        private void SplitItem(TransferItemDoc trItem, double waste) {
            // Only "&" items with positive waste are split. The "-" copy goes right after the
            // item's previous sibling, or at position 0 when the item is first in its group.
            if (trItem.Act == "&" && waste > 0) {
                int prevItemLinID = 0;
                ItemDoc itemDoc;
                if (_estData.Get(trItem.RefItemID, out itemDoc)) {
                    ItemDoc oldPrevItemDoc;
                    if (itemDoc.GetPrevSibling(out oldPrevItemDoc)) {
                        prevItemLinID = oldPrevItemDoc.ID;
                    }

                    //The Clone is required.
                    TransferItemDoc trItemToSplit = trItem.Clone();

                    trItemToSplit.Act = "-";
                    trItemToSplit.ItemActivities.Remove("+");

                    int newLinID = _estData.NextAvailLinID;
                    _estData.LIN_InsertItemIgnoreSplit(trItemToSplit.RefGrpID, prevItemLinID, newLinID, trItemToSplit, 0, LinInsertSource.Standard, false);
                    // Removes the waste note attached to the original item; AddWasteNote then
                    // finds no note and inserts a fresh one.
                    _estData.LIN_DeleteAttachedNote(itemDoc, ItemAutoCreatedType.WasteAdded);

                    trItem.Act = "+";
                    trItem.ItemActivities.Remove("-");
                }
            }
        }

        /// <summary>
        /// Saves a clone of trItem under itemID, returns the estimate's success flag and discards
        /// the new position.
        /// </summary>
        public bool ModifyItemIgnoreSplit(int itemID, [NotNull] TransferItemDoc trItem) {
            TransferItemDoc trClone = trItem.Clone();

            int newLinkPos;

            return _estData.LIN_ModifyItemNoPLCheck(itemID, trClone, false, true, false, false, out newLinkPos);
        }

        /// <summary>
        /// Fills catDoc from the project category with this code and clears FromMIL; returns false
        /// when the code is not found.
        /// </summary>
        public bool GetTransferCatDoc(string catCode, TransferCategoryDoc catDoc) {
            CategoriesDoc categoriesDoc = _estData.Categories;
            CategoryDoc projCat;
            if (categoriesDoc.Get(catCode, out projCat)) {
                catDoc.FillFromProjCat(projCat);
                catDoc.FromMIL = false;
                return true;
            }
            return false;
        }

        private void AddWasteNote(WasteXpertItem wi, TransferItemDoc trItem, double waste) {
            ItemDoc itemNote = GetExistingNote(wi.ItemID);
            // A waste of zero deletes an existing waste note instead of rewriting it.
            if (waste == 0 && itemNote != null) {
                _estData.LIN_ObjectDel(itemNote.ID, false, true, false);
                return;
            }
            if (itemNote != null) {
                TransferItemDoc trItemNote = TransferItemDoc.Create();
                trItemNote.GetFromLinObj(_estData, itemNote);
                string newText = RS.WASTE_ADDED(waste, trItem.Desc);
                // The leading number of the text becomes "{W}": "12.5 ..." turns into "{W} ...".
                // Text not starting with a digit gets "{W}" put in front, because the pattern also
                // matches empty.
                trItemNote.ItemNote.Text = Regex.Replace(newText, @"^\d*(\.\d*)?", "{W}");
                ModifyItemIgnoreSplit(itemNote.ID, trItemNote);
            } else {
                TransferItemDoc trItemNote = TransferItemDoc.Create();
                trItemNote.Type = Jalterel.Core.Project.TransferItemType.Note;
                var itemNoteDoc = new ItemNoteDoc();
                trItemNote.ItemNote = itemNoteDoc;
                trItemNote.ItemNote.AddedByWaste = true;
                // Marking the note attached and flagged as added by waste lets GetExistingNote
                // find it again.
                trItemNote.Attached = true;
                string newText = RS.WASTE_ADDED(waste, trItem.Desc);
                trItemNote.ItemNote.Text = Regex.Replace(newText, @"^\d*(\.\d*)?", "{W}");
                int newLinkID = _estData.NextAvailLinID;
                //Don't send in trItem, we want to ensure we don't inherit any flags.
                int lastAttachedItem = _estData.GetLastItemInAttachmentSet(wi.ItemID);
                // Inserted after the last item of the attachment set, so the note stays inside the
                // item's attached run.
                _estData.LIN_InsertItemIgnoreSplit(wi.GrpID, lastAttachedItem, newLinkID, trItemNote, 0, LinInsertSource.Standard, false);
            }
        }

        /// <summary>
        /// Scans the following siblings only while they are attached and returns the first
        /// waste-added note. Returns null when the item is missing, the run ends, or no such note
        /// exists.
        /// </summary>
        internal ItemDoc GetExistingNote(int itemId) {
            ItemDoc item;
            if (_estData.Get(itemId, out item)) {
                ItemDoc nextItem;
                while (item.GetNextSibling(out nextItem)) {
                    if (nextItem.Attached == false) {
                        break;
                    }
                    ItemNoteDoc nextItemNote;
                    if (nextItem.Type == Ixrerio.Data.ProjDoc.ItemType.Note && nextItem.GetNote(out nextItemNote)) {
                        if (nextItemNote.AddedByWaste) {
                            return nextItem;
                        }
                    }
                    item = nextItem;
                }
            }
            return null;
        }
    }
}
