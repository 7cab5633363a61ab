/*
 * Turns scripter output into priced line items, and sets up the per-object variables and
 * associations that roof scripts read. CreateLineItem builds each item from a data object and the
 * price list, keyed in CalcQty by group ID. CalculateQuantitiesAndSimplifyCalcs then simplifies
 * and evaluates each formula, reusing one evaluator per group. CustomCombineItems folds formulas
 * from items with a Combine rule into matching items, and drops any source item that ends up
 * empty. The roof-wire setup methods check that faces and lines are connected as expected; when
 * they are not, they raise the caller's corrupt flag instead of throwing.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter
    {
        /// <summary>
        /// Each item with a Combine rule is merged into the first other item that its rule matches,
        /// and the search stops there even if only some groups merged. The matching item may sit
        /// before or after it. When the source loses all its CalcQty entries it is removed in
        /// place. Stepping i back and shrinking listCount makes the next pass read the item that
        /// slid into slot i.
        /// </summary>
        private void CustomCombineItems(List<ValbenixItemsLineItem> list)
        {
            var listCount = list.Count;
            for (var i = 0; i < listCount; i++)
            {
                var lineItem = list[i];

                var combineStr = lineItem.Combine;
                if (!string.IsNullOrEmpty(combineStr))
                {
                    // The inner loop reuses listCount, so it never reads past items removed
                    // earlier in the outer loop.
                    for (var j = 0; j < listCount; j++)
                    {
                        if (j == i)
                            continue;

                        var matchItem = list[j];
                        if (CriteriaMatch(lineItem, matchItem, combineStr))
                        {
                            MergeCalculation(lineItem, matchItem);
                            // Only a fully emptied source is dropped. Groups with no counterpart
                            // in the matched item stay on the source, which keeps its place in the
                            // list.
                            if (lineItem.CalcQty.Count == 0)
                            {
                                list.RemoveAt(i);
                                i--;
                                listCount--;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works per group ID. A formula moves only when both items have an entry for the same
        /// group. For example, fromItem {5:"A", 7:"C"} and intoItem {5:"B"} leave intoItem with
        /// 5:"B+A" and fromItem with only 7:"C".
        /// </summary>
        private static void MergeCalculation(ValbenixItemsLineItem fromItem, ValbenixItemsLineItem intoItem)
        {
            var removeKeys = new List<int>();

            foreach (var kvp in fromItem.CalcQty)
            {
                var key = kvp.Key;
                var calcCombo = kvp.Value;
                // Null entries on the source are skipped and stay in fromItem.
                if (calcCombo != null && intoItem.CalcQty.TryGetValue(key, out var toMerge))
                {
                    toMerge.Calc += "+" + calcCombo.Calc;
                    removeKeys.Add(key);
                }
            }

            // Keys are collected first and removed afterwards, because removing entries while
            // enumerating the same dictionary would throw.
            foreach (var key in removeKeys)
                fromItem.CalcQty.Remove(key);
        }

        /// <summary>
        /// The rule is a comma-separated list of KEY=VALUE pairs that override the line item's own
        /// CAT, SEL and ACT. Any of the three that the rule leaves unset must equal the line item's
        /// value. For example, "sel=abc" on an item with Cat "R", Sel "X", Act "+" looks for Cat
        /// "R", Sel "ABC", Act "+".
        /// </summary>
        private bool CriteriaMatch(ValbenixItemsLineItem lineItem, ValbenixItemsLineItem matchItem, string combine)
        {
            var combineParsed = combine.Split(',');
            var matchCat = lineItem.Cat;
            var matchSel = lineItem.Sel;
            var matchAct = lineItem.Act;
            foreach (var succeeds in combineParsed)
            {
                var split = succeeds.Split('=');
                // Entries without exactly one '=' (for example "CAT" or "A=B=C") are ignored, and
                // so are keys other than the three handled below.
                if (split.Length != 2 || split[0] == null || split[1] == null)
                    continue;

                // Keys and values are upper-cased and trimmed. The final comparison is still
                // case-sensitive, so the target item's codes must already be upper case to match
                // an override.
                var key = split[0].ToUpper().Trim();
                var value = split[1].ToUpper().Trim();
                switch (key)
                {
                    case SCRIPT_OUTPUT_CAT:
                        matchCat = value;
                        break;
                    case SCRIPT_OUTPUT_SEL:
                        matchSel = value;
                        break;
                    case SCRIPT_OUTPUT_ACT:
                        matchAct = value;
                        break;
                }
            }

            // All three codes must match. An empty rule, or one made only of ignored entries,
            // therefore matches items with the same three codes as the line item.
            return matchItem.Cat == matchCat && matchItem.Sel == matchSel && matchItem.Act == matchAct;
        }

        /// <summary>
        /// Returns null when the output lacks any of the CAT, SEL or ACT keys. A key that is
        /// present but empty is replaced by a fixed placeholder instead. Script output values take
        /// priority, and the price-list entry supplies the defaults.
        /// </summary>
        private ValbenixItemsLineItem CreateLineItem(IScripterDataObject dataObj, int grpID, string grpName, bool useDisplayOrder)
        {
            if (!dataObj.TryGetValue(SCRIPT_OUTPUT_CAT, out var cat) ||
                !dataObj.TryGetValue(SCRIPT_OUTPUT_SEL, out var sel) ||
                !dataObj.TryGetValue(SCRIPT_OUTPUT_ACT, out var act))
            {
                return null;
            }

            // Placeholders are applied before the price-list lookup, so empty codes are looked up
            // under the placeholder values.
            if (string.IsNullOrEmpty(cat))
                cat = "XXX";
            if (string.IsNullOrEmpty(sel))
                sel = "XXXX";
            if (string.IsNullOrEmpty(act))
                act = "X";

            var item = new ValbenixItemsLineItem(grpName, grpID, cat, sel, act);
            // useDisplayOrder picks which of the data object's two orderings the item sorts by.
            if (useDisplayOrder)
                item.Order = dataObj.DisplayOrder;
            else
                item.Order = dataObj.CodeOrder;

            var trItem = Host.LoadLineItemFromPriceList(cat, sel, act);
            // An item missing from the price list is still returned, marked as not found. It
            // leaves here before any CalcQty entry is added, so later quantity steps find no
            // formulas on it.
            if (trItem == null)
            {
                item.Description = RS.VALBENIX_ITEMS_ITEM_NOT_FOUND;
                item.ShortDescription = RS.VALBENIX_ITEMS_ITEM_NOT_FOUND;
                item.ItemWasFoundInPriceList = false;
                return item;
            }

            item.Description = GetDesc(dataObj, trItem);
            item.ShortDescription = GetShortDesc(dataObj, trItem);
            item.Age = GetAge(dataObj, trItem);
            item.Condition = GetDepCond(dataObj, trItem);
            item.DeprecType = GetDepType(dataObj, trItem);
            item.Deprec = GetDeprec(dataObj, trItem);
            item.CovID = GetCovId(dataObj, trItem);
            item.Recoverable = GetRecoverable(dataObj, trItem);
            item.Waste = GetWaste(dataObj, trItem);
            item.Unit = GetUnit(dataObj, trItem);

            // An ACT of "&" takes two prices, one for "-" in UnitPriceAct1 and one for "+" in
            // UnitPriceAct2. Any other ACT fills only the first price.
            if (act == "&")
            {
                item.UnitPriceAct1 = trItem.GetUnitPrice("-", 2);
                item.UnitPriceAct2 = trItem.GetUnitPrice("+", 2);
            }
            else
            {
                item.UnitPriceAct1 = trItem.GetUnitPrice(act, 2);
            }

            item.Hide = GetHide(dataObj);
            item.AssocTag = GetAssocTag(dataObj);
            item.Assoc = GetAssoc(dataObj);
            item.PWI = GetPWI(dataObj);
            item.BundlesOpt = GetBundlesPerSquare(dataObj);
            item.Combine = GetCombine(dataObj);

            // Each new item starts with exactly one formula, keyed by its own group ID.
            // CustomCombineItems may later add more formulas to it.
            dataObj.TryGetValue(SCRIPT_OUTPUT_CALC, out var calc);
            item.CalcQty.Add(grpID, new CalcQtyCombo(calc, "", 0));

            return item;
        }

        /// <summary>
        /// For each group formula on the item, this simplifies it with that group's variable rules
        /// and stores the simplified text. It then evaluates the text against a transfer item built
        /// from the line item. groups must hold every key in CalcQty, because the dictionary
        /// indexer throws KeyNotFoundException for a missing group.
        /// </summary>
        private void CalculateQuantitiesAndSimplifyCalcs(ValbenixItemsLineItem item, Dictionary<int, ExpressionEvaluator> evaluatorsCache,
            Dictionary<int, Group> groups, Dictionary<string, List<uint>> assocDict)
        {
            var algorithm = _scriptType.GetAlgorithmType();
            foreach (var kvp in item.CalcQty)
            {
                var key = kvp.Key;
                var c = kvp.Value;
                var calc = c.Calc;
                // Evaluators are cached per group across calls, so each group's variable rules are
                // loaded into a new evaluator only once.
                if (!evaluatorsCache.TryGetValue(key, out var exEval))
                {
                    exEval = new ExpressionEvaluator();
                    groups[key].GetVariableRules(exEval);
                    evaluatorsCache.Add(key, exEval);
                }

                var simpCalc = exEval.Simplify(calc);

                c.SimplifiedCalc = simpCalc;

                var trItem1 = Host.CreateTransferItemFromValbenixItem(
                    item, simpCalc, 0, assocDict, out var _, algorithm);
                // The longer token is replaced first. Reversed, "FLR_RPL_BS" would become "F_BS"
                // instead of "FBS".
                var trCalc = simpCalc.Replace("FLR_RPL_BS", "FBS")
                    .Replace("FLR_RPL", "F");

                // Evaluate calculation formula
                Host.EvaluateCalculationAndFormula(IntPtr.Zero, trItem1, trCalc, key, 0,
                    out var qty, out var _, true, true, out var err, false);
                // A failed evaluation leaves both the group's and the item's earlier Qty
                // untouched.
                if (string.IsNullOrEmpty(err))
                {
                    c.Qty = qty;
                    // item.Qty is overwritten for each successful group, so with several groups it
                    // ends up holding the last one evaluated in dictionary order, not a total.
                    item.Qty = qty;
                }
            }
        }

        /// <summary>
        /// A DESC value present in the output wins even when empty. The price-list description is
        /// used only when the key is absent.
        /// </summary>
        private string GetDesc(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            if (!output.TryGetValue(SCRIPT_OUTPUT_DESC, out var desc))
            {
                desc = trItem.Desc;
            }

            return desc;
        }

        /// <summary>
        /// A missing SHORT_DESC falls back to the full price-list description, not a separate short
        /// one.
        /// </summary>
        private string GetShortDesc(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            if (!output.TryGetValue(SCRIPT_OUTPUT_SHORT_DESC, out var shortDesc))
            {
                shortDesc = trItem.Desc;
            }

            return shortDesc;
        }

        /// <summary>
        /// Age defaults to 0. A present but unparsable value also gives 0, because double.TryParse
        /// writes 0 on failure.
        /// </summary>
        private double GetAge(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            var age = 0.0;
            if (output.TryGetValue(SCRIPT_OUTPUT_AGE, out var ageStr))
            {
                double.TryParse(ageStr, out age);
            }
            return age;
        }

        /// <summary>
        /// Condition defaults to 3 when absent. int.Parse throws FormatException on a non-numeric
        /// value instead of falling back.
        /// </summary>
        private int GetDepCond(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            var cond = 3;
            if (output.TryGetValue(SCRIPT_OUTPUT_DEP_CONDITION, out var condStr))
            {
                cond = int.Parse(condStr);
            }
            return cond;
        }

        /// <summary>
        /// Absent and "1" both give type 2. Any other present value, including an empty one, gives
        /// 0.
        /// </summary>
        private int GetDepType(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            var type = 2;
            if (output.TryGetValue(SCRIPT_OUTPUT_DEPREC_BY, out var depStr))
            {
                if (depStr == "1")
                {
                    type = 2;
                }
                else
                {
                    type = 0; // Base this calc simply by %
                }
            }
            return type;
        }

        /// <summary>
        /// A present but unparsable value gives 0, not the price-list depreciation. The price-list
        /// value is used only when the key is absent.
        /// </summary>
        private double GetDeprec(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            double dep;
            if (output.TryGetValue(SCRIPT_OUTPUT_DEPREC, out var depStr))
            {
                double.TryParse(depStr, out dep);
            }
            else
            {
                dep = trItem.Deprec;
            }
            return dep;
        }

        /// <summary>
        /// The coverage ID is the integer after the last underscore. For example, "A_B_12" gives
        /// 12, while "A12" or "A_x" gives 0.
        /// </summary>
        private int GetCovId(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            var covId = 0;
            if (output.TryGetValue(SCRIPT_OUTPUT_COVERAGE, out var dwellCov))
            {
                var lastUndScore = dwellCov.LastIndexOf("_", StringComparison.Ordinal);
                if (lastUndScore >= 0)
                {
                    int.TryParse(dwellCov.Substring(lastUndScore + 1), out covId);
                }
            }
            return covId;
        }

        /// <summary>
        /// Only the exact string "1" makes the item recoverable.
        /// </summary>
        private bool GetRecoverable(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            var dep = false;
            if (output.TryGetValue(SCRIPT_OUTPUT_RECOVERABLE, out var recStr))
            {
                dep = recStr == "1";
            }
            return dep;
        }

        /// <summary>
        /// When the output has no waste value, the price-list Waste option code is mapped as 0→"0",
        /// 1→"5", 2→"10", 3→"15", 4→"20", 999→"AUTO" and 998→the CustomWaste option. Any other code
        /// gives "".
        /// </summary>
        private string GetWaste(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            if (!output.TryGetValue(SCRIPT_OUTPUT_WASTE, out var wasteStr))
            {
                var wasteOption = trItem.GetSketchOption("Waste");
                switch (wasteOption)
                {
                    case "0":
                        wasteStr = "0";
                        break;
                    case "1":
                        wasteStr = "5";
                        break;
                    case "2":
                        wasteStr = "10";
                        break;
                    case "3":
                        wasteStr = "15";
                        break;
                    case "4":
                        wasteStr = "20";
                        break;
                    case "999":
                        wasteStr = "AUTO";
                        break;
                    case "998":
                        wasteStr = trItem.GetSketchOption("CustomWaste");
                        break;
                    default:
                        wasteStr = "";
                        break;
                }
            }

            return wasteStr;
        }

        private string GetUnit(IScripterDataObject output, ISketchTransferItemDoc trItem)
        {
            if (!output.TryGetValue(SCRIPT_OUTPUT_UNIT, out var unit))
            {
                unit = trItem.Unit;
            }

            return unit;
        }

        /// <summary>
        /// Hide is set only when HIDE is the exact string "1", and PWI below follows the same rule.
        /// </summary>
        private bool GetHide(IScripterDataObject output)
        {
            return output.TryGetValue(SCRIPT_OUTPUT_HIDE, out var hideStr) && hideStr == "1";
        }

        private string GetAssocTag(IScripterDataObject output)
        {
            return output.TryGetValue(SCRIPT_OUTPUT_ASSOC_TAG, out var assocTag) ? assocTag : "";
        }

        private string GetAssoc(IScripterDataObject output)
        {
            return output.TryGetValue(SCRIPT_OUTPUT_ASSOC, out var assoc) ? assoc : "";
        }

        private bool GetPWI(IScripterDataObject output)
        {
            return output.TryGetValue(SCRIPT_OUTPUT_PWI, out var pwiStr) && pwiStr == "1";
        }

        private string GetCombine(IScripterDataObject output)
        {
            return output.TryGetValue(SCRIPT_OUTPUT_COMBINE, out var comb) ? comb : "";
        }

        /// <summary>
        /// A whole number from 3 to 8 maps to the option index value minus three, so 3→"0" and
        /// 8→"5". Missing, non-integer or out-of-range values give "".
        /// </summary>
        private string GetBundlesPerSquare(IScripterDataObject output)
        {
            if (!output.TryGetValue(SCRIPT_OUTPUT_BUNDLES, out var bundlesStr))
                return "";

            if (!int.TryParse(bundlesStr, out var bundlesInt))
                return "";

            switch (bundlesInt)
            {
                case 3:
                    return "0";
                case 4:
                    return "1";
                case 5:
                    return "2";
                case 6:
                    return "3";
                case 7:
                    return "4";
                case 8:
                    return "5";
                default:
                    return "";
            }
        }

        // -------------------- Roofing Scripter ---------------------

        private void SetupRoofWireFaceRuntimeObj(RoofWireFace rwf, ScripterRuntimeObject runtimeObj, 
            string type, ref bool corrupt)
        {
            // A null face marks the object corrupt and returns before any variable is added,
            // including the major type.
            if (rwf == null)
            {
                corrupt = true;
                return;
            }

            runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
            runtimeObj.ExternalVars.AddVar(DEPRECATED_SCRIPT_VAR_ROOF_SLOPE, rwf.FacePlaneEq.GetSlopeInches());
            // This adds two base heights: one from the class-level lookup by face ID and one read
            // directly from the face, each scaled by the same divisor.
            runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_ROOF_BASE_HEIGHT, GetBaseHeightForFace(rwf.ID) / 1524d);
            runtimeObj.ExternalVars.AddVar(DEPRECATED_SCRIPT_VAR_ROOF_RAW_HEIGHT, rwf.GetBaseHeight() / 1524d);
            // The face's "SQ" variable is passed through as the squares value.
            rwf.GetVariable("SQ", out var squares, null, false);
            runtimeObj.ExternalVars.AddVar(DEPRECATED_SCRIPT_VAR_ROOF_SQUARES, squares);

            // Only cornice returns get the attached flag. The main face's ID is auto-selected and
            // associated only when a valid one is found, and "0" is recorded otherwise.
            if (type == SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_RETURN)
            {
                // Now determine which roof face this is associated with
                var id = GetMainRoofFromCorniceReturn(rwf);
                if (id.IsValid())
                {
                    runtimeObj.SetAutoSelectIDs((long) id);
                    runtimeObj.SetAssociation((long) id, SCRIPT_ASSOC_MAIN_FACE);
                    runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_CORNICE_ATTACHED, "1");
                }
                else
                {
                    runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_CORNICE_ATTACHED, "0");
                }
            }
        }

        /// <summary>
        /// Each line type needs a set number of connected faces. Any other count, a null face or a
        /// missing parent frame sets corrupt and returns early, which also skips the major-type
        /// variable added at the end. Line types not listed below get only that variable. Rake and
        /// rise lines record their geometry in flashEdges.
        /// </summary>
        private void SetupRoofWireLineRuntimeObj(RoofWireLine rwl, ScripterRuntimeObject runtimeObj,
            Dictionary<SktID, LineSeg> flashEdges, ref bool corrupt)
        {
            if (rwl == null)
            {
                corrupt = true;
                return;
            }

            var faces = rwl.GetConnectedFaces();
            var connectedFacesCount = faces.Count;
            switch (rwl.LineType)
            {
                // An edge must have exactly one connected face, which becomes its face
                // association.
                case RoofWireLineType.Edge:
                {
                    if (connectedFacesCount != 1 || faces[0] == null)
                    {
                        corrupt = true;
                        return;
                    }

                    var faceID = faces[0].ID;
                    runtimeObj.SetAutoSelectIDs((long) faceID);
                    runtimeObj.SetAssociation((long) faceID, SCRIPT_ASSOC_FACE);

                    // Rake line also associated with eave
                    if (rwl.IsRake)
                    {
                        // A rake edge also gets an "Eave" association to the first eave among its
                        // face's edges that joins the same two points, in either direction.
                        var frame = rwl.Parent as RoofWireFrame;
                        if (frame == null)
                        {
                            corrupt = true;
                            return;
                        }

                        var faceEdges = frame.FindFaceEdges(faces[0]);
                        if (faceEdges != null)
                        {
                            foreach (var edge in faceEdges)
                            {
                                if (edge != null && edge.IsEave &&
                                    ((edge.Pt0Id == rwl.Pt0Id && edge.Pt1Id == rwl.Pt1Id) ||
                                     (edge.Pt1Id == rwl.Pt0Id && edge.Pt0Id == rwl.Pt1Id)))
                                {
                                    runtimeObj.SetAssociation((long) edge.ID, "Eave");
                                    break;
                                }
                            }
                        }
                    }
                    break;
                }
                // Zero connected faces means a single-plane line, and its face comes from
                // GetOtherConnectedFace(null). One face is used directly, while two or more leave
                // face null and mark the object corrupt.
                case RoofWireLineType.Rake:
                case RoofWireLineType.Rise:
                {
                    // Rake/rise with one face, show face metal
                    var onePlaneLine = false;
                    RoofWireFace face = null;
                    if (connectedFacesCount == 0)
                    {
                        face = rwl.GetOtherConnectedFace(null);
                        onePlaneLine = true;
                    }
                    else if (connectedFacesCount == 1)
                    {
                        face = faces[0];
                    }

                    if (face == null)
                    {
                        corrupt = true;
                        return;
                    }

                    var faceID = face.ID;
                    runtimeObj.SetAutoSelectIDs((long) faceID);
                    runtimeObj.SetAssociation((long) faceID, SCRIPT_ASSOC_FACE);

                    // #26541 Special case - rise that is connected to an eave needs a diverter line
                    var needsRiseDivider = false;
                    // The divider flag is "1" only for a rise whose face came from the connected
                    // list and that shares an endpoint with an eave of that face.
                    if (rwl.LineType == RoofWireLineType.Rise && !onePlaneLine && ConnectedToEaveLine(rwl, face))
                    {
                        needsRiseDivider = true;
                    }
                    runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_LINE_LENGTH_NEEDS_DIV, needsRiseDivider ? "1" : "0");

                    // Dictionary.Add throws if this line's ID is already in flashEdges, so each
                    // line may be set up at most once per dictionary.
                    flashEdges.Add(rwl.ID, rwl.GetLine());
                    break;
                }
                case RoofWireLineType.Ridge:
                case RoofWireLineType.RidgeVentFlush:
                case RoofWireLineType.HipRidge:
                {
                    // All three ridge kinds need exactly two faces, associated as face 1 and face
                    // 2 in connected order.
                    if (connectedFacesCount != 2 || faces[0] == null || faces[1] == null)
                    {
                        corrupt = true;
                        return;
                    }

                    var faceOneId = faces[0].ID;
                    var faceTwoId = faces[1].ID;
                    runtimeObj.SetAutoSelectIDs((long) faceOneId);
                    runtimeObj.SetAutoSelectIDs((long) faceTwoId);
                    runtimeObj.SetAssociation((long) faceOneId, SCRIPT_ASSOC_FACE1);
                    runtimeObj.SetAssociation((long) faceTwoId, SCRIPT_ASSOC_FACE2);
                    // The vent subtraction starts at 0 for every ridge kind. Only a plain Ridge
                    // also gets the count of rake-touched ends.
                    runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_RIDGE_VENT_SUBTRACT, 0.0);

                    if (rwl.LineType == RoofWireLineType.Ridge)
                    {
                        var ridgeEnds = GetTouchingRakeCountForRidge(rwl, faces);
                        runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_RIDGE_ENDS, ridgeEnds);
                    }

                    break;
                }
                case RoofWireLineType.Valley:
                case RoofWireLineType.ValleyMetal:
                {
                    // A valley with one connected face takes its second face from
                    // GetOtherConnectedFace. With two faces, the second connected face is used.
                    if (connectedFacesCount < 1 || connectedFacesCount > 2)
                    {
                        corrupt = true;
                        return;
                    }

                    var faceOne = faces[0];
                    if (faceOne == null)
                    {
                        corrupt = true;
                        return;
                    }

                    RoofWireFace faceTwo;
                    if (connectedFacesCount == 2)
                    {
                        faceTwo = faces[1];
                    }
                    else
                    {
                        faceTwo = rwl.GetOtherConnectedFace(faceOne);
                    }

                    if (faceTwo == null)
                    {
                        corrupt = true;
                        return;
                    }
                    
                    var idOne = faceOne.ID;
                    var idTwo = faceTwo.ID;

                    // Want to define face one slope as greater than or equal to face two slope
                    // We do not necessarily want to define the faces in terms of slope higher than lower like Valbenix does but we do want to associate with our face 1 and face 2
                    // This way we can do formulas based on what we are expecting
                    if (rwl.LineType == RoofWireLineType.ValleyMetal)
                    {
                        // Only valley metal lines are reordered so that face 1 is the steeper
                        // face. Equal slopes keep the connected order, and plain valleys always
                        // keep it.
                        var faceOneSlope = faceOne.FacePlaneEq.GetSlopeInches();
                        if (faceTwo.FacePlaneEq.GetSlopeInches() > faceOneSlope)
                        {
                            idOne = faceTwo.ID;
                            idTwo = faceOne.ID;
                        }
                    }

                    // Valley Metals need to know if they matched the special list of valley metals that extend to projecting gutter/flashing at eave
                    var matchesValleyMetalLine = MatchesValleyMetalLine(rwl);
                    // Both Valley and ValleyMetal lines get this flag, based on the line's XY
                    // endpoints.
                    runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_VALLEY_METAL_INDENTIFIED, (matchesValleyMetalLine == true) ? "1" : "0");

                    runtimeObj.SetAutoSelectIDs((long) idOne);
                    runtimeObj.SetAutoSelectIDs((long) idTwo);
                    runtimeObj.SetAssociation((long) idOne, SCRIPT_ASSOC_FACE1);
                    runtimeObj.SetAssociation((long) idTwo, SCRIPT_ASSOC_FACE2);
                    break;
                }
            }

            // This is reached only when no check above failed.
            runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_ROOF);
        }

        /// <summary>
        /// Returns true when any other line of the face shares at least one endpoint ID with rwl
        /// and is an eave. A face without a polygon gives false.
        /// </summary>
        private bool ConnectedToEaveLine(RoofWireLine rwl, RoofWireFace face)
        {
            var faceLines = face.PolygonAsRoofWireLines;
            if (faceLines == null)
                return false;

            var rwlPt0Id = rwl.Pt0Id;
            var rwlPt1Id = rwl.Pt1Id;
            foreach (var l in faceLines)
            {
                // The line itself is skipped by ID so that an eave rwl does not count as its own
                // neighbour.
                if (l == null || l.ID == rwl.ID)
                    continue;

                if (l.Pt0Id == rwlPt0Id ||
                    l.Pt1Id == rwlPt0Id ||
                    l.Pt0Id == rwlPt1Id ||
                    l.Pt1Id == rwlPt1Id)
                {
                    if (l.IsEave)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches when the line's two endpoints, projected to XY, equal one stored pair in
        /// _valleyMetalLines in either order. It returns false when the parent is not a frame or a
        /// point is missing.
        /// </summary>
        private bool MatchesValleyMetalLine(RoofWireLine rwl)
        {
            if (!(rwl.Parent is RoofWireFrame roofWireFrame))
                return false;

            var pt0 = roofWireFrame.GetPoint(rwl.Pt0Id);
            var pt1 = roofWireFrame.GetPoint(rwl.Pt1Id);

            if (pt0 == null || pt1 == null)
                return false;

            var pt0xy = pt0.PointXY;
            var pt1xy = pt1.PointXY;

            foreach (var tup in _valleyMetalLines)
            {
                if ((pt0xy == tup.Item1 && pt1xy == tup.Item2) ||
                    (pt0xy == tup.Item2 && pt1xy == tup.Item1))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the distinct ridge endpoints that touch a rake no higher than the ridge. The
        /// ridge is found by LineID in each face polygon, and rakes are checked at the entries just
        /// before and after it.
        /// </summary>
        private static int GetTouchingRakeCountForRidge(RoofWireLine rwl, RoofWireFaces faces)
        {
            var sktIDs = new HashSet<SktID>();
            foreach (var f in faces)
            {
                var lines = f?.PolygonAsRoofWireLines;
                if (lines == null)
                    continue;

                var linesCount = lines.Count;
                for (var i = 0; i < linesCount; i++)
                {
                    var rwl2 = lines[i];
                    // Matching is by LineID rather than by object, so the ridge's copy in each of
                    // the two faces is found.
                    if (rwl2 == null || rwl2.LineID != rwl.LineID)
                        continue;

                    // The neighbours are the entries at the indices that Prev and Next give for
                    // this polygon size.
                    var prev = lines[i.Prev(linesCount)];
                    var next = lines[i.Next(linesCount)];

                    if (prev != null && prev.IsRake)
                    {
                        var high = GetHighFromLine(prev);
                        // A rake counts only when its highest Z is not above the ridge's highest
                        // Z.
                        if (high <= GetHighFromLine(rwl2))
                        {
                            // Add non-ridge line endpoint value to hashset
                            var firstEnd = rwl2.Pt0Id == prev.Pt0Id || rwl2.Pt0Id == prev.Pt1Id;
                            // The ridge endpoint shared with the rake is used: Pt0 if it is one of
                            // the rake's endpoints, otherwise Pt1. The HashSet counts a point seen
                            // from both faces once. For example, rakes at both ends on both faces
                            // give four additions but a count of 2.
                            sktIDs.Add(firstEnd ? rwl2.Pt0Id : rwl2.Pt1Id);
                        }
                    }
                    if (next != null && next.IsRake)
                    {
                        var high = GetHighFromLine(next);
                        if (high <= GetHighFromLine(rwl2))
                        {
                            // Add non-ridge line endpoint value to hashset
                            var firstEnd = rwl2.Pt0Id == next.Pt0Id || rwl2.Pt0Id == next.Pt1Id;
                            sktIDs.Add(firstEnd ? rwl2.Pt0Id : rwl2.Pt1Id);
                        }
                    }
                }
            }

            return sktIDs.Count;
        }

        /// <summary>
        /// A line's height is the larger Z of its two 3D endpoints.
        /// </summary>
        private static double GetHighFromLine(RoofWireLine prev)
        {
            var line = prev.GetLine3D();
            var p0 = line.P0;
            var p1 = line.P1;

            return Math.Max(p0.Z, p1.Z);
        }

        /// <summary>
        /// Each valid room on the wall is associated and auto-selected as room 1 or room 2. The
        /// group-side flag is false only when GetGroupSide returns 1, and true for any other value.
        /// </summary>
        private void AddWallSpecificOpeningVars(WallOpening opening, WallBase wall, ScripterRuntimeObject openingRuntimeObj)
        {
            if (wall.Room0.IsValid())
            {
                var room0 = (long) wall.Room0;
                openingRuntimeObj.SetAssociation(room0, SCRIPT_ASSOC_ROOM1);
                openingRuntimeObj.SetAutoSelectIDs(room0);
            }

            if (wall.Room1.IsValid())
            {
                var room1 = (long) wall.Room1;
                openingRuntimeObj.SetAssociation(room1, SCRIPT_ASSOC_ROOM2);
                openingRuntimeObj.SetAutoSelectIDs(room1);
            }

            if (opening.GetGroupSide(wall) == 1)
            {
                // Side one is room0
                openingRuntimeObj.ExternalVars.AddVar(SCRIPT_VAR_OPENING_ROOM1_IS_GROUP_SIDE, false);
            }
            else
            {
                // Side two is room1
                openingRuntimeObj.ExternalVars.AddVar(SCRIPT_VAR_OPENING_ROOM1_IS_GROUP_SIDE, true);
            }
        }
    }
}
