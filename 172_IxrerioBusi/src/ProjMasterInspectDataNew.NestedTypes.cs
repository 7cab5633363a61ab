/*
 * Holds helpers for the inspection class and a per-line-item snapshot class, EstItem. Room cleanup
 * first strips violations from each room, using RuleAccumulatesItems to decide which rules need
 * earlier inspection entries, and RemoveEmptyRooms then drops rooms left with nothing. The
 * explanation methods pass straight through to the inspection estimate held in _estData. EstItem
 * copies an estimate item's summary data in its constructor and derives price, contents and tag
 * facts from it, so later inspection checks can read plain properties.
 */
using System;
using System.Collections.Generic;

using C = Core;
using S = Sketch;
using T = Ixrerio.Interface.ITables;
using X = Ixrerio.Data.ProjDoc;
using P = Ixrerio.Data.PLDoc;
using Con = Ixrerio.Data.Contact;
using XC = Core.Data.SollaTro;
using Bp = Core.Busi.SollaTro;
using Xss = Xss.Busi;
using XssCache = Ixrerio.Busi.XssCache;
using CoreData = Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Sketch.Interface;
using System.Collections.Concurrent;
using System.Data.OleDb;
using System.Linq;
using Core.Busi;
using Core.Busi.SollaTro;
using Core.Data.ContentsScope;
using Core.Data.SollaTro;
using Monetary = Ixrerio.Busi.Monetary;
using SP = Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// Shared single-character separator arrays, so callers can pass them to Split without
        /// building a new array on each call.
        /// </summary>
        public static readonly char[] PCT = { '%' };
        public static readonly char[] COMMA = { ',' };
        public static readonly char[] COLON = { ':' };
        public static readonly char[] PIPE = { '|' };
        public static readonly char[] ATSIGN = { '@' };
        public static readonly char[] POUND = { '#' };
        public static readonly char[] LEFT_BRACKET = { '[' };
        public static readonly char[] RIGHT_BRACKET = { ']' };

        /// <summary>
        /// Walks the room backwards so removing the current entry never shifts an entry that has
        /// not been visited yet.
        /// </summary>
        private static void RemoveOrphanedOrOtherUnwantedViolation([NotNull] X.InspectRoomDoc room, List<Violation> violations)
        {
            for (int i = room.Count - 1; i >= 0; i--)
            {
                X.InspectViolationDoc violation = room[i];

                // An accumulating rule with no InspectBefore entries is dropped and the later
                // checks are skipped for it.
                if (ProjMasterInspectDataNew.RuleAccumulatesItems(violation.RuleName) && violation.InspectBefore.Count == 0)
                {
                    room.Remove(violation);
                    continue;
                }

                // An unresolved violation is kept only while some current violation carries the
                // same rule name; resolved ones survive this check whatever the list holds.
                if (!violation.IsResolved)
                {
                    bool isInViolations = violations.Any(v => v.RuleName == violation.RuleName);
                    if (!isInViolations)
                        room.Remove(violation);
                }

                // The first two best-practice rules are removed from every room whatever their
                // state; RuleAccumulatesItems returns false for them, so the first check never
                // removes them.
                if (violation.RuleName == Inspect_Best_Practices_1 || violation.RuleName == Inspect_Best_Practices_2)
                {
                    room.Remove(violation);
                    continue;
                }
            }
        }

        /// <summary>
        /// Building is 0 and the others follow in order, so DetachedGarage is 1 and
        /// PersonalProperty is 2.
        /// </summary>
        enum FemaCoverageTypeEnum
        {
            Building = 0,
            DetachedGarage,
            PersonalProperty
        }

        /// <summary>
        /// Call this after violations are removed from rooms, since only rooms already at zero
        /// violations are dropped; it also walks backwards so removal keeps indexes valid.
        /// </summary>
        private void RemoveEmptyRooms()
        {
            X.InspectEstimateDoc rooms = _estData.InspectionAudit.InspectEstimate;
            for (int i = rooms.Count - 1; i >= 0; i--)
            {
                X.InspectRoomDoc room = rooms[i];

                if (room.Count == 0)
                    rooms.Remove(room);
            }
        }
        public void SetExplanationInViolation(int groupId, string ruleId, string ignoredExplanation)
        {
            _estData.InspectionAudit.InspectEstimate.SetExplanationInViolation(groupId, ruleId, ignoredExplanation);
        }

        /// <summary>
        /// Rebuilds the inspection-level explanation from the per-violation explanations, so run it
        /// after SetExplanationInViolation for the change to reach that level.
        /// </summary>
        public void UpdateIgnoredExplanations()
        {
            _estData.InspectionAudit.InspectEstimate.CompileInspectionLevelExplanationFromViolationExplanations();
        }

        public string GetExplanationFromViolation(int groupId, string ruleId)
        {
            return _estData.InspectionAudit.InspectEstimate.GetExplanationFromViolation(groupId, ruleId);
        }

        /// <summary>
        /// The 18 listed rules return false, and every other name, including an unknown or null
        /// one, returns true.
        /// </summary>
        public static bool RuleAccumulatesItems(string ruleName)
        {
            switch (ruleName)
            {
                case Inspect_Best_Practices_1:
                case Inspect_Best_Practices_2:
                case Inspect_Best_Practices_3:
                case Inspect_Best_Practices_4:
                case Inspect_Invoice_Supplements:
                case Inspect_Vendor_Invoices_1:
                case Inspect_Vendor_Invoices_2:
                case Inspect_Check_Deductibles:
                case Inspect_Master_Waste:
                case Inspect_General_Contractor_OP:
                case Inspect_Bsc_Page_Visited:
                case Inspect_TimeInspected_TimeContacted:
                case Inspect_Factor_And_Type_Of_Loss:
                case Inspect_ValidTaxJurisdiction:
                case Inspect_ValidPolicyType:
                case Inspect_Ecs_Download:
                case Inspect_Coverage_Name:
                case Inspect_Coverage_Sublimit_Value:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Values number from 0 in declaration order, so Valid is 0, Invalid 1 and
        /// WarningOrByPassed 2.
        /// </summary>
        public enum InspStatus
        {
            Valid = 0,
            Invalid,
            WarningOrByPassed,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            Focus,
            Green,
            NoViolations,
            OkWithWarnings,
            Orange,
            Red,
        }

        private readonly object _inspectLock = new object();

        /// <summary>
        /// Both times start at DateTime.MinValue, so any real timestamp compares as later than an
        /// unset one.
        /// </summary>
        private DateTime _lastRunTime = DateTime.MinValue;
        private DateTime _timeLastAccumulated = DateTime.MinValue;
        
        public ProjMasterInspectDataNew()
        {
        }


        private static double hd(X.CoverageDoc c)
        {
            return c.PolicyLimit;
        }

        /// <summary>
        /// True when the policy limit is nonzero and does not exceed the deductible; limit 500 with
        /// deductible 1000 gives true, while limit 0 gives false even though 0 is below the
        /// deductible, because DoubleEQ screens it out first.
        /// </summary>
        static bool he(X.CoverageDoc c)
        {
            return c.PolicyLimit <= c.Deductible && !SysMath.DoubleEQ(c.PolicyLimit, 0.0);
        }


        private static readonly List<ProjMasterInspectDataNew> pmidnToNotify = new List<ProjMasterInspectDataNew>();
    }

    class EstItem
    {
        public string Act { get; private set; }

        [NotNull]
        public string Calc { get; private set; }

        public double Qty { get; private set; }

        public Units Unit { get; private set; }

        [NotNull]
        public string Cat { get; private set; }

        [NotNull]
        public string Sel { get; private set; }

        public int Id { get; private set; }

        public int SketchItem { get; private set; }

        public int RefGrpId { get; private set; }

        public int SketchClass { get; private set; }

        public double? SketchRoofWaste { get; private set; }

        public bool UnitPriceNotZero { get; set; }

        public double UnitPrice { get; set; }

        public bool IsContents { get; private set; }

        public bool HasSublimit { get; private set; }

        public bool UnitPriceModified { get; set; }

        public bool OpAble { get; set; }

        public bool IsSketchFlooringItem { get; set; }

        public bool HasDmoFeeComponent { get; set; }

        public TagCollection Tags { get; private set; }

        public ItemDef2 ItemDef { get; private set; }

        public X.InspectionExclusionSetting InspExclusionSetting { get; private set; }

        /// <summary>
        /// Price list, summary and item docs feed the fields; only UnitPriceNotZero, UnitPrice,
        /// UnitPriceModified, OpAble, IsSketchFlooringItem and HasDmoFeeComponent can change after
        /// construction.
        /// </summary>
        public EstItem([NotNull] Ixrerio.Busi.EstimateData.EstData estData, [NotNull] Ixrerio.Busi.PL.PriceList pl, [NotNull] X.ItemSummaryRefDoc sumRefDoc, [NotNull] X.SumItemDoc sumItemDoc, [NotNull] X.ItemDoc item, bool hasPurchasedXactContents, X.InspectionExclusionSetting inspExclusionSetting)
        {
            Act = sumItemDoc.Act;
            Unit = GetUnitEnumFromString(sumItemDoc.Unit);
            int pmds = estData.QuickLookup.UnitPriceDecPlaces;
            Calc = sumRefDoc.Calc;
            Qty = sumRefDoc.Qty;
            Cat = sumItemDoc.Cat;
            Sel = sumItemDoc.Sel;
            Id = item.ID;
            RefGrpId = item.GrpID;
            SketchItem = sumItemDoc.SketchAlgorithmType;
            SketchClass = sumItemDoc.SketchClass;
            SketchRoofWaste = GetSketchRoofWaste(item.ItemOptions);
            // A default setting leaves the property at its own default instead of assigning it.
            if(inspExclusionSetting != default(X.InspectionExclusionSetting))
                InspExclusionSetting = inspExclusionSetting;

            UnitPriceModified = sumItemDoc.UnitPriceModified;
            // A non-empty price note marks the price as nonzero without summing activities, so
            // UnitPrice stays 0 on this path.
            if (sumItemDoc.PriceNote.Length > 0) // price note
            {
                UnitPriceNotZero = true;
            }
            else
            {
                // Homeowner items total base labor with HomeAdj, while other items total marked-up
                // and burdened labor with Mkt; ItemActTotal rounds using the estimate's unit price
                // decimal places.
                bool ownerState = sumItemDoc.IsHomeowner;
                double price = 0;
                foreach (X.SumActivityDoc act in sumItemDoc.SumActivities)
                {
                    double matSum = act.MatCS + act.MatNCS;
                    if (ownerState)
                    {
                        price += Monetary.Calculate.ItemActTotal(act.LabBase, matSum, act.Equ, act.HomeAdj, pmds);
                    }
                    else
                    {
                        double laborMarkup = Monetary.Calculate.Lab(act.LabBase, act.LabMarkup, act.LabBurden);
                        price += Monetary.Calculate.ItemActTotal(laborMarkup, matSum, act.Equ, act.Mkt, pmds);
                    }

                    // The loop stops at the first activity with any positive component, so
                    // UnitPrice holds the total of activities up to and including that one; with
                    // two activities where the first has LabBase 5, only the first is summed.
                    if (act.MatCS > 0 || act.MatNCS > 0 || act.Equ > 0 || act.LabBase > 0 || act.LabMarkup > 0 || act.Mkt > 0 || act.HomeAdj > 0)
                    {
                        UnitPriceNotZero = true;
                        break;
                    }
                }

                UnitPrice = price;
                // A sum that differs from zero, such as one made only of negative components,
                // still marks the price as nonzero.
                if (SysMath.CompareDoubles(UnitPrice, 0.0) != 0)
                {
                    UnitPriceNotZero = true;
                }
            }

            IsContents = IsContentsItem(estData, sumItemDoc, hasPurchasedXactContents);
            // Only a sublimit coverage above zero counts, so zero or negative values give false.
            HasSublimit = sumItemDoc.SublimitCoverage > 0;

            P.ItemDoc itmdoc;
            // Tags stays null when there is no price list or the category and selector are not in
            // it, but ItemDef still gets an empty TagCollection.
            if (pl != null && pl.GetItem(Cat, Sel, out itmdoc))
            {
                this.Tags = new TagCollection(itmdoc.Tags);
            }
            this.ItemDef = new ItemDef2(this.Tags ?? new TagCollection(), item.ItemOptions, sumItemDoc.Unit);
            this.OpAble = sumItemDoc.OPable;
        }

        /// <summary>
        /// Options look like key:value pairs joined by semicolons; the first pair whose key is
        /// exactly Waste and whose value is non-empty wins, and a pair with extra colons is
        /// skipped.
        /// </summary>
        public double? GetSketchRoofWaste(string sketchOptions)
        {
            string inspectValue = sketchOptions;
            // Null or empty options give null, which differs from the 0 returned when options
            // exist but hold no Waste pair.
            if (string.IsNullOrEmpty(inspectValue))
                return null;

            string[] skOptions = inspectValue.Split(';');

            if (skOptions.Length == 0)
                return null;

            foreach (string opts in skOptions)
            {
                string[] options = opts.Split(':');
                if (options.Length == 2 && 
                    !string.IsNullOrEmpty(options[0]) && 
                    !string.IsNullOrEmpty(options[1]) && 
                    options[0] == "Waste")
                {
                    // One is added to the result of GetWastePercent, so callers get that value
                    // offset by one rather than the raw parse.
                    return ItemDef2.GetWastePercent(options[1])+1;
                }
            }
            return 0;
        }

        public bool IsContentsItem(Ixrerio.Busi.EstimateData.EstData estData, X.SumItemDoc sumItemDoc, bool hasPurchasedXactContents)
        {
            // Without purchased contents no item counts as contents, not even one in the MIL
            // category.
            if (!hasPurchasedXactContents)
                return false;

            if (sumItemDoc.Cat == Ixrerio.Data.MiscStrings.MILCategoryCode)
                return true;

            bool isContents = false;

            switch (sumItemDoc.Source)
            {
                case CoreData.SearchResultItem.SourceEnum.Undefined:
                case CoreData.SearchResultItem.SourceEnum.GeneralQuoteItems:
                    X.CategoryDoc cd;
                    if (estData.Categories.Get(sumItemDoc.Cat, out cd))
                        isContents = cd.IsContents;

                    break;
                // Every other source is treated as contents. Undefined (price-list) and general quote
                // items follow their category, and a missing category means not contents.
                default:
                    isContents = true;
                    break;
            }

            return isContents;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so a lowercase or padded code falls through to
        /// Units.None; TO and TN both map to Ton.
        /// </summary>
        public static Units GetUnitEnumFromString(string value)
        {
            switch (value)
            {
                case "HR":
                    return Units.Hour;
                case "DA":
                    return Units.Day;
                case "WK":
                    return Units.Week;
                case "MO":
                    return Units.Month;
                case "SF":
                    return Units.SquareFeet;
                case "SF+":
                    return Units.SquareFeetPlus;
                case "SY":
                    return Units.SquareYard;
                case "SQ":
                    return Units.Squares;
                case "MS":
                    return Units.SquareFeet1000;
                case "PT":
                    return Units.Pint;
                case "QT":
                    return Units.Quart;
                case "GL":
                    return Units.Gallon;
                case "5G":
                    return Units.FiveGallon;
                case "CF":
                    return Units.CubicFeet;
                case "CY":
                    return Units.CubicYard;
                case "LB":
                    return Units.Pound;
                case "TO":
                case "TN":
                    return Units.Ton;
                case "LF":
                    return Units.LinealFeet;
                case "ML":
                    return Units.LinealFeet1000;
                case "LY":
                    return Units.LinealYard;
                case "BF":
                    return Units.BoardFeet;
                case "MB":
                    return Units.BoardFeet1000;
                case "EA":
                    return Units.Each;
                case "M2":
                    return Units.SquareMeter;
                case "LT":
                    return Units.Litre;
                case "DR":
                    return Units.TwentyLitreDrum;
                case "M3":
                    return Units.CubicMeter;
                case "KG":
                    return Units.Kilogram;
                case "MM":
                    return Units.Millimeter;
                case "CM":
                    return Units.Centimeter;
                case "LM":
                    return Units.LinealMeter;
            }

            return Units.None;
        }
    }
}
