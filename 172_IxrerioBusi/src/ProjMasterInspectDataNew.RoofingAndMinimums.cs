namespace Ixrerio.Busi
{
    using System;
    using System.Linq;
    using Core;
    using Core.Interface.IDatabase;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.Drawing;
    using Core.Data;
    using Core.Data.ContentsScope;
    using Ixrerio.Busi.EstimateData;
    using Sketch.Interface;
    using Core.Data.SollaTro;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Data.Contact;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Busi.PaymentTracker;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Busi.Monetary;
    using Ixrerio.Busi.ProjAccum;
    using Core.Busi.SmartObjects;
    using Core.Busi;
    using Ixrerio.Busi.Search;
    using Ixrerio.Data;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Busi.PL;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Busi.EDPL;
    using System.Collections.Generic;
    using Ixrerio.Busi.XssCache;
    using Ixrerio.Data.InspRes;
    using ComponentDoc = Ixrerio.Data.ProjDoc.ComponentDoc;
    using RoofType = Sketch.CoreEnumerations.RoofType;

    public partial class ProjMasterInspectDataNew
    {
        private void InspectRestoredDrywallOverlap([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, [NotNull] List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            // The check runs when the rule is enabled or when doNotShow is set. A disabled rule
            // with doNotShow false exits here.
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Restored_Drywall_Overlap, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Restored_Drywall_Overlap, 136, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            double num = AccumulateItemsForTag("Inspect_Restored_Drywall_Overlap_1%-,SF", itemList, false);
            double num2 = AccumulateItemsForTag("Inspect_Restored_Drywall_Overlap_2%-,SF", itemList, false);
            // Flagged only when the two tagged totals are positive and equal, e.g. 120 SF and 120
            // SF. Zero on both sides is not reported.
            if (SysMath.CompareDoubles(num, 0.0) > 0 && SysMath.CompareDoubles(num, num2) == 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectRewireRoughPlumbing([NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, [NotNull] List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Rewire_RoughPlumbing, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double variableValue = ProjMasterInspectDataNew.GetVariableValue("F", grpVars);
            if (!ProjMasterInspectDataNew.Dimensioned(variableValue))
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Rewire_RoughPlumbing, 137, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            double num = AccumulateItemsForTag("Inspect_Rewire_RoughPlumbing_1%+,SF", itemList, false);
            double num2 = AccumulateItemsForTag("Inspect_Rewire_RoughPlumbing_2%+,SF", itemList, false);
            // Either tagged total exceeding the floor area F is enough to flag. Groups without a
            // dimensioned F were skipped above.
            if (SysMath.CompareDoubles(num, variableValue) > 0 || SysMath.CompareDoubles(num2, variableValue) > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectSketchFloorCalc(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Floor_Calc, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Floor_Calc, 500, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            bool flag = false;
            foreach (EstItem item in itemList)
            {
                // A flooring item is flagged when its calc is not a flooring calculation.
                if (item.ItemDef.IsFlooring)
                {
                    if (!EnumMethods.IsFlooring(item.Calc))
                    {
                        this.TempViolation.AddOffendingItem(item.Id);
                        flag = true;
                    }
                }
            }
            if (flag)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectSketchRoofNoWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_No_Waste, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_No_Waste, 501, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            bool flag = false;
            foreach (EstItem item in itemList)
            {
                if (item.ItemDef.HasRoofWaste != false)
                {
                    if (item.Act == "+" || item.Act == "&")
                    {
                        if (!item.Sel.StartsWith("FELT"))
                        {
                            if (item.InspExclusionSetting != InspectionExclusionSetting.ExcludeFromRules)
                            {
                                double num2 = 1.0;
                                string text3;
                                double num3;
                                if (!EstData.SplitCalculation(item.Calc, out text3, out num3))
                                {
                                    double sketchRoofWasteAlternate = ProjMasterInspectDataNew.GetSketchRoofWasteAlternate(item.Calc);
                                    if (SysMath.DoubleGT(sketchRoofWasteAlternate, 0.0))
                                    {
                                        // The item is skipped when its calc has no splittable
                                        // factor but its text after the last '*' parses to a
                                        // positive number.
                                        continue;
                                    }
                                }
                                double? sketchRoofWaste = item.SketchRoofWaste;
                                if (sketchRoofWaste != null)
                                {
                                    num2 = item.SketchRoofWaste.Value;
                                }
                                // Zero parts are treated as 1 so that a missing factor does not
                                // zero the product. As a result, only products of 1 or less (no
                                // waste, or negative waste) are flagged.
                                if (SysMath.DoubleEQ(num3, 0.0))
                                {
                                    num3 = 1.0;
                                }
                                if (SysMath.DoubleEQ(num2, 0.0))
                                {
                                    num2 = 1.0;
                                }
                                double num4 = num3 * num2;
                                if (SysMath.DoubleLE(num4, 1.0))
                                {
                                    this.TempViolation.AddOffendingItem(item.Id);
                                    flag = true;
                                }
                            }
                        }
                    }
                }
            }
            if (flag)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectSketchRoofGableWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            // Unlike most checks in this file, doNotShow does not keep this rule running: a
            // disabled rule always exits here.
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, rules, out text, out text2, out doNotShow, out hideBypassField))
            {
                return;
            }
            if (this._estData.SketchDocument == null)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, 502, doubleValue, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            bool flag = false;
            // Converts the percentage setting to a multiplier, e.g. 10 becomes 1.10. The item's
            // total waste must equal it exactly within DoubleEQ tolerance, so both too little and
            // too much waste are flagged.
            double num = doubleValue / 100.0 + 1.0;
            List<RoofType> list = default(List<RoofType>);
            foreach (EstItem item in itemList)
            {
                if (item.ItemDef.HasRoofWaste != false)
                {
                    if (item.Act == "+" || item.Act == "&")
                    {
                        if (!item.Sel.StartsWith("FELT"))
                        {
                            if (item.InspExclusionSetting != InspectionExclusionSetting.ExcludeFromRules)
                            {
                                // The list is reused across items and refilled by reference for
                                // each item's sketch group. It starts null, which is why the null
                                // check follows.
                                this._estData.SketchDocument.GetSketchObjectRoofTypes((uint)item.RefGrpId, out list);
                                if (list != null)
                                {
                                    // A gable-family type qualifies only if no hip-family type is
                                    // also present. Mixed roofs are judged by the hip rule
                                    // instead, so one roof is never flagged by both rules.
                                    if (list.Contains(RoofType.Flat) || list.Contains(RoofType.Open) || list.Contains(RoofType.Gable) || list.Contains(RoofType.Gable_Gable) || list.Contains(RoofType.Gable_Shed))
                                    {
                                        if (!list.Contains(RoofType.Hip))
                                        {
                                            if (!list.Contains(RoofType.Hip_Cross))
                                            {
                                                if (!list.Contains(RoofType.Hip_Gable))
                                                {
                                                    if (!list.Contains(RoofType.Shed_Hip))
                                                    {
                                                        if (!list.Contains(RoofType.Shed_Gable))
                                                        {
                                                            double totalRoofWaste = ProjMasterInspectDataNew.GetTotalRoofWaste(item);
                                                            if (!SysMath.DoubleEQ(totalRoofWaste, num))
                                                            {
                                                                this.TempViolation.AddOffendingItem(item.Id);
                                                                flag = true;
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
                    }
                }
            }
            if (flag)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectSketchRoofHipWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            // Unlike most checks in this file, doNotShow does not keep this rule running: a
            // disabled rule always exits here.
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, rules, out text, out text2, out doNotShow, out hideBypassField))
            {
                return;
            }
            if (this._estData.SketchDocument == null)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, 503, doubleValue, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            // Converts the percentage setting to a multiplier, e.g. 15 becomes 1.15. Any item
            // whose waste is not equal to it is flagged.
            double num = doubleValue / 100.0 + 1.0;
            bool flag = false;
            List<RoofType> list = default(List<RoofType>);
            foreach (EstItem item in itemList)
            {
                if (item.ItemDef.HasRoofWaste != false)
                {
                    if (item.Act == "+" || item.Act == "&")
                    {
                        if (!item.Sel.StartsWith("FELT"))
                        {
                            if (item.InspExclusionSetting != InspectionExclusionSetting.ExcludeFromRules)
                            {
                                this._estData.SketchDocument.GetSketchObjectRoofTypes((uint)item.RefGrpId, out list);
                                if (list != null)
                                {
                                    // Any hip-family type is enough, even when gable types are
                                    // also present. This mirrors the exclusions in the gable rule.
                                    if (list.Contains(RoofType.Hip) || list.Contains(RoofType.Hip_Cross) || list.Contains(RoofType.Hip_Gable) || list.Contains(RoofType.Shed_Hip) || list.Contains(RoofType.Shed_Gable))
                                    {
                                        double totalRoofWaste = ProjMasterInspectDataNew.GetTotalRoofWaste(item);
                                        if (!SysMath.DoubleEQ(totalRoofWaste, num))
                                        {
                                            this.TempViolation.AddOffendingItem(item.Id);
                                            flag = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (flag)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Combined waste multiplier of an item: the calc's split factor times the item's sketch
        /// roof waste. A factor of 1.1 and a sketch waste of 1.05 give 1.155. A zero or missing
        /// part counts as 1. When the calc cannot be split, the number after the last '*' is used
        /// instead.
        /// </summary>
        private static double GetTotalRoofWaste(EstItem item)
        {
            string text;
            double num2;
            double num = 1.0;
            bool flag = EstData.SplitCalculation(item.Calc, out text, out num2);
            if (!flag)
            {
                return ProjMasterInspectDataNew.GetSketchRoofWasteAlternate(item.Calc);
            }
            double? sketchRoofWaste = item.SketchRoofWaste;
            if (sketchRoofWaste != null)
            {
                num = item.SketchRoofWaste.Value;
            }
            if (SysMath.DoubleEQ(num2, 0.0))
            {
                num2 = 1.0;
            }
            if (SysMath.DoubleEQ(num, 0.0))
            {
                num = 1.0;
            }
            return num2 * num;
        }

        /// <summary>
        /// Takes the text after the last '*' of a calc and parses it as a number, so "A*1.15" gives
        /// 1.15. A null or empty calc, a calc with no '*', or an unparseable tail such as "A*"
        /// gives 0. Parsing uses the current culture's number format.
        /// </summary>
        private static double GetSketchRoofWasteAlternate(string calc)
        {
            if (string.IsNullOrEmpty(calc))
            {
                return 0.0;
            }
            int num = calc.LastIndexOf('*');
            if (num < 0)
            {
                return 0.0;
            }
            string text = calc.Substring(num).Replace("*", "");
            double result;
            if (double.TryParse(text, out result))
            {
                return result;
            }
            return 0.0;
        }

        private void InspectExcessiveMinimumCharges([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, 504, doubleValue, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            double num = 0.0;
            // Counts minimum charges across the whole estimate, not just this group's items. Every
            // MN line is marked as offending, but the violation is added only when the total
            // quantity reaches the threshold. With a threshold of 0 it is reported even when no MN
            // lines exist.
            foreach (EstItem item in System.Linq.Enumerable.Where(this.EstimateItemList, item => item.Sel == "MN"))
            {
                num += item.Qty;
                this.TempViolation.AddOffendingItem(item.Id);
            }
            if (SysMath.CompareDoubles(num, doubleValue) >= 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectIceAndWaterShieldAndFelt([NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Shield_Felt, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double variableValue = ProjMasterInspectDataNew.GetVariableValue("SF", grpVars);
            if (!ProjMasterInspectDataNew.Dimensioned(variableValue))
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Shield_Felt, 505, variableValue, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            double num = AccumulateItemsForTag("Inspect_Shield_Felt_1%+,SF", itemList, false);
            double num2 = AccumulateItemsForTag("Inspect_Shield_Felt_2%+,SF", itemList, false);
            double num3 = AccumulateItemsForTag("Inspect_Shield_Felt_3%-,SF", itemList, false);
            double num4 = AccumulateItemsForTag("Inspect_Shield_Felt_4%-,SF", itemList, false);
            // Each pair must have both quantities positive and a combined quantity larger than the
            // group's SF. For example, 300 + 250 against 500 SF is flagged, while 600 + 0 is not.
            if ((SysMath.CompareDoubles(num, 0.0) > 0 && SysMath.CompareDoubles(num2, 0.0) > 0 && SysMath.CompareDoubles(num + num2, variableValue) > 0) || (SysMath.CompareDoubles(num3, 0.0) > 0 && SysMath.CompareDoubles(num4, 0.0) > 0 && SysMath.CompareDoubles(num3 + num4, variableValue) > 0))
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectLumpSumWithUnitCostModified([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Lump_Sum, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double maxDollars = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Lump_Sum, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Lump_Sum, 506, maxDollars, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            // Where() is lazy. The filter, and the rounding save inside it, run only while the
            // foreach below enumerates.
            IEnumerable<EstItem> enumerable = System.Linq.Enumerable.Where(itemList, delegate (EstItem item)
            {
                if (item.InspExclusionSetting == InspectionExclusionSetting.ExcludeFromRules)
                {
                    return false;
                }
                if (item.Sel != "LS")
                {
                    return false;
                }
                // Items priced below the configured dollar limit are ignored. A limit of 0 admits
                // every positive-priced lump sum.
                if (SysMath.CompareDoubles(item.UnitPrice, maxDollars) < 0)
                {
                    return false;
                }
                // Together with the next test, this keeps only whole quantities no greater than 1,
                // such as 1, 0 or -2. A fractional quantity like 0.5 is never flagged.
                if (SysMath.CompareDoubles(item.Qty, 1.0) > 0)
                {
                    return false;
                }
                if (!SysMath.DoubleEQ(item.Qty % 1.0, 0.0))
                {
                    return false;
                }
                // Side effect of the filter: the quantity of a flagged item is rounded to 5
                // decimals and saved if rounding changed it. The rounding therefore applies only
                // to items that pass every earlier test.
                // The quantity is the line's summary reference quantity (EstItem.Qty is read from it).
                Ixrerio.Data.ProjDoc.ItemDoc itemDoc;
                ItemSummaryRefDoc summaryRef;
                if (this._estData.Get(item.Id, out itemDoc) && itemDoc.GetSummaryRef(out summaryRef))
                {
                    double rounded = SysMath.Round(summaryRef.Qty, 5);
                    if (!SysMath.DoubleEQ(rounded, summaryRef.Qty))
                    {
                        summaryRef.Qty = rounded;
                    }
                }
                return true;
            });
            foreach (EstItem estItem in enumerable)
            {
                this.TempViolation.AddOffendingItem(estItem.Id);
            }
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectRoofingHaulOffAndDumpster([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Roofing_Haul_Off_And_Dumpster, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            bool flag = false;
            bool flag2 = false;
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Roofing_Haul_Off_And_Dumpster, 525, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            foreach (EstItem estItem in itemList)
            {
                if (estItem.Cat == "DMO")
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                    flag = true;
                }
                else if (estItem.Cat == "RFG" && estItem.HasDmoFeeComponent)
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                    flag2 = true;
                }
            }
            // Two or more offending items alone are not enough: there must be at least one DMO
            // item and at least one roofing item carrying a dump fee. Several DMO items with no
            // such roofing item are not reported.
            if (this.TempViolation.OffendingItems.Count > 1)
            {
                if (flag)
                {
                    if (flag2)
                    {
                        violations.Add(this.TempViolation);
                    }
                }
            }
        }

        /// <summary>
        /// The table is built once from the first string passed and then cached statically. Later
        /// calls with a different setting string still get the first table until the process
        /// restarts.
        /// </summary>
        private static InspectMinChargeCatCodeThing GetMinChargeCatCodeLookupTable(string str)
        {
            if (_minChargeCatCodeLookup == null)
            {
                return _minChargeCatCodeLookup = new InspectMinChargeCatCodeThing(str);
            }
            return _minChargeCatCodeLookup;
        }

        /// <summary>
        /// Cached statically on first use; the string of later calls is ignored.
        /// </summary>
        private static InspectFemaBasementLookupTable GetFemaBasementLookupTable(string str)
        {
            if (_femaBasementLookupTable == null)
            {
                return _femaBasementLookupTable = new InspectFemaBasementLookupTable(str);
            }
            return _femaBasementLookupTable;
        }

        /// <summary>
        /// Shared by Best Practices 3 and 4, so whichever rule runs first decides the cached lookup
        /// for both.
        /// </summary>
        private static InspectMinChargeCatCodeThing GetBestPractices3or4Lookup(string str)
        {
            if (_bestPractices3or4Lookup == null)
            {
                return _bestPractices3or4Lookup = new InspectMinChargeCatCodeThing(str);
            }
            return _bestPractices3or4Lookup;
        }

        private void InspectMinimumItemAndOtherItemWithSameCatCode([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            string stringValue = this.InspectionSettings.GetStringValue(ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            InspectMinChargeCatCodeThing minChargeCatCodeLookupTable = ProjMasterInspectDataNew.GetMinChargeCatCodeLookupTable(stringValue);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, 507, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            Dictionary<string, List<EstItem>> dictionary = new Dictionary<string, List<EstItem>>();
            foreach (EstItem estItem in itemList)
            {
                // Groups are keyed by Cat+Sel of the minimum-charge item. Only the first MN item
                // of each key starts a group; later duplicates are not added here.
                if (minChargeCatCodeLookupTable.IsMN_ItemInRule(estItem.Cat, estItem.Sel))
                {
                    if (!dictionary.ContainsKey(estItem.Cat + estItem.Sel))
                    {
                        dictionary.Add(estItem.Cat + estItem.Sel, new List<EstItem>
                        {
                            estItem
                        });
                    }
                }
            }
            foreach (EstItem estItem2 in itemList)
            {
                string text3;
                // Items the rule links to an existing MN group join it. Items whose group key has
                // no MN item in this list are dropped.
                if (minChargeCatCodeLookupTable.ItemIsPartOfRule(estItem2.Cat, estItem2.Sel, out text3) && dictionary.ContainsKey(text3))
                {
                    dictionary[text3].Add(estItem2);
                }
            }
            foreach (string key in dictionary.Keys)
            {
                List<EstItem> list = dictionary[key];
                // A group counts only when its MN item shares its category code with at least one
                // other item. In that case every item in the group is flagged.
                if (list.Count > 1)
                {
                    foreach (EstItem estItem3 in list)
                    {
                        this.TempViolation.AddOffendingItem(estItem3.Id);
                    }
                }
            }
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectOverheadAndProfitPerCatCode([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            // This is tested before ShouldRun, so with all overhead and profit add-ons at zero the
            // rule never runs, even with doNotShow.
            if (this._estData.IsAddonsAllZero()) { return; }

            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            string stringValue = this.InspectionSettings.GetStringValue(ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            // The setting is a comma-separated list of category codes, and empty entries are
            // removed. Matching below is exact and case-sensitive.
            List<string> list = new List<string>(stringValue.Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries));
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, 508, 0.0, "", ViolationEditor.LinPad, text, text2, doNotShow, hideBypassField, null);
            this.TempViolation.RuleRelatedString = stringValue;
            // Scans the whole estimate, not the group's items. An item is flagged only if it is in
            // a listed category, is eligible for overhead and profit, and has both a positive
            // price and a positive quantity.
            foreach (EstItem estItem in this.EstimateItemList)
            {
                if (list.Contains(estItem.Cat) && estItem.OpAble && SysMath.CompareDoubles(estItem.UnitPrice, 0.0) > 0 && SysMath.CompareDoubles(estItem.Qty, 0.0) > 0)
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                }
            }
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        private void InspectBestPractices([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            // Labour trade best practices apply only to editable estimates priced with the
            // line-item labour cost model.
            if (this._estData.IsReadOnlyStatus() || this._estData.Prm.LaborCostModel != LCMChoice.LaborMinimums)
            {
                return;
            }
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            if (this.ShouldRun(ProjMasterInspectDataNew.Inspect_Best_Practices_3, rules, out text, out text2, out doNotShow, out hideBypassField))
            {
                this.RunBestPracticeLabComp(grp, ProjMasterInspectDataNew.Inspect_Best_Practices_3, 512, rules, text, text2, doNotShow, true, violations, hideBypassField);
            }
            string text3;
            string text4;
            bool doNotShow2;
            bool hideBypassField2;
            if (this.ShouldRun(ProjMasterInspectDataNew.Inspect_Best_Practices_4, rules, out text3, out text4, out doNotShow2, out hideBypassField2))
            {
                this.RunBestPracticeLabComp(grp, ProjMasterInspectDataNew.Inspect_Best_Practices_4, 513, rules, text3, text4, doNotShow2, false, violations, hideBypassField2);
            }
        }

        /// <summary>
        /// Counts the distinct component codes of contractor labour components that have quantity
        /// and are used by at least one qualifying line. A code is counted once even if several
        /// components share it.
        /// </summary>
        public static int TotalNumberOfLabComponentsNotExcluded(InspectMinChargeCatCodeThing lookupTable, List<string> otherExclusions, EstData estData)
        {
            var activeCatCmpsCollectiononGtot = new Core.Sys.SysDictionary<string>();
            ContractorLabComponentsDoc contractorLabComponents = estData.EmbeddedPL.Components.ContractorLabComponents;
            ComponentDoc component;
            if (contractorLabComponents.GetFirst(out component))
            {
                do
                {
                    string code = component.Code;
                    if (!activeCatCmpsCollectiononGtot.Contains(code))
                    {
                        int num = component.ID;
                        bool flag = DoesLabCmpCountInRule(lookupTable, otherExclusions, estData, num);
                        if (flag)
                        {
                            activeCatCmpsCollectiononGtot.Add(code);
                        }
                    }
                }
                while (contractorLabComponents.GetNext(ref component));
            }
            return activeCatCmpsCollectiononGtot.Count;
        }

        private static bool DoesLabCmpCountInRule(InspectMinChargeCatCodeThing lookupTable, List<string> otherExclusions, EstData estData, int labCmpID)
        {
            QuickLookupCmps qlCmps = estData.QuickLookup.QLCmps;
            Dictionary<int, TransferItemDoc> dictionary = new Dictionary<int, TransferItemDoc>();
            // A component with zero quantity never counts. The dictionary argument is a fresh
            // scratch map for the lookup.
            double qty = qlCmps.GetQty(labCmpID, dictionary);
            if (SysMath.CompareDoubles(qty, 0.0) == 0)
            {
                return false;
            }
            int num = 0;
            int nthSumLink;
            SumItemDoc item = null;
            // Walks the component's sum links in order, and link 0 ends the walk with false. Links
            // that cannot be loaded, minimum-charge items in the rule, and excluded categories are
            // skipped. The first remaining line makes the component count.
            do
            {
                nthSumLink = qlCmps.GetNthSumLink(labCmpID, num++);
                if (nthSumLink == 0)
                {
                    return false;
                }
            }
            while (!estData.Get(nthSumLink, out item) || (lookupTable.IsMN_ItemInRule(item.Cat, item.Sel) || otherExclusions.Contains(item.Cat)));
            return true;
        }

        private void RunBestPracticeLabComp([NotNull] GroupingDoc grp, string ruleName, int ruleId, List<string> rules, string helpStringOverride, string descStringOverride, bool dontShow, bool needOp, List<Violation> violations, bool hideBypassField)
        {
            double doubleValue = this.InspectionSettings.GetDoubleValue(ruleName, InspSettingsEnum.Maximum);
            string stringValue = this.InspectionSettings.GetStringValue(ruleName, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            // The setting must be "lookupPart#cat1,cat2": exactly two non-empty parts around the
            // pound sign, or the rule is skipped.
            string[] array = stringValue.Split(ProjMasterInspectDataNew.POUND, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length != 2)
            {
                return;
            }
            List<string> list = new List<string>();
            list.AddRange(array[1].Split(ProjMasterInspectDataNew.COMMA, StringSplitOptions.RemoveEmptyEntries));
            InspectMinChargeCatCodeThing bestPractices3or4Lookup = ProjMasterInspectDataNew.GetBestPractices3or4Lookup(array[0]);
            int num = ProjMasterInspectDataNew.TotalNumberOfLabComponentsNotExcluded(bestPractices3or4Lookup, list, this._estData);
            bool addonsAllZero = this._estData.IsAddonsAllZero();
            string text = "";
            // Rule 3 fires when at least the threshold number of trades is used but no overhead
            // and profit is applied. Rule 4 fires when fewer trades than the threshold are used
            // yet overhead and profit is applied. For example, with a threshold of 3, four trades
            // and zero add-ons trigger rule 3.
            if ((ruleName == ProjMasterInspectDataNew.Inspect_Best_Practices_3 && (SysMath.CompareDoubles((double)num, doubleValue) >= 0 && addonsAllZero)) 
                || (ruleName == ProjMasterInspectDataNew.Inspect_Best_Practices_4 && SysMath.CompareDoubles((double)num, doubleValue) < 0 
                && !addonsAllZero))
            {
                text = "1";
            }
            // A violation is raised unless the estimate already records soft-edit error "1"
            // together with a non-empty soft-edit comment. Any other stored value, or an empty
            // comment, still raises it.
            bool flag = this._estData.Prm.SoftEditErrors.CompareTo(text) != 0;
            if (text.Length > 0 && (flag || this._estData.Prm.SoftEditComment.Length == 0))
            {
                this.TempViolation = this.SetViolation(grp, ruleName, ruleId, doubleValue, "", ViolationEditor.BestPracticesLabTrades, helpStringOverride, descStringOverride, dontShow, hideBypassField, null);
                violations.Add(this.TempViolation);
            }
        }

        private void InspectBscPageVisited([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            // Reported only while the page has not been visited and the estimate uses the BItem
            // labour cost model.
            if (!this._estData.Prm.BscPageVisited)
            {
                if (this._estData.Prm.LaborCostModel != LCMChoice.BSC)
                {
                    return;
                }
                string text;
                string text2;
                bool doNotShow;
                bool hideBypassField;
                if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Bsc_Page_Visited, rules, out text, out text2, out doNotShow, out hideBypassField) && !doNotShow)
                {
                    return;
                }
                this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Bsc_Page_Visited, 519, 0.0, "", ViolationEditor.BscPage, text, text2, doNotShow, hideBypassField, null);
                violations.Add(this.TempViolation);
            }
        }

        private void InspectVendorInvoices([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!this._estData.Xm8State.IsAvailable(AvailableEnum.BreakoutInvoice))
            {
                return;
            }
            string text;
            string text2;
            bool doNotShow;
            bool hideBypassField;
            bool doNotShow2;
            bool hideBypassField2;
            string text3;
            string text4;
            string text5;
            string text6;
            bool doNotShow3;
            bool hideBypassField3;
            // All three rule states are read up front. The vendor invoice checks run only if the
            // supplement check passes.
            bool flag = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Invoice_Supplements, rules, out text, out text2, out doNotShow3, out hideBypassField3);
            bool flag2 = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Vendor_Invoices_1, rules, out text3, out text4, out doNotShow, out hideBypassField);
            bool flag3 = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Vendor_Invoices_2, rules, out text5, out text6, out doNotShow2, out hideBypassField2);
            // An invoice that is a supplement of a missing invoice stops the vendor invoice checks
            // for this pass.
            if (!this.CheckInvoiceSupplements(grp, rules, flag, text, text2, doNotShow3, violations, hideBypassField3))
            {
                return;
            }
            this.CheckVendorInvoices(grp, rules, flag2, flag3, text3, text5, text4, text6, doNotShow, doNotShow2, violations, hideBypassField, hideBypassField2);
        }

        /// <summary>
        /// Returns false and adds a violation when any invoice names, as its original, a creation
        /// date that matches no invoice in the estimate. Dates must match to the tick. Invoices
        /// whose SupplementOf is null or DateTime.MinValue are treated as originals. With no
        /// invoices it returns true.
        /// </summary>
        public bool CheckInvoiceSupplements([NotNull] GroupingDoc grp, List<string> rules, bool runInvoiceSupplements, string helpStringOverride, string descStringOverride, bool doNotShow, [NotNull] List<Violation> violations, bool hideBypassField)
        {
            if (!runInvoiceSupplements && !doNotShow)
            {
                return true;
            }
            List<System.DateTime> allsupplementCreationDates = new List<System.DateTime>();
            List<System.DateTime> neededCreationDateIDs = new List<System.DateTime>();
            VendorInvoiceDoc vendorInvoiceDoc;
            if (this._estData.VendorInvoices.GetFirst(out vendorInvoiceDoc))
            {
                do
                {
                    allsupplementCreationDates.Add(vendorInvoiceDoc.InvoiceCreationDate.DateTime);
                    if (vendorInvoiceDoc.SupplementOf != null && vendorInvoiceDoc.SupplementOf.DateTime > System.DateTime.MinValue)
                    {
                        neededCreationDateIDs.Add(vendorInvoiceDoc.SupplementOf.DateTime);
                    }
                }
                while (this._estData.VendorInvoices.GetNext(ref vendorInvoiceDoc));
            }

            if (neededCreationDateIDs.Any(neededID => !allsupplementCreationDates.Contains(neededID)))
            {
                this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Invoice_Supplements, 514, 0.0, "", ViolationEditor.InvoiceSupplements, helpStringOverride, descStringOverride, doNotShow, hideBypassField, null);
                violations.Add(this.TempViolation);
                return false;
            }

            return true;
        }
    }
}
