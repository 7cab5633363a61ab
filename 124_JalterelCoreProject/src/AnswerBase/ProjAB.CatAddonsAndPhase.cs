/*
 * Answers questions about category add-on items (component and non-component) and about phases,
 * for the ProjAB answer base. Each GetValueFrom method takes an ABPair filter chain, reads the
 * filter's answer as a list index or phase code, and writes the result into the shared _answer
 * field. The returned ABStatus tells whether the request was answered, not found or not handled,
 * and the question kind is taken from QuestionID. Phase requests with a further filter pair are
 * passed on to activity breakdown, summary, coverage or split handlers. Phase descriptions come
 * from resource strings keyed by phase code.
 */
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using System;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Answers a question about the component at a given index among the components of one
        /// category and division; the index comes from the filter's answer.
        /// </summary>
        private ABStatus GetValueFromCatAddonTypeComponent(ABPair filter,
                                                           string div,
                                                           string cat,
                                                           ComponentList compList)
        {
            // Only a terminal filter is answered here; any further pair in the chain makes the
            // request NotHandled.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            int index = filter.Answer.GetInt();

            // Called before _cachedCompsByCatByDiv is indexed so the lookup uses the components
            // for this cat and div.
            CheckCompsByCatByDiv(cat, div, compList);

            // An index at or past the end gives NotFound; for example, with 3 cached components,
            // index 3 is NotFound.
            if (index >= _cachedCompsByCatByDiv.Count)
                return ABStatus.NotFound;

            ComponentInfo cinfo = _cachedCompsByCatByDiv[index];

            switch ((ABID)QuestionID)
            {
                // These four answers need the component document from the estimate, looked up by
                // the component's CmpID.
                case ABID.EXT_PRICE_DIFF:
                case ABID.DESC:
                case ABID.UNIT:
                case ABID.UNIT_PRICE:
                    IComponentDoc cmpDoc;

                    if (_estData.Estimate.Get(cinfo.CmpID, out cmpDoc) && cmpDoc != null)
                        switch ((ABID)QuestionID)
                        {
                            case ABID.DESC:
                                // The description shown depends on the document's division, code
                                // and description, and on whether the embedded price list is
                                // non-English based.
                                _answer = Translator.CmpDescToDisplay(cmpDoc.GetDiv(), cmpDoc.Code, cmpDoc.Desc, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                                return ABStatus.OK;
                            case ABID.UNIT:
                                string unit = cmpDoc.Unit;
                                _answer = Translator.UnitCodeToDisplay(unit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                                return ABStatus.OK;
                            case ABID.UNIT_PRICE:
                                _answer = cmpDoc.GetComponentUnitPrice();
                                return ABStatus.OK;
                            case ABID.EXT_PRICE_DIFF:
                                // The rounding check compares the cached component info against
                                // the document's unit price, using the same three flags that QTY
                                // passes to GetQty.
                                _answer = cinfo.HasRoundingIssue(cmpDoc.GetComponentUnitPrice(), true, true, false);
                                return ABStatus.OK;
                        }

                    // Reached when the component document cannot be found or is null.
                    return ABStatus.NotFound;

                case ABID.QTY:
                    // QTY and EXT_PRICE are read from the cached component info itself, so they do
                    // not need the component document.
                    _answer = cinfo.GetQty(true, true, false);
                    return ABStatus.OK;

                case ABID.EXT_PRICE:
                    _answer = cinfo.ExtendedAmount;
                    return ABStatus.OK;
            }

            // Question IDs not listed above are reported as NotHandled rather than NotFound.
            return ABStatus.NotHandled;
        }


        /// <summary>
        /// Counterpart for items that are not components: it indexes the supplied list directly
        /// instead of a cache, and every value comes from the NonComponentInfo entry.
        /// </summary>
        private ABStatus GetValueFromCatAddonTypeNonComp(ABPair filter,
                                                         NonComponentInfoList nonCmpInfoList)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            int index = filter.Answer.GetInt();

            if (index >= nonCmpInfoList.Count)
                return ABStatus.NotFound;

            NonComponentInfo nonCinfo = nonCmpInfoList[index];

            // A null entry in the list is treated the same as an index that is out of range.
            if (nonCinfo == null)
                return ABStatus.NotFound;

            switch ((ABID)QuestionID)
            {
                case ABID.DESC:
                    // A null description stays null instead of being passed to the translator.
                    _answer = nonCinfo.Description == null ? null : Translator.ItemDescToDisplay(nonCinfo.Category, nonCinfo.Selector, nonCinfo.Description, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    return ABStatus.OK;

                case ABID.UNIT:
                    string unit = nonCinfo.Unit;
                    _answer = Translator.UnitCodeToDisplay(unit, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    return ABStatus.OK;

                case ABID.UNIT_PRICE:
                    _answer = nonCinfo.UnitCost;
                    return ABStatus.OK;

                case ABID.QTY:
                    _answer = nonCinfo.Quantity;
                    return ABStatus.OK;

                case ABID.EXT_PRICE:
                    _answer = nonCinfo.ExtendedCost;
                    return ABStatus.OK;

                // The rounding flag is read as stored on the item, not worked out from its unit
                // cost.
                case ABID.EXT_PRICE_DIFF:
                    _answer = nonCinfo.RoundingIssue;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }


        /// <summary>
        /// Answers a question about one phase, identified by the code in the filter's answer.
        /// </summary>
        private ABStatus GetValueFromPhase(ABPair filter)
        {
            // A wildcard answer is rejected because the lookup needs one concrete phase code.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            int id = filter.Answer.GetInt();
            PhaseInfo pinfo;

            // The deeper path and ITEM_COUNT are only available for phases present in the
            // project's phase list; other codes drop through to the description switch below.
            if (_projAmounts.PhaseList.TryGetValue(id, out pinfo))
            {
                // some have additional path
                ABPair next = filter.Next;

                // The question of the next pair picks the handler, and that handler's status is
                // returned as it is.
                if (next != null)
                    switch ((ABID)next.Question.QuestionID)
                    {
                        case ABID.ACT_ACCUM:
                            return GetValueFromActivityBreakdown(pinfo.phaseTotals, next);

                        case ABID.SUMMARY_ITEM:
                            // The summary is read without a coverage ID.
                            return GetValueFromSummary(next, null);

                        case ABID.COV:
                            // The phase code doubles as the coverage selector here.
                            return GetValueFromCatOrPhaseCoverage(next, id);

                        case ABID.SPLIT_R_R:
                            return GetValueFromSumSplitRR(id, next);

                        // An unknown next question ends the request here, without reaching the
                        // description switch.
                        default:
                            return ABStatus.NotHandled;
                    }

                else if (QuestionID == ABID.ITEM_COUNT)
                {
                    // With no further pair, the item count is taken for this phase with no
                    // coverage ID.
                    _answer = LaborMinimumVirtualizor.GetSummaryItemCountForPhase(id, null);
                    return ABStatus.OK;
                }
            }

            // Known phases asking something other than ITEM_COUNT also reach this point, so DESC
            // and RAW_DESC work whether or not the phase has amounts.
            switch ((ABID)QuestionID)
            {
                case ABID.DESC:
                    {
                        // An unknown code gives an empty description, which is still passed to the
                        // translator.
                        string desc = GetDescFromID(id);
                        desc = Translator.PhaseDescToDisplay(id, desc);
                        _answer = desc;
                        return ABStatus.OK;
                    }
                case ABID.RAW_DESC:
                    {
                        // RAW_DESC differs from DESC only in using the translator call that strips
                        // the ID.
                        string desc = GetDescFromID(id);
                        desc = Translator.PhaseDescToDisplayStripID(id, desc);
                        _answer = desc;
                        return ABStatus.OK;
                    }
            }

            return ABStatus.NotHandled;
        }


        /// <summary>
        /// Handles the pair that follows a SPLIT_R_R pair, for either a summary lookup or an item
        /// count under the split setting.
        /// </summary>
        private ABStatus GetValueFromSumSplitRR(int phaseCode,
                                                ABPair next,
                                                int? sumItmCovID = null,
                                                int? cntCovID = null)
        {
            // The SPLIT_R_R pair itself is skipped so the pair after it can be examined.
            next = next.Next;

            if (next != null)
            {
                // SUMMARY_ITEM is the only question accepted after the split, and it uses
                // sumItmCovID as the coverage ID.
                if (next.Question.QuestionID == (int)ABID.SUMMARY_ITEM)
                    return GetValueFromSummary(next, sumItmCovID);
            }

            else if (QuestionID == ABID.ITEM_COUNT)
            {
                // SplitR_R is forced on only while the count is taken, then set back to the saved
                // value so the setting is the same after the call as before it.
                bool saveVal = _settings.SplitR_R;
                _settings.SplitR_R = true;
                _answer = LaborMinimumVirtualizor.GetSummaryItemCountForPhase(phaseCode, cntCovID);
                _settings.SplitR_R = saveVal;

                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Maps a phase code to its resource description; exactly 47 codes are recognized.
        /// </summary>
        private static string GetDescFromID(int phaseID)
        {
            switch (phaseID)
            {
                case 3:
                    return RS.PHASE_3_DESC;
                case 5:
                    return RS.PHASE_5_DESC;
                case 10:
                    return RS.PHASE_10_DESC;
                case 11:
                    return RS.PHASE_11_DESC;
                case 20:
                    return RS.PHASE_20_DESC;
                case 21:
                    return RS.PHASE_21_DESC;
                case 22:
                    return RS.PHASE_22_DESC;
                case 23:
                    return RS.PHASE_23_DESC;
                case 24:
                    return RS.PHASE_24_DESC;
                case 25:
                    return RS.PHASE_25_DESC;
                case 27:
                    return RS.PHASE_27_DESC;
                case 34:
                    return RS.PHASE_34_DESC;
                case 36:
                    return RS.PHASE_36_DESC;
                case 37:
                    return RS.PHASE_37_DESC;
                case 39:
                    return RS.PHASE_39_DESC;
                case 40:
                    return RS.PHASE_40_DESC;
                case 42:
                    return RS.PHASE_42_DESC;
                case 44:
                    return RS.PHASE_44_DESC;
                case 47:
                    return RS.PHASE_47_DESC;
                case 50:
                    return RS.PHASE_50_DESC;
                case 51:
                    return RS.PHASE_51_DESC;
                case 59:
                    return RS.PHASE_59_DESC;
                case 61:
                    return RS.PHASE_61_DESC;
                case 64:
                    return RS.PHASE_64_DESC;
                case 66:
                    return RS.PHASE_66_DESC;
                case 69:
                    return RS.PHASE_69_DESC;
                case 70:
                    return RS.PHASE_70_DESC;
                case 73:
                    return RS.PHASE_73_DESC;
                case 74:
                    return RS.PHASE_74_DESC;
                case 76:
                    return RS.PHASE_76_DESC;
                case 78:
                    return RS.PHASE_78_DESC;
                case 79:
                    return RS.PHASE_79_DESC;
                case 81:
                    return RS.PHASE_81_DESC;
                case 86:
                    return RS.PHASE_86_DESC;
                case 93:
                    return RS.PHASE_93_DESC;
                case 95:
                    return RS.PHASE_95_DESC;
                case 99:
                    return RS.PHASE_99_DESC;
                case 101:
                    return RS.PHASE_101_DESC;
                case 103:
                    return RS.PHASE_103_DESC;
                case 104:
                    return RS.PHASE_104_DESC;
                case 105:
                    return RS.PHASE_105_DESC;
                case 106:
                    return RS.PHASE_106_DESC;
                case 107:
                    return RS.PHASE_107_DESC;
                case 108:
                    return RS.PHASE_108_DESC;
                case 109:
                    return RS.PHASE_109_DESC;
                case 110:
                    return RS.PHASE_110_DESC;
                case 112:
                    return RS.PHASE_112_DESC;
                default:
                    // Any unrecognized code, including 0, gives an empty string.
                    return "";

            }
        }

        /// <returns> Returns phase code in description order </returns>
        private static int GetNthPhaseCodeOrderedByDescription(int n)
        {
            // Indices 0 to 46 map to the same 47 phase codes that GetDescFromID recognizes, each
            // code once; for example, n = 8 gives 10 and n = 46 gives 112.
            switch (n)
            {
                case 0:
                    return 27;

                case 1:
                    return 64;

                case 2:
                    return 66;

                case 3:
                    return 21;

                case 4:
                    return 95;

                case 5:
                    return 103;

                case 6:
                    return 104;

                case 7:
                    return 34;

                case 8:
                    return 10;

                case 9:
                    return 50;

                case 10:
                    return 36;

                case 11:
                    return 37;

                case 12:
                    return 69;

                case 13:
                    return 70;

                case 14:
                    return 23;

                case 15:
                    return 25;

                case 16:
                    return 5;

                case 17:
                    return 11;

                case 18:
                    return 22;

                case 19:
                    return 61;

                case 20:
                    return 106;

                case 21:
                    return 86;

                case 22:
                    return 3;

                case 23:
                    return 108;

                case 24:
                    return 24;

                case 25:
                    return 107;

                case 26:
                    return 39;

                case 27:
                    return 93;

                case 28:
                    return 51;

                case 29:
                    return 40;

                case 30:
                    return 105;

                case 31:
                    return 81;

                case 32:
                    return 73;

                case 33:
                    return 74;

                case 34:
                    return 20;

                case 35:
                    return 110;

                case 36:
                    return 42;

                case 37:
                    return 99;

                case 38:
                    return 79;

                case 39:
                    return 109;

                case 40:
                    return 101;

                case 41:
                    return 59;

                case 42:
                    return 76;

                case 43:
                    return 78;

                case 44:
                    return 44;

                case 45:
                    return 47;

                case 46:
                    return 112;

                default:
                    return 0;    // invalid input: return 0 (no phase)
            }
        }

    }
}
