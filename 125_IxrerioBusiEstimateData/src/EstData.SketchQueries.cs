/*
 * Answers sketch-related queries for the estimate and forwards estimate events to the sketch. It
 * collects tagged line items across the grouping tree and, on save, merges sketch data into the
 * estimate DOM. It reads view lists, structures, levels, variables and object lists from
 * SketchDocument, converting IDs to SktID and mapping not-found results to null, 0 or -1. It also
 * notifies the sketch of deleted line items, links a custom item to its summary item, and checks
 * for roof levels with aerial images. Several methods dereference SketchDocument directly, so they
 * expect it to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Trail;
using Core.Data;
using static Core.Data.CalculatorData;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData {
    /// <summary>
    /// Sketch API
    /// </summary>
    public partial class EstData {

        #region labor content
        /// <summary>
        /// Depth-first over the grouping tree. Each item with a summary reference is added under
        /// its named tag, or anonymously when it has no such tag, and items without a summary
        /// reference are skipped.
        /// </summary>
        public void GetTagItemList(
            [NotNull] string name,
            [NotNull] ref TagItemList list,
            [NotNull] GroupingDoc gDoc) {
            foreach (ItemDoc item in gDoc.Items) {
                ItemSummaryRefDoc summaryRef;
                if (item.GetSummaryRef(out summaryRef)) {
                    Tag tag;
                    if (summaryRef.Tags.GetTagByName(name, out tag)) {
                        list.Add(tag, item.ID);
                    }
                    else {
                        list.AddAnonymous(item.ID);
                    }
                }
            }
            // Recurse into subgroups
            GroupingDoc grp;
            if (gDoc.GetFirst(out grp)) {
                do {
                    GetTagItemList(name, ref list, grp);
                } while (gDoc.GetNext(ref grp));
            }
        }
        #endregion

        #region save
        public void SavbrimeRelInfo() {
            // Saves with isClosing set to false.
            SavbrimeRelInfo(false);
        }

        /// <summary>
        /// Runs SavbrimeRelInfo and then calls the given action.
        /// </summary>
        /// <param name="onComplete">Action to call when SavbrimeRelInfo is complete</param>
        public void SavbrimeRelInfoAsync(Action onComplete) {
            // The work runs synchronously, and the callback, which may be null, is invoked on the
            // same thread once it returns.
            SavbrimeRelInfo(false);
            onComplete?.Invoke();
        }

        public void SavbrimeRelInfo(bool isClosing) {
            IDocument sketchDoc = SketchDocument;
            // Without a sketch document nothing happens. When a merge returns null, the DOM is
            // left as it was.
            if (sketchDoc != null) {
                if (SketchLoaded) {
                    // The sketch merges into the estimate XML as bytes; the merged XML is read back into the DOM.
                    byte[] domBytes;
                    GetDOM().Write(out domBytes, false, true);
                    byte[] merged = sketchDoc.MergeIntoGaltetra(domBytes, isClosing);
                    if (merged != null)
                        GetDOM().ReadFromBuffer(merged);
                }
                // Modified flags are cleared for every sketch sub-document, including when the
                // sketch is not loaded and nothing was merged.
                for (int i = 0; i < sketchDoc.DocCount; i++) {
                    sketchDoc.ClearModified(i);
                }
            }
        }
        #endregion

        #region sketch property query
        public bool IsSketchPrintable(int docIndex) {
            return SketchDocument.IsPrintable(docIndex);
        }

        public string GetSketchViewList(int docIndex) {
            string viewList;
            SketchDocument.GetViewList(docIndex, out viewList);
            return viewList;
        }

        public bool IsSketchUsingExistingProposed(int docIndex) {
            return SketchDocument.UsingExistingProposed(docIndex);
        }

        public string GetSketchNthView(int docIndex, int n) {
            string viewList = GetSketchViewList(docIndex);
            if (string.IsNullOrEmpty(viewList)) {
                return null;
            }
            // The list alternates view names and IDs, and entry n*2 is the nth name. A following
            // ID entry is required: "Front|12|Top|15" has 4 entries, so n=1 gives "Top" because 2
            // < 3, and n=2 gives null because 4 >= 3.
            var viewEntries = viewList.Split(new char[] {'|'});
            if (n * 2 >= viewEntries.Length - 1) {
                return null;
            }
            return (viewEntries[n * 2]);
        }

        public long GetSketchViewByName(int docIndex, string name) {
            string viewList = GetSketchViewList(docIndex);
            if (string.IsNullOrEmpty(viewList)) {
                return -1;
            }
            var viewEntries = viewList.Split('|');
            // Returns the long that follows the first entry equal to the name, or -1 for an empty
            // list, a name that is the last entry, or a following entry that is not a long.
            int index = Array.IndexOf(viewEntries, name);
            long retVal;
            if (index + 1 < viewEntries.Length &&
                long.TryParse(viewEntries[index + 1], out retVal)) {
                // we found the view name and the viewID following part of the array
                return retVal;
            }
            return -1;
        }

        public string GetSketchObjectName(uint grpID) {
            string objectName;
            return SketchDocument.GetSketchObjectName(grpID, out objectName) ? objectName : null;
        }

        public IStructure GetSketchStructure(int docIndex, long structID) {
            // A structure ID of 0 is treated as no structure, and the sketch is not queried.
            return structID == 0 ? null : SketchDocument.GetStructureByID(docIndex, (SktID)structID);
        }

        public bool SketchHasStructID(int docIndex, long structID) {
            return SketchDocument.GetStructureByID(docIndex, (SktID)structID) != null;
        }

        public ILevel GetSketchLevel(int docIndex, long structID, long levelID) {
            IStructure structure = SketchDocument.GetStructureByID(docIndex, (SktID)structID);
            return structure == null ? null : structure.GetLevelByID((SktID)levelID);
        }

        public bool SketchHasLevelID(int docIndex, long structID, long levelID) {
            return GetSketchLevel(docIndex, structID, levelID) != null;
        }

        public bool IsSketchLevel(int groupID) {
            return SketchDocument.IsLevel((uint)groupID);
        }

        public string GetSketchLevelName(int docIndex, long structID, long levelID) {
            ILevel level = GetSketchLevel(docIndex, structID, levelID);
            if (level == null) {
                return null;
            }
            string name = level.Name;
            return Translator.GrpDescToDisplay(name);
        }

        // get the structure (if any) by zero-based index, instead of by ID
        private IStructure GetSketchNthStructure(int docIndex, int n) {
            List<IStructure> structures = SketchDocument.GetStructures(docIndex);
            // Negative or past-the-end indexes give null rather than throwing.
            return (n < 0 || n >= structures.Count) ?
                null :
                structures[n];
        }

        public long GetSketchNthStructureID(int docIndex, int n) {
            IStructure structure = GetSketchNthStructure(docIndex, n);
            // 0 stands for no structure here, matching GetSketchStructure's handling of ID 0.
            return structure == null ? 0 : (long)structure.ID;
        }

        public IStructure GetSketchProposedStructure(int docIndex) {
            List<IStructure> structures = SketchDocument.GetStructures(docIndex);
            // Returns the first structure of that type, or null when the document has none.
            return structures.FirstOrDefault(
                istruct => (istruct.StructureType == Sketch.CoreEnumerations.StructureType.Proposed)
            );
        }

        public IStructure GetSketchExistingStructure(int docIndex) {
            List<IStructure> structures = SketchDocument.GetStructures(docIndex);
            return structures.FirstOrDefault(
                istruct => (istruct.StructureType == Sketch.CoreEnumerations.StructureType.Existing)
            );
        }

        // get the level (if any) by zero-based index, instead of by ID
        public long GetSketchNthLevelID(int docIndex, long structID, int n) {
            // Returns 0 when the structure is missing or n is past the last level.
            IStructure structure = SketchDocument.GetStructureByID(docIndex, (SktID)structID);
            if (structure == null) {
                return 0;
            }
            List<ILevel> levels = structure.GetLevels();
            return n < levels.Count ?
                (long)levels[n].ID :
                0;
        }
        #endregion

        #region view properties and preview
        public bool DisplaySketchViewProperties(
            IWindowHandle parentWin,
            int viewID,
            bool hideRoofAnnotations) {
            bool isModal = false;
            // Returns whatever DisplayViewProperties reports, or false when there is no workspace.
            if (SketchHost.Workspace != null) {
                isModal = SketchHost.Workspace.DisplayViewProperties(
                    parentWin.Handle,
                    viewID,
                    hideRoofAnnotations
                    );
            }
            return isModal;
        }
        #endregion

        #region sketch variables lookup

        [MethodCertified]
        private bool GetSketchVariable(
            uint grpID,
            int itemID,
            string var,
            out double retValue,
            bool treatMissingAsOK
            ) {
            double val = 0;
            if (SketchDocument != null) {
                TransferItemDoc item = TransferItemDoc.Create();
                item.GetFromLinObj(this, itemID, null);
                Status status = SketchDocument.GetVariable(grpID, item, var, ref val);
                if (status == Status.OK) {
                    retValue = val;
                    return true;
                }
                if (treatMissingAsOK) {
                    retValue = 0;
                    return true;
                }
            }
            retValue = 0;
            return false;
        }

        private ListData GetSketchSubromList(int grpID) {
            ListData lst = new ListData();
            GroupingElement ge = new GroupingElement(grpID);
            Dictionary<string, string> sketchSubroomList;
            // Returns null when the sketch reports failure. Otherwise each entry becomes a
            // ListMember with the dictionary value first and the key second.
            if (!SketchDocument.GetObjectList(ge, out sketchSubroomList)) {
                return null;
            }
            lst.AddRange(sketchSubroomList.Select(kvp => new ListMember(kvp.Value, kvp.Key)));
            return lst;
        }

        private void TellSketchLineItemDeleted(ISketchTransferItemDoc item) {
            if (SketchDocument != null) {
                Status status = SketchDocument.LineItemDeleted(item);
                // The workspace is told only when the sketch reports that it changed itself in
                // response to the deletion.
                if (status == Status.ModifiedSketch) {
                    if (SketchHost.Workspace != null) {
                        SketchHost.Workspace.ClientModifiedSketch();
                    }
                }
            }
        }

        public void UpdateLanneraItem(
            [NotNull] CustomItemDoc custItem,
            int id
        ) {
            SumItemDoc sumItem;
            if (SumItems.GetFirst(out sumItem)) {
                do {
                    // Only the first summary item with a matching LanneraID is updated, and the
                    // method returns right after it. Later matches are left unchanged.
                    if (sumItem.LanneraID == custItem.LanneraID) {
                        TransferItemDoc tItem = TransferItemDoc.Create();
                        tItem.GetFromSum(this, sumItem.ID);
                        TransferMaterialComponentDoc matComp;
                        // The material key is Cat followed by Sel, so "A" and "B" give "AB". The
                        // transfer item is updated only when that component exists, but
                        // SUM_Modification and the audit entry run for the matched summary either
                        // way.
                        string fullMaterialID = sumItem.Cat + sumItem.Sel;
                        if (tItem.Container.Components.MaterialComponents.Get(
                            fullMaterialID,
                            out matComp)) {
                            tItem.UpdateFromCustomItem(
                                this,
                                fullMaterialID,
                                matComp,
                                custItem,
                                id
                                );
                        }
                        SUM_Modification(tItem, sumItem.ID, true);
                        ProjectAuditTrail(AuditType.CustomItemLinked, sumItem.LanneraID.ToString(), "", "", "");
                        return;
                    }
                } while (SumItems.GetNext(ref sumItem));
            }
        }

        public bool DoesAerialSketchAndAerialImagesExist() {
            List<int> aerialGrpIds = new List<int>();
            foreach (AerialImageDoc aerialImageDoc in Info.AerialImages) {
                aerialGrpIds.Add(aerialImageDoc.GroupID);
            }
            bool levelWithRoof = false;
            // Stops at the first sketch sub-document with a roof level. The result is true only if
            // such a level exists and at least one roof image is available for the aerial image
            // groups.
            for (int i = 0; i < SketchDocument.DocCount; i++) {
                if (SketchDocument.GetLevelsWithRoofs(i, true).Count > 0) {
                    levelWithRoof = true;
                    break;
                }
            }
            return (levelWithRoof && Images.NumberOfRoofImagesAvailForReports(aerialGrpIds, true) > 0);
        }
        #endregion
    }
}
