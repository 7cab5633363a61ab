/*
 * Answers lookup questions about the estimate line item currently cached in this partial class.
 * The questions cover coverages and sublimits, depreciation percentages and their display markers,
 * per-activity and per-assembly values, unit extended prices, images, notes, tags and "replaced
 * by" notes. Most handlers switch on QuestionID, write the result into the shared _answer field
 * and return an ABStatus, so callers must read _answer only after an OK status. Filters arrive as
 * ABPair chains that handlers walk through Next; an answer of "C" stands for the current item's
 * value. State shared between calls lives in the _cachedLin* fields, and GetValueFromItemNote
 * reloads the item and clears the derived caches (activity breakdowns, unit extended price)
 * whenever the line ID changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NodaTime;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;


namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Gets the Summary Doc if our attached item references one.
        /// </summary>
        /// <param name="summaryDoc">The summary document if one is referenced; otherwise null.</param>
        /// <returns>true if the attached item references a summary doc; otherwise false.</returns>
        private bool GetSummaryDocFromAttachedItem(out IItemSummaryRefDoc summaryDoc)
        {
            // The out value is set first so it is assigned even when the chain below stops early.
            // The && chain short-circuits: it finds the attachment, then its parent item, then the
            // parent's summary reference, and returns false at the first step that fails.
            summaryDoc = null;
            IItemDoc attachmentDoc;
            IGroupingDoc attachmentGroup;
            IItemDoc parentItem;
            return ((IProjectDoc)EstData.Estimate).Get(_currentItemID, out attachmentDoc, out attachmentGroup) && EstData.LIN_GetParentItemOfAttachment(attachmentDoc, attachmentGroup, out parentItem)
                && parentItem.GetSummaryRef(out summaryDoc);
        }

        // Allows any lookup to be define from the current item, including things like the coverage or taxes, with a given filter.
        private ABStatus GetValueFromItemThroughActAccum(int? covID, ABPair next, bool isUpgrade, ref ActivityBreakdown actBD)
        {
            // The breakdown is built only when the caller's ref is still null, so a caller that
            // passes the same variable back reuses it instead of rebuilding it.
            if (actBD == null)
            {
                IItemDoc dummyItem;
                IGroupingDoc group;
                // On NotFound, actBD stays null, so the next call tries the virtualizor lookup
                // again.
                if (!LaborMinimumVirtualizor.Get(_cachedLinID, out dummyItem, out group) || dummyItem == null) // substitute a new item for the real one if the real one is replaced by a labor minimum
                    return ABStatus.NotFound;
                // As a side effect, _currentGroupID is updated to the group returned with the
                // item.
                _currentGroupID = group.ID;

                // Upgrade lookups take the breakdown ProjAmounts already holds for the cached
                // item. Other lookups fill a new breakdown from the cached transfer item using the
                // current accumulation settings.
                if (isUpgrade)
                    actBD = ProjAmounts.GetItemActivityBreakdown(_cachedLinTrItemContainerWithItem);
                else
                {
                    actBD = new ActivityBreakdown();
                    actBD.FillFromTransferItem(AccumSettings, _cachedLinTrItemContainerWithItem);
                }
                // Reading index 0 forces the lazy calculation to run now. The value read is
                // discarded.
                ActivityInfo t; // cause lazy calculation
                actBD.GetByIndex(0, out t);
            }

            // When a coverage ID is supplied, the first later COVERAGE step answered "C" is
            // rewritten to that ID before the value is read, so the coverage filter applies to a
            // concrete coverage.
            if (covID.HasValue)
                SetCoverageType(covID.Value, next);

            return GetValueFromActivityBreakdown(actBD, next); // for the actBD, this is a total, but it doesn't filter down the tree
        }

        public string GetReplacedByNoteForOriginalItem(int itemID, bool descOnly)
        {
            // Builds a comma-separated list with one "quantity text" entry per replacing line. For
            // example, replacements with quantities 2 and 1 give "2 desc, 1 desc".
            StringBuilder sb = new StringBuilder();

            IReadOnlySet<int> linIDs;
            ItemReplacedByType type;
            // When the lookup returns false or a null set, nothing is appended and the method
            // returns an empty string.
            if (_estData.GetReplacedBy(itemID, out linIDs, out type) && linIDs != null)
            {
                foreach (int linID in linIDs)
                {
                    // Each replacing line is loaded into a fresh container. A line that fails to
                    // load is skipped without adding a separator.
                    var ci = _estData.CreateNewTransferContainerWithItem();
                    if (ci.Item.GetFromLinObj(ci.Container, _estData.GetGeneralDataProvider().GetTranslator(), (IProjectDoc)_estData.Estimate, linID,
                        null, ItemFlags.LinFill) == ErrorStatus.Success)
                    {
                        string catCode = ci.Item.Cat;
                        string selCode = ci.Item.Sel;

                        // The separator goes only before the second and later entries.
                        if (sb.Length > 0)
                            sb.Append(", ");

                        sb.Append(ci.Item.Qty); // we may want to change this to support fractions, etc
                        sb.Append(" ");

                        // descOnly uses the translated item description. Otherwise the translated
                        // category display is followed directly by the selection display, with no
                        // space between them.
                        if (descOnly)
                            sb.Append(Translator.ItemDescToDisplay(catCode, selCode, ci.Item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased));
                        else
                        {
                            sb.Append(Translator.CatCodeToDisplay(catCode, EstData.Estimate.EmbeddedPL.NonEnglishBased));
                            sb.Append(Translator.SelCodeToDisplay(catCode, selCode, EstData.Estimate.EmbeddedPL.NonEnglishBased));
                        }
                    }
                }
            }

            if (sb.Length > 0)
            {
                // The descOnly note names the room: the project code when the item sits in the
                // root group, otherwise the grouping description. If the grouping lookup fails,
                // the method falls through and returns an empty string even though entries were
                // collected.
                if (descOnly)
                {
                    int groupID = _estData.GetGroupingIDForItem(itemID);
                    IGroupingDoc group;
                    if (((IProjectDoc)_estData.Estimate).Get(groupID, out group))
                        return Jalterel.Core.ResourceStrings.Data.RS.REPLACED_BY_ITEMS_W_ROOM(group.ID == _estData.Estimate.RootGroup.ID ? _estData.Estimate.Info.ProjCode : GetGroupingDesc(group), sb.ToString());

                }
                else
                  return Jalterel.Core.ResourceStrings.Data.RS.REPLACED_BY_ITEMS(sb.ToString());

            }

            // Reached when no replacing line loaded, or in the descOnly case above.
            return string.Empty;
        }

        private bool GetCoverageHasFactoredItems(ICoverageDoc coverage)
        {
            // The result is true as soon as any sum item assigned to this coverage has ApplyFactor
            // set.
            foreach (ISumItemDoc item in _estData.Estimate.EmbeddedPL.SumItems.Items)
            {
                if (item.CoverageID == coverage.ID)
                {
                    if (item.ApplyFactor)
                        return true;
                }
            }

            // Permit and fee entries count only when the coverage itself applies the factor, and
            // only when the entry has that coverage's ID and an amount above zero. Zero or
            // negative amounts never count.
            foreach (IPermitFeeDoc item in _estData.Estimate.Prm.PermitsAndFees.Items)
            {
                if (coverage.ApplyFactor)
                {
                    if (item.KnownCoverageID == coverage.ID && item.Amount > 0.0)
                        return true;
                }
            }

            return false;
        }

        private ABStatus GetCoverageValueFromItem(int covID, int sublimitID)
        {
            // Handles the coverage-related questions for a known coverage and sublimit. Questions
            // outside this switch return NotHandled and leave _answer untouched.
            switch (QuestionID)
            {
                case ABID.COVERAGE:
                    _answer = covID;
                    break;
                case ABID.COVERAGE_DESC:
                    _answer = _estData.GetCovDisplayName(covID);
                    break;
                case ABID.LIMIT:
                    // For example, a single amount of 5000 and an aggregate of 25000 format as
                    // "5,000 Item / 25,000 Agg." using the current culture's N0 grouping. A
                    // missing coverage or sublimit gives an empty string with OK status.
                    ICoverageDoc cov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);
                    if (cov != null)
                    {
                        ISubLimitDoc sl = cov.SubLimits.GetByID(sublimitID);
                        if (sl != null)
                        {
                            _answer = String.Format("{0} Item / {1} Agg.", sl.SingleAmount.ToString("N0"), sl.AggregateAmount.ToString("N0"));
                            return ABStatus.OK;
                        }
                    }

                    _answer = "";
                    break;
                case ABID.FACTOR:
                    // The answer is a bool: whether this coverage is in ProjAmounts' set of
                    // factored coverages.
                    _answer = _projAmounts.FactoredCoverages.Contains(covID);
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private bool GetDepreciationAsPercent(out double depreciationPercent)
        {
            // Only regular items (TransferItemType.Item) report success; any other item type
            // returns false with 0. An item whose DeprecType matches no case still returns true
            // with 0.
            bool success = false;
            depreciationPercent = 0;

            if (_cachedLinTrItem.Type == TransferItemType.Item)
            {
                success = true;
                switch (_cachedLinTrItem.DeprecType)
                {
                    case DeprecType.Age:
                        depreciationPercent = GetDepreciationByAgeAsPercent();
                        break;
                    case DeprecType.Amount:
                        depreciationPercent = GetDepreciationByAmountAsPercent();
                        break;
                    case DeprecType.Percent:
                        depreciationPercent = GetDepreciationByPercent();
                        break;
                }
            }

            return success;
        }

        private double GetDepreciationByAgeAsPercent()
        {
            // Delegates to the shared calculation with the item's age, life expectancy, condition
            // and item maximum, plus the project maximum percent.
            return Pricelist.Calculations.Calculate.DepreciationByAgePercent(
                _cachedLinTrItem.Age,
                _cachedLinTrItem.LifeExpectancy,
                _cachedLinTrItem.DeprecCondition,
                _cachedLinTrItem.MaxDeprecPercent,
                _estData.Estimate.Prm.MaxDepPercent);
        }

        private double GetDepreciationByAmountAsPercent()
        {
            // Converts a dollar depreciation into a percent of the item total, but only when
            // GetItemTotal returns 0, which is treated here as success. For example, a
            // depreciation of 25 on a total of 200 gives 12.5. Any other return gives 0.
            double totalPrice;
            double LDepreciationPercent = 0.0;

            if (GetItemTotal(out totalPrice) == 0)
                LDepreciationPercent = (_cachedLinTrItem.Deprec / totalPrice) * 100.0;

            return LDepreciationPercent;
        }

        private double GetDepreciationByPercent()
        {
            // The cap is the project maximum, unless the item has a positive life expectancy; then
            // the cap is the lower of the project and item maximums. For example, with
            // depreciation 60, project maximum 80, item maximum 50 and life 10, the result is 50;
            // with life 0, it is 60.
            double maxPrcnt = _estData.Estimate.Prm.MaxDepPercent;

            if (SysMath.CompareDoubles(_cachedLinTrItem.LifeExpectancy, 0) > 0)
                maxPrcnt = Math.Min(_estData.Estimate.Prm.MaxDepPercent, _cachedLinTrItem.MaxDeprecPercent);

            return Math.Min(_cachedLinTrItem.Deprec, maxPrcnt);
        }

        /// <param name="depreciationNotation">Percent or $ with (possible) Depreciation Notations (^, Husk, $^, etc)</param>
        private bool GetDepreciationNotation(out string depreciationNotation)
        {
            // Uses the same item-type gate as GetDepreciationAsPercent. Amount gives the currency
            // symbol, optionally followed by "^". Age gives "^" or an empty string. Percent gives
            // "%", "%^" or an empty string.
            var success = false;
            depreciationNotation = String.Empty;

            if (_cachedLinTrItem.Type == TransferItemType.Item)
            {
                success = true;
                switch (_cachedLinTrItem.DeprecType)
                {
                    case DeprecType.Amount:
                        depreciationNotation = GetAmountDepreciationNotation();
                        break;
                    case DeprecType.Age:
                        depreciationNotation = GetAgeDepreciationNotation("^");
                        break;
                    case DeprecType.Percent:
                        depreciationNotation = GetPercentDepreciationNotation("^");
                        break;
                }
            }

            return success;
        }

        /// <summary>
        /// May add a "max depreciated" notation: "$^".
        /// </summary>
        private string GetAmountDepreciationNotation()
        {
            // The notation starts with the currency symbol of the current region, so the symbol
            // follows the machine's regional settings.
            var adjustment = RegionInfo.CurrentRegion.CurrencySymbol;

            // get total
            var trans = new ABPair(new ABQuestion((int) ABID.ACT), new ABAnswer("C"));
            // _question is swapped to UNIT_TOTAL so GetValueFromItemUnit computes the unit total
            // for the current activity ("C"). It is then restored, because QuestionID drives every
            // later switch. _answer is overwritten by this lookup and is not restored.
            var tmpQuestion = _question;

            _question = new ABQuestion((int)ABID.UNIT_TOTAL);
            var status = GetValueFromItemUnit(trans);
            _question = tmpQuestion;

            // The "^" marker is considered only when the unit total is a positive double and the
            // depreciation amount is finite.
            if (status == ABStatus.OK && _answer is double)
            {
                double total = (double)_answer;

                if (total > 0)
                {
                    double deprecAmount = _cachedLinTrItem.Deprec;

                    if (!double.IsInfinity(deprecAmount) && !double.IsNaN(deprecAmount))
                    {
                        // The dollar depreciation is taken as a percent of the unit total, which
                        // is computed at quantity 1. For example, a total of 100, a depreciation
                        // of 40 and maximums of 50 and 40 give 40 >= 40, so the currency symbol
                        // gets "^".
                        double percentOfTotal = (100.0 * _cachedLinTrItem.Deprec) / total;
                        var maxPercentDepreciated = Math.Min(_estData.Estimate.Prm.MaxDepPercent,
                            _cachedLinTrItem.MaxDeprecPercent);

                        if (SysMath.CompareDoubles(percentOfTotal, maxPercentDepreciated) >= 0)
                            adjustment += "^";
                    }
                }
            }

            return adjustment;
        }

        private string GetAgeDepreciationNotation(string max)
        {
            var adjustment = string.Empty;

            // Recomputes the age-based percent the same way GetDepreciationByAgeAsPercent does.
            // The marker is returned once that percent reaches the lower of the project and item
            // maximums.
            var deprec = Pricelist.Calculations.Calculate.DepreciationByAgePercent(
                _cachedLinTrItem.Age, _cachedLinTrItem.LifeExpectancy, _cachedLinTrItem.DeprecCondition,
                _cachedLinTrItem.MaxDeprecPercent, _estData.Estimate.Prm.MaxDepPercent);

            var maxPercentDepreciated = Math.Min(_estData.Estimate.Prm.MaxDepPercent, _cachedLinTrItem.MaxDeprecPercent);

            if (SysMath.CompareDoubles(deprec, maxPercentDepreciated) >= 0)
                adjustment = max;

            return adjustment;
        }

        /// <summary>
        /// May add a "max depreciated" notation: "%^".
        /// </summary>
        private string GetPercentDepreciationNotation(string max)
        {
            var adjustment = string.Empty;
            // The depreciation is rounded to two decimals first, so a value such as 0.004 counts
            // as none and gives an empty notation.
            if (SysMath.CompareDoubles(SysMath.Round(_cachedLinTrItem.Deprec, 2), 0) > 0)
            {
                adjustment = "%";
                var baseMaxPercentDepreciated = Math.Min(_estData.Estimate.Prm.MaxDepPercent, _cachedLinTrItem.MaxDeprecPercent);

                // With zero life expectancy, the cap is the project maximum alone, matching
                // GetDepreciationByPercent. For example, with project maximum 80 and item maximum
                // 50, a depreciation of 50 gives "%^" when life is 5 but only "%" when life is 0.
                if (SysMath.CompareDoubles(_cachedLinTrItem.LifeExpectancy, 0) == 0)
                    baseMaxPercentDepreciated = _estData.Estimate.Prm.MaxDepPercent;

                if (SysMath.CompareDoubles(_cachedLinTrItem.Deprec, baseMaxPercentDepreciated) >= 0)
                    adjustment += max;
            }

            return adjustment;
        }

        // This is relevant to both ABID.COVERAGE(_DESC) and ABID.LIMIT. COVERAGE(_DESC) may change the driver.
        private static void SetCoverageType(int covID, ABPair next)
        {
            // Walks the chain after next. Only the first COVERAGE step whose answer is "C" is
            // replaced. COVERAGE steps with explicit answers are passed over and the search goes
            // on.
            for (var item = next.Next; item != null; item = item.Next)
            {
                if (item.Question.QuestionID == (int)ABID.COVERAGE && IsSpecialCurrentAnswer(item.Answer))
                {
                    item.Answer.Answer = covID;
                    break;
                }
            }
        }

        private static void SetCoverageAndSublimit(ABPair filter, int covID, int sublimitID)
        {
            // Unlike SetCoverageType, this stops at the first COVERAGE step whatever its answer.
            // Only a "C" answer is replaced, and then the step right after it, if also answered
            // "C", receives the sublimit ID without its question being checked.
            for (var item = filter.Next; item != null; item = item.Next)
            {
                if (item.Question.QuestionID == (int)ABID.COVERAGE)
                {
                    if (IsSpecialCurrentAnswer(item.Answer))
                    {
                        item.Answer.Answer = covID;

                        var next = item.Next;
                        if (next != null && IsSpecialCurrentAnswer(next.Answer))
                            next.Answer.Answer = sublimitID;
                    }

                    break;
                }
            }
        }

        
        private static bool IsSpecialCurrentAnswer(ABAnswer answer)
        {
            // Matches "C" in any case. Non-string answers never match.
            return answer.Answer is string && string.Compare(answer.GetString(), "C", StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Retrieves a value from a filter on a cached item; although this is taking its information from the middle of the calculation, this really might not be caching as the tree would need to be recalculated
        /// each time a value is found. Although, one solution would be to keep the calculated results somehow.
        /// </summary>
        /// <param name="filter">Contains a list of questions and answers to form a filter on the ABPair tree.</param>
        /// <returns>The status of the lookup.</returns>
        private ABStatus GetValueFromItemUnit(ABPair filter)
        {
            var allActs = false;
            string act = null;

            // The activity is resolved as follows: a wildcard means all activities, "C" means the
            // cached item's own activity, and a non-string answer is rejected.
            if (filter.Answer.AllAnswers)
                allActs = true;
            else if (filter.Answer.Answer is string)
            {
                act = filter.Answer.GetString();
                if (String.Compare(act, "C", StringComparison.OrdinalIgnoreCase) == 0)
                    act = _cachedLinTrItem.Act;
            }
            else
                return ABStatus.InvalidAnswerType;

            // don't recalculate it if the item and act haven't changed
            if (_cachedLinUnitExtPrice != null)
            {
                // The cached unit price is reused only for the same key: the empty string marks an
                // all-activities calculation, and any other value is the single activity it was
                // computed for. A change of key clears the cache so it is recomputed below.
                if (allActs)
                {
                    if (_cachedLinLastUnitAct.Length > 0)
                        _cachedLinUnitExtPrice = null; // already calculated for one activity - calculate for all of them
                }
                else // still needs to calculate for specified question, even if nothing has changed
                {
                    if (_cachedLinLastUnitAct != act)
                        _cachedLinUnitExtPrice = null;
                }
            }

            // The key is recorded before computing, so the next call can compare against it.
            _cachedLinLastUnitAct = allActs ? "" : act;

            if (_cachedLinUnitExtPrice == null && _cachedLinTrItem != null)
            {
                // Quantity is forced to 1 so the extended price comes out per unit. The original
                // quantity is put back right after the calculation.
                var backupQty = _cachedLinTrItem.Qty;
                _cachedLinTrItem.Qty = 1.0;
                _cachedLinUnitExtPrice = new ExtendedPriceData();

                string homeownerForDisplay;
                // Passing a null activity asks for all activities at once.
                _cachedLinUnitExtPrice.GetFromTransferItem((ExtendedPriceCalculator)AccumSettings.ExtPriceCalc, _cachedLinTrItemContainerWithItem,
                    _estData.Estimate.Prm.UsingTaxableDefaultsPricelist, allActs ? null : act, true, true, true, true, _estData.Estimate.Prm.LaborEfficienciesTypeValue, _estData.Estimate.EmbeddedPL.CategoryForRemove, out homeownerForDisplay);

                _cachedLinTrItem.Qty = backupQty;
            }

            // If there is no cached item and nothing was cached, extPrice is null and the lookup
            // returns NotFound.
            return GetValueFromExtPrice(_cachedLinUnitExtPrice, filter);
        }

        

        private ABStatus GetValueFromExtPrice(ExtendedPriceData extPrice, ABPair filter)
        {
            if (extPrice == null)
                return ABStatus.NotFound;

            // the tree will determine what to return based on additional questions down the tree.  we shouldn't need GetValueFromItemAct for ACT
            // instead, we should be able to just use the ExtendedPrice, and look at the last question and answer of the tree to determine what to present
            var actBDCalcSumValues = new ActBDCalcSumValues();
            // The last steps of the filter choose which piece of the extended price to return. A
            // non-OK status is passed back without touching _answer.
            var lastStatus = FillActBDCalcSumValuesFromEndFilter(actBDCalcSumValues, filter);
            if (lastStatus != ABStatus.OK)
                return lastStatus;

            _answer = ProjAmounts.GetExtPricePiece(extPrice, actBDCalcSumValues);
            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemAct(ABPair filter, int itemID)
        {
            // A wildcard is rejected here because a single activity value is required.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (!(filter.Answer.Answer is string))
                return ABStatus.InvalidAnswerType;

            string act = filter.Answer.GetString();

            if (String.Compare(act, "C", StringComparison.OrdinalIgnoreCase) == 0)
                act = _cachedLinTrItem.Act;

            // "&" combines the remove ("-") and replace ("+") values for the same question. For
            // example, "-" true and "+" false give true.
            if (act == "&")
            {
                var status = GetValueFromItemAct(filter, "-", itemID);
                if (status != ABStatus.OK)
                    return status;

                // A string answer from the remove lookup cannot be combined, so the result is
                // InvalidAnswer.
                if (_answer is string)
                    return ABStatus.InvalidAnswer;

                // The first value must be kept, because the second lookup overwrites _answer.
                object remodelingValue = _answer;
                status = GetValueFromItemAct(filter, "+", itemID);
                if (status != ABStatus.OK)
                    return status;

                // The type of the second answer decides how the two combine. Bools are OR'd;
                // numbers are merged through RemAndReplUnitPrice.
                if (_answer is bool)
                    _answer = (bool)_answer || (bool)remodelingValue;
                else
                    _answer = Pricelist.Calculations.Calculate.RemAndReplUnitPrice(Convert.ToDouble(remodelingValue), Convert.ToDouble(_answer));

                return ABStatus.OK;
            }

            return GetValueFromItemAct(filter, act, itemID);
        }

        private ABStatus GetValueFromItemAct(ABPair filter, string act, int itemID)
        {
            // If the item has no such activity, the result is NotFound.
            var itemAct = _cachedLinTrItem.ItemActivities.GetByActivity(act);
            if (itemAct == null)
                return ABStatus.NotFound;

            // A further filter step is supported only for ASM_INFO, which drills into one
            // assembly. Any other next step returns NotHandled.
            var filterNext = filter.Next;
            if (filterNext != null)
            {
                switch (filterNext.Question.QuestionID)
                {
                    case (int)ABID.ASM_INFO:
                        return GetValueFromItemAsm(itemAct, _cachedLinTrContainer, filterNext);
                }

                return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                // Taxes and add-ons come from the project's distributed amounts, keyed by item ID
                // and activity, not from the cached item.
                case ABID.TAXES:
                case ABID.ADDONS:
                    {
                        var aid = _projAmounts.ItemDistributedAmounts.GetLinInfo(itemID, act);
                        _answer = GetTaxOrAddonFromItemDistributed(aid);
                        return ABStatus.OK;
                    }
                case ABID.LABOR_UNIT_PRICE:
                {
                    // Sums the unit prices of labor-component assemblies only, using the item's
                    // homeowner flag. For example, labor assemblies at 12.5 and 7.5 plus a
                    // material assembly at 30 give 20.
                    double homeownerLaborUnitPrice = 0;
                    var itemAsms = itemAct.ItemAssemblies;
                    var container = _cachedLinTrContainer;
                    foreach (var asm in itemAsms.Items)
                    {
                        if (container.Components.GetByID(asm.CmpID) is ITransferLaborComponentDoc)
                            homeownerLaborUnitPrice += asm.ComputeUnitPrice(_cachedLinTrContainer, _cachedLinTrItem.Homeowner);
                    }

                    _answer = homeownerLaborUnitPrice;
                    return ABStatus.OK;
                }
            }

            // All other questions are answered from the activity record itself.
            return GetValueFromItemAct(itemAct, _cachedLinTrContainer);
        }

        private ABStatus GetValueFromItemAct(ITransferItemActivityDoc itemAct, ITransferContainerDoc container)
        {
            // The LAB, MAT and EQU change questions pass the component type codes "L", "M" and "E"
            // to GetComponentTypePriceChanged.
            switch (QuestionID)
            {
                case ABID.PHASE:
                    _answer = itemAct.PhaseID;
                    break;
                case ABID.PRICE_CHANGED:
                    _answer = itemAct.UnitPriceModified;
                    break;
                case ABID.SC_CHANGED:
                    _answer = itemAct.SoftCostsModified;
                    break;
                case ABID.LAB_COMP_CHANGED:
                    _answer = itemAct.GetComponentTypePriceChanged(container, "L");
                    break;
                case ABID.MAT_COMP_CHANGED:
                    _answer = itemAct.GetComponentTypePriceChanged(container, "M");
                    break;
                case ABID.EQU_COMP_CHANGED:
                    _answer = itemAct.GetComponentTypePriceChanged(container, "E");
                    break;
                case ABID.ASM_COUNT:
                    _answer = itemAct.ItemAssemblies.Items.Count;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemAsm(ITransferItemActivityDoc itemAct, ITransferContainerDoc container, ABPair filter)
        {
            ABStatus status;
            // A failed filter check returns the status CheckFilter produced.
            if (!CheckFilter(filter, true, false, out status))
                return status;

            // The answer is a zero-based assembly index. ElementAtOrDefault returns null for an
            // index past the end or below zero, which gives NotFound.
            var asmNum = filter.Answer.GetInt();
            var assemblies = itemAct.ItemAssemblies.Items;
            var itemAsm = assemblies.ElementAtOrDefault(asmNum);
            if (itemAsm == null)
                return ABStatus.NotFound;

            return GetValueFromItemAsm(itemAsm, container, _cachedLinTrItem.Homeowner);
        }

        private ABStatus GetValueFromItemAsm(ITransferItemAssemblyDoc itemAsm, ITransferContainerDoc container, bool homeowner)
        {
            // The component is looked up by the assembly's component ID. Code, description and
            // support-event displays are all translated by that component's division.
            var comp = container.Components.GetByID(itemAsm.CmpID);

            switch (QuestionID)
            {
                case ABID.DIRECT:
                    _answer = itemAsm.DirectYield;
                    break;
                case ABID.SPT_EVENT_RATE:
                    // The support-event rate, code and description are all read through the
                    // container, so they depend on the same container the assembly came from.
                    _answer = itemAsm.GetSptRate(container);
                    break;
                case ABID.SPT_EVENT_CODE:
                {
                    string div = comp.GetDiv();
                    string sptCode = itemAsm.GetSptCode(container);
                    string stpCodeDisplay = Translator.SptCodeToDisplay(div, sptCode, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = stpCodeDisplay;
                    break;
                }
                case ABID.SPT_EVENT_DESC:
                {
                    string sptDesc = itemAsm.GetSptDesc(container);
                    string div = comp.GetDiv();
                    string sptCode = itemAsm.GetSptCode(container);
                    string stpDescDisplay = Translator.SptDescToDisplay(div, sptCode, sptDesc, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = stpDescDisplay;
                    break;
                }
                case ABID.DIV:
                    _answer = comp.GetDiv();
                    break;
                case ABID.CODE:
                {
                    string div = comp.GetDiv();
                    var codeDisplay = Translator.CmpCodeToDisplay(div, comp.Code, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = codeDisplay;
                    break;
                }
                case ABID.DESC:
                {
                    var div = comp.GetDiv();
                    var descDisplay = Translator.CmpDescToDisplay(div, comp.Code, comp.Desc, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = descDisplay;
                    break;
                }
                case ABID.UNIT:
                {
                    var unit = comp.Unit;
                    var unitDisplay = Translator.UnitCodeToDisplay(unit, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = unitDisplay;
                    break;
                }
                case ABID.UNIT_PRICE:
                    _answer = itemAsm.ComputeUnitPrice(container, homeowner);
                    break;
                case ABID.LAB_BASE:
                // The labor breakdown applies only to labor components. Homeowner items report 0
                // overhead and 0 burden but still report their base price. A non-labor component
                // returns NotHandled.
                case ABID.LAB_BURDEN:
                case ABID.LAB_OVERHEAD:
                    if (comp is ITransferLaborComponentDoc)
                    {
                        switch (QuestionID)
                        {
                            case ABID.LAB_BASE:
                                _answer = comp.BaseUnitPrice;
                                break;
                            case ABID.LAB_OVERHEAD:
                                _answer = homeowner ? 0.0 : comp.Markup;
                                break;
                            case ABID.LAB_BURDEN:
                                _answer = homeowner ? 0.0 : itemAsm.ComputeLabBur(container, true);
                                break;
                            default:
                                break;
                        }

                        return ABStatus.OK;
                    }
                    return ABStatus.NotHandled;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemImage(ABPair filter)
        {
            // Image lookups accept only a single, non-wildcard filter step.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Next != null)
                return ABStatus.NotHandled;

            var itemImage = _cachedLinTrItem.ItemImage;

            switch (QuestionID)
            {
                case ABID.TYPE:
                    _answer = itemImage.Type;
                    break;
                case ABID.DESC:
                    // The tokenized RTF description is converted to plain text, and the automatic
                    // image note is appended after it.
                    _answer = RtfParser.PlainTextFromRtf(TokenSerializer.ConvertRtfwTokensToString(itemImage.Desc, null)) + GetAutoNoteForImage(itemImage);
                    break;
                case ABID.IMAGE:
                    // special case
                    string imageName = itemImage.ImageReference.XssFileName;
                    // Image bytes are fetched synchronously by file name and wrapped for
                    // compression. A missing file name gives a null answer with OK status.
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        var imageData = _estData.GetAttachmentSync(imageName);
                        _answer = new ABLargeObject(ABLargeObjectType.ImageToCompress, imageData);
                    }
                    else
                        _answer = null;
                    break;
                case ABID.DT_TAKEN:
                    _answer = itemImage.DateTaken;
                    break;
                case ABID.TAKEN_BY:
                    _answer = itemImage.TakenBy;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemNote(ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Next != null)
                return ABStatus.NotHandled;

            // Only LIN_NOTE is handled, and its answer is a line ID. When that ID differs from the
            // cached one, the item is reloaded and all derived caches are cleared so they are
            // rebuilt for the new line.
            if (QuestionID == ABID.LIN_NOTE)
            {
                var linID = filter.Answer.GetInt();

                if (_cachedLinID != linID)
                {
                    _cachedLinID = linID;
                    _cachedLinTrItemContainerWithItem = _estData.CreateNewTransferContainerWithItem();
                    _cachedLinTrItem.GetFromLinObj(_cachedLinTrContainer, _estData.GetGeneralDataProvider().GetTranslator(), (IProjectDoc)_estData.Estimate, linID, null, ItemFlags.LinFill);
                    _cachedLinActBD = null;
                    _cachedLinUnitExtPrice = null;
                    _cachedUpgradeLinActBD = null;
                }


                // Lines that are not notes return NotFound. Note text is expanded for the line and
                // then converted to RTF.
                if (_cachedLinTrItem.Type == TransferItemType.Note)
                {
                    var note = _estData.ExpandNote(_cachedLinTrItem.ItemNote.Text, linID);
                    _answer = RtfConvert.MleAndHtmlToRtf(note);
                    return ABStatus.OK;
                }

                return ABStatus.NotFound;
            }

            return ABStatus.NotHandled;
        }

        // This will be easier with a two way relationship.  It can still be expensive at the moment - because judging by the title, it may search for everything, not just the tags for the current item
        private ABStatus GetValueFromTag(ABPair filter)
        {
            // A null filter or a non-string answer gives NotHandled rather than an error.
            if (filter == null)
                return ABStatus.NotHandled;
            if (!(filter.Answer.Answer is string))
                return ABStatus.NotHandled;

            var tagName = filter.Answer.GetString();
            Tag tag;
            // The tag is looked up by name on the cached item; a missing tag gives NotFound.
            if (tagName != null && _cachedLinTrItem.Tags.GetTagByName(tagName, out tag))
            {
                switch (tag.Type)
                {
                    // Date tags show the short date, and DateTime tags also append the short time,
                    // both in the current culture.
                    case TagTypeEnum.Date:
                    case TagTypeEnum.DateTime:
                        var dateTime = tag.GetValueDateTime();
                        var dateTimeStr = dateTime.ToShortDateString();
                        if (tag.Type == TagTypeEnum.DateTime)
                            dateTimeStr += " " + dateTime.ToShortTimeString();
                        _answer = dateTimeStr;
                        break;
                    case TagTypeEnum.Number:
                        // Numbers are formatted with ToString() in the current culture. Any other
                        // tag type returns its raw string value.
                        var num = tag.GetValueNumber();
                        _answer = num.ToString();
                        break;
                    default:
                        _answer = tag.GetValueString();
                        break;
                }

                return ABStatus.OK;
            }

            return ABStatus.NotFound;
        }
    }
}
