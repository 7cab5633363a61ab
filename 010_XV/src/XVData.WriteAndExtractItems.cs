/*
 * Evaluates item-hierarchy header variables against the current structure, and has a looser
 * variant for debug walks that accepts any well-formed value. It turns data blocks into item
 * lists: blocks are chosen by room or structure conditionals, items are filtered, and each item's
 * calculation is scaled by the block's percentage. It then inserts the chosen items into the
 * estimate and stores subtotals and the cost breakdown in the estimate's variable tree. For a
 * secondary occupancy, it saves the shared occupancy state, puts the secondary's values in place
 * while common, fixture and default data are filled, and then puts the saved values back.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.XV;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;

namespace XV
{
    public abstract partial class XVData
    {
        #region Protected Methods
        /// <summary>
        /// Tests one header variable of the item hierarchy against the current structure. The
        /// return value says whether var was handled, not whether it matched. The match is folded
        /// into trueValue with OR, so a true from an earlier alternative is never cleared.
        /// Variables read from AuxiliaryStructure fall through to the final return false when it is
        /// null, and an unknown var returns false from the default case.
        /// </summary>
        protected virtual bool TestStructVar(string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue, ref bool inLatestYear, ref bool isInclude)
        {
            switch (var)
            {
                case "ASF":
                    {
                        int expr1 = 0, expr2 = 0;

                        //Note : Rounding above SF is not done as we do not want to round. 
                        //If we have a range between 2,501 and 3,333SF the intent is to not cover the entire range
                        //Refer to classes 3-5 and 3-6 in regional factors tables as they contain these ranges
                        int cq = 0;
                        // expr is parsed into the inclusive bounds expr1..expr2. With bounds 2501
                        // and 3333, an above-grade area of 2500.5 fails the lower test, because
                        // the area is compared unrounded.
                        ParseIntegerRange(out expr1, out expr2, ref cq, ref expr);
                        double abovesf = AboveGradeSF;
                        if (abovesf >= expr1 && abovesf <= expr2)
                        {
                            trueValue = true;
                        }
                        // Returns true even when the area is outside the range, since the variable
                        // was recognized.
                        return true;
                    }
                case "ACC":
                    {
                        int expr1 = 0, expr2 = 0;
                        int comp1 = 0;
                        // In this case the lower bound is received in comp1 and expr1 takes the
                        // third, ref argument, so Accessibility is compared against comp1..expr2.
                        ParseIntegerRange(out comp1, out expr2, ref expr1, ref expr);

                        // Both ends are inclusive: with bounds 2 and 4, Accessibility 4 matches
                        // and 5 does not.
                        trueValue = trueValue || (Accessibility >= comp1 && Accessibility <= expr2);
                        return true;
                    }
                case "AUX":
                    {
                        // Text-valued structure variables match by exact, case-sensitive string
                        // equality with expr. With no auxiliary structure the case breaks out and
                        // the method returns false.
                        if (AuxiliaryStructure != null)
                        {
                            string structTag = AuxiliaryStructure.Tag;
                            trueValue = trueValue || structTag == expr;
                            return true;
                        }
                        break;
                    }
                case "BOP":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string str = AuxiliaryStructure.OverPool;
                            // string.Equals gives the same ordinal comparison as == in the
                            // neighbouring cases.
                            trueValue = trueValue || string.Equals(str, expr);
                            return true;
                        }
                        break;
                    }
                case "BSF":
                    {
                        int expr1 = 0, expr2 = 0;

                        //Note : Rounding below SF is not done as we do not want to round. 
                        //If we have a range between 2,501 and 3,333SF the intent is to not cover the entire range
                        //Refer to classes 3-5 and 3-6 in regional factors tables as they contain these ranges
                        int cq = 0;
                        ParseIntegerRange(out expr1, out expr2, ref cq, ref expr);
                        double bsesf = BelowGradeSF;
                        if (bsesf >= expr1 && bsesf <= expr2)
                        {
                            trueValue = true;
                        }
                        return true;
                    }
                case "E":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structEnc = AuxiliaryStructure.Enclosure;
                            trueValue = trueValue || structEnc == expr;
                            return true;
                        }
                        break;
                    }
                case "EWF":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structEWF = AuxiliaryStructure.ExteriorWallFinish;
                            trueValue = trueValue || structEWF == expr;
                            return true;
                        }
                        break;
                    }
                case "FIN":
                    {
                        int expr1 = 0, expr2 = 0;
                        int comp1 = 0;
                        ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr);

                        trueValue = trueValue || (FinishIndicator >= expr1 && FinishIndicator <= expr2);
                        return true;
                    }
                case "FLM":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string FLM = AuxiliaryStructure.FloorMaterial;
                            trueValue = trueValue || FLM == expr;
                            return true;
                        }
                        break;
                    }
                case "GID":
                    {
                        // expr is compared with the ToString form of the garage constant, so only
                        // text spelled exactly that way matches.
                        trueValue = trueValue || expr == AUX_STRUCTURE_GARAGE_ID.ToString();
                        return true;
                    }
                case "H":
                    {
                        int expr1 = 0, expr2 = 0;
                        int varate1 = 0;

                        if (AuxiliaryStructure != null)
                        {
                            string structHt = AuxiliaryStructure.Height;
                            int comp1 = 0;
                            ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr);

                            // A height that is not a whole number leaves trueValue as it was, yet
                            // the case still reports the variable as handled.
                            if (int.TryParse(structHt, out varate1))
                            {
                                if (varate1 >= expr1 && varate1 <= expr2)
                                {
                                    trueValue = true;
                                }
                            }
                            return true;
                        }
                        break;
                    }
                case "ILL":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string illm =  AuxiliaryStructure.Illumination;
                            trueValue = trueValue || illm == expr;
                            return true;
                        }
                        break;
                    }
                case "L":
                    {
                        int expr1 = 0, expr2 = 0;
                        if (AuxiliaryStructure != null)
                        {
                            // Length is already an int, so unlike Height it needs no parsing
                            // before the inclusive range test.
                            int strLh =  AuxiliaryStructure.Length;
                            int comp1 = 0;
                            ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr);

                            if (strLh >= expr1 && strLh <= expr2)
                            {
                                trueValue = true;
                            }
                            return true;
                        }
                        break;
                    }
                case "M":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string mtrl =  AuxiliaryStructure.Material;
                            trueValue = trueValue || mtrl == expr;
                            return true;
                        }
                        break;
                    }
                case "MO":
                    {
                        // Each occupancy keyword maps to one flag. The condo master keyword
                        // accepts either condo flag, while the AB and BW keywords accept only
                        // their own.
                        switch (expr)
                        {
                            case "R":
                            {
                                trueValue = trueValue || IsResidential;
                                break;
                            }
                            case "CMC":
                            {
                                trueValue = trueValue || IsCommercial;
                                break;
                            }
                            case Keyword.KEYWORD_MANUFACTURED_HOME:
                            {
                                trueValue = trueValue || IsManHome;
                                break;
                            }
                            case Keyword.KEYWORD_CONDO_MASTER:
                            {
                                trueValue = trueValue || IsCondoAB || IsCondoBWI;
                                break;
                            }
                            case Keyword.KEYWORD_CONDO_MASTER_AB:
                            {
                                trueValue = trueValue || IsCondoAB;
                                break;
                            }
                            case Keyword.KEYWORD_CONDO_MASTER_BW:
                            {
                                trueValue = trueValue || IsCondoBWI;
                                break;
                            }
                            case Keyword.KEYWORD_AGRICULTURAL:
                            {
                                trueValue = trueValue || IsAgricultural;
                                break;
                            }
                            // An unrecognized occupancy value is logged. The error box is shown
                            // only when not running under EldaVio. Returning false tells the
                            // caller the variable was not handled.
                            default:
                            {
                                string errorMsg = XVRS.UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER(expr, var);
                                LogCalcResult(errorMsg);
                                if (!Core.Data.BuildType.IsEldaVio)
                                {
                                    OnShowErrorBox(errorMsg);
                                }
                                return false;
                            }
                        }
                        return true;
                    }
                case "NS":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structStall =  AuxiliaryStructure.NumberOfStalls;
                            trueValue = trueValue || structStall == expr;
                            return true;
                        }
                        break;
                    }
                case "PT":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string postTY =  AuxiliaryStructure.PostType;
                            trueValue = trueValue || postTY == expr;
                            return true;
                        }
                        break;
                    }
                case "RC":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structRC = AuxiliaryStructure.RoofCovering;
                            trueValue = trueValue || structRC == expr;
                            return true;
                        }
                        break;
                    }
                case "RT":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structRoof =  AuxiliaryStructure.RoofType;
                            trueValue = trueValue || structRoof == expr;
                            return true;
                        }
                        break;
                    }
                case "S":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structSZ = AuxiliaryStructure.Size;
                            trueValue = trueValue || structSZ == expr;
                            return true;
                        }
                        break;
                    }
                case "SF":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            int expr1 = 0, expr2 = 0;
                            int cq = 0;
                            ParseIntegerRange(out expr1, out expr2, ref cq, ref expr);

                            // The structure's SF is compared unrounded against inclusive integer
                            // bounds, as with ASF and BSF.
                            double structSf = AuxiliaryStructure.SF;
                            trueValue = trueValue || (structSf >= expr1 && structSf <= expr2);

                            return true;
                        }
                        break;
                    }
                case "SH":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structSh = AuxiliaryStructure.Shape;
                            trueValue = trueValue || structSh == expr;
                            return true;
                        }
                        break;
                    }
                case "SUP":
                    {
                        int expr1 = 0, expr2 = 0;
                        int comp1 = 0;
                        ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr);

                        trueValue = trueValue || (Supervision >= expr1 && Supervision <= expr2);
                        return true;
                    }
                case "SZ":
                    {
                        // SeismicZone is matched as text, not parsed as a range.
                        trueValue = trueValue || SeismicZone == expr;
                        return true;
                    }
                case "T":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structTy = AuxiliaryStructure.Type;
                            trueValue = trueValue || structTy == expr;
                            return true;
                        }
                        break;
                    }
                case "TN":
                    {
                        // Only the two build-type keywords are handled; any other expr leaves the
                        // inner switch and the method returns false.
                        switch (expr)
                        {
                            // The XactContract value is treated as "anything not EldaVio".
                            case BuildType.EldaVio:
                            {
                                // The first keyword matches when the build-type flag is set and
                                // the second when it is clear, so in any run exactly one of the
                                // two can match.
                                trueValue = trueValue || Core.Data.BuildType.IsEldaVio;
                                return true;
                            }
                            case BuildType.XactContract:
                            {
                                trueValue = trueValue || !Core.Data.BuildType.IsEldaVio;
                                return true;
                            }
                        }
                        break;
                    }
                case "W":
                    {
                        if (AuxiliaryStructure != null)
                        {
                            string structWd =  AuxiliaryStructure.Width;
                            trueValue = trueValue || structWd == expr;
                            return true;
                        }
                        break;
                    }
                case "Z":
                    {
                        int expr1 = 0, expr2 = 0;

                        int comp1 = 0;
                        ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr);

                        // ClimateCode is tested against inclusive bounds in the same way as
                        // Supervision and FinishIndicator.
                        trueValue = trueValue || (ClimateCode >= expr1 && ClimateCode <= expr2);
                        return true;
                    }
                default:
                    {
                        // Unrecognized variable names are reported as not handled.
                        return false;
                    }
            }
            // Reached only by a case that breaks: a missing auxiliary structure or an unhandled TN
            // keyword.
            return false;
        }
        /// <summary>
        /// Debug variant used while walking the hierarchy. Instead of reading structure data, it
        /// accepts any well-formed value, so every branch guarded by these variables is followed.
        /// var must be non-empty because its first character picks the case. A recognized name with
        /// a malformed value, or any other name, returns false.
        /// </summary>
        protected virtual bool TestStructVarForDebugWalkIH(string var, string expr, ref bool isPercentage, ref double percentage, ref bool trueValue)
        {
            switch (var[0])
            {
                case 'A':
                    {
                        if (var == "ASF")
                        {
                            int expr1 = 0;
                            int expr2 = 0;

                            int comp1 = 0;
                            // Only the parse result matters: a well-formed range is accepted
                            // whatever AboveGradeSF holds.
                            if (ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                        break;
                    }
                case 'B':
                    {
                        if (var == "BSF")
                        {
                            int expr1 = 0;
                            int expr2 = 0;

                            int comp1 = 0;
                            if (ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                        break;
                    }
                case 'F':
                    {
                        if (var == "F")
                        {
                            // Percentage question
                            int completeSection = GetQuestionSectionIndex("F");
                            // A negative section index skips the lookup, and the case breaks to
                            // return false.
                            if (completeSection > -1)
                            {
                                Questions q = GetQuestions(completeSection);
                                int countOfItemsInCompleteSection = q.Count;
                                for (int i = 0; i < countOfItemsInCompleteSection; i++)
                                {
                                    // A value is accepted only if it equals the Tag of a question
                                    // in that section. A match marks the result as a percentage
                                    // and adds 100, so a caller that starts at 0 and passes the
                                    // same percentage through two accepted tests ends with 200.
                                    if (expr == q[i].Tag)
                                    {
                                        trueValue = true;
                                        isPercentage = true;
                                        percentage += 100;
                                        return true;
                                    }
                                }
                            }
                            break;
                        }
                        else if (var == "FM")
                        {
                            // Percentage question
                            int completeSection = GetQuestionSectionIndex("FM");
                            if (completeSection > -1)
                            {
                                Questions q = GetQuestions(completeSection);
                                int countOfItemsInCompleteSection = q.Count;
                                for (int i = 0; i < countOfItemsInCompleteSection; i++)
                                {
                                    if (expr == q[i].Tag)
                                    {
                                        trueValue = true;
                                        isPercentage = true;
                                        percentage += 100;
                                        return true;
                                    }
                                }
                            }
                            break;
                        }
                        break;
                    }
                case 'G':
                    {
                        if (var == "GID")
                        {
                            // GID is accepted with any value.
                            trueValue = true;
                            return true;
                        }
                        break;
                    }
                case 'M':
                    {
                        if (var == "MO")
                        {
                            // Only these six literal occupancy codes pass; any other value returns
                            // false.
                            if (expr == "R" || expr == "CD" || expr == "CD_AB" || expr == "CD_BWI" || expr == "CMC" || expr == "AGR")
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                        break;
                    }
                case 'S':
                    {
                        if (var == "SF")
                        {
                            int expr1 = 0;
                            int expr2 = 0;

                            int comp1 = 0;
                            if (ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr))
                            {
                                trueValue = true;
                                return true;
                            }
                        }
                        else if (var == "SL")
                        {
                            // SL uses the same question-tag lookup and percentage bump as F and
                            // FM.
                            int slSection = GetQuestionSectionIndex("SL");
                            if (slSection > -1)
                            {
                                Questions q = GetQuestions(slSection);
                                int countOfItemsInSlSection = q.Count;
                                for (int i = 0; i < countOfItemsInSlSection; i++)
                                {
                                    if (expr == q[i].Tag)
                                    {
                                        trueValue = true;
                                        isPercentage = true;
                                        percentage += 100;
                                        return true;
                                    }
                                }
                            }
                        }
                        break;
                    }
                case 'Y':
                    {
                        if (var == "Y")
                        {
                            int expr1 = 0;
                            int expr2 = 0;

                            int comp1 = 0;
                            // Year values only need to parse as a range, as with climate zone
                            // values below.
                            if (!ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr))
                            {
                                break;
                            }
                            
                            trueValue = true;
                            return true;
                        }
                        break;
                    }
                case 'Z':
                    {
                        if (var == "Z")
                        {
                            int expr1 = 0;
                            int expr2 = 0;

                            int comp1 = 0;
                            if (!ParseIntegerRange(out expr1, out expr2, ref comp1, ref expr))
                            {
                                break;
                            }

                            trueValue = true;
                            return true;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return false;
        }
        /// <summary>
        /// Stores a date answer under varName in the given variable tree, scoped by the filter's
        /// pairs.
        /// </summary>
        protected static void WriteDate(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, XWDateTime value)
        {
            ABPair varAnswer = new ABPair(varName, value);
            pXpertVars.SaveAnswer(pFilter, varAnswer);
        }
        /// <summary>
        /// Inserts each item of each room-item group into the estimate, in array order. Within a
        /// group, each insert goes after the line inserted just before it, so items keep their
        /// container order under the group's subtotal. code and desc are passed to
        /// GetItemGroupingMember together with the group name to pick that subtotal.
        /// </summary>
        protected void WriteItemsToEstimate(PLRoomItemsInfoArray roomItemsInfoArray, string code, string desc)
        {
            int numRoomItemsInfoFrom = roomItemsInfoArray.Count;
            int nlines = 0;
            XWDateTime start = new XWDateTime(true);
            LogTimeResult("TIME BEFORE WRITING ITEMS = ", start);

            for (int m = 0; m < numRoomItemsInfoFrom; m++)
            {
                PLRoomItemsInfo roomItemsInfo = roomItemsInfoArray[m];

                int insertSubtotal = GetItemGroupingMember(roomItemsInfo.Grouping, code, desc);
                // Zero means the group's first item has no predecessor line; the value is updated
                // after each insert.
                int insertAfterLin = 0;

                TransferItemDoc item = default(TransferItemDoc);
                if (roomItemsInfo.Container.Items.GetFirstItem(out item))
                {
                    do
                    {
                        nlines++;
                        // Progress text is refreshed every 20 items, counted across all groups.
                        // With 45 items it shows at 20 and 40, and it is cleared after the loop.
                        if (nlines % 20 == 0)
                        {
                            string msg = XVRS.ITEMS_EQUALS_0(nlines);
                            OnCalcProgressSetLine2Text(msg);
                        }

                        // I need to mark everything as credit.  If already validated, 
                        // it is easy to change these back.  Otherwise it is a pain.
                        if (IsCondoAB && roomItemsInfoArray[m].Grouping == ORIGINAL_ITEMS_TAG)
                        {
                            // Only items in the original-items group are flagged, and only for the
                            // condo AB occupancy.
                            item.CreditItem = true;
                        }

                        // The next free line ID is read before inserting and handed to
                        // LIN_InsertItem.
                        int nextLin = EstData.NextAvailLinID;
                        int insertedLin = 0;
                        EstData.LIN_InsertItem(insertSubtotal, insertAfterLin, nextLin,
                            item, 0, 0, false, out insertedLin);
                        // If the insert reports no positive line ID, the ID read before the insert
                        // becomes the anchor for the following item, so the chain stays unbroken.
                        insertAfterLin = insertedLin > 0 ? insertedLin : nextLin;
                    } while (roomItemsInfo.Container.Items.GetNextItem(ref item));
                }
            }

            LogTimeResult("TIME AFTER WRITING ITEMS = ", start);
            LogCalcResult("NUMBER OF ITEMS = {0}", nlines);

            OnCalcProgressSetLine2Text("");

            // Flags the estimate as having had valuation items added, once all groups are written.
            EstData.Info.ValuationAddedItems = true;
        }
        /// <summary>
        /// Saves the calculated subtotals and the calculation date into the estimate's variable
        /// tree under the standard filter, then replaces the whole cost-breakdown list. Old
        /// breakdown entries are removed first, so headers from an earlier run that no longer
        /// appear do not remain.
        /// </summary>
        protected void WriteResults(Subtotals subTotals)
        {
            ABSymbolTree3Doc xpertVars = EstData.Info.XpertVars;
            ABPairSet filter = GetStandardFilter();
            XWDateTime dateCalculated = new XWDateTime(true);
            WriteDouble(xpertVars, filter, TAG_SUBTOTAL, subTotals.Subtotal);
            WriteDouble(xpertVars, filter, "PERMIT", subTotals.Permit);
            WriteDouble(xpertVars, filter, "O_AND_P", subTotals.OP);
            WriteDouble(xpertVars, filter, "SALESTAX", subTotals.SalesTax);
            WriteDouble(xpertVars, filter, "ARCH_FEES", subTotals.ArchFees);
            WriteDate(xpertVars, filter, "DATE_CALCULATED", dateCalculated);
            // Repeatedly fetches the first indexed cost-breakdown answer and deletes it until none
            // is returned, which empties the list.
            while (true)
            {
                ABPair pair = new ABPair(TAG_COST_BD, 0d);
                if (!xpertVars.GetIndexedAnswer(filter.StartPair, 0, pair))
                {
                    break;
                }
                xpertVars.DeleteIndexedAnswer(filter, pair);
            }

            // BDHeaders and BDTotals are read by the same index, so BDTotals must hold at least as
            // many entries as BDHeaders.
            int count = subTotals.BDHeaders.Count;
            for (int i = 0; i < count; i++)
            {
                string hdr = subTotals.BDHeaders[i];
                double total = subTotals.BDTotals[i];
                string costBreakdownDescFromHeader = GetCostBreakdownDescFromHeader(hdr);
                // Each header becomes one indexed entry. filter2 extends the standard filter with
                // that entry, so the amount and description are saved beneath it rather than at
                // the top level.
                ABPair ins = new ABPair(TAG_COST_BD, hdr);
                xpertVars.AddIndexedAnswer(filter, ins);
                ABPairSet filter2 = new ABPairSet(filter);
                filter2.AddPairToTail(ins);
                filter2.HandlerPair = filter2.Head;
                filter2.ResetWorkingHandler();
                ABPair answer = new ABPair(TAG_AMOUNT, total);
                xpertVars.SaveAnswer(filter2, answer);
                ABPair descPair = new ABPair(TAG_DESC, costBreakdownDescFromHeader);
                xpertVars.SaveAnswer(filter2, descPair);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Array overload: applies the single-item filter and scaling to each item in order, with
        /// the same block and factor.
        /// </summary>
        private void ExtractItemsFromDataPendingAdd(PLItemArray plItems, PLItemArray items, IHBlock dataBlock, double percentFactor)
        {
            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                PLItem item = items[i];
                ExtractItemsFromDataPendingAdd(plItems, item, dataBlock, percentFactor);
            }
        }
        /// <summary>
        /// Adds a parsed item to plItems after filtering it and scaling it by the block's
        /// percentage. Foundation (FND) items are dropped for residential work when the setting to
        /// include foundation value is off, and for either condo type. Items whose computed
        /// percentage is zero or negative are not added.
        /// </summary>
        private void ExtractItemsFromDataPendingAdd(PLItemArray plItems, PLItem item, IHBlock dataBlock, double percentFactor)
        {
            if (item.Subtotal == "FND" && IsResidential && !Settings.ResIncludeFoundationValue)
            {
                return;
            }
            if (item.Subtotal == "FND" && (IsCondoBWI || IsCondoAB))
            {
                return;
            }

            // The item is grouped by its own subtotal, replacing any grouping set while parsing.
            item.Grouping = item.Subtotal;

            // An empty calculation stands for a quantity of one.
            if (item.Calc.Length == 0) { item.Calc = "1"; }

            // Percent is divided by 100 and multiplied by percentFactor. Percent 50 with factor
            // 100 gives 50, and Percent 50 with factor 50 gives 25.
            double percentage = dataBlock.Percent / 100.0d * percentFactor;
            if (percentage > 0d)
            {
                // Below 100 the calculation is wrapped to scale it. Calc "3" at 25 becomes "(3) *
                // 25/100", and at 37.5 it becomes "(3) * 37.5/100". At 100 or more the calculation
                // is left as it is.
                if (SysMath.CompareDoubles(percentage, 100) < 0)
                {
                    string pct = String.Empty;
                    if (percentage == SysMath.Round(percentage,0))
                    {
                        // Whole percentages are written without a decimal part. US English
                        // formatting keeps '.' as the separator whatever the user's culture.
                        pct += ((int)percentage).ToString(SysLang.CULTURE_INFO_ENGLISH_US);
                    }
                    else
                    {
                        pct += percentage.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
                    }
                    item.Calc = "(" + item.Calc + ") * " + pct + "/100";
                }

                plItems.Add(item);
                // Progress is based on the total list size, which can include items added from
                // earlier blocks.
                if (plItems.Count % 20 == 0)
                {
                    string message = "Items = ";
                    message += plItems.Count;
                    OnCalcProgressSetLine2Text(message);
                }
            }
        }
        /// <summary>
        /// Walks the room's data blocks in order and extracts items from each block whose
        /// conditional holds for this room, its size and its variables. The value the conditional
        /// test leaves in temp is passed on to ExtractItemsFromData. Returns false at the first
        /// block whose extraction fails, so later blocks are not processed. Otherwise it returns
        /// true, including when there are no blocks.
        /// </summary>
        private bool ExtractRoomItems(PLItemArray plItems, IHBlockArray dataBlockArray, XVRoomDoc pRoom)
        {
            int numDataBlockArray = dataBlockArray.Count;
            int numUserSf = pRoom.RoomSize;
            ABSymbolTree3Doc pInputData = pRoom.XpertVars;

            //Setting an empty string variable need to be passed to fix a bug for TestRoomConditional method to avoid exception
            string garageOccupancy = string.Empty; 
            for (int count = 0; count < numDataBlockArray; count++)
            {
                // temp is reset to 0 for each block, so one block's value does not carry into the
                // next.
                double temp = 0;
                bool roomConditional = TestRoomConditional(pRoom, numUserSf, dataBlockArray[count].Conditional, ref temp, pInputData, garageOccupancy);
                {
                    if (roomConditional)
                    {
                        var block = dataBlockArray[count];
                        if (!ExtractItemsFromData(plItems, block, pRoom, numUserSf, ref temp))
                        {
                            return false;
                        }
                        LogCalcResult("Processed IH path: {0}", dataBlockArray[count].Path);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Structure-level counterpart of ExtractRoomItems. Blocks are tested with the aggregate
        /// room conditional against the structure's variables, and items are extracted with no room
        /// and a room size of -1. The same rule applies: it stops with false at the first failed
        /// extraction.
        /// </summary>
        private bool ExtractStructItems(PLItemArray plItems, IHBlockArray dataBlockArray, ABSymbolTree3Doc pInputData)
        {
            int numDataBlockArray = dataBlockArray.Count;
            for (int count = 0; count < numDataBlockArray; count++)
            {
                double temp = 0;
                if (TestAggregateRoomConditional(dataBlockArray[count].Conditional, ref temp, pInputData))
                {
                    var block = dataBlockArray[count];
                    if (!ExtractItemsFromData(plItems, block, null, -1, ref temp))
                    {
                        return false;
                    }
                    LogCalcResult("Processed IH path: {0}", dataBlockArray[count].Path);
                }
            }
            return true;
        }
        #endregion

        #region Public Methods (Debug Walk IH)
        //// I am not writing a general routine here.  The areas that differ for 
        //// this routine are not complex enough warranting a generic routine.
        public bool ExtractItemsFromDataForDebugWalkIH(PLItemArray plItems, IHBlock dataBlock, XVRoomDoc pRoom, int roomSize, double percentFactor,
            List<string> incorrectFormatArray, List<string> unknownOptionArray)
        {
            // Reads the block's commands in sequence, with pos advancing through dataBlock.Data,
            // and builds items as it goes. ITEM starts a new item, and CALC, LF, Y(...) and
            // modifier commands change the current one. GROUPING, the subtotal tag, the next ITEM
            // and the end of data each save it. Format problems and unknown commands are logged
            // and appended to the two lists instead of stopping the walk, and the method returns
            // true in every case.
            int pos = 0;
            string cmnd;
            string value;
            bool inLatestYear;
            // A single PLItem instance is reused for every item in the block, and each save adds
            // a copy of it.
            PLItem item = new PLItem();
            // A room walk marks items with room ID 1 and the given size. A structure walk uses ID
            // 0 and size -1, matching the -1 used by ExtractStructItems.
            if (pRoom != null)
            {
                item.RoomSize = roomSize;
                item.RoomID = 1;
            }
            else
            {
                item.RoomSize = -1;
                item.RoomID = 0;
            }
            // Tracks whether the working item holds unsaved data, so each item is saved once.
            bool validItemFound = false;

            while (ParseCommand(out cmnd, out value, ref pos, out inLatestYear, dataBlock.Data, dataBlock.Path, ""))
            {
                if (cmnd == "ITEM")
                {
                    // Save previous item (if any)
                    if (validItemFound)
                    {
                        ExtractItemsFromDataPendingAddForDebugWalkIH(plItems, item, dataBlock, percentFactor);
                    }

                    // Start new item
                    item.Path = dataBlock.Path;
                    // Only these fields are reset at each ITEM. Grouping and Subtotal carry over
                    // from earlier commands until changed.
                    item.Calc = "";
                    item.LaborFactor = 0;
                    item.AltLaborCode = "";
                    item.DepreciationType = DepreciationType;
                    item.DepreciationAmount = DepreciationAmount;
                    item.DepreciateMaterialsOnly = DepreciateMaterialsOnly;
                    item.DepreciateOverheadAndProfit = DepreciateOverheadAndProfit;

                    string catOut;
                    string selOut;
                    string actOut;
                    // If the value cannot be split, the previous item's Cat, Sel and Act stay in
                    // place.
                    if (SplitValueIntoCatSelAct(value, out catOut, out selOut, out actOut))
                    {
                        item.Cat = catOut;
                        item.Sel = selOut;
                        item.Act = actOut;
                    }
                    validItemFound = true;
                }
                else if (cmnd == "CALC")
                {
                    item.Calc = value;
                }
                else if (cmnd == "COUNT")
                {
                    // COUNT true changes the block itself: Percent becomes 100 when the block is
                    // in the latest year and 0 otherwise.
                    if (value == "true")
                    {
                        if (dataBlock.InLatestYear)
                        {
                            dataBlock.Percent = 100;
                        }
                        else
                        {
                            dataBlock.Percent = 0;
                        }
                    }
                }
                else if (cmnd == "GROUPING")
                {
                    // Save previous item (if any)
                    if (validItemFound)
                    {
                        ExtractItemsFromDataPendingAddForDebugWalkIH(plItems, item, dataBlock, percentFactor);
                        // Cleared after saving so that a following ITEM, subtotal or end of data
                        // does not save the same item again.
                        validItemFound = false;
                    }

                    item.Grouping = value;
                }
                else if (cmnd == "LF")
                {
                    double laborFactor;
                    // An unparsable labor factor leaves the value set at ITEM, which is 0.
                    if (SysConvert.StringToDouble(value, out laborFactor))
                    {
                        item.LaborFactor = laborFactor;
                    }
                }
                else if (cmnd[0] == 'Y')
                {
                    // A trailing '*' makes the year value a multiplier of the calculation;
                    // otherwise the value is added.
                    bool yearsPct = (cmnd[cmnd.Length - 1] == '*');
                    int leftPos = cmnd.IndexOf('(');
                    int rightPos = cmnd.IndexOf(')');
                    // A '(' followed later by a ')' is required. Otherwise the entry is logged and
                    // recorded, and the item's calculation is left unchanged.
                    if ((leftPos == -1) || (rightPos == -1) || (leftPos > rightPos))
                    {
                        // Note: Important to maintain the same string format in the logging and the saving
                        // of the incorrect formatted yr_calc entry
                        var incorrectFormatYrCalc = string.Format("*****Incorrect Format for YR_CALC: {0} in path {1} ", cmnd, dataBlock.Path);
                        LogCalcResult(incorrectFormatYrCalc);
                        incorrectFormatArray.Add(incorrectFormatYrCalc);
                    }
                    else
                    {
                        // The characters strictly between the first '(' and the first ')' form the
                        // year range.
                        string yearsValue = cmnd.Substring(leftPos + 1, rightPos - leftPos - 1);
                        int year1;
                        int year2;

                        double newPct = 0;
                        int arrayPos = 0;
                        bool calcItem = false;

                        ParseIntegerRange(out year1, out year2, ref arrayPos, ref yearsValue);

                        // Residential
                        if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                        {
                            // For residential work without the old-home assumption setting, the
                            // item applies only if the current calendar year falls in the range,
                            // and no percentage is computed.
                            int year = new XWDateTime(true).Year;
                            if ((year >= year1) && (year <= year2))
                            {
                                calcItem = true;
                            }
                        }
                        // Commercial
                        else
                        {
                            int structYearBuilt = YearBuilt;
                            int structSf = UserDefinedTotalSF;
                            // In every other case, GetPercentageOfYearsThatApply gives the share
                            // of the range that applies, using the year built and the user-defined
                            // total area. Any positive share applies the item.
                            newPct = GetPercentageOfYearsThatApply(year1, year2, structYearBuilt, structSf);
                            if (newPct > 0)
                            {
                                calcItem = true;
                            }
                        }

                        if (calcItem)
                        {
                            // An item with no calculation yet gets one: 1 in the residential case,
                            // or otherwise the share as a fraction with two decimals, so 40
                            // becomes "0.40".
                            if (String.IsNullOrEmpty(item.Calc))
                            {
                                if (IsResidential && !Settings.ResUseOldHomeAssumptions)
                                {
                                    item.Calc = "1";
                                }
                                else
                                {
                                    newPct /= 100.0;
                                    item.Calc = newPct.ToString("F2", SysLang.CULTURE_INFO_ENGLISH_US);
                                }
                            }
                            if (yearsPct)
                            {
                                // With Calc "0.40" and value "2", the multiplying form gives
                                // "(0.40)*2" and the adding form gives "(0.40)+2". Several Y
                                // commands wrap further brackets around the result.
                                item.Calc = String.Format("({0})*{1}", item.Calc, value);
                            }
                            else
                            {
                                item.Calc = String.Format("({0})+{1}", item.Calc, value);
                            }
                        }
                    }
                }
                else if (cmnd == TAG_SUBTOTAL)
                {
                    // Save previous item (if any)
                    if (validItemFound)
                    {
                        ExtractItemsFromDataPendingAddForDebugWalkIH(plItems, item, dataBlock, percentFactor);
                        validItemFound = false;
                    }

                    item.Subtotal = value;
                }
                else
                {
                    // Any other command is offered to ProcessCalcModifier. If it does not
                    // recognize the command, the command is logged with its path and added to
                    // unknownOptionArray.
                    bool found = ProcessCalcModifier(item, cmnd, value, true);
                    if (!found)
                    {
                        var unknownOption = string.Format("*****Unknown option: {0} in path {1}", cmnd, dataBlock.Path);
                        LogCalcResult(unknownOption);
                        unknownOptionArray.Add(unknownOption);
                    }
                }
            }

            // Save last item (if any)
            if (validItemFound)
            {
                // The last item is saved here, since no later command is left to save it.
                ExtractItemsFromDataPendingAddForDebugWalkIH(plItems, item, dataBlock, percentFactor);
            }
            return true;
        }
        /// <summary>
        /// Saves a copy of the working item with Grouping set from Subtotal, so any GROUPING value
        /// is replaced at this point, and with an empty calculation defaulted to 1. Unlike
        /// ExtractItemsFromDataPendingAdd, no foundation filter or percentage wrapping is applied,
        /// so the debug walk lists each item the block defines.
        /// </summary>
        public void ExtractItemsFromDataPendingAddForDebugWalkIH(PLItemArray plItems, PLItem item, IHBlock dataBlock, double percentFactor)
        {
            item.Grouping = item.Subtotal;
            if (String.IsNullOrEmpty(item.Calc))
            {
                item.Calc = "1";
            }
            // A copy, so later commands can keep changing the working item.
            plItems.Add(new PLItem(item));
        }
        #endregion

        #region Limited Data Entry
        /// <summary>
        /// Does nothing in this class; it is virtual so a derived class can supply behavior.
        /// </summary>
        protected virtual void FillCachedInputDataBlocks(string name, string data) { }
        /// <summary>
        /// Fill Common,Fixtures and Default datablocks for secondary Occupancy
        /// </summary>
        /// <param name="secondaryOccDoc"></param>
        private void FillCommonFixturesInputsAndDefaultsForSecondaryOcc(XVSecondaryOccupancyDoc secondaryOccDoc)
        {
            // Saving existing values to replace when done (secondary occupancy tag causes residential to be used often)
            string existingPurpose = PurposeOrUse;
            // Works on the shared occupancy state. It saves the current values, puts the secondary
            // occupancy's values in their place, fills common, fixture and default data under
            // them, then puts the saved values back. Every value saved here is restored at the
            // end, whether or not it was changed.
            double existingProfile = Profile;
            string existingQuality = Quality;
            int existingWalls = NumberOfWalls;
            int tcSection = TCSection;
            //save edited question TAG
            bool isQuestionSectionEdited = GetQuestionSectionEdited(tcSection);
            bool isUnfinished = Unfinished;

            //keep a copy of the current variables in case this is an addition occurrence
            ABSymbolTree3Doc xpertVarsTemp = new ABSymbolTree3Doc(EstData.Info.XpertVars);
            // Purpose or use and Quality Grade.
            string tempPurpose = secondaryOccDoc.PurposeTag;
            string tempQuality = secondaryOccDoc.QualityTag;
            // The false argument is passed to every Put call here that takes one, both when
            // applying the secondary values and when restoring.
            PutPurposeOrUse(tempPurpose, false);
            PutQuality(tempQuality, false);
            // The quality question section is looked up after the secondary purpose is in place,
            // and struct quality is written under its tag.
            int qsIndex = QualityQuestionSection;
            PutStructQuality(tempQuality, qsIndex, GetQuestionSectionTag(qsIndex));

            // Only an attached secondary occupancy supplies its stories, walls, question sections
            // and unfinished flag. A detached one in commercial work is marked not unfinished.
            if (secondaryOccDoc.Attached)
            {
                // Stories or Profile
                double tempNumStoriesProfile = secondaryOccDoc.Stories;
                // Profile is set only for commercial and agricultural work; otherwise the current
                // profile stays until it is restored.
                if (IsCommercial)
                {
                    PutProfile(tempNumStoriesProfile, false);
                }
                else if (IsAgricultural)
                {
                    PutProfile(secondaryOccDoc.GetAgNumberOfStories(), false);
                }
                
                // Number of walls
                PutNumberOfWalls(secondaryOccDoc.NumberOfWalls, false);
                
                // Any items from other tabs in the secondary should override any 
                // selections made on the main occupancy tab.
                ABSymbolTree3Doc xpertVars = EstData.Info.XpertVars;
                
                //tagQSSup - Note that secondary supporting walls are not the same as question section support dlg
                //Questions (QSSup) (use to be TAG_SUP_WALLS ("WALLS"))
                string qSecMgrSecondarySupWallsTag = GetQuestionSectionTag(tcSection);
                // Each question section is cleared before the secondary's items are saved into it,
                // so no answers from the main occupancy stay mixed in. Support walls, foundations
                // and floor structures are replaced in every attached case. Structural frame and
                // interior walls are replaced only for commercial work, and the agricultural
                // section only for agricultural work.
                ClearQuestionSection(xpertVars, tcSection, qSecMgrSecondarySupWallsTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.SupportingWallsItemsInfo, qSecMgrSecondarySupWallsTag);

                //QuestionSection Manager Foundations
                int qSecMgrFoundationIndex = FSection;
                string qSecMgrFoundationTag = GetQuestionSectionTag(qSecMgrFoundationIndex);
                ClearQuestionSection(xpertVars, qSecMgrFoundationIndex, qSecMgrFoundationTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.FoundationItemsInfo, qSecMgrFoundationTag);

                if (IsCommercial)
                {
                    //tagQSRFStructuralFrame- Note that secondary structural frame are not the same as question section structural frame dlg
                    //Questions (QSRFS) (use to be TAG_STRUCTURAL_FRAME ("STCTFR"))
                    int qSecMgrRFSIndex = RFSSection;
                    string qSecMgrRFSTag = GetQuestionSectionTag(qSecMgrRFSIndex);
                    ClearQuestionSection(xpertVars, qSecMgrRFSIndex, qSecMgrRFSTag);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.RFSItemsInfo, qSecMgrRFSTag);
                }

                //QuestionSection Manager Floor Structures
                int qSecMgrFSIndex = FSSection;
                string qSecMgrFSTag = GetQuestionSectionTag(qSecMgrFSIndex);
                ClearQuestionSection(xpertVars, qSecMgrFSIndex, qSecMgrFSTag);
                SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.FSItemsInfo, qSecMgrFSTag);

                if (IsCommercial)
                {
                    //QuestionSection Manager Interior Walls & Separ.
                    int qSecMgrIWSindex = IWSSection;
                    string qSecMgrIWSTag = GetQuestionSectionTag(qSecMgrIWSindex);
                    ClearQuestionSection(xpertVars, qSecMgrIWSindex, qSecMgrIWSTag);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.IWSItemsInfo, qSecMgrIWSTag);
                }

                if (IsAgricultural)
                {
                    // Questions (QSROO) (use to be TAG_R_AND_O_OPTIONS ("RAND_O"))
                    int qSecMgrROOIndex = ROSection;
                    string qSecMgrROOTag = GetQuestionSectionTag(qSecMgrROOIndex);
                    ClearQuestionSection(xpertVars, qSecMgrROOIndex, qSecMgrROOTag);
                    SaveSecondaryOccupancyQuestionSectionItemInfo(xpertVars, secondaryOccDoc.ROItemsInfo, qSecMgrROOTag);
                }

                if (IsCommercial)
                {
                    PutUnfinished(secondaryOccDoc.Unfinished, false);
                }
            }
            else if (IsCommercial)
            {
                 PutUnfinished(false, false);
            }

            // Common and fixture inputs are filled before defaults, and both steps are skipped
            // when the secondary has no purpose tag.
            if (tempPurpose.Length > 0)
            {
                // Fill commmon and fixtures data
                FillCommonFixturesInputsForSecondaryOcc(secondaryOccDoc);

                // Fill defaults
                FillCommonFixturesDefaultsForSecondaryOcc(secondaryOccDoc);
            }

            // reset original values
            ABSymbolTree3Doc newXpertVars = EstData.Info.XpertVars;
            // Assigning the saved tree first undoes the cleared and resaved question sections and
            // any other answers written to the tree since it was saved. The other values are then
            // put back one by one, including the edited flag of the section at tcSection.
            newXpertVars.Assign(xpertVarsTemp);
            PutPurposeOrUse(existingPurpose, false);
            PutProfile(existingProfile, false);
            PutQuality(existingQuality, false);
            PutStructQuality(existingQuality, qsIndex, GetQuestionSectionTag(qsIndex));
            PutNumberOfWalls(existingWalls, false);
            PutQuestionSectionEdited(tcSection, isQuestionSectionEdited);
            PutUnfinished(isUnfinished, false);        
        }
        #endregion
    }
}
