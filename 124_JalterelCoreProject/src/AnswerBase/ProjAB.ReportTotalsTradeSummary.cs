/*
 * Resolves answer-base queries for report totals into one value in _answer and returns an ABStatus
 * telling the caller whether the filter chain was handled. The GetValue methods walk an ABPair
 * chain from a trade summary category, tax, addon or PWI/non-PWI filter down to a row or
 * per-coverage record, and the current QuestionID picks which field becomes the answer; wildcard
 * filters sum the rows instead. The GetNextValue methods serve enumeration by returning
 * _abEnum.ItemNum as the answer while it is below a count. Several helpers keep lazily built
 * caches in fields (addon breakdown, components by division, takeoff, level roof info) and rebuild
 * them only when their keys change. FillActBDCalcSumValuesFromFilter and GetCoveragesAndSublimits
 * turn a filter chain into the settings of an ActBDCalcSumValues.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Sketch;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.ResourceStrings.Report;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region AB GetValue Methods For Report Totals

        #region ReportTotalsTradeSummary

        /// <summary>
        /// Answers a trade summary question for one category, or for all categories summed, within
        /// the given overhead-and-profit summary.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryCat(ABPair filter, TradeSummaryByOP tradeSumByOP)
        {
            ABPair next = filter.Next;

            // A wildcard category sums the row value of every category, and the summing helper
            // rejects any further filter after it.
            if (filter.Answer.AllAnswers)
                return GetValueFromReportTotalsTradeSummaryAllAnswer(filter, tradeSumByOP.Categories.Values);

            // The category is looked up by its string answer.
            string cat = filter.Answer.GetString();
            TradeSummaryRowWithCovInfo catInfo = tradeSumByOP.GetCatInfo(cat);

            // The only filter accepted after a category is a coverage filter; any other follow-on
            // leaves the query unhandled.
            if (next != null)
            {
                if (next.Question.QuestionID == (int)ABID.COV_INFO)
                    return GetValueFromReportTotalsTradeSummaryCovInfo(next, catInfo);

                return ABStatus.NotHandled;
            }

            // With no further filter the category's own row totals supply the value.
            return GetValueFromReportTotalsTradeSummaryRowInfo(catInfo.RowInfo);
        }

        /// <summary>
        /// Fills _answer with one field of a row's totals for one coverage, chosen by QuestionID;
        /// this is the only path that answers PERCENT-style questions, which the plain row lookup
        /// does not handle.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryCovInfo(ABPair filter, TradeSummaryRowWithCovInfo rowWithCovInfo)
        {
            // Coverage must be the last filter, and a wildcard coverage is refused instead of
            // being summed.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            // The answer is mapped to an official coverage ID; a negative result means the
            // coverage is not known and the query reports InvalidAnswer.
            int covID = GetOfficialCoverageID(filter.Answer.GetInt());

            if (covID < 0)
                return ABStatus.InvalidAnswer;

            // Each case writes one field and breaks out to return OK; a question with no matching
            // field returns NotHandled and leaves _answer unchanged.
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).RCV;
                    break;

                case ABID.PERCENT:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).Percent;
                    break;

                case ABID.RCV_MINUS_PWI:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).RcvMinusPwi;
                    break;

                case	ABID.MINUS_PWI_PERCENT:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).MinusPwiPercent;
                    break;

                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).RcvWithAddonsOnTaxTaxNoPwi;
                    break;

                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX_PERCENT:
                    _answer = rowWithCovInfo.GetCoverageInfo(covID).RcvWithAddonsOnTaxTaxNoPwiPercent;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Same pattern as the category lookup, but the filter answer is a tax index instead of a
        /// category string.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryTaxes(ABPair filter, TradeSummaryByOP tradeSumByOP)
        {
            ABPair next = filter.Next;

            if (filter.Answer.AllAnswers)
                return GetValueFromReportTotalsTradeSummaryAllAnswer(filter,tradeSumByOP.Taxes.Values);

            int taxNum = filter.Answer.GetInt();

            // Tax indexes are zero-based, so with NumTaxes of 3 only 0, 1 and 2 pass; anything
            // else is InvalidAnswer before the lookup.
            if (taxNum < 0 || taxNum >= AccumSettings.NumTaxes)
                return ABStatus.InvalidAnswer;

            TradeSummaryRowWithCovInfo taxInfo = tradeSumByOP.GetTaxInfo(taxNum);

            if (next != null)
            {
                if (next.Question.QuestionID == (int)ABID.COV_INFO)
                    return GetValueFromReportTotalsTradeSummaryCovInfo(next, taxInfo);

                return ABStatus.NotHandled;
            }

            return GetValueFromReportTotalsTradeSummaryRowInfo(taxInfo.RowInfo);
        }

        /// <summary>
        /// Sums the row value for the current QuestionID over every entry in the list and leaves
        /// the total in _answer; an empty list yields 0 with OK.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryAllAnswer(ABPair filter, IList<TradeSummaryRowWithCovInfo> infoList)
        {
            // A wildcard cannot be followed by more filters because the sum has no single row to
            // narrow.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            double sum = 0;

            foreach (TradeSummaryRowWithCovInfo eachInfo in infoList)
            {
                ABStatus ret = GetValueFromReportTotalsTradeSummaryRowInfo(eachInfo.RowInfo);

                // The first row that fails stops the sum and its status is returned; _answer then
                // holds that row's partial result, not the total.
                if (ret != ABStatus.OK)
                    return ret;

                // Each row lookup overwrites _answer, so its value is taken out and added before
                // the next row is read.
                sum += (double)_answer;
            }

            _answer = sum;
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers addon questions from the overhead (Addon1) and profit (Addon2) rows of the
        /// summary; addons must be the last filter.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryAddons(ABPair filter, TradeSummaryByOP tradeSumByOP)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            // For a wildcard the overhead row must succeed, otherwise its status is returned; for
            // example overhead 120 and profit 80 give 200.
            if (filter.Answer.AllAnswers)
            {
                double sum = 0;
                ABStatus ret = GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon1);

                if (ret != ABStatus.OK)
                    return ret;

                sum += (double)_answer;

                // A profit (Addon2) row that gives no value is left out of the sum.
                if (GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon2) == ABStatus.OK)
                    sum += (double)_answer;

                _answer = sum;
                return ABStatus.OK;
            }

            // A specific addon maps to a row by answer ID; unknown IDs fall through to NotHandled.
            switch (filter.AnswerID)
            {
                case (int)ABID.OVERHEAD:
                    return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon1);
                case (int)ABID.PROFIT:
                    return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon2);
                // Both fee answers are read from the Addon1 row, the same row as overhead.
                case (int)ABID.PRIME_CONTRACTOR_FEE:
                case (int)ABID.CONSULTANCY_FEE:
                    return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon1);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Copies one field of a row's totals into _answer according to QuestionID.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryRowInfo(TradeSummaryRowInfo rowInfo)
        {
            // A missing row is reported as NotFound, which the addon wildcard uses to leave out an
            // absent profit row.
            if (rowInfo == null)
                return ABStatus.NotFound;

            // Each handled question returns OK at once; questions not listed, such as the percent
            // questions, fall to NotHandled.
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = rowInfo.RCV;
                    return ABStatus.OK;

                case ABID.PWI:
                    _answer = rowInfo.PWI;
                    return ABStatus.OK;

                case ABID.RCV_MINUS_PWI:
                    _answer = rowInfo.RCVMinusPWI;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.RcvWithAddonsOnTaxTaxNoPwi;
                    return ABStatus.OK;

                case ABID.DEPREC:
                    _answer = rowInfo.Deprec;
                    return ABStatus.OK;

                case ABID.DEPR_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.DeprecWithAddonsOnTaxTax;
                    return ABStatus.OK;

                case ABID.REC_DEPREC:
                    _answer = rowInfo.RecDeprec;
                    return ABStatus.OK;

                case ABID.NON_REC_DEPREC:
                    _answer = rowInfo.NonRecDeprec;
                    return ABStatus.OK;

                case ABID.ACV:
                    _answer = rowInfo.ACV;
                    return ABStatus.OK;

                case ABID.ACV_MINUS_PWI:
                    _answer = rowInfo.ACVMinusPWI;
                    return ABStatus.OK;

                case ABID.ACV_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.AcvWithAddonsOnTaxTaxNoPwi;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }
        #endregion

        #region ReportTotalsAmount

        /// <summary>
        /// Answers project-wide labor and component totals split by whether PWI items are included;
        /// the PWI/NON_PWI choice must be the last filter.
        /// </summary>
        ABStatus GetValueFromReportTotalsAmount(ABPair filter)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            bool bNoPwi;

            // The filter answer selects the PWI or non-PWI variant; any other answer is NotHandled
            // before QuestionID is examined.
            switch ((ABID)filter.AnswerID)
            {
                case ABID.PWI:
                    bNoPwi = false;
                    break;
                case ABID.NON_PWI:
                    bNoPwi = true;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            // Hours and units come straight from the report totals, picked by bNoPwi; the amount
            // cases below hand the filter answer to GetValueFromNonPwiAndPwiAmts, which makes its
            // own PWI choice.
            switch (QuestionID)
            {
                case ABID.HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.LaborHoursTotalNoPwi : _projAmounts.ReportTots.LaborHoursTotalPwi;
                    break;
                case ABID.UNADJUSTED_HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.UnAdjLaborHoursTotalNoPwi : _projAmounts.ReportTots.UnAdjLaborHoursTotalPwi;
                    break;
                case ABID.HO_HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.HomeOwnerLaborHoursTotalNoPwi : _projAmounts.ReportTots.HomeOwnerLaborHoursTotalPwi;
                    break;
                case ABID.LABOR_UNITS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.LaborUnitsTotalNoPwi : _projAmounts.ReportTots.LaborUnitsTotalPwi;
                    break;

                #region Non-Comp and Comp Overall Totals

                // Non-component totals come from the project amounts, component totals from the
                // component list's totals.
                case ABID.NON_CMP_RLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentRetailLabor);
                case ABID.NON_CMP_HLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentHomeownerLabor);
                case ABID.NON_CMP_LAB:
                    // Total labor is retail plus homeowner labor, added before the PWI split is
                    // applied.
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, (_projAmounts.NonComponentRetailLabor + _projAmounts.NonComponentHomeownerLabor));
                case ABID.NON_CMP_MAT:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentMaterial);
                case ABID.NON_CMP_EQU:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentEquipment);
                case ABID.CMP_RLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.RetailLaborTotal);
                case ABID.CMP_HLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.HomeownerLaborTotal);
                case ABID.CMP_LAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, (_projAmounts.ComponentList.RetailLaborTotal + _projAmounts.ComponentList.HomeownerLaborTotal));
                case ABID.CMP_MAT:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.MaterialTotal);
                case ABID.CMP_EQU:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.EquipmentTotal);

                #endregion

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Per-coverage variant of the report totals amount lookup, limited to the four hour and
        /// unit questions; covID is passed through to the report totals unchecked.
        /// </summary>
        ABStatus GetValueFromReportTotalsAmountByCov(ABPair filter, int covID)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            bool bNoPwi;

            switch (filter.AnswerID)
            {
                case (int) ABID.PWI:
                    bNoPwi = false;
                    break;
                case (int) ABID.NON_PWI:
                    bNoPwi = true;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            // Amount questions such as materials are not available per coverage here and return
            // NotHandled.
            switch (QuestionID)
            {
                case ABID.HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.GetLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetLaborHoursTotalPwiByCov(covID);
                    break;
                case ABID.UNADJUSTED_HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.GetUnAdjLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetUnAdjLaborHoursTotalPwiByCov(covID);
                    break;
                case ABID.HO_HOURS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.GetHomeOwnerLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetHomeOwnerLaborHoursTotalPwiByCov(covID);
                    break;
                case ABID.LABOR_UNITS:
                    _answer = bNoPwi ? _projAmounts.ReportTots.GetLaborUnitsTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetLaborUnitsTotalPwiByCov(covID);
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        #endregion

        /// <summary>
        /// Enumeration entry for report totals: with no further filter it serves coverage types or
        /// restored materials, otherwise it dispatches on the next filter's question.
        /// </summary>
        ABStatus GetNextValueFromReportTotals(ABPair filter)
        {
            ABPair next = filter.Next;

            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.COVERAGE_TYPE:
                        // next is null on this branch, so the coverage type enumeration receives a
                        // null filter.
                        return GetNextValueFromCoverageType(next);
                    case ABID.RESTORED_MATERIAL:
                        GroupInfo retInfo;
                        // Restored materials come from the root group only; if the root group has
                        // no entry in the group list the result is NotFound.
                        if (_projAmounts.GroupList.TryGetValue(_estData.Estimate.RootGroup.ID, out retInfo))
                        {
                            return GetNextValueFromRestoredMaterial(
                                retInfo.RoomTotals.RestoredMaterials,
                                retInfo.GroupTotals.RestoredMaterials);
                        }

                        return ABStatus.NotFound;
                }

                return ABStatus.NotHandled;
            }

            // Only coverage, addons and coverage type filters can follow; anything else is
            // NotHandled.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.COV_INFO:
                    return GetNextValueFromReportTotalsCov(next);

                case ABID.ADDONS:
                    return GetNextValueFromReportTotalsAddons(next);

                case ABID.COVERAGE_TYPE:
                    return GetNextValueFromCoverageType(next);

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// A coverage filter is only handled when an addons filter follows it; the addons step then
        /// decides the answer.
        /// </summary>
        ABStatus GetNextValueFromReportTotalsCov(ABPair filter)
        {
            ABPair next = filter.Next;

            if (next != null && next.Question.QuestionID == (int)ABID.ADDONS)
                return GetNextValueFromReportTotalsAddons(next);

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates addon categories by index: while ItemNum is below the count in the cached
        /// addon breakdown, ItemNum itself is the answer.
        /// </summary>
        ABStatus GetNextValueFromReportTotalsAddons(ABPair filter)
        {
            // Only the final filter with a CATEGORY question is enumerated; other shapes are
            // NotHandled.
            if (filter.Next == null && QuestionID == ABID.CATEGORY)
            {
                CheckAddonsByCatEPD();
                // The cache stays null when the root group has no totals, and that is reported as
                // NotFound.
                if (_cachedAddonsByCatEPD == null)
                    return ABStatus.NotFound;

                // With AddonsCount of 3, ItemNum 0, 1 and 2 are answered and 3 gives NotFound.
                if (_abEnum.ItemNum >= _cachedAddonsByCatEPD.AddonsCount)
                    return ABStatus.NotFound;
                
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Shared filter validation that returns true with status OK when the filter may be
        /// processed, or false with the status to return.
        /// </summary>
        static bool CheckFilter(ABPair filter, bool nextMustBeNull, bool filterCanHaveAllAnswers, out ABStatus status)
        {
            if (filter == null)
            {
                status = ABStatus.NotHandled;
                return false;
            }

            // Checks run in order, so a null filter is NotHandled, then an unwanted follow-on
            // filter is NotHandled, then a disallowed wildcard is WildcardNotSupported.
            if (nextMustBeNull && filter.Next != null)
            {
                status = ABStatus.NotHandled;
                return false;
            }

            if (!filterCanHaveAllAnswers && filter.Answer.AllAnswers)
            {
                status = ABStatus.WildcardNotSupported;
                return false;
            }

            status = ABStatus.OK;
            return true;
        }

        /// <summary>
        /// Generic enumeration step: ItemNum is the answer while below count, so count 0 gives
        /// NotFound on the first item.
        /// </summary>
        ABStatus GetNextValueBasedOnEnumItemNum(int count)
        {
            if (_abEnum.ItemNum < count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Builds the addon-by-category breakdown once and keeps it in _cachedAddonsByCatEPD for
        /// later calls.
        /// </summary>
        void CheckAddonsByCatEPD()
        {
            if (_cachedAddonsByCatEPD == null)
            {
                ActBDCalcSumValues cValues = new ActBDCalcSumValues {vType = Accumulation.ValueType.RCV};
                GroupInfo gInfo;
                // If the root group is missing the cache stays null, so the build is tried again
                // on the next call.
                if (_projAmounts.GroupList.TryGetValue(_estData.Estimate.RootGroup.ID, out gInfo))
                {
                    // The breakdown starts from the root group's room totals and adds the
                    // group-level totals, then is summed as RCV values.
                    ActivityBreakdown addonsAB =
                        new ActivityBreakdown(gInfo.RoomTotals.RoomTotals);
                    addonsAB.Add(gInfo.GroupTotals.RoomTotals);
                    _cachedAddonsByCatEPD = addonsAB.GetSummedEPD(cValues);
                }
            }
        }

        /// <summary>
        /// Keeps _cachedCompsByCatByDiv holding the components of one division, keyed by category
        /// and division.
        /// </summary>
        void CheckCompsByCatByDiv(string cat, string div, ComponentList compList)
        {
            // The cache is rebuilt when absent, empty, for another category, or when its first
            // entry's division differs; an empty result is thus gathered again on every call.
            if (_cachedCompsByCatByDiv == null || _cachedCompsByCatByDiv.Count == 0 || _cachedCompsByCatByDivCat != cat || _cachedCompsByCatByDiv[0].Div != div)
            {
                _cachedCompsByCatByDiv = compList.GatherByDivision(div);
                _cachedCompsByCatByDivCat = cat;
            }
        }

        #endregion

        #region Takeoff updating

        /// <summary>
        /// Makes sure _takeoff holds components generated for the given takeoff type and division,
        /// and returns whether a takeoff exists.
        /// </summary>
        bool CheckTakeoffCompGeneration(global::Sketch.CoreEnumerations.TakeOff type, string div)
        {
            // Nothing is redone when the current takeoff already has components for the same type
            // and division.
            if (_takeoff == null || !_takeoff.ComponentsGenerated || _takeoff.TakeoffType != type || _takeoff.DivGenerated != div)
            {
                // The sketch document's takeoff is refreshed at most once before any takeoff is
                // read.
                UpdateTakeoffIfNeeded();

                // A missing takeoff or one of another type is rebuilt from the sketch; one of the
                // same type only regenerates its components for the new division.
                if (_takeoff == null || _takeoff.TakeoffType != type)
                {
                    TakeOffItemCollection takeoffList = new TakeOffItemCollection();
                    // If the sketch yields no takeoff of this type, _takeoff is cleared and the
                    // method returns false.
                    if (_estData.Estimate.SketchDocument.GetTakeOff(type, ref takeoffList))
                    {
                        _takeoff = new Takeoff(takeoffList, type, _estData, Translator);
                        _takeoff.GenerateComponents(div, _estData.CreateNewTransferContainerWithItem);
                    }
                    else
                        _takeoff = null;
                }
                else
                    _takeoff.GenerateComponents(div, _estData.CreateNewTransferContainerWithItem);
            }

            return _takeoff != null;
        }

        /// <summary>
        /// Refreshes the sketch takeoff once; the _takeoffUpdated flag stops repeated refreshes.
        /// </summary>
        void UpdateTakeoffIfNeeded()
        {
            if (!_takeoffUpdated)
            {
                _estData.Estimate.SketchDocument.UpdateTakeOff();
                _takeoffUpdated = true;
            }
        }

        /// <summary>
        /// Caches the roof annotation info of one level, keyed by document index, structure ID and
        /// level ID.
        /// </summary>
        void UpdateLevelRoofInfoIfNeeded (ILevel skLevel, int docIdx, long structID)
        {
            // A null level gets a placeholder with LevelID -1, replaced on each such call; a
            // cached entry matching all three keys is kept as is.
            if (skLevel == null)
                _cachedSktLevelRoofInfo = new LevelRoofAnnotationInfo {LevelID = (SktID)(-1)};
            else if (_cachedSktLevelRoofInfo != null && _cachedSktLevelRoofInfo.DocumentIdx == docIdx && _cachedSktLevelRoofInfo.StructureID == (SktID)structID && _cachedSktLevelRoofInfo.LevelID == skLevel.ID)
                return;
            else
                _cachedSktLevelRoofInfo = skLevel.GetRoofAnnotationInfo() ?? new LevelRoofAnnotationInfo
                                                                       {
                                                                           LevelID = skLevel.ID
                                                                       };

            // The keys are stamped on the new entry so the next call with the same level can reuse
            // it.
            _cachedSktLevelRoofInfo.DocumentIdx = docIdx;
            _cachedSktLevelRoofInfo.StructureID = (SktID)structID;
        }

        #endregion

        /// <summary>
        /// Walks the filter chain after an activity filter and sets the breakdown options and value
        /// type of cValues for summing.
        /// </summary>
        ABStatus FillActBDCalcSumValuesFromFilter(ActBDCalcSumValues cValues, ABPair filter)
        {
            // A wildcard activity leaves act null; otherwise the answer is used as a string.
            cValues.act = filter.Answer.AllAnswers ? null : Convert.ToString(filter.Answer.Answer);

            bool bValTypeCreated = false;
            bool bHasValueType = false;
            ABPair next = filter.Next;

            // The loop stops at a VAL_TYPE filter or any unrecognised question, leaving next on
            // that filter.
            while (next != null && !bHasValueType)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    // For these yes/no style qualifiers a wildcard selects both or all variants
                    // and a boolean answer selects one.
                    case ABID.APPLY_FACTOR:
                        if (next.Answer.AllAnswers)
                            cValues.applyFactorType = ApplyFactorBreakdown.Type.Both;
                        else if (Convert.ToBoolean(next.Answer.Answer))
                            cValues.applyFactorType = ApplyFactorBreakdown.Type.Factored;
                        else
                            cValues.applyFactorType = ApplyFactorBreakdown.Type.Unfactored;
                        break;
                    // A repair-by answer that is neither contractor nor homeowner leaves rbType as
                    // it was.
                    case ABID.REPAIR_BY:
                        if (next.Answer.AllAnswers)
                            cValues.rbType = RepairedByBreakdown.Type.All;
                        else if (next.Answer.AnswerID == (int)ABID.CONTRACTOR)
							cValues.rbType = RepairedByBreakdown.Type.Contractor;
						else if (next.Answer.AnswerID == (int)ABID.HOMEOWNER)
							cValues.rbType = RepairedByBreakdown.Type.Homeowner;
						break;
                    case ABID.PAID_IF_INCURRED:
                        if (next.Answer.AllAnswers)
                            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                        else if (Convert.ToBoolean(next.Answer.Answer))
                            cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                        else if (!Convert.ToBoolean(next.Answer.Answer))
                            cValues.piiType = PaidIfIncurredBreakdown.Type.No;
                        break;
                    case ABID.REPLACEMENT_SERVICE:
                        if (next.Answer.AllAnswers)
                            cValues.replServType = ReplServicesBreakdown.Type.Both;
                        else if (Convert.ToBoolean(next.Answer.Answer))
                            cValues.replServType = ReplServicesBreakdown.Type.ReplServ;
                        else if (!Convert.ToBoolean(next.Answer.Answer))
                            cValues.replServType = ReplServicesBreakdown.Type.NoReplServ;
                        break;
                    case ABID.OP_TYPE:
                        if (next.Answer.AllAnswers)
                            cValues.opType = OPBreakdown.Type.All;
                        else if (next.Answer.AnswerID == (int)ABID.OP)
                            cValues.opType = OPBreakdown.Type.OP;
                        else if (next.Answer.AnswerID == (int)ABID.NON_OP)
                            cValues.opType = OPBreakdown.Type.NonOP;
                        break;
                    // The coverage filter reads its own sublimit from the following pair, so the
                    // SUBLIMIT pair is skipped below.
                    case ABID.COV:
                        cValues.CoveragesAndSublimits = GetCoveragesAndSublimits(next);
                        break;
                    case ABID.VAL_TYPE:
                        bValTypeCreated = true;
                        bHasValueType = true;
                        break;
                    // A component filter ends the walk at once with OK; vType is left as already
                    // set.
                    case ABID.COMPONENT:
                        cValues.labCompNum = Convert.ToInt32(next.Answer.Answer);
                        return ABStatus.OK;
                    case ABID.SUBLIMIT:
                        break;
                    // An unknown question ends the walk without a VAL_TYPE, so the value type then
                    // comes from QuestionID.
                    default:
                        bHasValueType = true;
                        break;
                }

                // next only advances past qualifiers; when the loop stops it still points at the
                // stopping filter.
                if (!bHasValueType)
                    next = next.Next;
            }

            // Without a VAL_TYPE filter the value type follows the question asked, for example QTY
            // sums quantities.
            if (!bValTypeCreated)
            {
                switch (QuestionID)
                {
                    case ABID.QTY:
                        cValues.vType = Accumulation.ValueType.Qty;
                        break;
                    case ABID.COV_PER:
                        cValues.vType = Accumulation.ValueType.CovPercent;
                        break;
                    case ABID.NUM_LAB_COMP:
                        cValues.vType = Accumulation.ValueType.NumLabComp;
                        break;
                    case ABID.HOURS:
                        cValues.vType = Accumulation.ValueType.Hours;
                        break;
                    case ABID.UNITS_ALLOWED:
                        cValues.vType = Accumulation.ValueType.UnitsAllowed;
                        break;
                    case ABID.SALVAGE_INSURED:
                        cValues.vType = Accumulation.ValueType.SalvageInsured;
                        break;
                    case ABID.SALVAGE_SALVOR:
                        cValues.vType = Accumulation.ValueType.SalvageSalvor;
                        break;
                    case ABID.SALVAGE:
                        cValues.vType = Accumulation.ValueType.Salvage;
                        break;
                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;
            }
            // Set value type based on the present filter
            if (next == null)
                return ABStatus.NotHandled;

            // First check RCV or ACV
            bool bCheckAddOns = false;

            // The VAL_TYPE answer chooses RCV, ACV or DEPREC; for example ACV, then DEPREC, then
            // TYPE=RECOVERABLE gives ACVOnlySubtractRecoverable.
            switch ((ABID)next.Answer.AnswerID)
            {
                case ABID.RCV:
                    cValues.vType = Accumulation.ValueType.RCV;
                    return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                // ACV with nothing after it, or followed by a filter whose answer is not DEPREC,
                // goes straight to the end filter as plain ACV.
                case ABID.ACV:
                    cValues.vType = Accumulation.ValueType.ACV;
                    bCheckAddOns = true;
                    if (next.Next == null)
                        return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                    next = next.Next;
                    if ((ABID)next.Answer.AnswerID != ABID.DEPREC)
                        return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                    // ACV followed by DEPREC moves on to the DEPREC handling with bCheckAddOns
                    // set, so the TYPE filter then picks an ACV variant.
                    goto case ABID.DEPREC;
                // After DEPREC a TYPE filter must follow, otherwise the query is NotHandled.
                case ABID.DEPREC:
                    next = next.Next;
                    if (next == null)
                        return ABStatus.NotHandled;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            // For example DEPREC followed by TYPE=NON_RECOVERABLE gives NonRecoverableDeprec.
            if (next.Question.QuestionID != (int)ABID.TYPE)
                return ABStatus.NotHandled;
            
            // A wildcard TYPE answer means the total of both recoverable and non-recoverable
            // parts, for example ACV after ACV or Deprec after DEPREC alone.
            if (next.Answer.AllAnswers)
                cValues.vType = bCheckAddOns ? Accumulation.ValueType.ACV : Accumulation.ValueType.Deprec;
            else if (next.Answer.AnswerID == (int)ABID.RECOVERABLE)
                cValues.vType = bCheckAddOns ? Accumulation.ValueType.ACVOnlySubtractRecoverable : Accumulation.ValueType.RecoverableDeprec;
            else if (next.Answer.AnswerID == (int) ABID.NON_RECOVERABLE)
                cValues.vType = bCheckAddOns ? Accumulation.ValueType.ACVOnlySubtractNonRecoverable : Accumulation.ValueType.NonRecoverableDeprec;
            else
                return ABStatus.NotHandled;
            
            return FillActBDCalcSumValuesFromEndFilter(cValues, next);
        }

        /// <summary>
        /// Turns a coverage filter and an optional following sublimit filter into the coverage set
        /// used for summing.
        /// </summary>
        CoverageAndSublimitCollection GetCoveragesAndSublimits(ABPair filter)
        {
            ABAnswer cov = filter.Answer;

            // A wildcard coverage returns null instead of a collection.
            if (cov.AllAnswers)
                return null;

            string covStr = cov.Answer as string;

            if (covStr != null)
            {
                // "F" and "U" return the factored or unfactored coverage sets directly, ignoring
                // any sublimit filter.
                switch (covStr)
                {
                    case "F":
                        return FactoredCoverages;
                    case "U":
                        return UnfactoredCoverages;
                    case "C":
                        // "C" is replaced by _currentCoverageID so that GetInt below reads the
                        // current coverage.
                        cov.Answer = _currentCoverageID;
                        break;
                }
            }

            int covID = cov.GetInt();

            ABPair sub = filter.Next;

            // A specific sublimit gives a one-coverage collection holding just that sublimit.
            if (sub != null && sub.Question.QuestionID == (int) ABID.SUBLIMIT)
            {
                // Single coverage/sublimit
                ABAnswer sublimit = sub.Answer;

                if (!sublimit.AllAnswers)
                {
                    CoverageAndSublimitCollection cals = new CoverageAndSublimitCollection(1);

                    cals.Add(covID, new HashSet<int> {sublimit.GetInt()});

                    return cals;
                }
            }

            // With no sublimit filter or a wildcard sublimit, the coverage is added with a null
            // sublimit set.
            CoverageAndSublimitCollection allCals = new CoverageAndSublimitCollection(1);

            allCals.Add(covID, null);

            return allCals;
        }
    }
}
