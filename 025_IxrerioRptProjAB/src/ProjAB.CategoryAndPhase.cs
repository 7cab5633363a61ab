/*
 * Resolves report answers for filter chains that start with a category, a phase, a coverage, a
 * category selector or an add-on type, reading from the project accumulation data in _projAmounts.
 * Each GetValueFrom method reads the current ABPair's answer and looks up the matching record. If
 * another pair follows, it hands that pair to the handler chosen by the next pair's QuestionID; at
 * the end of the chain it switches on base.QuestionID and stores the result in _answer before
 * returning OK. NotHandled lets the caller try elsewhere, while NotFound, WildcardNotSupported and
 * InvalidAnswerType report a failed lookup or a bad filter. Shared instance state includes
 * _answer, the lazily built _cachedSFTradeSummary, _cachedCompsByCatByDiv and the
 * _settings.SplitR_R flag.
 */
namespace Ixrerio.Rpt.ProjAB
{
    using System.Diagnostics;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Rpt.Data;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Interface.ITables;
    using Phase = Ixrerio.Data.ProjPLShared.Phase;
    using CategoryInfo = Ixrerio.Busi.ProjAccum.CategoryInfo;

    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        // Get answers from various sources:
        private ABStatus GetValueFromNonPwiAndPwiAmts([NotNull] ABAnswer answer, NonPwiAndPwiAmts amts)
        {
            // A null amounts object gives NotFound before any question matching, so even question
            // IDs this method does not map report NotFound rather than NotHandled.
            if (amts == null)
                return ABStatus.NotFound;

            // Three question IDs map onto the three amounts: 977 reads PwiAmount, 1920 reads Total
            // and 2101 reads NonPwiAmount; any other ID gives NotHandled.
            switch ((ABID)answer.AnswerID)
            {
                case ABID.ProjPwiTotalPrice: // 977
                    _answer = amts.PwiAmount;
                    break;
                case ABID.ProjPwiOtherLess2YearsSum: // 1920
                    _answer = amts.Total;
                    break;
                case ABID.ProjPwiOtherMore2YearsSum: // 2101
                    _answer = amts.NonPwiAmount;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        // Get answers from various sources:
        private ABStatus GetValueFromTagItemsComponent([NotNull] ABPair filter, [NotNull] ItemComponentInfo tagComponent)
        {
            // Debug.Assert runs only in debug builds; the caller is expected never to pass a
            // wildcard here.
            Debug.Assert(!filter.Answer.AllAnswers);
            // The integer answer is used as a position in tagComponent.ComponentInfos, and the
            // rest of the chain (filter.Next) is resolved against that one component by
            // GetValueFromComponent.
            var iChoice = filter.Answer.GetInt();
            return GetValueFromComponent(filter.Next, tagComponent.ComponentInfos[iChoice], true, false);
        }

        // Get answers from various sources:
        private ABStatus GetValueFromCategory([NotNull] ABPair filter)
        {
            // A single category code is needed for the dictionary lookup, so a wildcard answer is
            // refused outright.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            // The answer must be a string category code; an integer or other type gives
            // InvalidAnswerType instead of a failed lookup.
            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswerType;

            var catCode = (string)filter.Answer.Answer;

            CategoryInfo catInfo;
            // When the code is absent or maps to null, catInfo stays null and control skips the
            // chained dispatch, falling to the base-question switch below. There ItemCount and
            // LaborHours answer zero instead of failing.
            if (_projAmounts.CategoryList.TryGetValue(catCode, out catInfo) && catInfo != null)
            {
                var next = filter.Next;
                // With a further filter pair, only the next question decides the handler; an
                // unmatched next question gives NotHandled without trying the base-question
                // switch.
                if (next != null)
                {
                    switch ((ABID)next.Question.QuestionID)
                    {
                        case ABID.ACT_ACCUM: // 3
                            return GetValueFromActivityBreakdown(catInfo.CatTotals, next);
                        case ABID.SEL: // 187
                            return GetValueFromCatSel(next, catCode);
                        case ABID.SUMMARY_ITEM: // 195
                            // Category-level summary requests pass no coverage ID, so summary
                            // items are not narrowed by coverage here.
                            return GetValueFromSummary(next, null);
                        case ABID.COV: // 202
                            // Categories have no phase, so -1 is passed as the phase ID to the
                            // coverage handler it shares with GetValueFromPhase.
                            return GetValueFromCatOrPhaseCoverage(next, -1);
                        case ABID.OP: // 389
                            // Questions 389, 390 and 1920 pick the OandP, NonOandP or Both slice
                            // of the category's add-on data; the same handler then reads amounts
                            // from whichever slice it gets.
                            return GetValueFromCatAddonType(next, catInfo.CategoryTandMInfo.OandP, catInfo.CatCode);
                        case ABID.NON_OP: // 390
                            return GetValueFromCatAddonType(next, catInfo.CategoryTandMInfo.NonOandP, catInfo.CatCode);
                        case ABID.ProjPwiOtherLess2YearsSum: // 1920
                            return GetValueFromCatAddonType(next, catInfo.CategoryTandMInfo.Both, catInfo.CatCode);
                    }

                    return ABStatus.NotHandled;
                }
            }

            switch ((ABID)base.QuestionID)
            {
                case ABID.DESC: // 61
                    // The description comes from LaborMinimumVirtualizor, not from catInfo, so it
                    // can be answered even for a code missing from CategoryList.
                    if (!LaborMinimumVirtualizor.GetCategoryDescription(catCode, out var catDesc))
                        return ABStatus.NotFound;
                    _answer = Translator.CatDescToDisplay(catCode, catDesc);
                    return ABStatus.OK;
                case ABID.ProjItemCount: // 124
                    // For example, a code not in CategoryList yields an item count of 0 rather
                    // than NotFound.
                    _answer = catInfo == null ? 0 : catInfo.ItemCount;
                    return ABStatus.OK;
                case ABID.ProjLaborHours: // 340
                    _answer = catInfo == null ? 0.0 : catInfo.LaborHours;
                    return ABStatus.OK;
                case ABID.ProjSalesTaxTotal: // = 522
                case ABID.ProjFloatCatMaxAddlTotal:
                case ABID.ProjFloatCatAcvTotal:
                case ABID.ProjFloatCatAddonTotal:
                case ABID.ProjFloatCatNonRecDepreciationSubtotal:
                    // The trade summary is built on the first request and reused for all five of
                    // these questions for later calls on this instance, keyed by category code.
                    if (_cachedSFTradeSummary == null)
                        _cachedSFTradeSummary = _projAmounts.GetSFTradeSummary();
                    if (!_cachedSFTradeSummary.TryGetValue(catCode, out var sfTrade))
                        return ABStatus.NotFound;
                    // The five questions read different fields of the same entry: 522 reads rcv,
                    // then acv, maxAddlAmt, nonRecDepr and addons.
                    if (base.QuestionID == ABID.ProjSalesTaxTotal)
                        _answer = sfTrade.rcv;
                    else if (base.QuestionID == ABID.ProjFloatCatAcvTotal)
                        _answer = sfTrade.acv;
                    else if (base.QuestionID == ABID.ProjFloatCatMaxAddlTotal)
                        _answer = sfTrade.maxAddlAmt;
                    else if (base.QuestionID == ABID.ProjFloatCatNonRecDepreciationSubtotal)
                        _answer = sfTrade.nonRecDepr;
                    else if (base.QuestionID == ABID.ProjFloatCatAddonTotal)
                        _answer = sfTrade.addons;
                    else
                        return ABStatus.NotHandled;
                    return ABStatus.OK;
                case ABID.ProjShowCategory: // 493
                    // AllCategories overrides the marked set, so every code shows; otherwise only
                    // codes in MarkedCats do.
                    if (_accumSettings.AllCategories)
                        _answer = true;
                    else
                        _answer = _accumSettings.MarkedCats.Contains(catCode);
                    return ABStatus.OK;
                case ABID.ProjLaborMinimumCategoryName: // 28
                    // A name is given when a labor-minimum entry exists for the code (its value is
                    // discarded) or when the code is the literal "DMO".
                    if (!LaborMinimumVirtualizor.Get(catCode, out _) && catCode != "DMO")
                        return ABStatus.NotFound;
                    _answer = Translator.CatCodeToDisplay(catCode);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Shared by category and phase chains; phaseID is -1 for categories. The filter's integer
        /// answer is first turned into an official coverage ID, which every later lookup uses.
        /// </summary>
        private ABStatus GetValueFromCatOrPhaseCoverage([NotNull] ABPair filter, int phaseID)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            var officialCoverageID = GetOfficialCoverageID(filter.Answer.GetInt());
            var next = filter.Next;
            if (next == null)
            {
                // At the end of the chain, DESC gives the translated coverage name and
                // ProjItemCount counts summary items for the given phase and coverage.
                switch ((ABID)base.QuestionID)
                {
                    case ABID.DESC:
                        var name = _estData.GetCovNameFromID(officialCoverageID);
                        _answer = _estData.Translator.CoverageDescToDisplay(name);
                        break;
                    case ABID.ProjItemCount: // 124
                        _answer = LaborMinimumVirtualizor.GetSummaryItemCountForPhase(phaseID, officialCoverageID);
                        break;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            else switch ((ABID)next.Question.QuestionID)
            {
                case ABID.SUMMARY_ITEM: // 195
                    return GetValueFromSummary(next, officialCoverageID);
                case ABID.SPLIT_R_R: //936
                    // Here the coverage ID goes only to the count argument; the summary-item
                    // coverage is null, so a summary reached under a split is not
                    // coverage-filtered.
                    return GetValueFromSumSplitRR(phaseID, next, null, officialCoverageID);

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromCatSel([NotNull] ABPair filter, string catCode)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            string catSelID = filter.Answer.GetString();
            // Selectors are looked up by the pair of category code and selector ID, so the same
            // selector ID can differ between categories.
            if (!CatSelList.Get(catCode, catSelID, out CategorySelectorInfo catSel))
                return ABStatus.NotFound;

            var next = filter.Next;
            if (next == null)
            {
                // At the end of a selector chain only DESC is answered, from the selector's own
                // Description.
                if (base.QuestionID == ABID.DESC)
                {
                    _answer = catSel.Description;
                    return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            // The only deeper chain allowed is an activity breakdown over the selector's totals.
            if (next.Question.QuestionID == (ushort)ABID.ACT_ACCUM)
                return GetValueFromActivityBreakdown(catSel.Totals, next);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// info is one add-on slice (OandP, NonOandP or Both) of a category. At the end of the
        /// chain the answer is one of its amounts.
        /// </summary>
        private ABStatus GetValueFromCatAddonType([NotNull] ABPair filter, [NotNull] InfoByAddonType info, string cat)
        {
            var next = filter.Next;
            if (next == null)
            {
                switch ((ABID)base.QuestionID)
                {
                    case ABID.ProjMaterialCost: // 135
                        _answer = info.Material;
                        break;
                    case ABID.ProjLaborCost: // 126
                        _answer = info.Labor;
                        break;
                    case ABID.ProjInteriorLabor: // 33;
                        _answer = info.ContractorLabor;
                        break;
                    case ABID.ProjExteriorLabor: // 109
                        _answer = info.HomeownerLabor;
                        break;
                    case ABID.ProjEquipmentCost: // 84
                        _answer = info.Equipment;
                        break;
                    case ABID.ProjOtherCost: // 190
                        _answer = info.SoftCosts;
                        break;
                    case ABID.ProjSummarySubtotal: // 194;
                        _answer = info.Subtotal;
                        break;
                    case ABID.ProjCategoryInfoLineCategoryContSuppMaterialAmount: // 386
                        _answer = info.ContSuppMaterial;
                        break;
                    case ABID.ProjInfoLineCategoryNonContSuppMaterialsAmount: // 387
                        _answer = info.NonContSuppMaterial;
                        break;
                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;
            }

            // Deeper chains must name a division first and then a component or non-component entry
            // within it; any other shape gives NotHandled.
            if (next.Question.QuestionID != (ushort) ABID.ProjDivisionID)
                return ABStatus.NotHandled;

            // The division pair is consumed here, and the chain moves on to the pair after it,
            // which must exist.
            var div = next.Answer.GetString();
            next = next.Next;
            if (next == null)
                return ABStatus.NotHandled;

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.COMPONENT: // 29
                    // Components receive the whole CompList plus category and division, while
                    // non-components get a list already narrowed to the division.
                    return GetValueFromCatAddonTypeComponent(next, div, cat, info.CompList);
                case ABID.NON_COMPONENT: // 1959
                    return GetValueFromCatAddonTypeNonComp(next, info.GetNonCompInfoListByDiv(div));
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCatAddonTypeComponent([NotNull] ABPair filter, string div, string cat, [NotNull] ComponentList compList)
        {
            // A component pair must end the chain.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            int iChoice = filter.Answer.GetInt();

            // This call comes first because iChoice is checked against and used to index
            // _cachedCompsByCatByDiv, not compList, and that cache is read right after it.
            CheckCompsByCatByDiv(cat, div, compList);

            // For example, with three cached components an iChoice of 3 gives NotFound.
            if (iChoice >= _cachedCompsByCatByDiv.Count)
                return ABStatus.NotFound;

            var compInfo = _cachedCompsByCatByDiv[iChoice];

            ComponentDoc doc;
            // These four questions need the ComponentDoc from _estData and give NotFound when it
            // is missing; QTY and EXT_PRICE come from compInfo alone.
            switch ((ABID)base.QuestionID)
            {
                case ABID.UNIT_PRICE:
                case ABID.ProjComponentDescription:
                case ABID.EXT_PRICE_DIFF:
                case ABID.ProjComponentUnit:
                    if (!_estData.Get(compInfo.CmpID, out doc) || doc == null)
                        return ABStatus.NotFound;

                    switch ((ABID)base.QuestionID)
                    {
                        case ABID.ProjComponentUnit:
                            var unit = doc.Unit;
                            _answer = Translator.UnitCodeToDisplay(unit);
                            break;

                        case ABID.UNIT_PRICE:
                            _answer = EstData.GetComponentUnitPrice(doc);
                            break;

                        case ABID.ProjComponentDescription:
                            _answer = Translator.CmpDescToDisplay(doc.Div, doc.Code, doc.Desc);
                            break;

                        case ABID.EXT_PRICE_DIFF:
                            // The answer is the flag from HasRoundingIssue, checked against the
                            // document's unit price, not a price difference.
                            _answer = compInfo.HasRoundingIssue(EstData.GetComponentUnitPrice(doc), true, true, false);
                            break;

                        default:
                            return ABStatus.NotHandled;
                    }

                    break;
                case ABID.QTY:
                    _answer = compInfo.GetQty(true, true, false);
                    break;
                case ABID.EXT_PRICE: // 470
                    _answer = compInfo.ExtendedAmount;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromCatAddonTypeNonComp([NotNull] ABPair filter, [NotNull] NonComponentInfoList nonCmpInfoList)
        {
            // A non-component pair must also end the chain.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            var iChoice = filter.Answer.GetInt();

            // For example, with two entries iChoice 2 gives NotFound; a null entry at a valid
            // position also gives NotFound.
            if (iChoice >= nonCmpInfoList.Count)
                return ABStatus.NotFound;

            var nonCmpInfo = nonCmpInfoList[iChoice];
            if (nonCmpInfo == null)
                return ABStatus.NotFound;

            switch ((ABID)base.QuestionID)
            {
                case ABID.EXT_PRICE_DIFF: // actually it's a rounding issue, whatever
                    _answer = nonCmpInfo.RoundingIssue;
                    break;
                case ABID.ProjComponentDescription:
                    // A null description gives a null answer rather than passing null to the
                    // translator.
                    _answer = nonCmpInfo.Description != null ? Translator.ItemDescToDisplay(nonCmpInfo.Category, nonCmpInfo.Selector, nonCmpInfo.Description) : null;
                    break;
                case ABID.ProjComponentUnit:
                    var unit = nonCmpInfo.Unit;
                    _answer = Translator.UnitCodeToDisplay(unit);
                    break;
                case ABID.UNIT_PRICE: // 208
                    _answer = nonCmpInfo.UnitCost;
                    break;
                case ABID.QTY: // 165
                    _answer = nonCmpInfo.Quantity;
                    break;
                case ABID.EXT_PRICE: // 470;
                    _answer = nonCmpInfo.ExtendedCost;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        // Get answers from various sources:
        private ABStatus GetValueFromPhase([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            var phaseCode = filter.Answer.GetInt();

            // A phase missing from PhaseList can still answer DESC and RAW_DESC below, which use
            // only the phase code. Chained filters and ProjItemCount then fall through to
            // NotHandled.
            if (_projAmounts.PhaseList.TryGetValue(phaseCode, out var phaseInfo))
            {
                var next = filter.Next;
                if (next != null)
                {
                    switch ((ABID)next.Question.QuestionID)
                    {
                        case ABID.ACT_ACCUM: // 3
                            return GetValueFromActivityBreakdown(phaseInfo.phaseTotals, next);

                        case ABID.SUMMARY_ITEM: // 195
                            // As for categories, the summary is reached with no coverage filter.
                            return GetValueFromSummary(next, null);

                        case ABID.COV: // 202
                            return GetValueFromCatOrPhaseCoverage(next, phaseCode);

                        case ABID.SPLIT_R_R: // 936
                            // Neither summary nor count is narrowed by coverage on this path.
                            return GetValueFromSumSplitRR(phaseCode, next, null, null);
                    }

                    return ABStatus.NotHandled;
                }

                // The phase item count passes a null coverage, so all coverages are counted.
                if (base.QuestionID == ABID.ProjItemCount) // 124
                {
                    _answer = LaborMinimumVirtualizor.GetSummaryItemCountForPhase(phaseCode, null);
                    return ABStatus.OK;
                }
            }

            switch ((ABID)base.QuestionID)
            {
                case ABID.DESC: // 61
                    var phase = Phase.GetDescFromID(phaseCode);
                    phase = Translator.PhaseDescToDisplay(phaseCode, phase);
                    _answer = phase;
                    return ABStatus.OK;

                // RAW_DESC differs from DESC only in using PhaseDescToDisplayStripID for display.
                case ABID.RAW_DESC: // 414
                    phase = Phase.GetDescFromID(phaseCode);
                    phase = Translator.PhaseDescToDisplayStripID(phaseCode, phase);
                    _answer = phase;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// sumItmCovID narrows summary items reached through a following SUMMARY_ITEM pair, while
        /// cntCovID narrows only the item count at the end of the chain.
        /// </summary>
        private ABStatus GetValueFromSumSplitRR(int phaseCode, [NotNull] ABPair next, int? sumItmCovID, int? cntCovID)
        {
            var nextNext = next.Next;
            if (nextNext != null)
            {
                // After a split pair, only a summary-item pair may follow.
                if (nextNext.Question.QuestionID != (ushort)ABID.SUMMARY_ITEM) // 195
                    return ABStatus.NotHandled;

                return GetValueFromSummary(nextNext, sumItmCovID);
            }

            if (base.QuestionID != ABID.ProjItemCount) // 124
                return ABStatus.NotHandled;

            // The split flag is forced on only for this count and the prior value restored
            // afterwards, so later questions see the setting as it was.
            var tmp = _settings.SplitR_R;
            _settings.SplitR_R = true;

            _answer = LaborMinimumVirtualizor.GetSummaryItemCountForPhase(phaseCode, cntCovID);

            _settings.SplitR_R = tmp;
            return ABStatus.OK;
        }
    }
}
