/*
 * Resolves answer-base questions for print and export filters. It maps the end of an ABPair filter
 * chain to the price type to sum, decides whether coverages and line items pass the print filter,
 * and builds prefix, age, life, condition and line-number strings for the current line item. It
 * also answers vendor-invoice questions. Most query methods put their result in the shared _answer
 * field and return an ABStatus. Several results are cached per instance and reloaded only when the
 * requested key changes: the vendor invoice document, payment-tracker receipts and adjustments,
 * and session-to-change-number lookups. The Set...BasedOnEstimate methods copy estimate settings
 * into ProjAmounts.Settings or _settings. The prefix settings in _settings must be filled before
 * GetActivityPrefix and PrefixDescription return anything but empty prefixes.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Busi;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core;

namespace Jalterel.Core.Project.AnswerBase {
    /// <summary>
    /// An ABBase class where all the question/answer related to printing exports(within the same session) are given answers.
    /// </summary>
    public partial class ProjAB : AnswerBase, IEstDataAB {

        #region Private Members


        #endregion Private Members

        #region Properties

        #endregion Properties

        #region Marked for cleanup
        /// <summary>
        /// Fills cValues from the tail of a filter chain, where the pair passed in is the last one
        /// consumed so far. With no further pair, QuestionID alone chooses epType. If the only
        /// remaining pair is a TAX_NUM question, epType becomes Taxes and QuestionID chooses
        /// eptType instead. Any other chain shape returns NotHandled. The first switch has no
        /// default, so a QuestionID it does not list leaves epType unchanged and still returns OK.
        /// </summary>
        private ABStatus FillActBDCalcSumValuesFromEndFilter(ActBDCalcSumValues cValues, ABPair filter)
        {
            // The pair after the filter decides which of the three shapes applies: none, a final
            // TAX_NUM pair, or anything else.
            ABPair nextPair = filter.Next;

            // The chain ends here, so the question itself names the price bucket. For example,
            // QuestionID LABOR with no further pair gives epType Labor.
            if (nextPair == null)
            {
                switch (QuestionID)
                {
                    case ABID.FACTORED_SUBTOTAL:
                        cValues.epType = ExtPriceType.FactoredSubtotal;
                        break;

                    case ABID.SUBTOTAL:
                        cValues.epType = ExtPriceType.Subtotal;
                        break;

                    case ABID.LABOR:
                        cValues.epType = ExtPriceType.Labor;
                        break;

                    case ABID.LAB_BASE:
                        cValues.epType = ExtPriceType.LabBase;
                        break;

                    case ABID.LAB_OVERHEAD:
                        cValues.epType = ExtPriceType.LabMarkup;
                        break;

                    case ABID.LAB_BURDEN:
                        cValues.epType = ExtPriceType.LabBurden;
                        break;

                    case ABID.LAB_NO_BURDEN:
                        cValues.epType = ExtPriceType.LabNoBurden;
                        break;

                    case ABID.LAB_NO_OVERHEAD:
                        cValues.epType = ExtPriceType.LabNoOverhead;
                        break;

                    case ABID.LAB_W_SOFTCOSTS:
                        cValues.epType = ExtPriceType.LabWithSoftCosts;
                        break;

                    case ABID.MATERIAL:
                        cValues.epType = ExtPriceType.Material;
                        break;

                    case ABID.CONT_SUPPLY:
                        cValues.epType = ExtPriceType.MatContSupply;
                        break;

                    case ABID.NON_CONT_SUPPLY:
                        cValues.epType = ExtPriceType.MatNonContSupply;
                        break;

                    case ABID.EQUIPMENT:
                        cValues.epType = ExtPriceType.Equipment;
                        break;

                    case ABID.SOFTCOSTS:
                        cValues.epType = ExtPriceType.SoftCosts;
                        break;

                    case ABID.MKT_CONDITIONS:
                        cValues.epType = ExtPriceType.MarketConditions;
                        break;
                    case ABID.HO_ADJUSTMENTS:
                        cValues.epType = ExtPriceType.HomeownerAdjustments;
                        break;

                    case ABID.HARDCOSTS:
                        cValues.epType = ExtPriceType.HardCosts;
                        break;

                    case ABID.OVERHEAD_BASE:
                        cValues.epType = ExtPriceType.OverheadBase;
                        break;

                    case ABID.FACTORED_OVERHEAD:
                        cValues.epType = ExtPriceType.FactoredOverhead;
                        break;

                    case ABID.OVERHEAD:
                        cValues.epType = ExtPriceType.Overhead;
                        break;

                    case ABID.PROFIT_BASE:
                        cValues.epType = ExtPriceType.ProfitBase;
                        break;

                    case ABID.FACTORED_PROFIT:
                        cValues.epType = ExtPriceType.FactoredProfit;
                        break;

                    case ABID.PROFIT:
                        cValues.epType = ExtPriceType.Profit;
                        break;

                    case ABID.MARGIN_BASE:
                        cValues.epType = ExtPriceType.MarginBase;
                        break;

                    case ABID.MARGIN:
                        cValues.epType = ExtPriceType.Margin;
                        break;

                    case ABID.MARKUP_BASE:
                        cValues.epType = ExtPriceType.MarkupBase;
                        break;

                    case ABID.MARKUP:
                        cValues.epType = ExtPriceType.Markup;
                        break;

                    case ABID.ADDONS:
                        cValues.epType = ExtPriceType.Addons;
                        break;

                    case ABID.SUBTOTAL_W_ADDONS:
                        cValues.epType = ExtPriceType.SubTotalWithAddons;
                        break;

                    case ABID.FACTORED_TOTAL:
                        cValues.epType = ExtPriceType.FactoredTotal;
                        break;

                    case ABID.TOTAL:
                        cValues.epType = ExtPriceType.Total;
                        break;

                    case ABID.MATERIAL_W_TAX:
                        cValues.epType = ExtPriceType.MaterialWithTax;
                        break;

                    case ABID.SUBTOTAL_W_TAX:
                        cValues.epType = ExtPriceType.SubtotalWithTax;
                        break;

                    // This is the only case that also copies this instance's
                    // AddonsOnTaxTypeTaxNums into cValues along with the price type.
                    case ABID.SUBTOTAL_W_OP_ON_TAX_TAX:
                        cValues.epType = ExtPriceType.SubtotalWithAddonsOnTaxTypeTax;
                        cValues.AddonsOnTaxTypeTaxNums = AddonsOnTaxTypeTaxNums;
                        break;

                }

            }
            else if ((ABID)nextPair.Question.QuestionID == ABID.TAX_NUM)
            {
                // An "all answers" tax filter is stored as -1. Otherwise the answer is converted
                // with Convert.ToInt32, so an answer of "2" gives taxNum 2, and a non-numeric
                // string throws.
                if (nextPair.Answer.AllAnswers == true)
                {
                    cValues.taxNum = -1;
                }
                else
                {
                    cValues.taxNum = Convert.ToInt32(nextPair.Answer.Answer);
                }
                // taxNum has already been written at this point. A TAX_NUM pair followed by more
                // pairs still returns NotHandled, with cValues partly filled.
                if (nextPair.Next == null)
                {
                    // epType is set to Taxes before the tax-type switch. A QuestionID that reaches
                    // the default case therefore returns NotHandled but leaves cValues marked as
                    // Taxes.
                    cValues.epType = ExtPriceType.Taxes;

                    switch (QuestionID)
                    {
                        case ABID.SUBTOTAL_BASE:
                            cValues.eptType = ExtPriceTaxType.SubtotalBase;
                            break;

                        case ABID.SUBTOTAL:
                            cValues.eptType = ExtPriceTaxType.Subtotal;
                            break;
                            
                        case ABID.OP_BASE:
                            cValues.eptType = ExtPriceTaxType.AddonsBase;
                            break;

                        case ABID.OP:
                            cValues.eptType = ExtPriceTaxType.Addons;
                            break;
                            
                        case ABID.OVERHEAD_BASE:
                            cValues.eptType = ExtPriceTaxType.OverheadBase;
                            break;

                        case ABID.OVERHEAD:
                            cValues.eptType = ExtPriceTaxType.Overhead;
                            break;
                            
                        case ABID.PROFIT_BASE:
                            cValues.eptType = ExtPriceTaxType.ProfitBase;
                            break;

                        case ABID.PROFIT:
                            cValues.eptType = ExtPriceTaxType.Profit;
                            break;
                            
                        case ABID.TOTAL_BASE:
                            cValues.eptType = ExtPriceTaxType.TotalBase;
                            break;

                        case ABID.FACTORED_TOTAL:
                            cValues.eptType = ExtPriceTaxType.FactoredTotal;
                            break;

                        case ABID.TOTAL:
                            cValues.eptType = ExtPriceTaxType.Total;
                            break;

                        case ABID.CONT_SUPPLY:
                            cValues.eptType = ExtPriceTaxType.ContSupply;
                            break;

                        case ABID.NON_CONT_SUPPLY:
                            cValues.eptType = ExtPriceTaxType.NonContSupply;
                            break;

                        case ABID.CONT_SUPPLY_BASE:
                            cValues.eptType = ExtPriceTaxType.ContSupplyBase;
                            break;

                        case ABID.NON_CONT_SUPPLY_BASE:
                            cValues.eptType = ExtPriceTaxType.NonContSupplyBase;
                            break;

                        case ABID.MATERIAL:
                            cValues.eptType = ExtPriceTaxType.Material;
                            break;

                        default:
                            return ABStatus.NotHandled;
                    }
                }
                else
                {
                    return ABStatus.NotHandled;
                }
            }
            else
            {
                return ABStatus.NotHandled;
            }

            // Reached by the no-next-pair branch whether or not its switch matched, and by the
            // TAX_NUM branch only when a tax type was chosen.
            return ABStatus.OK;
        }

        /// <summary>
        /// Steps through the filtered coverage list, using the enumerator's ItemNum as the index.
        /// For example, with three coverages, ItemNum 2 yields the third coverage, and ItemNum 3
        /// returns NotFound and leaves every cached field untouched.
        /// </summary>
        private ABStatus GetNextCoverageID()
        {
            int currentCov;

            if (_abEnum.ItemNum < FilteredOrderedCoverages.Count)
            {
                // The same coverage ID goes to the answer, the cached coverage ID and the current
                // coverage, so later questions in the enumeration see it.
                currentCov = FilteredOrderedCoverages[_abEnum.ItemNum];
                _answer = currentCov;
                _cachedCoverageID = currentCov;
                _currentCoverage = currentCov;
                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Returns true at once when every coverage is set to print. Otherwise it searches the
        /// coverage print filters by the coverage and its additional-coverage type, using None for
        /// a coverage that is not additional. The matching filter found by the search is discarded;
        /// only whether one was found matters.
        /// </summary>
        private bool CoverageIsInFilter(ICoverageDoc cov)
        {
            if (AccumSettings.AllCoverages) {
                return true;
            }

            ICoveragePrintFilter filter;
            return AccumSettings.Coverages.Find(
                    cov,
                    cov.IsAdditionalCoverage() ? cov.AdditionalCoverageType : AdditionalCovType.None,
                    out filter
                );
        }

        /// <summary>
        /// Uses the estimate's margin percentage only when the estimate is in margin mode.
        /// Otherwise it passes 0, so the formula string shows 0.0%.
        /// </summary>
        private string GetMarginCalculationString(double baseAmount)
        {
            double percent;
            if(this._estData.Estimate.Prm.IsMargin) {
                percent = this._estData.Estimate.Prm.Margin;
            }
            else {
                percent = 0;
            }

            return GetMarginCalculationString(baseAmount, percent);
        }

        /// <summary>
        /// Builds a display string for the margin formula and does not evaluate it. For example,
        /// base 1000 and percent 20 give "(1,000.00 / (100% - 20.0%)) - 1,000.00". The base is
        /// rounded to 2 decimals and the percent to 1, and N formatting follows the current
        /// culture's separators.
        /// </summary>
        public static string GetMarginCalculationString(double baseAmount, double percent)
        {
            string roundedMarginBase = SysMath.Round(baseAmount, 2).ToString("N2");
            return "(" + roundedMarginBase + " / (100% - " + SysMath.Round(percent, 1).ToString("N1") + "%)) - " + roundedMarginBase;
        }

        /// <summary>
        /// Asks the project amounts object whether the item passes the filter, passing the
        /// labor-minimum accumulation and transfer-item callbacks. For summary-reference items, the
        /// returned ignore flags can then reject the item by its activity code or change that code.
        /// When setAnswer is true, a passing item also sets the answer and the enumerator's last
        /// answer.
        /// </summary>
        private bool IsItemInFilter(IItemDoc item, IGroupingDoc group, int linID, string act, bool setAnswer)
        {
            bool ignoreIfRepairOrIgnoreIfNotRepair;
            bool ignoreNonRepairSummaryItem;
            bool ignoreRepairSummaryItem;
            bool inFilter = _projAmounts.IsItemInFilter(item, 
                group,
                LaborMinimumVirtualizor.DoesItemAccumulate,
                LaborMinimumVirtualizor.GetTransferItem,
                out ignoreIfRepairOrIgnoreIfNotRepair,
                out ignoreNonRepairSummaryItem,
                out ignoreRepairSummaryItem
            );

            if(inFilter) {
                // Only SummaryRef items are narrowed by activity. Other items that pass the
                // amounts filter are accepted as they are.
                if(item.Type == ItemDocType.SummaryRef) {
                    if(ignoreIfRepairOrIgnoreIfNotRepair || ignoreNonRepairSummaryItem) {
                        if(act != null) {
                            // A given activity is rejected when the first flag is set and the
                            // activity is not "-", or when the non-repair flag is set and the
                            // activity is "-".
                            if((ignoreIfRepairOrIgnoreIfNotRepair && act != "-") || (ignoreNonRepairSummaryItem && act == "-")) {
                                return false;
                            }
                        }
                        else {
                            // With no activity given, the first flag turns the activity into "-".
                            // The next check can override it: when both flags are set, the final
                            // activity is "+".
                            if(ignoreIfRepairOrIgnoreIfNotRepair) {
                                act = "-";
                            }
                        }

                        if(ignoreNonRepairSummaryItem) {
                            act = "+";
                        }
                    }
                }

                // For linID 12 with activity "-", the answer is the string "12-". With no
                // activity, the answer is the integer 12 itself, not a string.
                if (setAnswer) {
                    if (act != null) {
                        _answer = string.Format("{0}{1}", linID, act);
                    }
                    else {
                        _answer = linID;
                    }
                    _abEnum.LastAnswer = _answer;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps the single-character activity codes "+", "-", "R", "&amp;", "F", "M" and "I" to the
        /// display prefixes held in _settings. Any other code falls back to the activity
        /// description from ActivityInfo. The result is empty when the prefix settings are blank or
        /// the lookup fails.
        /// </summary>
        private string GetActivityPrefix(ITransferItemDoc trItem)
        {
            string activityDesc = "";

            if (trItem.Act == "+")
            {
                activityDesc = _settings.PrefixReplace;
            }
            else if (trItem.Act == "-")
            {
                activityDesc = _settings.PrefixRemove;
            }
            else if (trItem.Act == "R")
            {
                activityDesc = _settings.PrefixReset;
            }
            else if (trItem.Act == "&")
            {
                activityDesc = _settings.PrefixR_R;
            }
            else if (trItem.Act == "F")
            {
                activityDesc = _settings.PrefixRepair;
            }
            else if (trItem.Act == "M")
            {
                activityDesc = _settings.PrefixMaterialOnly;
            }
            else if (trItem.Act == "I")
            {
                activityDesc = _settings.PrefixInstallOnly;
            }
            else
            {
                // Any exception from the activity lookup is swallowed, so the method returns an
                // empty prefix instead of failing the print.
                try
                {
                    activityDesc = ActivityInfo.GetActivityInfo(trItem.Act).Desc;
                }
                catch
                {
                }
            }

            return activityDesc;
        }

        /// <summary>
        /// Prepends the activity prefix to the given description
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="trItemContainer"></param>
        public void PrefixDescription(ref string desc, ITransferContainerWithItem trItemContainer) {
            // A null container leaves the description unchanged.
            if(trItemContainer == null) {
                return;
            }

            ITransferItemDoc trItem = trItemContainer.Item;
            string activityDesc = "";

            // Material-only ("M") and install-only ("I") items get their prefix even when the item
            // is flagged as having no prefix in its container.
            if(!trItem.IsNoPrefix(trItemContainer.Container) || trItem.Act == "M" || trItem.Act == "I") {
                activityDesc = GetActivityPrefix(trItem);
            }

            // An empty prefix, such as a blank replace prefix, leaves desc as it is. Otherwise the
            // result is prefix, a space, then the description: prefix P and description D give "P
            // D".
            if(activityDesc.Length > 0) {
                desc = activityDesc + " " + desc;
            }
        }

        /// <summary>
        /// This method parses certain tokens. It classifies the token in its different classes and return it value in string.
        /// </summary>
        /// <param name="token">type: coverage[coverage_id].ToInteger, calc[formula_in_text].ToDouble</param>
        /// <returns>The evalutated token</returns>
        public string GetTokenValue(string token)
        {
            // Parsing and evaluation are done entirely by TokenSerializer.
            return TokenSerializer.GetTokenValue(token);
        }

        /// <summary>
        /// TokenSerializer decides the result and fills tokenBase.
        /// </summary>
        public bool IsCoverageToken(string token, out string tokenBase)
        {
            return TokenSerializer.IsCoverageToken(token, out tokenBase);
        }

        /// <summary>
        /// Returns a set with the pair for all category filters and a pair for the coverage type filter. 
        /// Use this method to set up a base filter for the RCV Query.
        /// </summary>
        /// <param name="coverage">The coverage id to use in filter.  -1 for all</param>
        /// <returns>A GenericSymbolSet with all the category pairs plus one for the coverage type.</returns>
        public ABPairSet GetCoverageFilter(int coverage)
        {
            // The head pair is ACCEPT_YN answered YES, and it becomes the set's handler pair
            // before the working handler is reset.
            ABPairSet ret = new ABPairSet();

            ABPair pair = new ABPair((int)ABID.ACCEPT_YN, (int)YesNoEnum.YES);
            ret.AddPairToHead(pair);
            ret.HandlerPair = pair;
            ret.ResetWorkingHandler();

            // The same pair object is then given a CATEGORY question with an all-answers answer
            // and added at the tail.
            pair.Question = new ABQuestion((int)ABID.CATEGORY);
            pair.Answer = new ABAnswer {
                                           AllAnswers = true
                                       };
            ret.AddPairToTail(pair);

            // The pair object is reused again for the COVERAGE_ID question. Its answer is either
            // replaced with the given coverage or left as the earlier answer object.
            pair.Question = new ABQuestion((int)ABID.COVERAGE_ID);

            if (coverage != -1) {
                pair.Answer = new ABAnswer(coverage);
            }
            else {
                // For -1, no new answer is created. AllAnswers is set on the answer object made in
                // the CATEGORY step.
                pair.Answer.AllAnswers = true;
            }
            ret.AddPairToTail(pair);

            return ret;
        }


        /// <summary>
        /// This method a specified value from RCV Answer Base based on the coverage.
        /// </summary>
        /// <param name="coverage">The coverage id to use as filter.  -1 for all.</param>
        /// <param name="answerRequested">Answer from RCV_Answer_Base for filtered coverage type.</param>
        /// <returns>The RCV Value for the filtered coverage</returns>
        public double GetRCVTreeAnswer(int coverage, ABID answerRequested)
        {
            ABPairSet pairs = GetCoverageFilter(coverage);
            
            ABPair pair = new ABPair((int)ABID.SUMMARY_ONLY, (int)YesNoEnum.NO);
            pairs.AddPairToTail(pair);

            object answer;
            this.GetValue(pairs.Head, new ABQuestion((int)answerRequested), out answer);
            return Convert.ToDouble(answer);
        }

        /// <summary>
        /// Maps each listed variable question to a name spelled the same as its enum member. Any
        /// other question gives an empty string.
        /// </summary>
        private static string GetVarNameFromQuest(ABID questID)
        {
            switch (questID)
            {
                case ABID.C:
                    return "C";
                case ABID.W:
                    return "W";
                case ABID.WC:
                    return "WC";
                case ABID.F:
                    return "F";
                case ABID.PC:
                    return "PC";
                case ABID.PF:
                    return "PF";
                case ABID.SY:
                    return "SY";

                case ABID.LW:
                    return "LW";
                case ABID.SW:
                    return "SW";
                case ABID.LL:
                    return "LL";
                case ABID.WW:
                    return "WW";
                case ABID.HH:
                    return "HH";
                case ABID.SH:
                    return "SH";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns whether the given category has data by checking if it has data.
        /// </summary>
        /// <param name="riskCat"></param>
        /// <returns></returns>
        private static bool GetRiskCatHasData(IPropertyRiskCategoryDoc riskCat) {
            // A category has data as soon as one of its items is present. With no present items,
            // it has data only when OtherText is non-empty, so an empty category with blank text
            // gives false.
            foreach (IPropertyRiskDoc su in riskCat.Items) {
                if (su.IsPresent) {
                    return true;
                }
            }

            return (riskCat.OtherText.Length > 0);
        }

        #region Vendor Invoice Methods
        /// <summary>
        /// Loads the vendor invoice into _cachedVInvDoc. Comparisons are case-insensitive, and "C"
        /// is first replaced by the current vendor invoice ID from _settings.
        /// </summary>
        private bool CheckCachedVendorInvDoc(string vendorInvID)
        {
            if (string.Compare(vendorInvID, "C", StringComparison.OrdinalIgnoreCase) == 0) {
                vendorInvID = _settings.CurrentVendorInvoiceID;
            }

            // For "E", a new invoice item is created every time and the estimate's roofs are
            // copied into it. The method returns true without any lookup, and the cache is not
            // reused on the next call.
            if (string.Compare(vendorInvID, "E", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // We must be pricing a homeowner questionare, which is not yet a real invoice.
                _cachedVInvDoc = _estData.Estimate.VendorInvoices.CreateItem();

                // Set roofs sub doc from estimate into new vinv to satisfy roof scaling method.
                _estData.Estimate.RoofsDoc.CopyTo(_cachedVInvDoc.Roofs);

                return true;
            }

            // The lookup runs only when nothing is cached or the cached invoice has a different
            // ID, so a run of questions on one invoice reads it once.
            if (_cachedVInvDoc == null || _cachedVInvDoc.GetID() != vendorInvID) {
                if (!_estData.Estimate.VendorInvoices.Get(vendorInvID, out _cachedVInvDoc)) {
                    // When the ID is not found, the cache is replaced with a fresh blank item
                    // before returning false. Callers that ignore the return value still read a
                    // non-null document.
                    _cachedVInvDoc = _estData.Estimate.VendorInvoices.CreateItem();
                    return false;
                }
            }

            return true;
        }
        #endregion Vendor Invoice Methods

        /// <summary>
        /// Set the invoice cached in ProjAB.
        /// </summary>
        /// <param name="vendorInvID"></param>
        public void SetCurrentVendorInvoiceID(string vendorInvID)
        {
            // The stored ID is what a "C" invoice ID resolves to in CheckCachedVendorInvDoc.
            _settings.CurrentVendorInvoiceID = vendorInvID;
        }


        /// <summary>
        /// Sets ProjAB's answer settings (within this assembly) to use the estimate's settings.
        /// </summary>
        public void SetActivityAccumSettingsBasedOnEstimate()
        {

            // MarkedActivities is replaced only when not every activity prints. When all print,
            // the earlier marked set is left in place.
            ProjAmounts.Settings.AllActivities = _estData.ShouldAllActivitiesPrint();

            if (!ProjAmounts.Settings.AllActivities) {
                ProjAmounts.Settings.MarkedActivities = _estData.Estimate.Setting.PrintActivities.SelectedActivities;
            }
        }


        /// <summary>
        /// Sets ProjAB's answer settings (within this assembly) to use the estimate's settings.
        /// </summary>
        public void SetCategoryAccumSettingsBasedOnEstimate()
        {
            // When every category prints, the marked categories are reset to an empty set.
            // Otherwise they are taken from the estimate's print-category selection.
            if (_estData.ShouldAllCategoriesPrint()) {
                ProjAmounts.Settings.AllCategories = true;
                ProjAmounts.Settings.MarkedCats = new ReadOnlySet<string>();
            }
            else {
                ProjAmounts.Settings.AllCategories = false;
                ProjAmounts.Settings.MarkedCats = _estData.Estimate.Setting.PrintCategories.SelectedCategories;
            }
        }


        /// <summary>
        /// Sets ProjAB's answer settings (within this assembly) to use the estimate's settings.
        /// </summary>
        public void SetCoverageAccumSettingsBasedOnEstimate(bool isContents) {
            // The estimate's coverage print filters are assigned in both branches. AllCoverages
            // alone decides whether they are consulted, as CoverageIsInFilter does.
            if (_estData.ShouldAllCoveragesPrint(isContents)) {
                ProjAmounts.Settings.AllCoverages = true;
            }
            else {
                ProjAmounts.Settings.AllCoverages = false;
            }

            ProjAmounts.Settings.Coverages = _estData.Estimate.Setting.CoverageTypes.CoveragePrintFilters;            
        }


        /// <summary>
        /// Sets ProjAB's answer settings(within this assembly) to use the estimate's print filter settings.
        /// </summary>
        public void SetTagFiltersBasedOnEstimate() {
            // Tag filtering is on only when the estimate has at least one tag filter item. The
            // filter collection is assigned either way.
            ProjAmounts.Settings.FilterByTags = (_estData.Estimate.Setting.PrintFilters.TagFilters.Items.Count > 0);
            ProjAmounts.Settings.TagFilters = _estData.Estimate.Setting.PrintFilters.TagFilters;
        }


        /// <summary>
        /// Sets ProjAB's answer settings (within this assembly) to use the estimate's settings.
        /// </summary>
        public void SetPrefixSettingsBasedOnEstimate()
        {
            // Without a Translator, none of the prefix settings change. One company type uses
            // fixed resource strings and an empty replace prefix. Every other type takes its
            // prefixes from the estimate's line-item prefix options. Both paths pass each value
            // through ItemPrefixDescToDisplay.
            if(Translator != null) {
                if(_estData.GetGeneralDataProvider().GetCompanyType() == CompanyTypeEnum.SolveLio) {
                    _settings.PrefixReplace = "";
                    _settings.PrefixRemove = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_REMOVE);
                    _settings.PrefixR_R = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_RR);
                    _settings.PrefixReset = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_DETACH_RESET);
                    _settings.PrefixMaterialOnly = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_MAT_ONLY);
                    _settings.PrefixInstallOnly = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_INSTALL_ONLY);
                    _settings.PrefixRepair = Translator.ItemPrefixDescToDisplay(RS.PRINT_UI_REPAIR);
                }
                else {
                    ILINPrefixSetting prefixSetting = _estData.Estimate.Setting.LinPrefixOpts;
                    _settings.PrefixReplace = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixReplace);
                    _settings.PrefixRemove = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixRemove);
                    _settings.PrefixR_R = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixRAndR);
                    _settings.PrefixReset = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixDAndR);
                    _settings.PrefixMaterialOnly = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixMaterialOnly);
                    _settings.PrefixInstallOnly = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixInstallOnly);
                    _settings.PrefixRepair = Translator.ItemPrefixDescToDisplay(prefixSetting.PrefixRepair);
                }
            }
        }


        /// <summary>
        /// Sets the _projAmounts.Setting.SplitR_R to splitRR
        /// </summary>
        /// <param name="splitRR">True to accumulate R&R items to it's own bucket</param>
        public void SetSplitRRItems(bool splitRR) {
            // Only the SplitR_R flag on _settings is written here.
            _settings.SplitR_R = splitRR;
        }


        /// <summary>
        /// Change the answer base coverage id to the first main coverage if this is a added coverage while filtering print. 
        /// Otherwise the coverage id is the same
        /// </summary>
        /// <param name="covID"></param>
        /// <returns></returns>
        private int GetOfficialCoverageID(int covID)
        {
            // A coverage ID of 0 is redirected to the first main coverage, and any other ID is
            // returned unchanged. For example, 0 gives _firstMainCovID and 3 gives 3.
            if (covID == 0) // if is added coverage and it is filtered out
            {
                // The added coverage item we're evaluating is not in print scope.
                // We must find the matching, original item in print scope.
                return _firstMainCovID;
            }
            else
            {
                return covID;
            }
        }

        /// <summary>
        /// Translate the group's description
        /// </summary>
        /// <returns></returns>
        private string GetGroupingDesc(IGroupingDoc grp)
        {
            // The group's raw description is passed through the Translator's group-description
            // display mapping.
            string desc = grp.Desc;

            return Translator.GrpDescToDisplay(desc);
        }

        /// <summary>
        /// Builds age, delimiter, life for the cached line item, and only when it is an Item. For
        /// example, age 5, life 20, designation "y", delimiter "/" and an empty postAppend give
        /// "5y/20y". Any other item type yields "" and false.
        /// </summary>
        private bool GetAgeLifeString(string yrDesignation, string delimiter, string postAppend, out string result)
        {
            string ageString = String.Empty, lifeString = String.Empty;

            bool retVal =
                (_cachedLinTrItem.Type == TransferItemType.Item &&
                GetAgeString(yrDesignation, out ageString) && 
                GetLifeString(yrDesignation, postAppend, out lifeString));

            if (retVal)
            {
                result = String.Format("{0}{1}{2}", ageString, delimiter, lifeString);
            }
            else
            {
                result = "";
            }

            return retVal;
        }

        private bool GetAgeString(string yearDesignation, out string ageString)
        {
            bool retVal = false;

            ageString = String.Empty;
            if (_cachedLinTrItem.Type == TransferItemType.Item)
            {
                ageString = string.Format("{0}{1}", _cachedLinTrItem.Age, yearDesignation);
                retVal = true;
            }

            return retVal;
        }

        private bool GetLifeString(string yearDesignation, string postAppend, out string lifeString)
        {
            bool retVal = false;

            lifeString = String.Empty;
            if (_cachedLinTrItem.Type == TransferItemType.Item)
            {
                double lifeExpectancy = _cachedLinTrItem.LifeExpectancy;                
                // Life is rounded to 2 decimals and concatenated with default double formatting,
                // so 12.5 gives "12.5" plus the designation and postAppend. A life of 0 or less
                // gives the not-applicable resource string instead.
                lifeString = (lifeExpectancy > 0) ? (SysMath.Round(lifeExpectancy, 2) + yearDesignation + postAppend) : RS.PROJAB_NOT_APPLICABLE;
                retVal = true;
            }

            return retVal;
        }

        private bool GetConditionString(out string conditionString)
        {
            bool retVal = false;
            conditionString = String.Empty;
            if (_cachedLinTrItem.Type == TransferItemType.Item)
            {
                retVal = true;
                // Four conditions have their own report strings. Every other value, including
                // average, falls through to the average text.
                switch (_cachedLinTrItem.DeprecCondition)
                {
                    case DeprecCondition.BelowAverage:
                        conditionString = RS.DEPREC_CONDITION_BELOW_AVERAGE_RPT;
                        break;
                    case DeprecCondition.InsReplaced:
                        conditionString = RS.DEPREC_CONDITION_INS_REPLACED_ABBR;
                        break;
                    case DeprecCondition.AboveAverage:
                        conditionString = RS.DEPREC_CONDITION_ABOVE_AVERAGE_RPT;
                        break;
                    case DeprecCondition.New:
                        conditionString = RS.DEPREC_CONDITION_NEW;
                        break;
                    default:
                        conditionString = RS.DEPREC_CONDITION_AVERAGE_RPT;
                        break;
                }
            }

            return retVal;
        }

        private bool GetAgeConditionLifeString(string yearDesignation, string delimiter, out string ageConditionLifeString)
        {
            bool retVal = false;
            ageConditionLifeString = String.Empty;
            string ageString;
            string conditionString;
            string lifeString;
            // All three parts require the cached item to be an Item. The life part is built with
            // no post-append text.
            if (GetAgeString(yearDesignation,out ageString) && GetConditionString(out conditionString) && GetLifeString(yearDesignation,"",out lifeString))
            {
                // The delimiter appears twice. For example, age "5y", delimiter "/", condition
                // text C and life "20y" give "5y/C/20y".
                ageConditionLifeString = String.Format("{0}{1}{2}{1}{3}", ageString, delimiter, conditionString, lifeString);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Gets the grouped receipts if the given index is different from the cached payment group receipts.
        /// Otherwise return the same cached payment group receipts.
        /// </summary>
        /// <param name="paymentIdx">Index of the PT payment</param>
        /// <param name="grpReceipts">Grouped receipts by payment based on an index</param>
        /// <returns>
        /// True if the grouped payment receipts index/key exists.
        /// Otherwise, false.
        /// </returns>
        private bool GetPTPmtGrpReceipts(int paymentIdx, out PTPaymentGrpReceipts grpReceipts)
        {
            // The receipts are reloaded only when nothing is cached or the cached group is for a
            // different payment position. A null result leaves the cache null, returns false and
            // causes a retry on the next call.
            if (_cachedPTPmtGrpRcpts == null ||
                _cachedPTPmtGrpRcpts.PaymentPosition != paymentIdx)
            {
                _cachedPTPmtGrpRcpts = PayTrackInfo.GetPaymentGrpReceipts(paymentIdx);
            }
            grpReceipts = _cachedPTPmtGrpRcpts;

            return (grpReceipts != null);
        }

        /// <summary>
        /// Gets the grouped Adjustments if the given index is different from the cached payment group Adjustments.
        /// Otherwise return the same cached payment group Adjustments.
        /// </summary>
        /// <param name="paymentIdx"></param>
        private void GetPTPmtAdj(int paymentIdx)
        {
            // Nothing is returned. Callers read _cachedPTPmtAdj after this call, and it is
            // reloaded only when the payment position changes.
            if (_cachedPTPmtAdj == null ||
                _cachedPTPmtAdj.PmtPosition != paymentIdx)
            {
                _cachedPTPmtAdj = PayTrackInfo.GetPaymentAdjustments(paymentIdx);
            }
        }

        /// <summary>
        /// Gets the grouped Adjustments if the given index is different from the cached payment group Adjustments.
        /// Otherwise return the same cached payment group Adjustments.
        /// </summary>
        /// <param name="paymentIdx"></param>
        private void GetPTPmtAdjAllCovs(int paymentIdx)
        {
            if (_cachedPTPmtAdjAllCovs == null ||
                _cachedPTPmtAdjAllCovs.PmtPosition != paymentIdx)
            {
                // Unlike the single-coverage version, this lookup also takes the estimate, and its
                // result is cached separately.
                _cachedPTPmtAdjAllCovs = PayTrackInfo.GetPaymentAdjustmentsAllCovs(this._estData.Estimate, paymentIdx);
            }
        }

        /// <summary>
        /// Gets the C/S format for the CovID and SublimitID
        /// </summary>
        /// <param name="covID"></param>
        /// <param name="sublimitID"></param>
        private static string GetCovAndSublimitID(int covID, int sublimitID)
        {
            // For coverage 1 and sublimit 3 the result is "[L 1:3]", where L is the sublimit
            // first-letter resource string.
            string sublimitString = RS.SUBLIMIT_FIRST_LETTER;
            return string.Format("[{0} {1}:{2}]", sublimitString, covID, sublimitID);
        }

        private bool UKSquareYards(ABID question)
        {
            // When the square-yards variable is unavailable, an SY question is answered with 0 and
            // reported as handled. A true return means the caller should not compute the value.
            if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.SquareYardsVariable) == false &&
                question == ABID.SY)
            {
                // The cast makes _answer hold a double 0, so callers that expect a double are not
                // given a boxed int.
                _answer = (double)0;
                return true;
            }

            return false;
        }

        private bool UKNumSquares(string var)
        {
            // Same pattern for the "SQ" roofing-squares variable: 0 as a double, and true when the
            // feature is unavailable.
            if (_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.RoofingSquaresVariable) == false &&
                var != null &&
                var == "SQ")
            {
                _answer = (double)0;
                return true;
            }

            return false;
        }

        private string PrefixWithLineNum(string str, string separator, string numericFormatString = "n0")
        {
            string importStr = str;
            if (AccumSettings.ExcludeLineNumbers == false)
            {
                int lineNumber = _cachedLinTrItem.LineNumber;
                if (lineNumber > 0)
                {
                    importStr = lineNumber.ToString(numericFormatString) + _lineNumberSuffix + separator + importStr;
                }
            }

            return importStr;
        }

        /// <summary>
        /// Gets the change number from the cached dictionary. If it doesn't exist, query the pricelist
        /// and add to the cached dictionary.
        /// </summary>
        /// <param name="trItem"></param>
        /// <returns></returns>
        private int GetChangeNum(ITransferItemDoc trItem)
        {
            // The dictionary is created on first use and lives for this instance. Each session ID
            // is then resolved through the estimate data at most once.
            if (_sessionIDtoChangeNum == null) {
                _sessionIDtoChangeNum = new Dictionary<int, int>();
            }

            int changeNum;
            if (!_sessionIDtoChangeNum.TryGetValue(trItem.LastModifiedSessionID, out changeNum)) {
                changeNum = _estData.LIN_GetChangeNumFromSessionID(trItem.LastModifiedSessionID);
                _sessionIDtoChangeNum.Add(trItem.LastModifiedSessionID, changeNum);
            }

            return changeNum;
        }

        /// <summary>
        ///Gets Vendor Invoice Value From Filter
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private ABStatus GetValueFromVendorInvoice(ABPair filter)
        {
            // Handles only chains that start with a VINV_ID pair. The invoice is loaded into the
            // cache first, and the lookup's success is ignored, so an unknown ID answers from a
            // blank invoice.
            ABStatus retVal = ABStatus.NotHandled;

            if ((ABID)filter.Question.QuestionID == ABID.VINV_ID) 
            {
                string vendorInvID = filter.Answer.GetString();

                CheckCachedVendorInvDoc(vendorInvID);

                ABPair nextFilter = filter.Next;
                // As the last pair, the question reads one field of the cached invoice. An
                // unlisted question stays NotHandled.
                if (nextFilter == null) {
                    switch (QuestionID)
                    {
                        case ABID.DT_CREATE:
                            _answer = _cachedVInvDoc.InvoiceCreationDate;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.SUPPLEMENT:
                            _answer = _cachedVInvDoc.SupplementOf;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.COMPANY:
                            _answer = _cachedVInvDoc.VendorCompany;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.STORM_NUM:
                            _answer = _cachedVInvDoc.StormNumber;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.ADJUSTER_NUMBER:
                            _answer = _cachedVInvDoc.AdjusterID;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.ADJUSTER:
                            _answer = _cachedVInvDoc.AdjusterName;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.INVOICE_DT:
                            _answer = _cachedVInvDoc.InvoiceDate;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.POLICY_TYPE:
                            _answer = _cachedVInvDoc.PolicyType;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.GROSS:
                            _answer = _cachedVInvDoc.GrossLoss;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.ADJ_FEE_TYPE:
                            _answer = _cachedVInvDoc.AdjustmentFeeType;
                            retVal = ABStatus.OK;
                            break;

                        case ABID.ADJUSTMENT:
                            _answer = _cachedVInvDoc.AdjustmentFeeAmount;
                            retVal = ABStatus.OK;
                            break;
                      
                        case ABID.ADDONS:
                            _answer = _cachedVInvDoc.ServiceFees.GetAddonsSubtotal();
                            retVal = ABStatus.OK;
                            break;

                        case ABID.VENDOR_SERVICE_FEES:
                            _answer = _cachedVInvDoc.ServiceFees.GetAdminFeesSubtotal();
                            retVal = ABStatus.OK;
                            break;

                        case ABID.TOTAL:
                            double total;

                            // Each part is rounded to cents before it is added, so the total
                            // matches the printed lines. For example, fee 100, add-ons 25.5,
                            // mileage 10 × 0.5 and admin fees 12 give 142.5.
                            total = SysMath.Round(_cachedVInvDoc.AdjustmentFeeAmount, 2);
                            total += SysMath.Round(_cachedVInvDoc.ServiceFees.GetAddonsSubtotal(), 2);
                            total += SysMath.Round(_cachedVInvDoc.ServiceFees.ExtraMileageQty * _cachedVInvDoc.ServiceFees.ExtraMileagePrice, 2);
                            total += SysMath.Round(_cachedVInvDoc.ServiceFees.GetAdminFeesSubtotal(), 2);

                            _answer = total;

                            retVal = ABStatus.OK;
                            break;

                        case ABID.DT_VIEWED:
                            _answer = _cachedVInvDoc.LastViewedDate;
                            retVal = ABStatus.OK;
                            break;
                            
                        case ABID.DAILY_RATE:
                            _answer = _cachedVInvDoc.DailyRate;
                            retVal = ABStatus.OK;
                            break;
                    }
                }
                else {
                    // With more pairs after the invoice, the next question chooses the sub-handler
                    // for service fees, claim summary or roof. Any other question stays
                    // NotHandled.
                    switch ((ABID)nextFilter.Question.QuestionID) 
                    {
                        case ABID.SERVICE_FEE:
                            retVal = GetValueFromServiceFee(nextFilter);
                            break;

                        case ABID.CLAIM:
                            retVal = GetValueFromClaimSummary(nextFilter);
                            break;

                        case ABID.ROOF:
                            retVal = GetValueFromRoof(nextFilter);
                            break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the Service fee from the filter
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        /// <remarks>
        /// This method is separated from GetValueFromVendorInvoice to make it easier to parse sut elements.
        /// </remarks>
        private ABStatus GetValueFromServiceFee(ABPair filter)
        {
            // Answers only when the service-fee pair ends the chain. The fee is identified by the
            // pair's AnswerID cast to ABID, and QuestionID chooses quantity, checked state, unit
            // price or extended price. Anything else returns NotHandled.
            ABStatus retVal = ABStatus.NotHandled;

            if (filter.Next == null) {
                switch (QuestionID) 
                {
                    case ABID.QTY:
                        retVal = GetValueFromServiceFeeQty((ABID)filter.Answer.AnswerID);
                        break;

                    case ABID.IS_CHECKED:
                        retVal = GetValueFromServiceFeeChecked((ABID)filter.Answer.AnswerID);
                        break;

                    case ABID.UNIT_PRICE:
                        retVal = GetValueFromServiceFeeUnitPrice((ABID)filter.Answer.AnswerID);
                        break;

                    case ABID.EXT_PRICE:
                        retVal = GetValueFromServiceFeeExtPrice((ABID)filter.Answer.AnswerID);
                        break;
                }
            }

            return retVal;
        }
        #endregion Marked for cleanup
    }
}
