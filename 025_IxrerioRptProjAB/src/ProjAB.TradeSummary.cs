/*
 * Resolves report-total answers for the report question engine by walking a linked chain of filter
 * pairs, where each ABPair holds a question, an answer and Next. Each step dispatches on question
 * and answer IDs, writes the chosen value into the shared _answer field and returns an ABStatus.
 * The trade-summary methods narrow a TradeSummaryByOP down to a category, tax or add-on row, then
 * pick a column by the current QuestionID. The amount methods do the same for project-wide or
 * per-coverage totals, and the GetNextValue methods drive enumeration using _abEnum.ItemNum as the
 * index until NotFound ends it. Several helpers build cached data in instance fields on first use
 * and reuse it while its key inputs match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Busi;
using DataRes = Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using SketchAB = Sketch.Interface;
using Sketch.Interface;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;


namespace Ixrerio.Rpt.ProjAB
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region GetValueFromABEnum
        /// <summary>
        /// Entry for trade-summary lookups: the pair after the given filter picks which section of
        /// the by-OP summary is read. Category, taxes and add-ons hand the rest of the chain to
        /// their own step, while subtotal reads its row at once, so pairs after a subtotal pair are
        /// not examined here.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryByOP([NotNull] ABPair filter, [NotNull] TradeSummaryByOP tradeSumByOP)
        {
            ABPair next = filter.Next;

            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.CAT:
                        return GetValueFromReportTotalsTradeSummaryCat(next, tradeSumByOP);
                    case ABID.TAXES:
                        return GetValueFromReportTotalsTradeSummaryTaxes(next, tradeSumByOP);
                    case ABID.ADDONS:
                        return GetValueFromReportTotalsTradeSummaryAddons(next, tradeSumByOP);
                    case ABID.SUBTOTAL:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Subtotal);
                    default:
                        break;
                }
            }

            // Reached when there is no next pair or its question is not one of the four sections.
            return ABStatus.IncompleteFilter;
        }

        /// <summary>
        /// Narrows the summary to one category row. A wildcard answer sums the current column over
        /// every category. Otherwise the category code selects a row, and the following pair either
        /// picks coverage columns (COV_INFO) or, when absent, the row's own totals are read. Any
        /// other following question gives IncompleteFilter.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryCat([NotNull] ABPair filter, [NotNull] TradeSummaryByOP tradeSumByOP)
        {
            ABPair next = filter.Next;

            if (filter.Answer.AllAnswers)
            {
                return GetValueFromReportTotalsTradeSummaryAllAnswer(filter, tradeSumByOP.Categories.Values);
            }
            else
            {
                string catCode = filter.Answer.GetString();

                TradeSummaryRowWithCovInfo rowWithCovInfo = tradeSumByOP.GetCatInfo(catCode);

                if (next != null)
                {
                    if (next.Question.QuestionID == (int)ABID.COV_INFO)
                    {
                        return GetValueFromReportTotalsTradeSummaryCovInfo(next, rowWithCovInfo);
                    }
                }
                else
                {
                    return GetValueFromReportTotalsTradeSummaryRowInfo(rowWithCovInfo.RowInfo);
                }
            }

            return ABStatus.IncompleteFilter;
        }

        /// <summary>
        /// Reads one coverage's share of a category or tax row. It must be the last pair and needs
        /// a specific coverage. The answer is mapped through GetOfficialCoverageID, and a negative
        /// result is treated as unusable. The current QuestionID then picks the column.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryCovInfo([NotNull] ABPair filter, [NotNull] TradeSummaryRowWithCovInfo rowWithCovInfo)
        {
            if (filter.Next != null)
            {
                return ABStatus.IncompleteFilter;
            }

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            int covID = GetOfficialCoverageID(filter.Answer.GetInt());
            if (covID < 0)
            {
                return ABStatus.IncompleteFilter;
            }

            TradeSummaryCoverageInfo coverageInfo = rowWithCovInfo.GetCoverageInfo(covID);

            // This column set differs from the row reader's: it has percent columns but no plain
            // PWI, depreciation or ACV columns, so those questions return NotHandled here.
            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = coverageInfo.RCV;
                    break;
                case ABID.PERCENT:
                    _answer = coverageInfo.Percent;
                    break;
                case ABID.RCV_MINUS_PWI:
                    _answer = coverageInfo.RcvMinusPwi;
                    break;
                case ABID.MINUS_PWI_PERCENT:
                    _answer = coverageInfo.MinusPwiPercent;
                    break;
                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                    _answer = coverageInfo.RcvWithAddonsOnTaxTaxNoPwi;
                    break;
                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX_PERCENT:
                    _answer = coverageInfo.RcvWithAddonsOnTaxTaxNoPwiPercent;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Same shape as the category step, but rows are keyed by tax index rather than category
        /// code.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryTaxes([NotNull] ABPair filter, [NotNull] TradeSummaryByOP tradeSumByOP)
        {
            ABPair next = filter.Next;

            if (filter.Answer.AllAnswers)
            {
                return GetValueFromReportTotalsTradeSummaryAllAnswer(filter, tradeSumByOP.Taxes.Values);
            }
            else
            {
                int taxNum = filter.Answer.GetInt();

                // The index must lie in 0..NumTaxes-1. With three taxes configured, 0, 1 and 2 are
                // accepted, while 3 or -1 give IncompleteFilter before GetTaxInfo is called.
                if (taxNum < 0 || taxNum >= _accumSettings.NumTaxes)
                {
                    return ABStatus.IncompleteFilter;
                }

                TradeSummaryRowWithCovInfo rowWithCovInfo = tradeSumByOP.GetTaxInfo(taxNum);

                if (next != null)
                {
                    if (next.Question.QuestionID == (int)ABID.COV_INFO)
                    {
                        return GetValueFromReportTotalsTradeSummaryCovInfo(next, rowWithCovInfo);
                    }
                }
                else
                {
                    return GetValueFromReportTotalsTradeSummaryRowInfo(rowWithCovInfo.RowInfo);
                }
            }

            return ABStatus.IncompleteFilter;
        }

        /// <summary>
        /// Sums one column across a list of rows for a wildcard answer. Each row is read through
        /// the row reader, which leaves its value in _answer, so the running sum takes it from
        /// there before the next row overwrites it. The first non-OK status is returned as is, and
        /// _answer is then not replaced by the partial sum. An empty list yields 0.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryAllAnswer([NotNull] ABPair filter, [NotNull] IList<TradeSummaryRowWithCovInfo> infoList)
        {
            if (filter.Next != null)
            {
                return ABStatus.IncompleteFilter;
            }

            double sum = 0.0;

            foreach (TradeSummaryRowWithCovInfo rowWithCovInfo in infoList)
            {
                ABStatus status = GetValueFromReportTotalsTradeSummaryRowInfo(rowWithCovInfo.RowInfo);
                if (status != ABStatus.OK)
                {
                    return status;
                }

                sum += (double)_answer;
            }

            // Only now does _answer hold the total rather than the last row's value.
            _answer = sum;

            return ABStatus.OK;
        }

        /// <summary>
        /// Add-ons step; it must be the last pair. A wildcard answer adds the two add-on rows: the
        /// first must resolve, and the second is added only when it does. A null Addon2 therefore
        /// leaves just Addon1's value. A specific answer picks a row by answer ID: the three
        /// add-one IDs all read Addon1, and PROFIT reads Addon2.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryAddons([NotNull] ABPair filter, [NotNull] TradeSummaryByOP tradeSumByOP)
        {
            if (filter.Next != null)
            {
                return ABStatus.IncompleteFilter;
            }

            if (filter.Answer.AllAnswers)
            {
                double sum = 0.0;

                ABStatus status = GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon1);
                if (status != ABStatus.OK)
                {
                    return status;
                }

                sum += (double)_answer;

                // A failed second row is skipped without changing the sum already holding Addon1.
                if (GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon2) == ABStatus.OK)
                {
                    sum += (double)_answer;
                }

                _answer = sum;

                return ABStatus.OK;
            }
            else
            {
                switch ((ABID)filter.AnswerID)
                {
                    case ABID.ReportTotalsTradeSummaryAddOneName:
                    case ABID.ReportTotalsTradeSummaryAddOneDescr:
                    case ABID.ReportTotalsTradeSummaryAddOnePercent:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon1);
                    case ABID.PROFIT:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Addon2);
                    default:
                        break;
                }
            }

            return ABStatus.IncompleteFilter;
        }

        /// <summary>
        /// Shared leaf reader for a whole summary row: QuestionID picks the column, and the value
        /// goes into _answer. A null row gives NotFound, which ends a wildcard sum and makes the
        /// add-on sum skip Addon2. A question with no matching column gives NotHandled and leaves
        /// _answer unchanged.
        /// </summary>
        private ABStatus GetValueFromReportTotalsTradeSummaryRowInfo(TradeSummaryRowInfo rowInfo)
        {
            if (rowInfo == null)
            {
                return ABStatus.NotFound;
            }

            switch (QuestionID)
            {
                case ABID.RCV:
                    _answer = rowInfo.RCV;
                    break;
                case ABID.PWI:
                    _answer = rowInfo.PWI;
                    break;
                case ABID.RCV_MINUS_PWI:
                    _answer = rowInfo.RCVMinusPWI;
                    break;
                case ABID.DEPREC:
                    _answer = rowInfo.Deprec;
                    break;
                case ABID.ACV:
                    _answer = rowInfo.ACV;
                    break;
                case ABID.ACV_MINUS_PWI:
                    _answer = rowInfo.ACVMinusPWI;
                    break;
                case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.RcvWithAddonsOnTaxTaxNoPwi;
                    break;
                case ABID.DEPR_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.DeprecWithAddonsOnTaxTax;
                    break;
                case ABID.REC_DEPREC:
                    _answer = rowInfo.RecDeprec;
                    break;
                case ABID.NON_REC_DEPREC:
                    _answer = rowInfo.NonRecDeprec;
                    break;
                case ABID.ACV_W_OP_ON_TAX_TAX:
                    _answer = rowInfo.AcvWithAddonsOnTaxTaxNoPwi;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Project-wide report totals; it must be the last pair. The answer ID picks PWI or
        /// non-PWI, and any other answer is NotHandled before the question is examined. The four
        /// hour and unit questions read ReportTots using that flag. The component and non-component
        /// money questions pass the raw answer on to GetValueFromNonPwiAndPwiAmts and return its
        /// status.
        /// </summary>
        private ABStatus GetValueFromReportTotalsAmount([NotNull] ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.IncompleteFilter;
            }

            bool nonPWI;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.PWI:
                    nonPWI = false;
                    break;
                case ABID.ReportTotalsNoPWI:
                    nonPWI = true;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.LABOR_UNITS:
                    _answer = nonPWI ? _projAmounts.ReportTots.LaborUnitsTotalNoPwi : _projAmounts.ReportTots.LaborUnitsTotalPwi;
                    break;
                case ABID.UNADJUSTED_HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.UnAdjLaborHoursTotalNoPwi : _projAmounts.ReportTots.UnAdjLaborHoursTotalPwi;
                    break;
                case ABID.HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.LaborHoursTotalNoPwi : _projAmounts.ReportTots.LaborHoursTotalPwi;
                    break;
                case ABID.HO_HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.HomeOwnerLaborHoursTotalNoPwi : _projAmounts.ReportTots.HomeOwnerLaborHoursTotalPwi;
                    break;
                case ABID.NON_CMP_RLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentRetailLabor);
                case ABID.NON_CMP_HLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentHomeownerLabor);
                case ABID.NON_CMP_MAT:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentMaterial);
                case ABID.NON_CMP_EQU:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentEquipment);
                case ABID.CMP_RLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.RetailLaborTotal);
                case ABID.CMP_HLAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.HomeownerLaborTotal);
                case ABID.CMP_MAT:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.MaterialTotal);
                case ABID.CMP_EQU:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.EquipmentTotal);
                case ABID.NON_CMP_LAB:
                    // Combined labor adds the retail and homeowner amounts first and passes the
                    // sum, so one PWI choice applies to both parts.
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.NonComponentRetailLabor + _projAmounts.NonComponentHomeownerLabor);
                case ABID.CMP_LAB:
                    return GetValueFromNonPwiAndPwiAmts(filter.Answer, _projAmounts.ComponentList.RetailLaborTotal + _projAmounts.ComponentList.HomeownerLaborTotal);
                default:
                    return ABStatus.NotHandled;
            }
            // Reached only from the four hour and unit cases, which set _answer and break.
            return ABStatus.OK;
        }

        /// <summary>
        /// Per-coverage counterpart of the amount reader, limited to the four hour and unit
        /// questions. covID goes straight to the ReportTots by-coverage getters and is not
        /// range-checked here.
        /// </summary>
        private ABStatus GetValueFromReportTotalsAmountByCov([NotNull] ABPair filter, int covID)
        {
            if (filter.Next != null)
            {
                return ABStatus.IncompleteFilter;
            }

            bool nonPWI;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.PWI:
                    nonPWI = false;
                    break;
                case ABID.ReportTotalsNoPWI:
                    nonPWI = true;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.LABOR_UNITS:
                    _answer = nonPWI ? _projAmounts.ReportTots.GetLaborUnitsTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetLaborUnitsTotalPwiByCov(covID);
                    break;
                case ABID.UNADJUSTED_HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.GetUnAdjLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetUnAdjLaborHoursTotalPwiByCov(covID);
                    break;
                case ABID.HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.GetLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetLaborHoursTotalPwiByCov(covID);
                    break;
                case ABID.HO_HOURS:
                    _answer = nonPWI ? _projAmounts.ReportTots.GetHomeOwnerLaborHoursTotalNoPwiByCov(covID) : _projAmounts.ReportTots.GetHomeOwnerLaborHoursTotalPwiByCov(covID);
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

		/// <summary>
		/// Enumeration entry for report totals. With a following pair, that pair's question routes
		/// to coverage, add-ons or coverage-type enumeration. As the last pair, the current
		/// QuestionID chooses between coverage-type enumeration and the restored-material lookup
		/// for the root group. Unknown routes give NotHandled.
		/// </summary>
		private ABStatus GetNextValueFromReportTotals([NotNull] ABPair filter)
		{
			ABPair next = filter.Next;

			if (next != null)
			{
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
			else
			{
				switch (QuestionID)
				{
                    case ABID.COVERAGE_TYPE:
						return GetNextValueFromCoverageType(next);
					case ABID.ReportTotalsFiberBlendResult:
                        GroupInfo groupInfo;
                        // Restored materials are passed from both the root group's room totals and
                        // its group totals; a root group absent from GroupList gives NotFound.
                        if (_projAmounts.GroupList.TryGetValue(_estData.RootGrpID, out groupInfo))
                        {
                            return GetNextValueFromRestoredMaterial(groupInfo.RoomTotals.RestoredMaterials, groupInfo.GroupTotals.RestoredMaterials);
                        }
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}
		}

		/// <summary>
		/// Coverage level of enumeration: only an add-ons pair may follow, and with nothing
		/// following the result is IncompleteFilter, so a chain cannot end at coverage here.
		/// </summary>
		private ABStatus GetNextValueFromReportTotalsCov([NotNull] ABPair filter)
		{
            ABPair next = filter.Next;

            if (next != null)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.ADDONS:
                        return GetNextValueFromReportTotalsAddons(next);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            return ABStatus.IncompleteFilter;
		}

		/// <summary>
		/// Enumerates add-on indices by category. It applies only as the last pair with the
		/// AddonsByCat question, returning the current enumeration index as the answer until it
		/// reaches the cached add-on count. With three add-ons, item numbers 0, 1 and 2 return OK,
		/// and 3 returns NotFound, which ends the enumeration.
		/// </summary>
		private ABStatus GetNextValueFromReportTotalsAddons([NotNull] ABPair filter)
		{
			if (filter.Next == null && QuestionID == ABID.AddonsByCat)
			{
                // Builds the cache on first use; it stays null when the root group has no totals.
                CheckAddonsByCatEPD();
                if (_cachedAddonsByCatEPD == null)
                {
                    return ABStatus.NotFound;
                }

                int count = _cachedAddonsByCatEPD.AddonsCount;
                if (_abEnum.ItemNum >= count)
                {
                    return ABStatus.NotFound;
                }
                _answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}
			return ABStatus.IncompleteFilter;
		}

        /// <summary>
        /// Shared validation for one filter pair. It fails with IncompleteFilter when the pair is
        /// null, when the pair must be last but has a successor, or when a wildcard answer is not
        /// allowed. Because status is always set, callers can return it directly when false comes
        /// back.
        /// </summary>
        private static bool CheckFilter([CanBeNull] ABPair filter, bool nextMustBeNull, bool filterCanHaveAllAnswers, out ABStatus status)
        {
            if (filter == null)
            {
                status = ABStatus.IncompleteFilter;
                return false;
            }

            if (nextMustBeNull && filter.Next != null)
            {
                status = ABStatus.IncompleteFilter;
                return false;
            }

            if (!filterCanHaveAllAnswers && filter.Answer.AllAnswers)
            {
                status = ABStatus.IncompleteFilter;
                return false;
            }

            status = ABStatus.OK;
            return true;
        }

        /// <summary>
        /// Generic enumeration step over count items: the enumeration index itself is the answer,
        /// and reaching count ends with NotFound. A count of zero returns NotFound on the first
        /// call.
        /// </summary>
        private ABStatus GetNextValueBasedOnEnumItemNum(int count)
        {
            if (_abEnum.ItemNum < count)
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
            else
            {
                return ABStatus.NotFound;
            }
        }

        /// <summary>
        /// Computes the add-ons-by-category data once, summed as RCV, and keeps it in
        /// _cachedAddonsByCatEPD for later calls. If the root group is missing, the method returns
        /// without caching, so the next call tries again.
        /// </summary>
        private void CheckAddonsByCatEPD()
        {
            if (_cachedAddonsByCatEPD == null)
            {
                var sumValues = new ActBDCalcSumValues { vType = ValueType.RCV};

                GroupInfo gInfo;
                ActivityBreakdown actBD;
                if (_projAmounts.GroupList.TryGetValue(_estData.RootGroup.ID, out gInfo))
                {
                    // The breakdown is seeded from room totals and then has group totals added, so
                    // the summed data covers both.
                    ActivityBreakdown tmpActBD = new ActivityBreakdown(gInfo.RoomTotals.RoomTotals);
                    tmpActBD.Add(gInfo.GroupTotals.RoomTotals);
                    actBD = tmpActBD;
                }
                else
                {
                    return;
                }

                _cachedAddonsByCatEPD = actBD.GetSummedEPD(sumValues);
            }
        }

        /// <summary>
        /// Caches the components gathered for one division, keyed by category and division. It
        /// regathers when nothing is cached, the cached list is empty, the category differs or the
        /// first entry's division differs, so an empty result is regathered on every call. The
        /// category serves only as a cache key: GatherByDivision receives just the division.
        /// </summary>
        private void CheckCompsByCatByDiv(string cat, string div, [NotNull] ComponentList compList)
        {
            if (_cachedCompsByCatByDiv == null
                || _cachedCompsByCatByDiv.Count == 0
                || _cachedCompsByCatByDivCat != cat
                || _cachedCompsByCatByDiv[0].Div != div)
            {
                _cachedCompsByCatByDiv = compList.GatherByDivision(div);
                _cachedCompsByCatByDivCat = cat;
            }
        }

        /// <summary>
        /// Makes sure _takeoff holds components for the given takeoff type and division, and
        /// returns whether a takeoff is available. A takeoff already generated for the same type
        /// and division is reused as is. Otherwise the sketch takeoff is refreshed, then a takeoff
        /// of the requested type is built from the sketch's items, or an existing one of that type
        /// regenerates components for the new division. If the sketch has no takeoff of that type,
        /// _takeoff becomes null and false is returned.
        /// </summary>
        private bool CheckTakeoffCompGeneration(TakeOff type, string div)
        {
            if (_takeoff == null || !_takeoff.ComponentsGenerated || _takeoff.TakeoffType != type || _takeoff.DivGenerated != div)
            {
                // The refresh comes before reading takeoff items so those items reflect the
                // sketch; it runs only while _takeoffUpdated is false.
                UpdateTakeoffIfNeeded();

                if (_takeoff == null || _takeoff.TakeoffType != type)
                {
                    TakeOffItemCollection tos = new TakeOffItemCollection();
                    if (_estData.SketchDocument.GetTakeOff(type, ref tos))
                    {
                        _takeoff = new Takeoff(tos, type, _estData, Translator);
                        _takeoff.GenerateComponents(div);
                    }
                    else
                    {
                        _takeoff = null;
                    }
                }
                else
                {
                    _takeoff.GenerateComponents(div);
                }
            }
            return _takeoff != null;
        }

        /// <summary>
        /// Refreshes the sketch's takeoff data and sets the flag, so later calls do nothing while
        /// _takeoffUpdated stays true.
        /// </summary>
        private void UpdateTakeoffIfNeeded()
        {
            if (!_takeoffUpdated)
            {
                _estData.SketchDocument.UpdateTakeOff();
                _takeoffUpdated = true;
            }
        }

        /// <summary>
        /// Keeps _cachedSktLevelRoofInfo for a document index, structure and level. A null level
        /// always gets a fresh placeholder whose level ID is -1. For a real level, a cache matching
        /// all three keys is kept as is. Otherwise the level's roof annotation info is fetched,
        /// falling back to an empty record carrying the level's ID when the fetch returns null.
        /// </summary>
        private void UpdateLevelRoofInfoIfNeeded(ILevel skLevel, int docIdx, long structID)
        {
            if (skLevel == null)
            {
                _cachedSktLevelRoofInfo = new LevelRoofAnnotationInfo {LevelID = (SktID)(-1)};
            }
            else
            {
                if (_cachedSktLevelRoofInfo != null
                    && _cachedSktLevelRoofInfo.DocumentIdx == docIdx
                    && (long)_cachedSktLevelRoofInfo.StructureID == structID
                    && _cachedSktLevelRoofInfo.LevelID == skLevel.ID
                    )
                {
                    return;
                }

                _cachedSktLevelRoofInfo = skLevel.GetRoofAnnotationInfo() ?? new LevelRoofAnnotationInfo {LevelID = skLevel.ID};
            }

            // Stamping the keys after a fetch is what lets the match test above succeed on the
            // next call for the same level.
            _cachedSktLevelRoofInfo.DocumentIdx = docIdx;
            _cachedSktLevelRoofInfo.StructureID = (SktID)structID;
        }

        /// <summary>
        /// Translates a filter chain into activity-breakdown sum settings. The first pair's answer
        /// sets the activity, or null for a wildcard. The following pairs set repair-by,
        /// paid-if-incurred, replacement-service, OP type and coverages. A value-type pair or any
        /// unrecognised question stops the walk. A component pair sets the component number and
        /// returns OK at once, and sublimit pairs are passed over.
        /// </summary>
        private ABStatus FillActBDCalcSumValuesFromFilter([NotNull] ActBDCalcSumValues cValues, [NotNull] ABPair filter)
        {
            cValues.act = filter.Answer.AllAnswers ? null : Convert.ToString(filter.Answer.Answer);

            bool opWasSpecified = false;
            bool abortFilter = false;

            ABPair next = filter.Next;
            while (next != null && !abortFilter)
            {
                switch ((ABID)next.Question.QuestionID)
                {
                    case ABID.REPAIR_BY:
                        if (next.Answer.AllAnswers)
                        {
                            cValues.rbType = RepairedByBreakdown.Type.All;
                        }
                        else
                        {
                            // An answer ID other than the two listed leaves rbType as it was.
                            switch ((ABID)next.Answer.AnswerID)
                            {
                                case ABID.CONTRACTOR:
                                    cValues.rbType = RepairedByBreakdown.Type.Contractor;
                                    break;
                                case ABID.HOMEOWNER:
                                    cValues.rbType = RepairedByBreakdown.Type.Homeowner;
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case ABID.PAID_IF_INCURRED:
                        if (next.Answer.AllAnswers)
                        {
                            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
                        }
                        else
                        {
                            // A true answer maps to Yes and a false one to No.
                            if (Convert.ToBoolean(next.Answer.Answer))
                            {
                                cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                            }
                            else
                            {
                                if (!Convert.ToBoolean(next.Answer.Answer))
                                {
                                    cValues.piiType = PaidIfIncurredBreakdown.Type.No;
                                }
                            }
                        }
                        break;
                    case ABID.REPLACEMENT_SERVICE:
                        if (next.Answer.AllAnswers)
                        {
                            cValues.replServType = ReplServicesBreakdown.Type.Both;
                        }
                        else
                        {
                            if (Convert.ToBoolean(next.Answer.Answer))
                            {
                                cValues.replServType = ReplServicesBreakdown.Type.ReplServ;
                            }
                            else
                            {
                                if (!Convert.ToBoolean(next.Answer.Answer))
                                {
                                    cValues.replServType = ReplServicesBreakdown.Type.NoReplServ;
                                }
                            }
                        }
                        break;
                    case ABID.OP_TYPE:
                        if (next.Answer.AllAnswers)
                        {
                            cValues.opType = OPBreakdown.Type.All;
                        }
                        else
                        {
                            switch ((ABID)next.Answer.AnswerID)
                            {
                                case ABID.OP:
                                    cValues.opType = OPBreakdown.Type.OP;
                                    break;
                                case ABID.NON_OP:
                                    cValues.opType = OPBreakdown.Type.NonOP;
                                    break;
                                default: break;
                            }
                        }
                        break;
                    case ABID.COV:
                        // The coverage step reads the following sublimit pair itself, which is why
                        // SUBLIMIT is passed over below.
                        cValues.CoveragesAndSublimits = GetCoveragesAndSublimits(next);
                        break;
                    case ABID.VAL_TYPE:
                        opWasSpecified = true;
                        abortFilter = true;
                        break;
                    case ABID.COMPONENT:
                        // Returning here skips value-type selection entirely, so vType keeps
                        // whatever cValues held on entry.
                        cValues.labCompNum = Convert.ToInt32(next.Answer.Answer);
                        return ABStatus.OK;
                    case ABID.SUBLIMIT:
                        break;
                    default:
                        // An unknown question stops the walk with opWasSpecified still false, so
                        // the value type then comes from the current question.
                        abortFilter = true;
                        break;
                }

                // next advances only while walking, so after a stop it still points at the pair
                // that stopped the walk.
                if (!abortFilter)
                {
                    next = next.Next;
                }
            }

            // With no value-type pair, the value type comes from the question being answered rather than
            // from the filter. A question not listed here is rejected.
            if (!opWasSpecified)
            {
                switch (QuestionID)
                {
                    case ABID.ConfigUnits:
                        cValues.vType = ValueType.UnitsTotals;
                        break;
                    case ABID.LaborByTrade:
                        cValues.vType = ValueType.AdmMarkupTotals;
                        break;
                    case ABID.ReplServ:
                        cValues.vType = ValueType.ReplServTotals;
                        break;
                    case ABID.HOURS:
                        cValues.vType = ValueType.LaborHoursTotals;
                        break;
                    case ABID.CovFactored:
                        cValues.vType = ValueType.CovFactoredTotals;
                        break;
                    case ABID.ActBDCalcSumValuesQuestionCompSubTotalPwi:
                        cValues.vType = ValueType.ActBDCalcSumValuesCompSubTotalPwi;
                        break;
                    case ABID.ActBDCalcSumValuesQuestionCompSection:
                        cValues.vType = ValueType.ActBDCalcSumValuesCompSubTotal;
                        break;
                    case ABID.AllCols:
                        cValues.vType = ValueType.AllCols;
                        break;
                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;
            }
            else
            {
                // Only the value-type question sets opWasSpecified, and it stops the walk before
                // advancing, so "next" is normally that value-type pair here.
                if (next == null)
                {
                    return ABStatus.IncompleteFilter;
                }

                bool isService = false;

                // The value-type answer picks the base value type. RCV ends the chain, ACV sets the ACV
                // variants, and depreciation moves on to the recoverable-type pair. An
                // ACV answer may be followed by a depreciation pair, and only then does it fall
                // through to the recoverable-type check with the ACV variants.
                switch ((ABID)next.Answer.AnswerID)
                {
                    case ABID.RCV:
                        cValues.vType = ValueType.RCV;
                        // RCV needs no recoverable-type pair; the end-filter step runs on the
                        // value-type pair.
                        return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                    case ABID.ACV: 
                        cValues.vType = ValueType.ACV;
                        isService = true;
                        // An ACV pair with nothing after it keeps plain ACV.
                        if (next.Next == null)
                        {
                            return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                        }
                        next = next.Next;
                        // The following pair is tested by answer ID. Anything other than DEPREC
                        // keeps plain ACV, and the end-filter step then runs on that following
                        // pair.
                        if (next.Answer.AnswerID != (int)ABID.DEPREC)
                        {
                            return FillActBDCalcSumValuesFromEndFilter(cValues, next);
                        }
                        goto case ABID.DEPREC;
                    case ABID.DEPREC:
                        // Depreciation needs one more pair; without it the filter is incomplete.
                        next = next.Next;
                        if (next == null)
                        {
                            return ABStatus.IncompleteFilter;
                        }
                        break;
                    default:
                        return ABStatus.NotHandled;
                }

                // Past this point "next" must be the recoverable-type pair. It turns ACV or depreciation
                // into its recoverable or non-recoverable part, and an all-answers
                // pair keeps the whole ACV or depreciation.
                if (next.Question.QuestionID != (int)ABID.TYPE)
                {
                    return ABStatus.IncompleteFilter;
                }

                if (next.Answer.AllAnswers)
                {
                    // A wildcard keeps the base value: ACV on the ACV path, otherwise whole
                    // depreciation.
                    cValues.vType = isService ? ValueType.ACV : ValueType.Deprec;
                }
                else
                {
                    switch ((ABID)next.Answer.AnswerID)
                    {
                        case ABID.RECOVERABLE:
                            // Worked case: value type DEPREC then TYPE = RECOVERABLE gives
                            // RecoverableDeprec. Value type ACV, then a DEPREC pair, then TYPE =
                            // RECOVERABLE gives ACVOnlySubtractRecoverable.
                            cValues.vType = isService ? ValueType.ACVOnlySubtractRecoverable : ValueType.RecoverableDeprec;
                            break;
                        case ABID.NON_RECOVERABLE:
                            cValues.vType = isService ? ValueType.ACVOnlySubtractNonRecoverable : ValueType.NonRecoverableDeprec;
                            break;
                        default:
                            return ABStatus.NotHandled;
                    }
                }
            }

            // Each successful value-type path ends with the end-filter step on the pair it stopped at.
            return FillActBDCalcSumValuesFromEndFilter(cValues, next);
        }

        /// <summary>
        /// Builds the coverage restriction for a coverage pair. A wildcard returns null. The string
        /// answers "F" and "U" return the FactoredCoverages and UnfactoredCoverages sets, and any
        /// other answer is read as one coverage ID.
        /// </summary>
        [CanBeNull]
        private CoverageAndSublimitCollection GetCoveragesAndSublimits([NotNull] ABPair filter)
        {
            ABAnswer fAnswer = filter.Answer;
            if (fAnswer.AllAnswers)
            {
                return null;
            }

            string fAnswerStr = fAnswer.Answer as string;
            if (fAnswerStr != null)
            {
                if (fAnswerStr == "F")
                {
                    return FactoredCoverages;
                }
                if (fAnswerStr == "U")
                {
                    return UnfactoredCoverages;
                }
            }

            int covID = fAnswer.GetInt();
            ABPair sublimitFilter = filter.Next;
            CoverageAndSublimitCollection ret;

            // A directly following sublimit pair with a specific answer narrows the coverage to
            // that one sublimit ID. For example, coverage 2 with sublimit 5 yields one entry, 2
            // mapped to a list holding 5.
            if (sublimitFilter != null && sublimitFilter.Question.QuestionID == (int)ABID.SUBLIMIT)
            {
                ABAnswer compSublimitAnswer = sublimitFilter.Answer;
                if (!compSublimitAnswer.AllAnswers)
                {
                    ret = new CoverageAndSublimitCollection(1);
                    ret.Add(covID, new IDRefList { compSublimitAnswer.GetInt() });
                    return ret;
                }
            }

            // With a wildcard sublimit or no sublimit pair, the coverage is added with a null
            // sublimit list.
            ret = new CoverageAndSublimitCollection(1);
            ret.Add(covID, null);
            return ret;
        }

		#endregion
	}
}
