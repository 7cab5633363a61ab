using Core.Sys;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// Produces a violation for Ext Door And Lockset - Rule 112.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectExteriorDoorAndLockset([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList, 
            List<String> rules,
            [NotNull]List<Violation> violations)
        {
            String message;
            string detail;
            bool inherited;
            bool isLocked;

            // The rule still runs when ShouldRun declines it but reports it as inherited; only a
            // rule that is neither enabled nor inherited is skipped.
            if (!ShouldRun(Inspect_Ext_Door_And_Lockset, rules, out message, out detail, out inherited, out isLocked) 
                && !inherited)
                return;

            #region Temp Violation
            // The violation is built before the quantities are known and is only added to the list
            // if a rule below is broken, so building it has no effect on the outcome by itself.
            TempViolation = SetViolation(grp,
                Inspect_Ext_Door_And_Lockset,
                112, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            // The second and third tags are summed together so that either kind of item counts
            // against the first total; for example 2 against 1 plus 1 balances.
            double valueA = AccumulateItemsForTag("Inspect_Ext_Door_And_Lockset_1%+,Q", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Ext_Door_And_Lockset_2%+,Q", itemList) +
                AccumulateItemsForTag("Inspect_Ext_Door_And_Lockset_3%R,Q", itemList);

            // No violation when nothing matches the first tag or when both sides balance; the
            // temporary violation built above is then discarded unused.
            if (SysMath.CompareDoubles(valueA,0)==0 || 
                SysMath.CompareDoubles(valueA,valueB)==0)
                return;

            // When the first total exceeds the combined second and third totals the first
            // suggested item is offered, otherwise the second; equal totals never reach here
            // because of the return above.
            TempViolation.ItemToAdd = SysMath.CompareDoubles(valueA, valueB) > 0 ?
                Item.GetInspXprtSpecialCase("FNHDORHX",_estData.Xm8State.InstanceProduct) :
                Item.GetInspXprtSpecialCase("DORX",_estData.Xm8State.InstanceProduct);

            // The difference is truncated toward zero before taking its absolute value, so 3.0
            // ordered against 1.5 recorded gives 1; a gap too large for an int throws
            // OverflowException instead of wrapping.
            TempViolation.Difference = Math.Abs(checked((int)(valueA - valueB)));

            violations.Add(TempViolation);
            
        }

        /// <summary>
        /// Produces a violation for Reset Light Fixtures - Rule 114.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectResetLightFixtures([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList, 
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;
            // Despite its name this flag is true for every product that is not the UK one, and it
            // selects both the rule name and the tag set below.
            bool isProdUk = IsNotUk(_estData.Xm8State.InstanceProduct);
            string inspect = isProdUk ? Inspect_Reset_Light_Fixtures : Inspect_Refit_Light_Fixtures;

            if (!ShouldRun(inspect, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                inspect,
                114, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            if (isProdUk)
            {
                double value1 = AccumulateItemsForTag("Inspect_Reset_Light_Fixtures_1%R,#", itemList)
                    + AccumulateItemsForTag("Inspect_Reset_Light_Fixtures_2%+,#", itemList);
                double value2 = AccumulateItemsForTag("Inspect_Reset_Light_Fixtures_3%+,#,C", itemList);
                double value3 = AccumulateItemsForTag("Inspect_Reset_Light_Fixtures_4%-,#,C", itemList);
                double value4 = AccumulateItemsForTag("Inspect_Reset_Light_Fixtures_5%+,#,C", itemList);

                // A violation needs items on both the first pair of tags and the third tag, and
                // then either the fourth or the fifth tag left empty; all three groups filled
                // means no violation.
                if (SysMath.CompareDoubles(value1, 0) > 0 &&
                    SysMath.CompareDoubles(value2, 0) > 0 &&
                    (SysMath.CompareDoubles(value3, 0) == 0 ||
                     SysMath.CompareDoubles(value4, 0) == 0))
                    violations.Add(TempViolation);
            }
            else
            {
                double value1 = AccumulateItemsForTag("Inspect_Refit_Light_Fixtures_1%R,#", itemList)
                    + AccumulateItemsForTag("Inspect_Refit_Light_Fixtures_2%+,#", itemList);
                double value2 = AccumulateItemsForTag("Inspect_Refit_Light_Fixtures_3%+,#,C", itemList);

                // This branch has only three tag groups, so any items on both sides are enough to
                // add the violation.
                if (SysMath.CompareDoubles(value1, 0) > 0 &&
                    SysMath.CompareDoubles(value2, 0) > 0) violations.Add(TempViolation);
            }
        }

        /// <summary>
        /// Produces a violation for Chair Rail - Rule 120.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectChairRail([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Chair_Rail, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // Measurements that Dimensioned rejects leave the room unchecked, because every
            // comparison below is against this measurement.
            double varValue = GetVariableValue("PF", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Chair_Rail,
                120, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Chair_Rail_1%+,LF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Chair_Rail_2%-,LF", itemList);

            // Any single tag total larger than the room measurement is enough; the totals are
            // compared separately, not summed, so 60 plus 60 against 100 raises nothing.
            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Crown Molding - Rule 121.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectCrownMolding([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {
            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Crown_Molding, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // Uses a different room variable from chair rail and base trim, so crown molding
            // totals are held against their own measurement.
            double varValue = GetVariableValue("PC", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Crown_Molding,
                121, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Crown_Molding_1%+,LF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Crown_Molding_2%-,LF", itemList);

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Cabinetry - Rule 122.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectCabinetry([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Cabinetry, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            double varValue = GetVariableValue("PF", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Cabinetry,
                122, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA;
            double valueB;
            double valueC;
            double valueD;

            // The tag names differ only in their unit suffix, so the non-UK product checks one set
            // of units and the UK product the other against the same room measurement.
            if (IsNotUk(_estData.Xm8State.InstanceProduct))
            {
                valueA = AccumulateItemsForTag("Inspect_Cabinetry_1%+,LF", itemList);
                valueB = AccumulateItemsForTag("Inspect_Cabinetry_2%+,LF", itemList);
                valueC = AccumulateItemsForTag("Inspect_Cabinetry_3%-,LF", itemList);
                valueD = AccumulateItemsForTag("Inspect_Cabinetry_4%-,LF", itemList);
            }
            else
            {
                valueA = AccumulateItemsForTag("Inspect_Cabinetry_1%+,LM", itemList);
                valueB = AccumulateItemsForTag("Inspect_Cabinetry_2%+,LM", itemList);
                valueC = AccumulateItemsForTag("Inspect_Cabinetry_3%-,LM", itemList);
                valueD = AccumulateItemsForTag("Inspect_Cabinetry_4%-,LM", itemList);
            }
            

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0 ||
                SysMath.CompareDoubles(valueC, varValue) > 0 ||
                SysMath.CompareDoubles(valueD, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Ceiling Tile - Rule 123.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectCeilingTile([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Ceiling_Tile, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // Ceiling tile totals are checked against this single ceiling measurement, each of the
            // six totals on its own.
            double varValue = GetVariableValue("C", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Ceiling_Tile,
                123, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Ceiling_Tile_1%+,SF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Ceiling_Tile_2%+,SF", itemList);
            double valueC = AccumulateItemsForTag("Inspect_Ceiling_Tile_3%+,SF", itemList);
            double valueD = AccumulateItemsForTag("Inspect_Ceiling_Tile_4%-,SF", itemList);
            double valueE = AccumulateItemsForTag("Inspect_Ceiling_Tile_5%-,SF", itemList);
            double valueF = AccumulateItemsForTag("Inspect_Ceiling_Tile_6%-,SF", itemList);

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0 ||
                SysMath.CompareDoubles(valueC, varValue) > 0 ||
                SysMath.CompareDoubles(valueD, varValue) > 0 ||
                SysMath.CompareDoubles(valueE, varValue) > 0 ||
                SysMath.CompareDoubles(valueF, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Basetrim - Rule 143.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectBaseTrim([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Basetrim, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            double varValue = GetVariableValue("PF", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Basetrim,
                143, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Basetrim_1%+,LF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Basetrim_2%-,LF", itemList);

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Baseboard - Rule 125.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectBaseboard([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Baseboard, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            double varValue = GetVariableValue("PF", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Baseboard,
                125, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Baseboard_1%+,LF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Baseboard_2%+,LF", itemList);
            double valueC = AccumulateItemsForTag("Inspect_Baseboard_3%-,LF", itemList);
            double valueD = AccumulateItemsForTag("Inspect_Baseboard_4%-,LF", itemList);

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0 ||
                SysMath.CompareDoubles(valueC, varValue) > 0 ||
                SysMath.CompareDoubles(valueD, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for DrywallPlaster1 - Rule 126.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectDrywallPlaster1([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {
            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Drywall_Plaster1, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // Unlike the other measurement checks this one runs only when the value is zero or
            // less; a positive value returns at once, and the comparisons below then test totals
            // against that non-positive value.
            double varValue = GetVariableValue("WC", grpVars);
            if (SysMath.CompareDoubles(varValue, 0) > 0)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Drywall_Plaster1,
                126, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Drywall_Plaster1_1%+,SF", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Drywall_Plaster1_2%-,SF", itemList);

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for TopRail - Rule 33.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectTopRail([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Top_Rail, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Top_Rail,
                33, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double mainTopRail = AccumulateItemsForTag("Inspect_Top_Rail_1%+,LF", itemList);
            double basementTopRail = AccumulateItemsForTag("Inspect_Top_Rail_2%+,LF", itemList);

            // A violation arises only when both totals are equal and greater than zero; two empty
            // totals match but raise nothing.
            if (SysMath.CompareDoubles(mainTopRail, basementTopRail) == 0 &&
                SysMath.CompareDoubles(mainTopRail, 0) > 0 )
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Roofing - Rule 130.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectRoofing([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Roofing, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Roofing,
                130, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            if (IsNotUk(_estData.Xm8State.InstanceProduct))
            {
                double valueA = AccumulateItemsForTag("Inspect_Roofing_1%-,Q", itemList);
                double valueB = AccumulateItemsForTag("Inspect_Roofing_2%+,Q", itemList);
                double valueC = AccumulateItemsForTag("Inspect_Roofing_3%-,Q", itemList);
                double valueD = AccumulateItemsForTag("Inspect_Roofing_4%+,Q", itemList);
                double valueE = AccumulateItemsForTag("Inspect_Roofing_5%-,Q", itemList);
                double valueF = AccumulateItemsForTag("Inspect_Roofing_6%+,Q", itemList);
                double valueG = AccumulateItemsForTag("Inspect_Roofing_7%-,Q", itemList);
                double valueH = AccumulateItemsForTag("Inspect_Roofing_8%+,Q", itemList);

                double valueA1 = AccumulateItemsForTag("Inspect_Roofing_9%&,#", itemList);
                double valueA2 = AccumulateItemsForTag("Inspect_Roofing_10%&,#", itemList);
                double valueA3 = AccumulateItemsForTag("Inspect_Roofing_11%&,#", itemList);
                double valueA4 = AccumulateItemsForTag("Inspect_Roofing_12%&,#", itemList);
                double valueA5 = AccumulateItemsForTag("Inspect_Roofing_13%&,#", itemList);
                double valueA6 = AccumulateItemsForTag("Inspect_Roofing_14%&,#", itemList);
                double valueA7 = AccumulateItemsForTag("Inspect_Roofing_15%&,#", itemList);
                double valueA8 = AccumulateItemsForTag("Inspect_Roofing_16%&,#", itemList);
                double valueA9 = AccumulateItemsForTag("Inspect_Roofing_17%&,#", itemList);
                double valueA10 = AccumulateItemsForTag("Inspect_Roofing_18%&,#", itemList);

                // In the first three pairs an equal total is enough, while the fourth pair needs a
                // strictly greater total, so 5 against 5 breaks the first pairs but not the last.
                if ((SysMath.CompareDoubles(valueA, 0) > 0 && SysMath.CompareDoubles(valueA, valueB) >= 0) ||
                  (SysMath.CompareDoubles(valueC, 0) > 0 && SysMath.CompareDoubles(valueC, valueD) >= 0) ||
                  (SysMath.CompareDoubles(valueE, 0) > 0 && SysMath.CompareDoubles(valueE, valueF) >= 0) ||
                  (SysMath.CompareDoubles(valueG, 0) > 0 && SysMath.CompareDoubles(valueG, valueH) > 0) ||
                  (SysMath.CompareDoubles(valueA1, 0) > 0 || SysMath.CompareDoubles(valueA2, 0) > 0 ||
                    SysMath.CompareDoubles(valueA3, 0) > 0 || SysMath.CompareDoubles(valueA2, 0) > 0 ||
                    SysMath.CompareDoubles(valueA3, 0) > 0 || SysMath.CompareDoubles(valueA4, 0) > 0 ||
                    SysMath.CompareDoubles(valueA5, 0) > 0 || SysMath.CompareDoubles(valueA6, 0) > 0 ||
                    SysMath.CompareDoubles(valueA7, 0) > 0 || SysMath.CompareDoubles(valueA8, 0) > 0 ||
                    SysMath.CompareDoubles(valueA9, 0) > 0 || SysMath.CompareDoubles(valueA10, 0) > 0))
                    violations.Add(TempViolation);
            }
            else
            {
                double valueA = AccumulateItemsForTag("Inspect_Roofing_1%-,Q", itemList);
                // The UK product folds the second and third tags into one total, so here the third
                // tag counts with the second instead of forming its own pair.
                double valueB = AccumulateItemsForTag("Inspect_Roofing_2%+,Q", itemList) +
                    AccumulateItemsForTag("Inspect_Roofing_3%-,Q", itemList);

                double valueA1 = AccumulateItemsForTag("Inspect_Roofing_9%&,#", itemList);
                double valueA2 = AccumulateItemsForTag("Inspect_Roofing_10%&,#", itemList);
                double valueA3 = AccumulateItemsForTag("Inspect_Roofing_11%&,#", itemList);
                double valueA4 = AccumulateItemsForTag("Inspect_Roofing_12%&,#", itemList);
                double valueA5 = AccumulateItemsForTag("Inspect_Roofing_13%&,#", itemList);
                double valueA6 = AccumulateItemsForTag("Inspect_Roofing_14%&,#", itemList);

                // The && binds tighter than ||, so the first pair is tested as one condition and
                // the tag group in brackets stands on its own.
                if (SysMath.CompareDoubles(valueA, 0) > 0 && SysMath.CompareDoubles(valueA, valueB) >= 0 ||
                  (SysMath.CompareDoubles(valueA1, 0) > 0 || SysMath.CompareDoubles(valueA2, 0) > 0 ||
                    SysMath.CompareDoubles(valueA3, 0) > 0 || SysMath.CompareDoubles(valueA2, 0) > 0 ||
                    SysMath.CompareDoubles(valueA3, 0) > 0 || SysMath.CompareDoubles(valueA4, 0) > 0 ||
                    SysMath.CompareDoubles(valueA5, 0) > 0 || SysMath.CompareDoubles(valueA6, 0) > 0))
                    violations.Add(TempViolation);
            }
        }

        /// <summary>
        /// Produces a violation for Interior Door And Lockset - Rule 131.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectInteriorDoorAndLockset([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            List<Violation> violations)
        {
            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Int_Door_And_Lockset, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Int_Door_And_Lockset,
                131, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Int_Door_And_Lockset_1%+,Q", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Int_Door_And_Lockset_2%+,Q", itemList) +
                AccumulateItemsForTag("Inspect_Int_Door_And_Lockset_3%R,Q", itemList);

            if (SysMath.CompareDoubles(valueA, 0) == 0 ||
                SysMath.CompareDoubles(valueA, valueB) == 0)
                return;

            // Same balance check as the exterior door rule but with different suggested items;
            // equal totals have already returned above.
            TempViolation.ItemToAdd = SysMath.CompareDoubles(valueA, valueB) > 0 ?
                Item.GetInspXprtSpecialCase("FNHDORH", _estData.Xm8State.InstanceProduct) :
                Item.GetInspXprtSpecialCase("DORAV", _estData.Xm8State.InstanceProduct);

            // Truncated toward zero before the absolute value, so a gap of 2.7 becomes 2; a gap
            // too large for an int throws OverflowException.
            TempViolation.Difference = Math.Abs(checked((int)(valueA - valueB)));

            violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for FloorRemoval - Rule 139.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectFloorRemoval([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Floor_Removal, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // The floor measurement is the room variable plus a value taken from the group itself,
            // so flooring removal is checked against both together.
            double varValue = GetVariableValue("F", grpVars) + GetFBSVariableValue(grp);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Floor_Removal,
                139, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA;
            double valueB;
            double valueC;

            if (IsNotUk(_estData.Xm8State.InstanceProduct))
            {
                valueA = AccumulateItemsForTag("Inspect_Floor_Removal_1%-,SF", itemList);
                valueB = AccumulateItemsForTag("Inspect_Floor_Removal_2%-,SF", itemList);
                valueC = AccumulateItemsForTag("Inspect_Floor_Removal_3%-,SF", itemList);
            }
            else
            {
                valueA = AccumulateItemsForTag("Inspect_Floor_Removal_1%-,M2", itemList);
                valueB = AccumulateItemsForTag("Inspect_Floor_Removal_2%-,M2", itemList);
                valueC = AccumulateItemsForTag("Inspect_Floor_Removal_3%-,M2", itemList);
            }
            

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                SysMath.CompareDoubles(valueB, varValue) > 0 ||
                SysMath.CompareDoubles(valueC, varValue) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for BifoldDoors - Rule 133.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectBifoldDoors([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Bifold_Doors, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Bifold_Doors,
                133, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA = AccumulateItemsForTag("Inspect_Bifold_Doors_1%+,#", itemList);
            double valueB = AccumulateItemsForTag("Inspect_Bifold_Doors_2%+,#", itemList);

            // A violation needs items under both tags; items under only one of them pass.
            if (SysMath.CompareDoubles(valueA, 0) > 0 &&
                SysMath.CompareDoubles(valueB, 0) > 0)
                violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for FloorUnderlayment - Rule 134.
        /// </summary>
        /// <param name="grpVars">The group variables for the proj master</param>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectFloorUnderlayment([NotNull]Dictionary<string, double> grpVars, [NotNull]GroupingDoc grp, 
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Floor_Underlayment, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // True for every product other than the UK one, which picks both the rule number and
            // the tag set below.
            bool isProdUk = IsNotUk(_estData.Xm8State.InstanceProduct);
            // The UK product reports this check under a different rule number.
            int ruleNo = isProdUk ? 134 : 10;

            double varValue = GetVariableValue("F", grpVars);
            if (!Dimensioned(varValue))
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Floor_Underlayment,
                ruleNo, varValue, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            double valueA;
            double valueB;
                
            if (isProdUk)
            {
                valueA = AccumulateItemsForTag("Inspect_Floor_Underlayment_1%+,SF", itemList);
                valueB = AccumulateItemsForTag("Inspect_Floor_Underlayment_2%+,SF", itemList);
            }
            else
            {
                valueA = AccumulateItemsForTag("Inspect_Floor_Underlayment_1%+,M2", itemList);
                // The UK product has no second tag, so zero here can never exceed a measurement
                // that passed Dimensioned.
                valueB = 0;
            }

            if (SysMath.CompareDoubles(valueA, varValue) > 0 ||
                    SysMath.CompareDoubles(valueB, varValue) > 0)
                    violations.Add(TempViolation);
        }

        /// <summary>
        /// Produces a violation for Zero Quantity.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectZeroQuantity([NotNull]GroupingDoc grp,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Zero_Quantity, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            // The whole estimate item list is searched here, not the group's own items, and an
            // item is caught when its quantity is zero or its unit price is zero.
            List<EstItem> offendingItems = EstimateItemList.Where(item => SysMath.CompareDoubles(item.Qty, 0) == 0 || 
                !item.UnitPriceNotZero).ToList();

            // Built even when nothing is caught, but only added when at least one item was found.
            TempViolation = SetViolation(grp,
                Inspect_Zero_Quantity,
                144, 0, string.Empty, ViolationEditor.ContentsQtyUnitCost,
                message, detail, inherited, isLocked);
            
            if (offendingItems.Count > 0)
            {
                TempViolation.AddOffendingItems(offendingItems);

                violations.Add(TempViolation);
            }
        }

        /// <summary>
        /// Produces a violation for Restored Flooring Overlap - Rule 135.
        /// </summary>
        /// <param name="grp">The group that contains the proj master</param>
        /// <param name="itemList">The estimate items to inspect</param>
        /// <param name="rules">The rules that apply to the group</param>
        /// <param name="violations">The list of violations to append any violation to.</param>
        private void InspectRestoredFlooringOverlap([NotNull]GroupingDoc grp,
            [NotNull]List<EstItem> itemList,
            List<String> rules,
            [NotNull]List<Violation> violations)
        {

            String message;
            string detail;
            bool inherited;
            bool isLocked;

            if (!ShouldRun(Inspect_Restore_Flooring_Overlap, rules, out message, out detail, out inherited, out isLocked)
                && !inherited)
                return;

            #region Temp Violation
            TempViolation = SetViolation(grp,
                Inspect_Restore_Flooring_Overlap,
                135, 0, String.Empty, ViolationEditor.LinPad, message, detail, inherited, isLocked);
            #endregion

            // Every tag here is accumulated with the extra flag set to true, unlike the other
            // rules in this file.
            double valueA = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_1%-,SF", itemList, true);
            double valueB = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_2%-,SF", itemList, true);
            double valueC = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_3%-,SF", itemList, true);
            double valueD = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_4%-,SF", itemList, true);
            double valueE = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_5%-,SF", itemList, true);
            double valueF = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_6%-,SF", itemList, true);
            double valueG = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_7%-,SF", itemList, true);
            double valueH = AccumulateItemsForTag("Inspect_Restore_Flooring_Overlap_8%-,SF", itemList, true);

            // Each pair breaks the rule only when its first total is above zero and the two totals
            // match exactly; two empty totals never count.
            if ((SysMath.CompareDoubles(valueA, 0) > 0 && SysMath.CompareDoubles(valueA, valueB) == 0) ||
                (SysMath.CompareDoubles(valueC, 0) > 0 && SysMath.CompareDoubles(valueC, valueD) == 0) ||
                (SysMath.CompareDoubles(valueE, 0) > 0 && SysMath.CompareDoubles(valueE, valueF) == 0) ||
                (SysMath.CompareDoubles(valueG, 0) > 0 && SysMath.CompareDoubles(valueG, valueH) == 0))
                violations.Add(TempViolation);
        }
    }
}
