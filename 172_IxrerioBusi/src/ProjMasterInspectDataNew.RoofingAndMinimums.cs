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
        /// <summary>
        /// Flags the grouping when the first tag's accumulated total is above zero and equals the
        /// second tag's total within CompareDoubles; for example 120 and 120 reports, while 120 and
        /// 100, or 0 and 0, do not. No offending items are attached, so the violation stands for
        /// the grouping as a whole.
        /// </summary>
        private void InspectRestoredDrywallOverlap([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, [NotNull] List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            // The rule continues when ShouldRun allows it or, failing that, when it reports
            // doNotShow; that flag then travels into SetViolation. The same test recurs in most
            // rules below.
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Restored_Drywall_Overlap, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            // SetViolation runs before the test so TempViolation exists either way; it reaches
            // violations only if the totals match.
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Restored_Drywall_Overlap, 136, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            double tag1Total = AccumulateItemsForTag("Inspect_Restored_Drywall_Overlap_1%-,SF", itemList, false);
            double tag2Total = AccumulateItemsForTag("Inspect_Restored_Drywall_Overlap_2%-,SF", itemList, false);
            if (SysMath.CompareDoubles(tag1Total, 0.0) > 0 && SysMath.CompareDoubles(tag1Total, tag2Total) == 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Compares two tagged totals with the grouping variable "F", and either total exceeding it
        /// reports. With "F" at 200, totals of 250 and 150 report; 200 and 200 do not, since the
        /// comparison is strictly greater.
        /// </summary>
        private void InspectRewireRoughPlumbing([NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, [NotNull] List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Rewire_RoughPlumbing, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double variableValue = ProjMasterInspectDataNew.GetVariableValue("F", grpVars);
            // Groupings where Dimensioned rejects the variable are skipped before any violation is
            // built, so TempViolation keeps whatever the previous rule left in it.
            if (!ProjMasterInspectDataNew.Dimensioned(variableValue))
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Rewire_RoughPlumbing, 137, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            double tag1Total = AccumulateItemsForTag("Inspect_Rewire_RoughPlumbing_1%+,SF", itemList, false);
            double tag2Total = AccumulateItemsForTag("Inspect_Rewire_RoughPlumbing_2%+,SF", itemList, false);
            if (SysMath.CompareDoubles(tag1Total, variableValue) > 0 || SysMath.CompareDoubles(tag2Total, variableValue) > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Marks each item whose definition says flooring but whose Calc string
        /// EnumMethods.IsFlooring does not accept, and reports the grouping if any were marked.
        /// Unlike the roof rules, items set to ExcludeFromRules are not skipped here.
        /// </summary>
        private void InspectSketchFloorCalc(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Floor_Calc, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Floor_Calc, 500, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            bool hasOffendingItem = false;
            foreach (EstItem item in itemList)
            {
                if (item.ItemDef.IsFlooring)
                {
                    if (!EnumMethods.IsFlooring(item.Calc))
                    {
                        this.TempViolation.AddOffendingItem(item.Id);
                        hasOffendingItem = true;
                    }
                }
            }
            if (hasOffendingItem)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Reports roof-waste items whose combined waste factor is not above 1.0. Only items whose
        /// HasRoofWaste is not false, whose Act is "+" or "&amp;", whose Sel does not begin with
        /// "FELT" and which are not set to ExcludeFromRules are examined; the gable and hip rules
        /// open with the same filter.
        /// </summary>
        private void InspectSketchRoofNoWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_No_Waste, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_No_Waste, 501, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            bool hasOffendingItem = false;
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
                                double sketchWaste = 1.0;
                                string baseCalc;
                                double calcWaste;
                                // When SplitCalculation fails, calcWaste still holds whatever that
                                // call assigned to its out parameter, and that value is used below
                                // unless the alternate parse skips the item.
                                if (!EstData.SplitCalculation(item.Calc, out baseCalc, out calcWaste))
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
                                    sketchWaste = item.SketchRoofWaste.Value;
                                }
                                // A zero factor from either source counts as 1.0, so a missing
                                // waste never zeroes the product. Example: calc factor 1.10 with
                                // sketch factor 0 gives 1.10 and passes; calc 1.0 with no sketch
                                // factor gives 1.0 and is marked.
                                if (SysMath.DoubleEQ(calcWaste, 0.0))
                                {
                                    calcWaste = 1.0;
                                }
                                if (SysMath.DoubleEQ(sketchWaste, 0.0))
                                {
                                    sketchWaste = 1.0;
                                }
                                double totalWaste = calcWaste * sketchWaste;
                                // DoubleLE means a product equal to 1.0 within SysMath's tolerance
                                // is marked too, not only one below it.
                                if (SysMath.DoubleLE(totalWaste, 1.0))
                                {
                                    this.TempViolation.AddOffendingItem(item.Id);
                                    hasOffendingItem = true;
                                }
                            }
                        }
                    }
                }
            }
            if (hasOffendingItem)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Checks that items on sketch objects with gable-like roof types carry exactly the
        /// configured waste. The Maximum setting is a percentage turned into a factor: 15 becomes
        /// 1.15, and an item whose GetTotalRoofWaste gives 1.10 or 1.20 is marked. This rule and
        /// the hip rule return whenever ShouldRun is false, without the doNotShow fallback the
        /// other rules use.
        /// </summary>
        private void InspectSketchRoofGableWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField))
            {
                return;
            }
            // Roof types come from the sketch, so with no sketch document there is nothing to
            // compare and no violation is built.
            if (this._estData.SketchDocument == null)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_Gable_Waste, 502, doubleValue, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            bool hasOffendingItem = false;
            double expectedWaste = doubleValue / 100.0 + 1.0;
            // One list variable is reused; each GetSketchObjectRoofTypes call writes it afresh
            // through the out parameter for the item's RefGrpId, cast to uint.
            List<RoofType> roofTypes = default(List<RoofType>);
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
                                this._estData.SketchDocument.GetSketchObjectRoofTypes((uint)item.RefGrpId, out roofTypes);
                                if (roofTypes != null)
                                {
                                    // An item qualifies when its roof types include at least one
                                    // of Flat, Open, Gable, Gable_Gable or Gable_Shed and none of
                                    // the five types the hip rule looks for, so no type set
                                    // qualifies for both rules.
                                    if (roofTypes.Contains(RoofType.Flat) || roofTypes.Contains(RoofType.Open) || roofTypes.Contains(RoofType.Gable) || roofTypes.Contains(RoofType.Gable_Gable) || roofTypes.Contains(RoofType.Gable_Shed))
                                    {
                                        if (!roofTypes.Contains(RoofType.Hip))
                                        {
                                            if (!roofTypes.Contains(RoofType.Hip_Cross))
                                            {
                                                if (!roofTypes.Contains(RoofType.Hip_Gable))
                                                {
                                                    if (!roofTypes.Contains(RoofType.Shed_Hip))
                                                    {
                                                        if (!roofTypes.Contains(RoofType.Shed_Gable))
                                                        {
                                                            double totalRoofWaste = ProjMasterInspectDataNew.GetTotalRoofWaste(item);
                                                            // An exact match is required in both directions: too
                                                            // little or too much waste marks the item.
                                                            if (!SysMath.DoubleEQ(totalRoofWaste, expectedWaste))
                                                            {
                                                                this.TempViolation.AddOffendingItem(item.Id);
                                                                hasOffendingItem = true;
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
            if (hasOffendingItem)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Uses the same item filter and expected-factor formula as the gable rule, applied to
        /// items whose roof types contain any of Hip, Hip_Cross, Hip_Gable, Shed_Hip or Shed_Gable,
        /// even when gable types are present as well.
        /// </summary>
        private void InspectSketchRoofHipWaste(GroupingDoc grp, List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField))
            {
                return;
            }
            if (this._estData.SketchDocument == null)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Sketch_Roof_Hip_Waste, 503, doubleValue, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            double expectedWaste = doubleValue / 100.0 + 1.0;
            bool hasOffendingItem = false;
            List<RoofType> roofTypes = default(List<RoofType>);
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
                                this._estData.SketchDocument.GetSketchObjectRoofTypes((uint)item.RefGrpId, out roofTypes);
                                if (roofTypes != null)
                                {
                                    if (roofTypes.Contains(RoofType.Hip) || roofTypes.Contains(RoofType.Hip_Cross) || roofTypes.Contains(RoofType.Hip_Gable) || roofTypes.Contains(RoofType.Shed_Hip) || roofTypes.Contains(RoofType.Shed_Gable))
                                    {
                                        double totalRoofWaste = ProjMasterInspectDataNew.GetTotalRoofWaste(item);
                                        if (!SysMath.DoubleEQ(totalRoofWaste, expectedWaste))
                                        {
                                            this.TempViolation.AddOffendingItem(item.Id);
                                            hasOffendingItem = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (hasOffendingItem)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Derives an item's waste factor for the gable and hip rules. With a split calculation it
        /// multiplies the calc factor by the item's SketchRoofWaste, treating a missing or zero
        /// factor as 1.0; for example 1.10 and 1.05 give 1.155. Without a split it returns the
        /// number after the last '*' in Calc, or 0.0 when there is none.
        /// </summary>
        private static double GetTotalRoofWaste(EstItem item)
        {
            string baseCalc;
            double calcWaste;
            double sketchWaste = 1.0;
            bool isSplit = EstData.SplitCalculation(item.Calc, out baseCalc, out calcWaste);
            if (!isSplit)
            {
                return ProjMasterInspectDataNew.GetSketchRoofWasteAlternate(item.Calc);
            }
            double? sketchRoofWaste = item.SketchRoofWaste;
            if (sketchRoofWaste != null)
            {
                sketchWaste = item.SketchRoofWaste.Value;
            }
            if (SysMath.DoubleEQ(calcWaste, 0.0))
            {
                calcWaste = 1.0;
            }
            if (SysMath.DoubleEQ(sketchWaste, 0.0))
            {
                sketchWaste = 1.0;
            }
            return calcWaste * sketchWaste;
        }

        /// <summary>
        /// Parses the text following the last '*' in calc: "12*1.15" yields 1.15. Null, empty,
        /// star-free or unparsable text returns 0.0, as does "12*" because the remaining text is
        /// empty. double.TryParse here follows the current culture's number format.
        /// </summary>
        private static double GetSketchRoofWasteAlternate(string calc)
        {
            if (string.IsNullOrEmpty(calc))
            {
                return 0.0;
            }
            int lastStarIndex = calc.LastIndexOf('*');
            if (lastStarIndex < 0)
            {
                return 0.0;
            }
            // Substring starts at the star itself, so Replace removes it before parsing.
            string wasteText = calc.Substring(lastStarIndex).Replace("*", "");
            double result;
            if (double.TryParse(wasteText, out result))
            {
                return result;
            }
            return 0.0;
        }

        /// <summary>
        /// Sums the quantity of every item in EstimateItemList whose Sel is "MN", across that whole
        /// list rather than one grouping's items, marking each as offending. The grouping is
        /// reported when the total reaches the Maximum setting: with Maximum 3, quantities 1 and 2
        /// report while 1 and 1 do not. An empty set sums to 0, so a Maximum of 0 or below reports
        /// even with no such items.
        /// </summary>
        private void InspectExcessiveMinimumCharges([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double doubleValue = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Excess_Min_Charges, 504, doubleValue, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            double totalMinChargeQty = 0.0;
            foreach (EstItem item in System.Linq.Enumerable.Where(this.EstimateItemList, item => item.Sel == "MN"))
            {
                totalMinChargeQty += item.Qty;
                this.TempViolation.AddOffendingItem(item.Id);
            }
            if (SysMath.CompareDoubles(totalMinChargeQty, doubleValue) >= 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Reports when either pair of tagged totals has both members above zero and a sum above
        /// the grouping variable "SF". With "SF" at 1000, totals of 600 and 500 report (1100); 1200
        /// and 0 do not, because each total in a pair must be positive.
        /// </summary>
        private void InspectIceAndWaterShieldAndFelt([NotNull] Dictionary<string, double> grpVars, [NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Shield_Felt, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double variableValue = ProjMasterInspectDataNew.GetVariableValue("SF", grpVars);
            if (!ProjMasterInspectDataNew.Dimensioned(variableValue))
            {
                return;
            }
            // Unlike the other tag rules, this one passes the variable's value to SetViolation in
            // the slot the setting-based rules fill with their Maximum.
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Shield_Felt, 505, variableValue, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            double tag1Total = AccumulateItemsForTag("Inspect_Shield_Felt_1%+,SF", itemList, false);
            double tag2Total = AccumulateItemsForTag("Inspect_Shield_Felt_2%+,SF", itemList, false);
            double tag3Total = AccumulateItemsForTag("Inspect_Shield_Felt_3%-,SF", itemList, false);
            double tag4Total = AccumulateItemsForTag("Inspect_Shield_Felt_4%-,SF", itemList, false);
            if ((SysMath.CompareDoubles(tag1Total, 0.0) > 0 && SysMath.CompareDoubles(tag2Total, 0.0) > 0 && SysMath.CompareDoubles(tag1Total + tag2Total, variableValue) > 0) || (SysMath.CompareDoubles(tag3Total, 0.0) > 0 && SysMath.CompareDoubles(tag4Total, 0.0) > 0 && SysMath.CompareDoubles(tag3Total + tag4Total, variableValue) > 0))
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Marks items with Sel "LS" that are not excluded, whose UnitPrice is at least the Maximum
        /// setting and whose quantity is a whole number not above 1. For example, with Maximum 500
        /// an item priced 750 at quantity 1 is marked, while quantity 0.5 or price 400 is not.
        /// </summary>
        private void InspectLumpSumWithUnitCostModified([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Lump_Sum, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            double maxDollars = this.InspectionSettings.GetDoubleValue(ProjMasterInspectDataNew.Inspect_Lump_Sum, InspSettingsEnum.Maximum);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Lump_Sum, 506, maxDollars, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            // Where is lazy: the filter, including its rounding side effect, runs only when the
            // foreach below enumerates it, once per item.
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
                if (SysMath.CompareDoubles(item.UnitPrice, maxDollars) < 0)
                {
                    return false;
                }
                if (SysMath.CompareDoubles(item.Qty, 1.0) > 0)
                {
                    return false;
                }
                // Qty % 1.0 is zero only for whole values, so 0.5 fails here even though it passed
                // the test above.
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
            // The count is read from the violation because the filtered sequence was already
            // consumed by the loop.
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Marks every item with Cat "DMO" and every "RFG" item whose HasDmoFeeComponent is true,
        /// but reports only when both kinds were found. Marked items stay on TempViolation even
        /// when it is not reported.
        /// </summary>
        private void InspectRoofingHaulOffAndDumpster([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Roofing_Haul_Off_And_Dumpster, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            bool hasDmoItem = false;
            bool hasRoofingDumpFeeItem = false;
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Roofing_Haul_Off_And_Dumpster, 525, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            foreach (EstItem estItem in itemList)
            {
                // Because of the else-if, an item in "DMO" is never tested against the second
                // condition.
                if (estItem.Cat == "DMO")
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                    hasDmoItem = true;
                }
                else if (estItem.Cat == "RFG" && estItem.HasDmoFeeComponent)
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                    hasRoofingDumpFeeItem = true;
                }
            }
            if (this.TempViolation.OffendingItems.Count > 1)
            {
                if (hasDmoItem)
                {
                    if (hasRoofingDumpFeeItem)
                    {
                        violations.Add(this.TempViolation);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the table from str on the first call and stores it in a static field; later calls
        /// return the stored table without reading str, so whichever setting string arrives first
        /// serves every instance of this class afterward.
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
        /// Caches its table in its own static field in the same way, so str is read only on the
        /// first call.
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
        /// Shared by both best-practice rules: whichever of them first reaches this call fixes the
        /// table, built from the first part of its own setting string, for the other as well.
        /// </summary>
        private static InspectMinChargeCatCodeThing GetBestPractices3or4Lookup(string str)
        {
            if (_bestPractices3or4Lookup == null)
            {
                return _bestPractices3or4Lookup = new InspectMinChargeCatCodeThing(str);
            }
            return _bestPractices3or4Lookup;
        }

        /// <summary>
        /// Groups items the lookup table marks as minimum items with other items the table assigns
        /// to the same key, and marks every member of any group holding more than one item. The
        /// table is built from the rule's setting string and cached after first use.
        /// </summary>
        private void InspectMinimumItemAndOtherItemWithSameCatCode([NotNull] GroupingDoc grp, [NotNull] List<EstItem> itemList, List<string> rules, List<Violation> violations)
        {
            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            string stringValue = this.InspectionSettings.GetStringValue(ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            InspectMinChargeCatCodeThing minChargeCatCodeLookupTable = ProjMasterInspectDataNew.GetMinChargeCatCodeLookupTable(stringValue);
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Min_Charge_Cat_Code, 507, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            Dictionary<string, List<EstItem>> dictionary = new Dictionary<string, List<EstItem>>();
            foreach (EstItem estItem in itemList)
            {
                // Keys are Cat followed directly by Sel; only the first item per key starts a
                // list, so a second minimum item with the same key is not added here.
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
            foreach (EstItem otherItem in itemList)
            {
                string groupKey;
                // Other items join only an existing group; a groupKey with no minimum item in this
                // grouping is ignored. This pass runs over all items again, so membership rests
                // solely on what ItemIsPartOfRule returns for each.
                if (minChargeCatCodeLookupTable.ItemIsPartOfRule(otherItem.Cat, otherItem.Sel, out groupKey) && dictionary.ContainsKey(groupKey))
                {
                    dictionary[groupKey].Add(otherItem);
                }
            }
            foreach (string key in dictionary.Keys)
            {
                List<EstItem> groupItems = dictionary[key];
                // A group holding only its minimum item reports nothing; one matching item makes a
                // count of 2 and marks both.
                if (groupItems.Count > 1)
                {
                    foreach (EstItem groupItem in groupItems)
                    {
                        this.TempViolation.AddOffendingItem(groupItem.Id);
                    }
                }
            }
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Reports items in the setting's comma-separated categories that are OpAble and have
        /// positive unit price and quantity. It scans EstimateItemList rather than a grouping's
        /// items, and does nothing when IsAddonsAllZero is true, a check made before ShouldRun.
        /// </summary>
        private void InspectOverheadAndProfitPerCatCode([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (this._estData.IsAddonsAllZero()) { return; }

            string helpOverrideString;
            string descOverrideString;
            bool doNotShow;
            bool hideBypassField;
            if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
            {
                return;
            }
            string stringValue = this.InspectionSettings.GetStringValue(ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            // RemoveEmptyEntries drops empty pieces but does not trim, so "A,,B" gives A and B
            // while "A, B" gives A and " B", which matches no category exactly.
            List<string> catCodes = new List<string>(stringValue.Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries));
            this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Overhead_And_Profit_Per_Cat_Code, 508, 0.0, "", ViolationEditor.LinPad, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
            // The raw setting string is kept on the violation alongside the marked items.
            this.TempViolation.RuleRelatedString = stringValue;
            foreach (EstItem estItem in this.EstimateItemList)
            {
                if (catCodes.Contains(estItem.Cat) && estItem.OpAble && SysMath.CompareDoubles(estItem.UnitPrice, 0.0) > 0 && SysMath.CompareDoubles(estItem.Qty, 0.0) > 0)
                {
                    this.TempViolation.AddOffendingItem(estItem.Id);
                }
            }
            if (this.TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Runs the two labor-component rules only when the estimate is not read-only and its labor
        /// cost model is LaborMinimums. Each needs ShouldRun to return true; unlike most rules,
        /// doNotShow alone does not start them. The first passes true for needOp, the second false.
        /// </summary>
        private void InspectBestPractices([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (this._estData.IsReadOnlyStatus() || this._estData.Prm.LaborCostModel != LCMChoice.LaborMinimums)
            {
                return;
            }
            string bp3HelpOverride;
            string bp3DescOverride;
            bool doNotShow;
            bool hideBypassField;
            if (this.ShouldRun(ProjMasterInspectDataNew.Inspect_Best_Practices_3, rules, out bp3HelpOverride, out bp3DescOverride, out doNotShow, out hideBypassField))
            {
                this.RunBestPracticeLabComp(grp, ProjMasterInspectDataNew.Inspect_Best_Practices_3, 512, rules, bp3HelpOverride, bp3DescOverride, doNotShow, true, violations, hideBypassField);
            }
            string bp4HelpOverride;
            string bp4DescOverride;
            bool doNotShow2;
            bool hideBypassField2;
            if (this.ShouldRun(ProjMasterInspectDataNew.Inspect_Best_Practices_4, rules, out bp4HelpOverride, out bp4DescOverride, out doNotShow2, out hideBypassField2))
            {
                this.RunBestPracticeLabComp(grp, ProjMasterInspectDataNew.Inspect_Best_Practices_4, 513, rules, bp4HelpOverride, bp4DescOverride, doNotShow2, false, violations, hideBypassField2);
            }
        }

        /// <summary>
        /// Counts distinct Code values among the contractor labor components reached through
        /// EmbeddedPL for which DoesLabCmpCountInRule holds. A code already counted is not checked
        /// again, while a code whose component fails can still be counted through a later component
        /// with the same code. An empty component collection returns 0.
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
                        int componentId = component.ID;
                        bool countsInRule = DoesLabCmpCountInRule(lookupTable, otherExclusions, estData, componentId);
                        if (countsInRule)
                        {
                            activeCatCmpsCollectiononGtot.Add(code);
                        }
                    }
                }
                while (contractorLabComponents.GetNext(ref component));
            }
            return activeCatCmpsCollectiononGtot.Count;
        }

        /// <summary>
        /// A component counts when the quick lookup gives it a nonzero quantity and at least one of
        /// its sum links resolves to an item that is neither a minimum item in the lookup table nor
        /// in an excluded category.
        /// </summary>
        private static bool DoesLabCmpCountInRule(InspectMinChargeCatCodeThing lookupTable, List<string> otherExclusions, EstData estData, int labCmpID)
        {
            QuickLookupCmps qlCmps = estData.QuickLookup.QLCmps;
            Dictionary<int, TransferItemDoc> dictionary = new Dictionary<int, TransferItemDoc>();
            // The dictionary is created fresh for GetQty and not read afterward.
            double qty = qlCmps.GetQty(labCmpID, dictionary);
            if (SysMath.CompareDoubles(qty, 0.0) == 0)
            {
                return false;
            }
            int sumLinkIndex = 0;
            int nthSumLink;
            SumItemDoc item = null;
            // Walks sum links by index from 0 until GetNthSumLink returns 0, which ends the search
            // with false. Links estData.Get cannot resolve, items IsMN_ItemInRule accepts and
            // items whose Cat is excluded all move on to the next index; the first item passing
            // every test returns true.
            do
            {
                nthSumLink = qlCmps.GetNthSumLink(labCmpID, sumLinkIndex++);
                if (nthSumLink == 0)
                {
                    return false;
                }
            }
            while (!estData.Get(nthSumLink, out item) || (lookupTable.IsMN_ItemInRule(item.Cat, item.Sel) || otherExclusions.Contains(item.Cat)));
            return true;
        }

        /// <summary>
        /// Evaluates one best-practice rule from its settings: a string split by POUND into exactly
        /// two parts, the first building the cached lookup table and the second a comma-separated
        /// list of excluded categories, plus a Maximum compared with the counted trades. An empty
        /// string or any other number of parts ends the rule without a violation.
        /// </summary>
        private void RunBestPracticeLabComp([NotNull] GroupingDoc grp, string ruleName, int ruleId, List<string> rules, string helpStringOverride, string descStringOverride, bool dontShow, bool needOp, List<Violation> violations, bool hideBypassField)
        {
            double doubleValue = this.InspectionSettings.GetDoubleValue(ruleName, InspSettingsEnum.Maximum);
            string stringValue = this.InspectionSettings.GetStringValue(ruleName, InspSettingsEnum.RuleRelatedString);
            if (string.IsNullOrEmpty(stringValue))
            {
                return;
            }
            string[] settingParts = stringValue.Split(ProjMasterInspectDataNew.POUND, StringSplitOptions.RemoveEmptyEntries);
            if (settingParts.Length != 2)
            {
                return;
            }
            List<string> excludedCats = new List<string>();
            excludedCats.AddRange(settingParts[1].Split(ProjMasterInspectDataNew.COMMA, StringSplitOptions.RemoveEmptyEntries));
            InspectMinChargeCatCodeThing bestPractices3or4Lookup = ProjMasterInspectDataNew.GetBestPractices3or4Lookup(settingParts[0]);
            int tradeCount = ProjMasterInspectDataNew.TotalNumberOfLabComponentsNotExcluded(bestPractices3or4Lookup, excludedCats, this._estData);
            bool addonsAllZero = this._estData.IsAddonsAllZero();
            string softEditError = "";
            // Inspect_Best_Practices_3 fires when the count reaches the Maximum and all add-ons
            // are zero; Inspect_Best_Practices_4 fires when the count is below the Maximum and
            // add-ons are not all zero. With Maximum 3, four trades and zero add-ons set the flag
            // under the first only; two trades with nonzero add-ons set it under the second only.
            if ((ruleName == ProjMasterInspectDataNew.Inspect_Best_Practices_3 && (SysMath.CompareDoubles((double)tradeCount, doubleValue) >= 0 && addonsAllZero)) 
                || (ruleName == ProjMasterInspectDataNew.Inspect_Best_Practices_4 && SysMath.CompareDoubles((double)tradeCount, doubleValue) < 0 
                && !addonsAllZero))
            {
                softEditError = "1";
            }
            // A violation follows only when the flag is set and either the stored SoftEditErrors
            // differs from "1" or SoftEditComment is empty; a stored "1" together with a comment
            // suppresses it.
            bool softEditErrorDiffers = this._estData.Prm.SoftEditErrors.CompareTo(softEditError) != 0;
            if (softEditError.Length > 0 && (softEditErrorDiffers || this._estData.Prm.SoftEditComment.Length == 0))
            {
                this.TempViolation = this.SetViolation(grp, ruleName, ruleId, doubleValue, "", ViolationEditor.BestPracticesLabTrades, helpStringOverride, descStringOverride, dontShow, hideBypassField, null);
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Reports the grouping when BscPageVisited is false, the labor cost model is BSC and the
        /// rule is allowed to run; there is no item test, so once these gates pass the violation is
        /// always added.
        /// </summary>
        private void InspectBscPageVisited([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!this._estData.Prm.BscPageVisited)
            {
                if (this._estData.Prm.LaborCostModel != LCMChoice.BSC)
                {
                    return;
                }
                string helpOverrideString;
                string descOverrideString;
                bool doNotShow;
                bool hideBypassField;
                if (!this.ShouldRun(ProjMasterInspectDataNew.Inspect_Bsc_Page_Visited, rules, out helpOverrideString, out descOverrideString, out doNotShow, out hideBypassField) && !doNotShow)
                {
                    return;
                }
                this.TempViolation = this.SetViolation(grp, ProjMasterInspectDataNew.Inspect_Bsc_Page_Visited, 519, 0.0, "", ViolationEditor.BscPage, helpOverrideString, descOverrideString, doNotShow, hideBypassField, null);
                violations.Add(this.TempViolation);
            }
        }

        /// <summary>
        /// Proceeds only when BreakoutInvoice is available in Xm8State. All three ShouldRun calls
        /// are made up front; a false return from CheckInvoiceSupplements, which happens only after
        /// it reports a violation, skips both vendor invoice rules.
        /// </summary>
        private void InspectVendorInvoices([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
        {
            if (!this._estData.Xm8State.IsAvailable(AvailableEnum.BreakoutInvoice))
            {
                return;
            }
            string supplementsHelpOverride;
            string supplementsDescOverride;
            bool doNotShow;
            bool hideBypassField;
            bool doNotShow2;
            bool hideBypassField2;
            string invoices1HelpOverride;
            string invoices1DescOverride;
            string invoices2HelpOverride;
            string invoices2DescOverride;
            bool doNotShow3;
            bool hideBypassField3;
            bool runInvoiceSupplements = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Invoice_Supplements, rules, out supplementsHelpOverride, out supplementsDescOverride, out doNotShow3, out hideBypassField3);
            bool runVendorInvoices1 = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Vendor_Invoices_1, rules, out invoices1HelpOverride, out invoices1DescOverride, out doNotShow, out hideBypassField);
            bool runVendorInvoices2 = this.ShouldRun(ProjMasterInspectDataNew.Inspect_Vendor_Invoices_2, rules, out invoices2HelpOverride, out invoices2DescOverride, out doNotShow2, out hideBypassField2);
            if (!this.CheckInvoiceSupplements(grp, rules, runInvoiceSupplements, supplementsHelpOverride, supplementsDescOverride, doNotShow3, violations, hideBypassField3))
            {
                return;
            }
            this.CheckVendorInvoices(grp, rules, runVendorInvoices1, runVendorInvoices2, invoices1HelpOverride, invoices2HelpOverride, invoices1DescOverride, invoices2DescOverride, doNotShow, doNotShow2, violations, hideBypassField, hideBypassField2);
        }

        /// <summary>
        /// Returns false after adding a violation when some invoice's SupplementOf date matches no
        /// invoice's creation date; skipping the rule or matching every reference returns true. For
        /// example, invoices created at T1 and T2 with one naming T3 report, while naming T1 does
        /// not. A null SupplementOf or one at DateTime.MinValue is ignored.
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

            // List.Contains compares DateTime values exactly, so a reference differing from a
            // creation date by any number of ticks counts as unmatched.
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
