/*
 * Reads, codes, searches and edits the material and equipment assemblies of item activities;
 * scales unit prices, market conditions and component rates; and adds, finds, renames, duplicates
 * and removes labor, material and equipment supporting events. Assembly data is stored on each
 * ItemActivityDoc as a raw string. ExtractAsm and ItemActivityDoc.ExtractAsmPieces parse that
 * string into pieces, and _cache turns the stripped IDs into codes. Several listing methods first
 * recurse into ancestor item activities, so inherited entries come before the activity's own.
 * Supporting events live in two places: the _cache code-to-ID maps and the _plDoc collections. The
 * add, rename and remove methods update the cache first and then the document, so the two stay in
 * step.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.PL {
    public partial class PriceList : IPriceList {
        #region Item Activity Material Assemblies

        /// <summary>
        /// Returns false when the activity's own raw list has no piece at index n. Otherwise it
        /// converts the stripped IDs in that piece into codes. Ancestor activities are not
        /// consulted.
        /// </summary>
        public bool GetNthMaterialAssemblyFromItemAct(ItemActivityDoc itemAct, int n, out AssemblyContents asm) {
            if (!GetNthMaterialAssemblyRaw(itemAct, n, out asm)) {
                return false;
            }
            ChangeRawMaterialAssemblyToCoded(itemAct, ref asm);
            return true;
        }

        /// <summary>
        /// The component and supporting event in asm keep their stripped string IDs exactly as
        /// stored. An absent supporting event comes back as an empty string, because ExtractAsm
        /// sets that default.
        /// </summary>
        public bool GetNthMaterialAssemblyRaw(ItemActivityDoc itemAct, int n, out AssemblyContents asm) {
            string asmString = itemAct.GetRawMaterialAssemblyList();
            if (!ExtractAsm(asmString, n, out asm)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The component's stripped ID is parsed to a numeric ID and swapped for its material code
        /// through _cache. The supporting event is converted only when it is non-empty, because
        /// ExtractAsm leaves it as "" when the piece has none.
        /// </summary>
        internal void ChangeRawMaterialAssemblyToCoded(ItemActivityDoc itemAct, ref AssemblyContents asm) {
            int iD = ComponentDoc.GetIDFromStrippedStringID(asm.component);
            asm.component = _cache.GetMatCmpCodeFromID(iD);
            if (!string.IsNullOrEmpty(asm.supportingEvent)) {
                int ipd = SupportingEventDoc.GetIDFromStrippedStringID(asm.supportingEvent);
                asm.supportingEvent = _cache.GetMatSptCodeFromID(ipd);
            }
        }

        #endregion

        #region Item Activity Material Codes

        /// <summary>
        /// Appends, and never clears. When _cache._actOnheaders is set, ancestor codes are added
        /// first, then this activity's codes. The codes and supEvts lists do not run in parallel:
        /// supEvts gets an entry only for pieces that carry a supporting event, so an index in one
        /// list does not match the other. Duplicate codes are kept.
        /// </summary>
        public void GetMaterialAssemblyCodesRaw(ItemActivityDoc itemAct, List<string> codes, List<string> supEvts) {
            string matCmpID, directYield, matSptID;
            string asmString, matCmpCode, matSptCode;
            int curPos, count;
            // include higher ancestors
            ItemActivityDoc itemActAnc;
            // The recursion goes one level per ancestor, so the oldest ancestor's codes land at
            // the front of both lists.
            if (_cache._actOnheaders && GetAncestorItemActivity(itemAct, out itemActAnc, itemAct.Act)) {
                GetMaterialAssemblyCodesRaw(itemActAnc, codes, supEvts);
            }
            asmString = itemAct.GetRawMaterialAssemblyList();
            // With no own assemblies this returns early, but anything the ancestors added is
            // already in the lists.
            if (asmString.Length == 0) {
                return;
            }

            // curPos and iNdx are passed by ref, so each ExtractAsmPieces call resumes where the
            // last one stopped, while count++ asks for pieces 0, 1, 2 and so on until the call
            // returns false.
            curPos = 0;
            count = 0;
            int iNdx = -1;
            while (ItemActivityDoc.ExtractAsmPieces(asmString, ref curPos, ref iNdx, count++, out matCmpID, out directYield, out matSptID)) {
                // The prefix is joined to the stripped ID to form the ID that _plDoc looks up. The
                // equipment version uses a different prefix.
                matCmpCode = _plDoc.GetAttrFromID("5" + matCmpID, ComponentDoc.CodeTag);
                codes.Add(matCmpCode);
                // matSptID is null for a piece with no supporting event, so nothing is added to
                // supEvts for it.
                if (matSptID != null) {
                    matSptCode = _plDoc.GetAttrFromID("2" + matSptID, ComponentDoc.CodeTag);
                    supEvts.Add(matSptCode);
                }
            }
        }

        #endregion

        #region Item Activity Equipment Assemblies

        /// <summary>
        /// The component code is resolved without a check, so an unknown component's cache result
        /// is passed on as is. The supporting event is optional: -1 means none. A supporting-event
        /// code that is given but unknown throws before the activity is changed.
        /// </summary>
        public void AddEquipmentAssemblyToItemAct(ItemActivityDoc itemAct, AssemblyContents asm) {
            int equCmpID, equSptID;
            equCmpID = _cache.GetEquCmpIDFromCode(asm.component);
            equSptID = -1;
            if (!string.IsNullOrEmpty(asm.supportingEvent)) {
                equSptID = _cache.GetEquSptIDFromCode(asm.supportingEvent);
                if (equSptID < 0) {
                    throw new Exception("Equipment Supporting Event not found");
                }
            }
            itemAct.AddEquipmentAssembly(asm, equCmpID, equSptID);
        }

        /// <summary>
        /// Only the first own assembly whose coded component equals cmp is removed. The index comes
        /// from the activity's own raw list, which is the same list RemoveNthAssemblyForEquipment
        /// indexes.
        /// </summary>
        public bool RemoveEquipmentAssemblyFromItemAct(ItemActivityDoc itemAct, string cmp) {
            int ndx;
            AssemblyContents asm;
            if (GetEquipmentAssemblyFromItemAct(itemAct, cmp, out asm, out ndx)) {
                itemAct.RemoveNthAssemblyForEquipment(ndx);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the code-listing methods, this recurses into ancestors without checking
        /// _cache._actOnheaders. TagAllAsParent marks everything added so far before this level's
        /// entries go in. With grandparent A, parent B and activity C, A's entries are added and
        /// tagged, then B's are added and A's and B's are tagged, then C's are added, so only C's
        /// own entries stay untagged.
        /// </summary>
        public void GetEquipmentAssemblyListFromItemAct(ItemActivityDoc itemAct, AssemblyList asmList) {
            // include higher ancestors
            ItemActivityDoc itemActAnc;
            if (GetAncestorItemActivity(itemAct, out itemActAnc, itemAct.Act)) {
                GetEquipmentAssemblyListFromItemAct(itemActAnc, asmList);
            }
            asmList.TagAllAsParent();
            AssemblyContents asm;
            // Stops at the first index for which no piece exists.
            for (int i = 0; GetNthEquipmentAssemblyFromItemAct(itemAct, i, out asm); i++) {
                asmList.AddEquipmentAssembly(asm);
            }
        }

        /// <summary>
        /// Linear scan using exact string equality on the coded component. n is the index within
        /// this activity's own list, ignoring ancestors. When nothing matches, n ends equal to the
        /// number of own assemblies and asm holds ExtractAsm's defaults.
        /// </summary>
        public bool GetEquipmentAssemblyFromItemAct(ItemActivityDoc itemAct, string component, out AssemblyContents asm, out int n) {
            n = 0;
            while (GetNthEquipmentAssemblyFromItemAct(itemAct, n, out asm)) {
                if (asm.component == component) {
                    return true;
                }
                n++;
            }
            return false;
        }

        /// <summary>
        /// The equipment counterpart of GetNthMaterialAssemblyFromItemAct: raw piece n is fetched,
        /// then its IDs are turned into equipment codes.
        /// </summary>
        public bool GetNthEquipmentAssemblyFromItemAct(ItemActivityDoc itemAct, int n, out AssemblyContents asm) {
            if (!GetNthEquipmentAssemblyRaw(itemAct, n, out asm)) {
                return false;
            }
            ChangeRawEquipmentAssemblyToCoded(ref asm);
            return true;
        }

        private static bool GetNthEquipmentAssemblyRaw(ItemActivityDoc itemAct, int n, out AssemblyContents asm) {
            string asmString = itemAct.GetRawEquipmentAssemblyList();
            if (!ExtractAsm(asmString, n, out asm)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the equipment lookups in _cache. As in the material version, an empty supporting
        /// event stays empty.
        /// </summary>
        internal void ChangeRawEquipmentAssemblyToCoded(ref AssemblyContents asm) {
            int iD = ComponentDoc.GetIDFromStrippedStringID(asm.component);
            asm.component = _cache.GetEquCmpCodeFromID(iD);
            if (!string.IsNullOrEmpty(asm.supportingEvent)) {
                int ipd = SupportingEventDoc.GetIDFromStrippedStringID(asm.supportingEvent);
                asm.supportingEvent = _cache.GetEquSptCodeFromID(ipd);
            }
        }

        #endregion

        #region Item Activity Equipment Codes

        /// <summary>
        /// Works like GetMaterialAssemblyCodesRaw, with the same ancestor-first order and the same
        /// non-parallel codes and supEvts lists, but reads the equipment list and uses equipment ID
        /// prefixes.
        /// </summary>
        private void GetEquipmentAssemblyCodesRaw(ItemActivityDoc itemAct, List<string> codes, List<string> supEvts) {
            string equCmpID, directYield, equSptID;
            string asmString, equCmpCode, equSptCode;
            int curPos, count;
            // include higher ancestors
            ItemActivityDoc itemActAnc;
            if (_cache._actOnheaders && GetAncestorItemActivity(itemAct, out itemActAnc, itemAct.Act)) {
                GetEquipmentAssemblyCodesRaw(itemActAnc, codes, supEvts);
            }
            asmString = itemAct.GetRawEquipmentAssemblyList();
            if (asmString.Length == 0) {
                return;
            }

            curPos = 0;
            count = 0;
            int iNdx = -1;
            while (ItemActivityDoc.ExtractAsmPieces(asmString, ref curPos, ref iNdx, count++, out equCmpID, out directYield, out equSptID)) {
                equCmpCode = _plDoc.GetAttrFromID("6" + equCmpID, ComponentDoc.CodeTag);
                codes.Add(equCmpCode);
                if (equSptID != null) {
                    equSptCode = _plDoc.GetAttrFromID("3" + equSptID, ComponentDoc.CodeTag);
                    supEvts.Add(equSptCode);
                }
            }
        }

        #endregion

        #region Static Help

        /// <summary>
        /// asm is reset to empty strings and a zero yield first, so the out value is defined on
        /// every return path. Each call starts parsing at position 0, so looping n from 0 re-parses
        /// the string from the beginning every time.
        /// </summary>
        private static bool ExtractAsm(string str, int n, out AssemblyContents asm) {
            asm.component = "";
            asm.directYield = 0;
            asm.supportingEvent = "";
            if (str.Length == 0) {
                return false;
            }

            int curPos = 0;
            int indx = -1;
            string component, supportingEvent, directYield;
            if (!ItemActivityDoc.ExtractAsmPieces(str, ref curPos, ref indx, n, out component, out directYield, out supportingEvent)) {
                return false;
            }
            // ExtractAsmPieces may return null for a missing part. In that case the empty-string
            // default stays in place, which the ToCoded methods rely on when they test with
            // IsNullOrEmpty.
            if (component != null) {
                asm.component = component;
            }
            if (supportingEvent != null) {
                asm.supportingEvent = supportingEvent;
            }
            // A missing yield leaves directYield at 0. A present one is converted from text
            // through SysConvert.
            if (directYield != null) {
                double d;
                SysConvert.StringToDouble(directYield, out d);
                asm.directYield = d;
            }
            return true;
        }

        #endregion

        #region Unit Price Adjustments

        /// <summary>
        /// Each code is split into attribute and ID and resolved to an item. A missing item throws,
        /// but items already processed keep their new prices. After each item, progInfo receives
        /// the 1-based count, so for three codes it sees 1, 2, 3.
        /// </summary>
        public void FactorUnitPrices(ItemTreeDoc.FilterProgressInfo progInfo, [NotNull] List<string> itemCodes, double factor) {
            int ndx = 0;
            for (int orgNdx = 0, num = itemCodes.Count; orgNdx < num; orgNdx++) {
                string attr, id;
                Item.ExtractCodePieces(itemCodes[orgNdx], out attr, out id);
                ItemDoc itemDoc;
                if (!GetItem(attr, id, out itemDoc)) {
                    throw new Exception("Unable to find item " + attr + " " + id + " in FactorUnitPrices");
                }
                FactorUnitPrice(itemDoc, factor);
                ndx++;
                if (progInfo != null) {
                    progInfo(ndx);
                }
            }
        }

        /// <summary>
        /// The activity's current total price is read and passed to Adjust along with its market
        /// conditions. Only MarketConditions is written back; nothing else on the activity is set
        /// here.
        /// </summary>
        private void FactorUnitPrice([NotNull] ItemActivityDoc itemAct, double factor) {
            ItemActivityPrices itemActPrices = GetItemActivityPrices(itemAct);
            double tot = itemActPrices.Total;
            double mktConds = itemAct.MarketConditions;
            Adjust.FactorItemActUnitPrice(factor, tot, ref mktConds, 2);
            itemAct.MarketConditions = mktConds;
        }

        /// <summary>
        /// Walks the activities returned by GetFirstNoAncestors and GetNextNoAncestors, and does
        /// nothing when the first call finds none.
        /// </summary>
        private void FactorUnitPrice([NotNull] ItemDoc item, double factor) {
            ItemActivityDoc itemAct;
            if (item.GetFirstNoAncestors(out itemAct)) {
                do {
                    FactorUnitPrice(itemAct, factor);
                } while (item.GetNextNoAncestors(ref itemAct));
            }
        }

        /// <summary>
        /// Starts at the root items of the item tree. processedCount is shared by ref through the
        /// whole recursion, so progress keeps rising across nested headers.
        /// </summary>
        public void FactorMarketConditions(ItemTreeDoc.FilterProgressInfo progInfo, double factor) {
            int processedCount = 0;
            FactorMarketConditions(_plDoc.ItemTree.Items, progInfo, ref processedCount, factor);
        }

        /// <summary>
        /// Depth-first. At each level every header is factored, then its children, and only after
        /// all headers are the level's items factored. Only items increase processedCount and
        /// report progress; headers do neither.
        /// </summary>
        private static void FactorMarketConditions([NotNull] ItemsDoc items, ItemTreeDoc.FilterProgressInfo progInfo, ref int processedCount, double factor) {
            HeaderDoc header;
            if (items.GetFirst(out header)) {
                do {
                    FactorMarketConditions(header, factor);
                    FactorMarketConditions(header.Items, progInfo, ref processedCount, factor);
                } while (items.GetNext(ref header));
            }
            ItemDoc itemDoc;
            if (items.GetFirst(out itemDoc)) {
                do {
                    FactorMarketConditions(itemDoc, factor);
                    processedCount++;
                    if (progInfo != null) {
                        progInfo(processedCount);
                    }
                } while (items.GetNext(ref itemDoc));
            }
        }

        private static void FactorMarketConditions([NotNull] ItemDoc item, double factor) {
            ItemActivityDoc itemAct;
            if (item.GetFirstNoAncestors(out itemAct)) {
                do {
                    FactorMarketConditions(itemAct, factor);
                } while (item.GetNextNoAncestors(ref itemAct));
            }
        }

        /// <summary>
        /// The market conditions value is scaled by Adjust.FactorMkt and stored back in place.
        /// </summary>
        private static void FactorMarketConditions([NotNull] ItemActivityDoc itemAct, double factor) {
            double mktConds = itemAct.MarketConditions;
            Adjust.FactorMkt(factor, ref mktConds, 2);
            itemAct.MarketConditions = mktConds;
        }

        /// <summary>
        /// progInfo is called without a null check, so the caller must supply one. It receives 1,
        /// 2, 3 and so on, once per labor component.
        /// </summary>
        public void FactorLabComponents(
            [NotNull] ItemTreeDoc.FilterProgressInfo progInfo,
            double factor) {
            LaborComponentsDoc labCmps = _plDoc.Components.LaborComponents;
            int ndx = 0;
            LaborComponentDoc labCmp;
            if (labCmps.GetFirst(out labCmp)) {
                do {
                    FactorLaborComponent(labCmp, factor);
                    progInfo(++ndx);
                } while (labCmps.GetNext(ref labCmp));
            }
        }

        /// <summary>
        /// Adjust computes the new base and markup rates together, using the base burden rate from
        /// _cache and the component's workers comp, fringe and liability values. Both are written
        /// through the Set methods, base first and markup second.
        /// </summary>
        private void FactorLaborComponent([NotNull] LaborComponentDoc labCmp, double factor) {
            double laborBaseRate = labCmp.LabBase;
            double laborMarkupRate = labCmp.LabMarkup;
            Adjust.FactorLabCmp(
                factor,
                ref laborBaseRate,
                ref laborMarkupRate,
                _cache.BaseBurdenAccumRate,
                labCmp.WorkersCompType,
                labCmp.WorkersCompAmount,
                labCmp.FringeBenefitsAmount,
                labCmp.FringeBenefitsPercent,
                labCmp.GeneralLiabilityPercent);
            SetLaborComponentLabBase(labCmp, laborBaseRate);
            SetLaborComponentLabMarkup(labCmp, laborMarkupRate);
        }

        /// <summary>
        /// As with labor, progInfo is invoked without a null check, once per material component
        /// with a 1-based count.
        /// </summary>
        public void FactorMatComponents(
            [NotNull] ItemTreeDoc.FilterProgressInfo progInfo,
            double factor) {
            MaterialComponentsDoc matCmps = _plDoc.Components.MaterialComponents;
            int ndx = 0;
            MaterialComponentDoc matCmp;
            if (matCmps.GetFirst(out matCmp)) {
                do {
                    FactorMaterialComponent(matCmp, factor);
                    progInfo(++ndx);
                } while (matCmps.GetNext(ref matCmp));
            }
        }

        /// <summary>
        /// Only UnitPrice changes. It is scaled by Adjust.FactorMatCmp and written back.
        /// </summary>
        private static void FactorMaterialComponent([NotNull] MaterialComponentDoc matCmp, double factor) {
            double matCmpUnitPrice = matCmp.UnitPrice;
            Adjust.FactorMatCmp(factor, ref matCmpUnitPrice);
            matCmp.UnitPrice = matCmpUnitPrice;
        }

        /// <summary>
        /// progInfo has no NotNull mark here, but it is still called without a null check on every
        /// component.
        /// </summary>
        public void FactorEquComponents(
            ItemTreeDoc.FilterProgressInfo progInfo,
            double factor) {
            EquipmentComponentsDoc equCmps = _plDoc.Components.EquipmentComponents;
            int ndx = 0;
            EquipmentComponentDoc equCmp;
            if (equCmps.GetFirst(out equCmp)) {
                do {
                    FactorEquipmentComponent(equCmp, factor);
                    progInfo(++ndx);
                } while (equCmps.GetNext(ref equCmp));
            }
        }

        private static void FactorEquipmentComponent([NotNull] EquipmentComponentDoc equCmp, double factor) {
            double equCmpUnitPrice = equCmp.UnitPrice;
            Adjust.FactorEquCmp(factor, ref equCmpUnitPrice);
            equCmp.UnitPrice = equCmpUnitPrice;
        }

        /// <summary>
        /// Forwards progress to the current notifier with the current step and expected total. Does
        /// nothing when no notifier is set. Counts above the total are dropped rather than
        /// reported.
        /// </summary>
        private void SptFilterProgressFunc(int numProcessed) {
            // If we have gone past the expected total, we will not get an accurate progress bar 
            if (_curModifySptNotify != null) {
                if (numProcessed > _curModifySptTotalCount) {
                    return;
                }
                _curModifySptNotify(_curModifySptStep, numProcessed, _curModifySptTotalCount);
            }
        }

        /// <summary>
        /// "M" maps to material, and "L" or "H" to labor. Any other value, including one that is
        /// not "E", maps to equipment.
        /// </summary>
        private static SUPPORTING_EVENT_TYPE DivTypeToSupportingEventType(string div) {
            if (div == "M") {
                return SUPPORTING_EVENT_TYPE.MATERIAL;
            }
            if (div == "L" || div == "H") {
                return SUPPORTING_EVENT_TYPE.LABOR;
            }
            return SUPPORTING_EVENT_TYPE.EQUIPMENT;
        }

        /// <summary>
        /// Get supporting event given its div and code.
        /// </summary>
        public bool GetSupportingEvent(string div, string code, out SupportingEventDoc doc) {
            // Unlike DivTypeToSupportingEventType, the equipment branch requires div to be exactly
            // "E"; any other unmatched div returns false with doc null. If a typed lookup fails,
            // its partly built document is not copied into doc, so false always comes with null.
            doc = null;
            if (div == "L" || div == "H") {
                LaborSupportingEventDoc labDoc;
                if (GetLaborSupportingEvent(code, out labDoc)) {
                    doc = labDoc;
                }
            }
            else if (div == "M") {
                MaterialSupportingEventDoc matDoc;
                if (GetMaterialSupportingEvent(code, out matDoc)) {
                    doc = matDoc;
                }
            }
            else {
                EquipmentSupportingEventDoc equDoc;
                if ((div == "E") && GetEquipmentSupportingEvent(code, out equDoc)) {
                    doc = equDoc;
                }
            }
            return (doc != null);
        }

        /// <summary>
        /// Gets the list of item activity codes using the supporting events specified by sptCodes.
        /// </summary>
        /// <returns>List of item activity codes.</returns>
        private List<string> GetItemActivitiesUsingSupportingEvent(
            ItemTreeDoc.FilterProgressInfo progInfo,
            SUPPORTING_EVENT_TYPE type,
            List<string> sptCodes,
            List<string> completeItemList,
            int startIndex,
            int count) // total count of all we need to go through
        {
            // Scans the window from startIndex for count entries, clipped to the list's end. A
            // negative count means the rest of the list. Progress reports absolute positions,
            // startIndex + i + 1, so callers working in batches see one continuous count.
            var itemActivityList = new List<string>();
            int fullCount = completeItemList.Count;
            if (count < 0) {
                count = fullCount;
            }
            for (int i = 0; (i < count) && (startIndex + i < fullCount); i++) {
                if (progInfo != null) {
                    progInfo(startIndex + i + 1);
                }
                string item = completeItemList[startIndex + i];
                // The first three characters are the division and the rest is the code, so
                // "ABC123" gives div "ABC" and code "123". An entry shorter than three characters
                // makes Substring throw.
                string div = item.Substring(0, 3);
                string code = item.Substring(3);
                ItemDoc itemDoc;
                ItemActivityDoc itemActDoc;
                if (GetItem(div, code, out itemDoc) && itemDoc.GetFirst(out itemActDoc)) {
                    do {
                        // A fresh list for each activity keeps the previous activity's assemblies
                        // out of the check. For equipment, the list also includes ancestor
                        // assemblies.
                        var actAsmLst = new AssemblyList();
                        switch (type) {
                            case SUPPORTING_EVENT_TYPE.LABOR:
                                GetLaborAssemblyListFromItemAct(itemActDoc, actAsmLst);
                                break;
                            case SUPPORTING_EVENT_TYPE.MATERIAL:
                                GetMaterialAssemblyListFromItemAct(itemActDoc, actAsmLst);
                                break;
                            case SUPPORTING_EVENT_TYPE.EQUIPMENT:
                                GetEquipmentAssemblyListFromItemAct(itemActDoc, actAsmLst);
                                break;
                        }
                        // does item act contain some sptCode
                        int sptCodesCount = sptCodes.Count;
                        // Any single matching code is enough to count the activity.
                        for (int j = 0; j < sptCodesCount; j++) {
                            bool contains = false;
                            string sptCode = sptCodes[j];
                            switch (type) {
                                case SUPPORTING_EVENT_TYPE.LABOR:
                                    contains = actAsmLst.ContainsLaborSupportingEvent(sptCode);
                                    break;
                                case SUPPORTING_EVENT_TYPE.MATERIAL:
                                    contains = actAsmLst.ContainsMaterialSupportingEvent(sptCode);
                                    break;
                                case SUPPORTING_EVENT_TYPE.EQUIPMENT:
                                    contains = actAsmLst.ContainsEquipmentSupportingEvent(sptCode);
                                    break;
                            }
                            if (contains) {
                                // The item string is padded to 13 characters and the activity is
                                // appended, so "ABC123" with activity X becomes "ABC123" plus
                                // seven spaces plus "X". The break adds each activity at most
                                // once, however many codes match.
                                string itemIAct = item.PadRight(13);
                                itemIAct += itemActDoc.Act;
                                itemActivityList.Add(itemIAct);
                                break;
                            }
                        }
                    } while (itemDoc.GetNext(ref itemActDoc));
                }
            }
            return itemActivityList;
        }

        /// <summary>
        /// Builds the activity's full labor assembly list, including whatever
        /// GetLaborAssemblyListFromItemAct adds, and tests it for the code.
        /// </summary>
        private bool UsesLaborSupportingEvent(ItemActivityDoc itemAct, string sptCode) {
            var actAsmLst = new AssemblyList();
            GetLaborAssemblyListFromItemAct(itemAct, actAsmLst);
            return actAsmLst.ContainsLaborSupportingEvent(sptCode);
        }

        private bool UsesMaterialSupportingEvent(ItemActivityDoc itemAct, string sptCode) {
            var actAsmLst = new AssemblyList();
            GetMaterialAssemblyListFromItemAct(itemAct, actAsmLst);
            return actAsmLst.ContainsMaterialSupportingEvent(sptCode);
        }

        private bool UsesEquipmentSupportingEvent(ItemActivityDoc itemAct, string sptCode) {
            var actAsmLst = new AssemblyList();
            GetEquipmentAssemblyListFromItemAct(itemAct, actAsmLst);
            return actAsmLst.ContainsEquipmentSupportingEvent(sptCode);
        }

        /// <summary>
        /// Wraps a single code in a list and delegates, so the window and progress behavior is the
        /// same as the list overload.
        /// </summary>
        public List<string> GetItemActivitiesUsingLaborSupportingEvent(
            ItemTreeDoc.FilterProgressInfo progInfo,
            string sptCode,
            List<string> completeItemList,
            int startIndex,
            int count) {
            var sptCodes = new List<string>();
            sptCodes.Add(sptCode);
            return GetItemActivitiesUsingLaborSupportingEvent(progInfo, sptCodes, completeItemList, startIndex, count);
        }

        public List<string> GetItemActivitiesUsingLaborSupportingEvent(
            ItemTreeDoc.FilterProgressInfo progInfo,
            List<string> sptCodes,
            List<string> completeItemList,
            int startIndex,
            int count) {
            return GetItemActivitiesUsingSupportingEvent(progInfo, SUPPORTING_EVENT_TYPE.LABOR, sptCodes, completeItemList, startIndex, count);
        }

        /// <summary>
        /// The cache entry is re-keyed from the old code to the new one before spt.Code changes.
        /// spt.Code must still hold the old key when ModifyLabSptCode runs.
        /// </summary>
        public void SetLaborSupportingEventCode(LaborSupportingEventDoc spt, string code) {
            _cache.ModifyLabSptCode(spt.Code, code);
            spt.Code = code;
        }

        public void SetMaterialSupportingEventCode(MaterialSupportingEventDoc spt, string code) {
            _cache.ModifyMatSptCode(spt.Code, code);
            spt.Code = code;
        }

        public void SetEquipmentSupportingEventCode(EquipmentSupportingEventDoc spt, string code) {
            _cache.ModifyEquSptCode(spt.Code, code);
            spt.Code = code;
        }

        #endregion

        #region Supporting Event Accesses

        #region Labor Supporting Events

        /// <summary>
        /// One past the last ID the cache has used. Reading it does not reserve the ID;
        /// AddLabSptCode does.
        /// </summary>
        private int NextAvailableLaborSpt {
            get {
                return (_cache.LastUsedLabSptID + 1);
            }
        }
        /// <summary>
        /// A negative cache ID means the code is unknown. Otherwise a new document is filled from
        /// _plDoc by its string ID. If that load fails, doc is non-null but the method returns
        /// false.
        /// </summary>
        public bool GetLaborSupportingEvent(string code, out LaborSupportingEventDoc doc) {
            int id = _cache.GetLabSptIDFromCode(code);
            if (id < 0) {
                doc = null;
                return false;
            }
            doc = new LaborSupportingEventDoc();
            return _plDoc.GetDocFromID(LaborSupportingEventDoc.GetStringID(id), doc);
        }
        /// <summary>
        /// The code-to-ID entry is put in the cache before the document is added. If the
        /// collection's Add throws, the entry is removed and the exception is rethrown, leaving
        /// spt.ID at 0. ID is held at 0 during Add and set to the reserved ID only after success.
        /// </summary>
        public void AddLaborSupportingEvent(LaborSupportingEventDoc spt) {
            LaborSupportingEventsDoc spts = _plDoc.SupportingEvents.LaborSupportingEvents;
            int id = NextAvailableLaborSpt;
            _cache.AddLabSptCode(spt.Code, id);
            spt.ID = 0;
            try {
                spts.Add(spt);
            } catch {
                _cache.RemoveLabSptCode(spt.Code);
                throw;
            }
            spt.ID = id;
        }
        /// <summary>
        /// The copy gets the next available code derived from the original's code, then goes
        /// through the normal add path, which assigns its ID.
        /// </summary>
        public LaborSupportingEventDoc DuplicateLaborSupportingEvent(LaborSupportingEventDoc labSpt) {
            string code = _cache.GetNextAvailLabSptCode(labSpt.Code);
            var dup = new LaborSupportingEventDoc(labSpt);
            dup.Code = code;
            AddLaborSupportingEvent(dup);
            return dup;
        }
        /// <summary>
        /// Does nothing when the code is unknown to the cache.
        /// </summary>
        private void RemoveLaborSupportingEventNoItemAffect(string code) {
            LaborSupportingEventDoc doc;
            if (GetLaborSupportingEvent(code, out doc)) {
                RemoveLaborSupportingEventNoItemAffect(doc);
            }
        }
        /// <summary>
        /// The code is dropped from the cache and the cache's last-used ID is reset before the
        /// document leaves the collection. Assemblies in item activities that name this event are
        /// not touched here.
        /// </summary>
        private void RemoveLaborSupportingEventNoItemAffect(LaborSupportingEventDoc doc) {
            _cache.RemoveLabSptCode(doc.Code);
            _cache.ResetLastUsedLabSptID();
            var spts = _plDoc.SupportingEvents.LaborSupportingEvents;
            spts.Remove(doc);
        }

        #endregion

        #region Material Supporting Events

        /// <summary>
        /// Like the labor version, this reads the material last-used ID without reserving it.
        /// </summary>
        private int NextAvailableMaterialSpt {
            get {
                return (_cache.LastUsedMatSptID + 1);
            }
        }
        /// <summary>
        /// Same lookup pattern as labor: a negative ID gives false with null, and a failed document
        /// load gives false with a non-null doc.
        /// </summary>
        public bool GetMaterialSupportingEvent(string code, out MaterialSupportingEventDoc doc) {
            int id = _cache.GetMatSptIDFromCode(code);
            if (id < 0) {
                doc = null;
                return false;
            }
            doc = new MaterialSupportingEventDoc();
            return _plDoc.GetDocFromID(MaterialSupportingEventDoc.GetStringID(id), doc);
        }
        /// <summary>
        /// Reserves the ID in the cache, adds with ID 0, and rolls back the cache entry if the add
        /// fails. The ID is set only after success.
        /// </summary>
        public void AddMaterialSupportingEvent(MaterialSupportingEventDoc spt) {
            MaterialSupportingEventsDoc spts = _plDoc.SupportingEvents.MaterialSupportingEvents;
            int id = NextAvailableMaterialSpt;
            _cache.AddMatSptCode(spt.Code, id);
            spt.ID = 0;
            try {
                spts.Add(spt);
            } catch {
                _cache.RemoveMatSptCode(spt.Code);
                throw;
            }
            spt.ID = id;
        }
        /// <summary>
        /// A copy under a fresh derived code, added through AddMaterialSupportingEvent.
        /// </summary>
        public MaterialSupportingEventDoc DuplicateMaterialSupportingEvent(MaterialSupportingEventDoc matSpt) {
            string code = _cache.GetNextAvailMatSptCode(matSpt.Code);
            var dup = new MaterialSupportingEventDoc(matSpt);
            dup.Code = code;
            AddMaterialSupportingEvent(dup);
            return dup;
        }
        private void RemoveMaterialSupportingEventNoItemAffect(string code) {
            MaterialSupportingEventDoc doc;
            if (GetMaterialSupportingEvent(code, out doc)) {
                RemoveMaterialSupportingEventNoItemAffect(doc);
            }
        }
        /// <summary>
        /// Cache removal and the last-used ID reset come before the document is removed from the
        /// material collection.
        /// </summary>
        private void RemoveMaterialSupportingEventNoItemAffect(MaterialSupportingEventDoc doc) {
            _cache.RemoveMatSptCode(doc.Code);
            _cache.ResetLastUsedMatSptID();
            var spts = _plDoc.SupportingEvents.MaterialSupportingEvents;
            spts.Remove(doc);
        }

        #endregion

        #region Equipment Supporting Events

        private int NextAvailableEquipmentSpt {
            get {
                return (_cache.LastUsedEquSptID + 1);
            }
        }
        /// <summary>
        /// Equipment lookup: a code unknown to the cache gives false and null without touching
        /// _plDoc.
        /// </summary>
        public bool GetEquipmentSupportingEvent(string code, out EquipmentSupportingEventDoc doc) {
            int id = _cache.GetEquSptIDFromCode(code);
            if (id < 0) {
                doc = null;
                return false;
            }
            doc = new EquipmentSupportingEventDoc();
            return _plDoc.GetDocFromID(EquipmentSupportingEventDoc.GetStringID(id), doc);
        }
        /// <summary>
        /// Same order as the other add methods: reserve in the cache, add with ID 0, undo the cache
        /// entry and rethrow on failure, then assign the ID.
        /// </summary>
        public void AddEquipmentSupportingEvent(EquipmentSupportingEventDoc supportingEventDoc) {
            int id = NextAvailableEquipmentSpt;
            _cache.AddEquSptCode(supportingEventDoc.Code, id);
            supportingEventDoc.ID = 0;
            try {
                _plDoc.SupportingEvents.EquipmentSupportingEvents.Add(supportingEventDoc);
            } catch {
                _cache.RemoveEquSptCode(supportingEventDoc.Code);
                throw;
            }
            supportingEventDoc.ID = id;
        }
        /// <summary>
        /// The copy is added under the next available equipment code derived from the source's
        /// code.
        /// </summary>
        public EquipmentSupportingEventDoc DuplicateEquipmentSupportingEvent(EquipmentSupportingEventDoc equSpt) {
            string code = _cache.GetNextAvailEquSptCode(equSpt.Code);
            var dup = new EquipmentSupportingEventDoc(equSpt);
            dup.Code = code;
            AddEquipmentSupportingEvent(dup);
            return dup;
        }
        private void RemoveEquipmentSupportingEventNoItemAffect(string code) {
            EquipmentSupportingEventDoc doc;
            if (GetEquipmentSupportingEvent(code, out doc)) {
                RemoveEquipmentSupportingEventNoItemAffect(doc);
            }
        }
        /// <summary>
        /// The cache entry and last-used ID are updated before removal from the equipment
        /// collection, mirroring the labor and material versions.
        /// </summary>
        private void RemoveEquipmentSupportingEventNoItemAffect(EquipmentSupportingEventDoc doc) {
            _cache.RemoveEquSptCode(doc.Code);
            _cache.ResetLastUsedEquSptID();
            var spts = _plDoc.SupportingEvents.EquipmentSupportingEvents;
            spts.Remove(doc);
        }

        #endregion

        #endregion Supporting Event Accesses
    }
}
