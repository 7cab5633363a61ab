/*
 * Answers report questions about the currently cached line item and its related data: replacement
 * notes, coverage and sublimit values, depreciation percentages and notation marks, activity and
 * assembly values, images, notes, tags and flag strings. Most answers are computed from the cached
 * transfer item in _cachedLinTrItem, and some also use the estimate data (_estData) and project
 * amounts (_projAmounts). Each answering method writes its result into the shared _answer field
 * and returns an ABStatus, with NotHandled meaning the question belongs elsewhere. Filters arrive
 * as linked ABPair chains that the methods walk through Next, and a "C" string answer stands for
 * the current item's own value. GetValueFromItemNote can switch the cached line and clear the
 * derived caches, so methods that read _cachedLinTrItem depend on which line was loaded last.
 */
using System;
using System.Text;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Core.Rpt.Data;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.Rpt.ProjAB
{
    #region ProjAB

    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Chains three lookups with short-circuit &amp;&amp;: load the current item, find the
        /// parent item it is attached to, then read that parent's summary reference. The first
        /// failing step ends the chain and returns false.
        /// </summary>
        private bool GetSummaryDocFromAttachedItem(out ItemSummaryRefDoc summaryDoc)
        {
            ItemDoc itemDoc = null;
            // The out parameter must be assigned on every path, so callers see null whenever the
            // chain stops before GetSummaryRef runs.
            summaryDoc = null;

            return (this._estData.Get(this._currentItemID, out itemDoc)
                    && this._estData.LIN_GetParentItemOfAttachment(itemDoc, out ItemDoc parentItem)
                    && parentItem.GetSummaryRef(out summaryDoc));
        }
        
        /// <summary>
        /// Gets the value from the item through the activity accumulator.
        /// </summary>
        /// <param name="next">The next.</param>
        /// <param name="actBD">The act BD.</param>
        /// <returns></returns>
        private ABStatus GetValueFromItemThroughActAccum(int? covID, ABPair next, bool isUpgrade, ref ActivityBreakdown actBD)
        {
            // If there is no cached ActivityBreakdown
            if(actBD == null)
            {
                // Reached only when the caller passed no breakdown. A non-null actBD is reused as
                // is, which also skips the item lookup and leaves _currentGroupID unchanged.
                ItemDoc parentItemDoc = null;

                // Get cached item
                if (!this.LaborMinimumVirtualizor.Get(this._cachedLinID, out parentItemDoc) || parentItemDoc == null)
                {
                    // actBD stays null here, so the next call with the same ref variable tries the
                    // lookup again.
                    return ABStatus.NotFound;
                }
                else 
                {
                    // Recalculate activity break down
                    // and update currently cached row
                    this._currentGroupID = parentItemDoc.GrpID;

                    // For upgrades use the pre-calculated activity breakdown values
                    if (isUpgrade) 
                    {
                        // Upgrades take the breakdown already computed in _projAmounts for the
                        // cached transfer item instead of rebuilding it.
                        actBD = this._projAmounts.GetItemActivityBreakdown(this._cachedLinTrItem);
                    }
                    else
                    {
                        // Non-upgrades build a fresh breakdown from the cached transfer item and
                        // the accumulation settings. Because actBD is passed by ref, the caller
                        // keeps it and can pass it back to avoid this work on later questions.
                        actBD = new ActivityBreakdown();
                        actBD.FillFromTransferItem(this._accumSettings, this._cachedLinTrItem);
                    }
                }

            }
            // Runs on every call, including when actBD was cached, so that the first "C"
            // coverage-type placeholder further down the chain is replaced before the breakdown is
            // evaluated.
            if (covID.HasValue) SetCoverageType(covID.Value, next);
            // Calulate the value using act accum
            return GetValueFromActivityBreakdown(actBD, next);
        }
        /// <summary>
        /// Get replaced/replaced by note
        /// </summary>
        /// <param name="itemID"> </param>
        /// <returns></returns>
        [NotNull]
        public string GetReplacedByNoteForOriginalItem(int itemID, bool descOnly)
        {
            // Collects one "qty code" or "qty description" entry per replacing item, then wraps
            // the list in a localized sentence.
            var sb = new StringBuilder();

            // Populate the note
            IDRefList itemIDList;
            ItemReplacedByType replacedByType;
            // The list is used only when the lookup succeeds and returns a non-null list.
            // Otherwise sb stays empty and the method returns string.Empty. The replacedByType
            // value is not used further here.
            if (this._estData.QuickLookup.GetReplacedBy(itemID, out itemIDList, out replacedByType) && itemIDList != null)
            {
                var count = itemIDList.Count;

                for (var i = 0; i < count; i++)
                {
                    var replacedByItemID = itemIDList[i];

                    // A fresh transfer item is loaded for each replacing ID. IDs that fail to load
                    // are skipped and add neither text nor a separator.
                    var item = TransferItemDoc.Create();
                    if (item.GetFromLinObj(this._estData, replacedByItemID) == ErrorStatus.Success)
                    {
                        var replacedByCat = item.Cat;
                        var replacedBySel = item.Sel;

                        // The separator goes only before the second and later entries, so two
                        // replacements give "2 X, 1 Y".
                        if (sb.Length > 0)
                            sb.Append(", ");

                        sb.Append(item.Qty);
                        sb.Append(" ");

                        if (descOnly)
                        {
                            sb.Append(this.Translator.ItemDescToDisplay(replacedByCat, replacedBySel, item.Desc));
                        }
                        else
                        {
                            // Category and selection display codes are appended back to back, with
                            // no space between them.
                            sb.Append(this.Translator.CatCodeToDisplay(replacedByCat));
                            sb.Append(this.Translator.SelCodeToDisplay(replacedByCat, replacedBySel));
                        }
                    }
                }
            }

            if (sb.Length > 0)
            {
                // In description mode the sentence needs the item's group, so if the group cannot
                // be loaded the collected text is dropped and string.Empty is returned.
                if (descOnly)
                {
                    // Group names are only applicable for Room answers
                    var groupID = this._estData.GetGroupingIDForItem(itemID);
                    var group = null as GroupingDoc;
                    if (this._estData.Get(groupID, out group))
                    {
                        // The root group is named by the project code, and any other group by its
                        // grouping description.
                        var itemCategory = group.ID == this._estData.RootGroup.ID ? this._estData.Info.ProjCode : GetGroupingDesc(group);
                        // Replaced by [qty cat sel]s in/for [location] (Room)
                        return RS.REPLACED_BY_ITEMS_W_ROOM(itemCategory, sb.ToString());
                    }
                }
                else
                {
                    // Replaced by Yrd C FENC-DM and 1 Yrd Lb DEMO - FENC
                    return RS.REPLACED_BY_ITEMS(sb.ToString());
                }
            }

            // Reached when no replacement loaded, or when description mode could not resolve a
            // group.
            return string.Empty;
        }
        #region cover

        /// <summary>
        /// Answers coverage questions for the given coverage and sublimit IDs by writing _answer.
        /// Questions it does not know return NotHandled so another handler can try.
        /// </summary>
        private ABStatus GetCoverageValueFromItem(int covID, int sublimitID)
        {
            switch (QuestionID)
            {
                // Coverage Type
                case ABID.COVERAGE:
                    _answer = covID;
                    break;

                // Coverage display name
                case ABID.COVERAGE_DESC:
                    _answer = this._estData.GetCovDisplayName(covID);
                    break;

                // Coverage Amount
                case ABID.LIMIT:
                    CoverageDoc covDoc;
                    SubLimitDoc subLimitDoc;
                    // Both the coverage and its sublimit must exist. The sublimit is looked up
                    // only inside the found coverage.
                    if (this._estData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out covDoc) &&
                        covDoc.SubLimits.GetByID(sublimitID, out subLimitDoc))
                    {
                        // "N0" adds group separators and drops decimals. For example, single 25000
                        // and aggregate 50000 give "25,000 Item / 50,000 Agg." in a culture that
                        // uses commas. The words "Item" and "Agg." are literal text.
                        _answer = string.Format("{0} Item / {1} Agg.", subLimitDoc.SingleAmount.ToString("N0"), subLimitDoc.AggregateAmount.ToString("N0"));
                    }
                    else
                    {
                        // A missing coverage or sublimit still returns OK, with an empty answer.
                        _answer = "";
                    }
                    break;

                // Factored coverage
                case ABID.FACTOR:
                    // The answer is a bool telling whether this coverage is in the factored set.
                    _answer = this._projAmounts.FactoredCoverages.Contains(covID);
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        #endregion

        /// <summary>
        /// Returns true only for Building items. The percent stays 0 for other item types and for
        /// any depreciation type outside the three cases below.
        /// </summary>
        private bool GetDepreciationAsPercent(out double depreciationPercent)
        {
            var isBuildingOrExtension = false;
            depreciationPercent = 0;

            if (this._cachedLinTrItem.Type == ItemType.Building)
            {

                isBuildingOrExtension = true;
                switch (this._cachedLinTrItem.DeprecType)
                {
                    case DeprecType.Age:
                        depreciationPercent = this.GetDepreciationByAgeAsPercent();
                        break;

                    case DeprecType.Amount:
                        depreciationPercent = this.GetDepreciationByAmountAsPercent();
                        break;

                    case DeprecType.Percent:
                        depreciationPercent = this.GetDepreciationByPercent();
                        break;
                }
            }

            return isBuildingOrExtension;
        }

        private double GetDepreciationByAgeAsPercent()
        {
            // Passes the item's age, life expectancy, use, item maximum and the system maximum to
            // the shared age calculation. GetAgeDepreciationNotation repeats this same call.
            return Calculate.DepreciationByAgePercent(this._cachedLinTrItem.Age,
                    this._cachedLinTrItem.GetLifeExpectancy(),
                    this._cachedLinTrItem.DeprecUse,
                    this._cachedLinTrItem.MaxDeprecPercent,
                    this._estData.Prm.MaxDepPercent);
        }

        private double GetDepreciationByAmountAsPercent()
        {
            // Gets the item total, if there is no error (the above calc uses cached values)
            double temp;
            var depreciationPercent = 0.0;
            // The percent is depreciation amount over item total times 100. For example, 50 over
            // 200 gives 25. If GetItemTotal does not return OK, 0 is returned.
            if (GetItemTotal(out temp) == ABStatus.OK)
            {
                depreciationPercent = (this._cachedLinTrItem.Deprec / temp) * 100;
            }
            return depreciationPercent;
        }

        private double GetDepreciationByPercent()
        {
            // The system maximum is the cap, narrowed to the item's own maximum only when life
            // expectancy is above zero. For example, with system 80, item 60 and depreciation 70,
            // the result is 60 when life is 10 and 70 when life is 0.
            var maxDepreciationPercent = this._estData.Prm.MaxDepPercent;

            if (SysMath.CompareDoubles(this._cachedLinTrItem.GetLifeExpectancy(), 0) > 0)
            {
                maxDepreciationPercent = Math.Min(this._estData.Prm.MaxDepPercent, this._cachedLinTrItem.MaxDeprecPercent);
            }
            return Math.Min(this._cachedLinTrItem.Deprec, maxDepreciationPercent);
        }

        /// <summary>
        /// Uses the same Building-only gate as GetDepreciationAsPercent. It builds a text mark per
        /// depreciation type, and "^" is the mark for reaching the cap in the age and percent
        /// cases.
        /// </summary>
        private bool GetDepreciationNotation(out string depreciationNotation)
        {
            var isBuildingOrAddition = false;
            depreciationNotation = string.Empty;

            if (this._cachedLinTrItem.Type == ItemType.Building)
            {
                isBuildingOrAddition = true;
                switch (this._cachedLinTrItem.DeprecType)
                {
                    case DeprecType.Amount:
                        depreciationNotation = this.GetAmountDepreciationNotation();
                        break;

                    case DeprecType.Age:
                        depreciationNotation = this.GetAgeDepreciationNotation("^");
                        break;

                    case DeprecType.Percent:
                        depreciationNotation = this.GetPercentDepreciationNotation("^");
                        break;
                }
            }
            return isBuildingOrAddition;
        }

        /// <summary>
        /// 17222: Include caret when depr by amt is greater than absolute System of Administration depr percentage, even if deprec by age or depr type is used
        /// <para>For depr type by amount, computes the percentage to compare with the minimum of item max depr percent and Admin's settings.  
        /// If the percentage is greater than or equal, returns "^"</para>
        /// </summary>
        /// <returns></returns>
        private string GetAmountDepreciationNotation()
        {
            // The mark starts with the current region's currency symbol, which comes from the
            // machine's region settings, not from the estimate. "^" is appended when the
            // depreciation reaches the cap.
            var depreciationNotation = System.Globalization.RegionInfo.CurrentRegion.CurrencySymbol;  // Start with the actual currency symbol

            // Remember question
            var linQuestion = this._question;

            // This is expensive, because we don't cache this value
            // Requesting question ExtPrice, so that it is calculated
            this._question = new ABQuestion((int)ABID.linep);
            // _question is swapped to linep for the duration of this call, and the filter's "C"
            // answer means the cached item's own activity. The call also overwrites _answer and
            // refreshes the unit extended-price cache as side effects.
            var status = this.GetValueFromItemUnit(new ABPair(new ABQuestion((int)ABID.ACT), new ABAnswer("C")));

            // Restore question
            this._question = linQuestion;

            // The unit lookup prices the item at quantity 1, so extPrice here is a unit price. The
            // check requires a successful lookup that produced a double.
            if (status == ABStatus.OK && this._answer is double)
            {
                var extPrice = (double)this._answer;
                var depreciation = this._cachedLinTrItem.Deprec;
                // A zero or negative price would make the ratio meaningless, and a NaN or infinite
                // depreciation would make it undefined. In those cases the mark stays as the
                // currency symbol alone.
                if (extPrice > 0 && !double.IsInfinity(depreciation) && !double.IsNaN(depreciation))
                {
                    var depreciationPercent = (100 * this._cachedLinTrItem.Deprec / extPrice);
                    var maxDepreciationPercent = Math.Min(this._estData.Prm.MaxDepPercent, this._cachedLinTrItem.MaxDeprecPercent);
                    // For example, depreciation 30 on a unit price of 100 is 30%. Against caps of
                    // 80 and 25 the limit is 25, so the result is the currency symbol followed by
                    // "^".
                    if (SysMath.CompareDoubles(depreciationPercent, maxDepreciationPercent) >= 0)
                    {
                        depreciationNotation += "^";
                    }
                }
            }

            return depreciationNotation;
        }

        /// <summary>
        /// Recomputes the age-based percent and returns the given mark when it reaches the smaller
        /// of the system and item maximums. Otherwise it returns an empty string. Unlike the
        /// percent case, life expectancy is not checked here.
        /// </summary>
        private string GetAgeDepreciationNotation(string max)
        {
            var depreciationNotation = string.Empty;
            var depreciationPercent = Calculate.DepreciationByAgePercent(this._cachedLinTrItem.Age,
                                                                     this._cachedLinTrItem.GetLifeExpectancy(),
                                                                     this._cachedLinTrItem.DeprecUse,
                                                                     this._cachedLinTrItem.MaxDeprecPercent,
                                                                     this._estData.Prm.MaxDepPercent);

            // Gets the maximum allowable depreciation
            var maxDepreciationPercent = Math.Min(this._estData.Prm.MaxDepPercent, this._cachedLinTrItem.MaxDeprecPercent);

            // Checks if we met the maximum
            if (SysMath.CompareDoubles(depreciationPercent, maxDepreciationPercent) >= 0)
            {
                depreciationNotation = max;
            }

            return depreciationNotation;
        }

        private string GetPercentDepreciationNotation(string max)
        {
            var depreciationNotation = string.Empty;
            // Depreciation is rounded to two decimals first, so a value that rounds to 0.00 gets
            // no mark at all, not even "%".
            if (SysMath.CompareDoubles(SysMath.Round(this._cachedLinTrItem.Deprec, 2), 0) > 0)
            {
                depreciationNotation = "%";

                // Gets the maximum allowable depreciation
                var maxDepreciationPercent = Math.Min(this._estData.Prm.MaxDepPercent, this._cachedLinTrItem.MaxDeprecPercent);

                // If the life expectancy of the line item is zero
                // the maximum allowable depreciation is set to the system administration repair settings
                if (SysMath.CompareDoubles(this._cachedLinTrItem.GetLifeExpectancy(), 0) == 0)
                {
                    maxDepreciationPercent = this._estData.Prm.MaxDepPercent;
                }

                // Checks if we met the maximum
                if (SysMath.CompareDoubles(this._cachedLinTrItem.Deprec, maxDepreciationPercent) >= 0)
                {
                    depreciationNotation += max;
                }
            }
            return depreciationNotation;
        }

        #region Coverage and sublimit filter-source helpers

        /// <summary>
        /// Starts from next.Next, skipping next itself, and overwrites only the first covgTypeID
        /// pair whose answer is still the "C" placeholder. The chain is changed in place, so after
        /// the first call there is no placeholder left and a later call with another covID changes
        /// nothing.
        /// </summary>
        private static void SetCoverageType(int covID, [NotNull] ABPair next)
        {
            var nextNext = next.Next;
            while (nextNext != null)
            {
                // Replace the current coverage placeholder with the actual coverage type.
                if (nextNext.Question.QuestionID == (int)ABID.covgTypeID && IsSpecialCurrentAnswer(nextNext.Answer))
                {
                    nextNext.Answer.Answer = covID;
                    break;
                }
                nextNext = nextNext.Next;
            }
        }

        /// <summary>
        /// Stops at the first covgTypeID pair whether or not it is a placeholder. If it is one, the
        /// coverage ID goes there and the sublimit ID goes into the immediately following pair when
        /// that pair is also "C", whatever its question is.
        /// </summary>
        private static void SetCoverageAndSublimit([NotNull] ABPair filter, int covID, int sublimitID)
        {
            var curr = filter.Next;
            while (curr != null)
            {
                if (curr.Question.QuestionID == (int)ABID.covgTypeID)
                {
                    if (IsSpecialCurrentAnswer(curr.Answer))
                    {
                        curr.Answer.Answer = covID;
                        var currNext = curr.Next;
                        if (currNext != null && IsSpecialCurrentAnswer(currNext.Answer))
                        {
                            currNext.Answer.Answer = sublimitID;
                        }
                    }
                    break;
                }
                curr = curr.Next;
            }
        }

        private static bool IsSpecialCurrentAnswer([NotNull] ABAnswer answer)
        {
            // Only a string answer equal to "C", ignoring case, counts as a placeholder. Values
            // already substituted as ints never match.
            return answer.Answer is string && String.Compare(answer.GetString(), "C", true) == 0;
        }

        #endregion


        #region item

        #region act

        /// <summary>
        /// Computes the cached item's extended price at quantity 1 for one activity or for all of
        /// them. The result is cached in _cachedLinUnitExtPrice, keyed by _cachedLinLastUnitAct,
        /// where "" means all activities.
        /// </summary>
        private ABStatus GetValueFromItemUnit([NotNull] ABPair filter)
        {
            // Get the unit or set the EOE flag
            var allAnswers = false;
            string unitStr = null;
            // A wildcard takes precedence over a concrete answer. Answers that are neither
            // wildcard nor string are rejected.
            if (filter.Answer.AllAnswers)
            {
                allAnswers = true;
            }
            else if (filter.Answer.Answer is string)
            {
                unitStr = filter.Answer.GetString();
                if (String.Compare(unitStr, "C", true) == 0)
                {
                    // "C" resolves to the cached item's own activity.
                    unitStr = this._cachedLinTrItem.Act;
                }
            }
            else
            {
                return ABStatus.InvalidAnswerType;
            }

            // Recalculate on act changes
            if (this._cachedLinUnitExtPrice != null)
            {
                // All activities pieces are cached as one
                if (allAnswers)
                {
                    // Don't recalculate if already recalculated
                    if (this._cachedLinLastUnitAct.Length > 0)
                    {
                        this._cachedLinUnitExtPrice = null;
                    }
                }
                else if (this._cachedLinLastUnitAct != unitStr)
                {
                    this._cachedLinUnitExtPrice = null;
                }
            }

            // Mark as recalculated
            this._cachedLinLastUnitAct = allAnswers ? "" : unitStr;

            // Recalculate if data is outdated
            if (this._cachedLinUnitExtPrice == null && this._cachedLinTrItem != null)
            {
                // Quantity is forced to 1 so the price is per unit. It is restored afterwards
                // because other answers read the same shared item.
                var temp = this._cachedLinTrItem.Qty;
                this._cachedLinTrItem.Qty = 1;

                string calcInfo = null;
                this._cachedLinUnitExtPrice = new ExtendedPriceData();
                // A null activity asks for the price across all activities. The calculation info
                // text is not used.
                this._cachedLinUnitExtPrice.GetFromTransferItem(this._accumSettings.ExtPriceCalc, this._cachedLinTrItem,
                                   this._estData.Prm.UsingTaxableDefaultsPricelist, allAnswers ? null : unitStr,
                                   true, true, true, true, this._estData.LaborEfficienciesType, out calcInfo);

                this._cachedLinTrItem.Qty = temp;
            }

            // Get answer from cached extended prices
            return this.GetValueFromExtPrice(this._cachedLinUnitExtPrice, filter);
        }

        /// <summary>
        /// Turns the end of the filter chain into sum-value selectors and extracts that piece of
        /// the price. A filter error is returned unchanged and leaves _answer untouched.
        /// </summary>
        private ABStatus GetValueFromExtPrice(ExtendedPriceData extPrice, [NotNull] ABPair filter)
        {
            if (extPrice == null)
            {
                return ABStatus.NotFound;
            }

            var values = new ActBDCalcSumValues();
            var status = this.FillActBDCalcSumValuesFromEndFilter(values, filter);
            if (status != ABStatus.OK)
            {
                return status;
            }

            this._answer = ProjAmounts.GetExtPricePiece(extPrice, values);
            return ABStatus.OK;
        }

        /// <summary>
        /// Resolves the requested activity ("C" meaning the cached item's own) before delegating to
        /// the string overload. Wildcards and non-string answers are rejected.
        /// </summary>
        private ABStatus GetValueFromItemAct([NotNull] ABPair filter, int itemID)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }

            var act = filter.Answer.GetString();
            if (String.Compare(act, "C", true) == 0)
            {
                act = this._cachedLinTrItem.Act;
            }

            // The "-" part is read first and the "+" part second, and a string result from the
            // first is rejected. Bool results are ORed, so true and false give true. Numbers are
            // combined by RemAndReplUnitPrice(minus, plus).
            if (act == "&")
            {
                // We have to get both answers, subtract and add them together, in that order, to preserve text
                var status = this.GetValueFromItemAct(filter, "-", itemID);
                if (status != ABStatus.OK)
                {
                    return status;
                }

                if (this._answer is string)
                {
                    return ABStatus.InvalidAnswerType;
                }

                var qty1 = this._answer;
                status = this.GetValueFromItemAct(filter, "+", itemID);
                if (status != ABStatus.OK)
                {
                    return status;
                }

                if (this._answer is bool)
                {
                    this._answer = (bool)this._answer || (bool)qty1;
                }
                else
                {
                    this._answer = Ixrerio.Busi.Monetary.Calculate.RemAndReplUnitPrice((double)qty1, (double)this._answer);
                }
                return ABStatus.OK;
            }

            return this.GetValueFromItemAct(filter, act, itemID);
        }

        /// <summary>
        /// Finds the named activity on the cached item. A further pair in the filter is allowed
        /// only for ASM_INFO. Otherwise it answers by question, falling back to the
        /// activity-property overload.
        /// </summary>
        private ABStatus GetValueFromItemAct([NotNull] ABPair filter, [NotNull] string act, int itemID)
        {
            TransferItemActivityDoc itemActDoc;
            if (!this._cachedLinTrItem.ItemActivities.Get(act, out itemActDoc) || itemActDoc == null)
            {
                return ABStatus.NotFound;
            }

            var next = filter.Next;
            if (next != null)
            {
                var nextAvid = (ABID)next.Question.QuestionID;
                switch (nextAvid)
                {
                    // sbsr
                    case ABID.ASM_INFO:
                        return this.GetValueFromItemAsm(itemActDoc, next);

                    default:
                        return ABStatus.NotHandled;
                }
            }
            
            var avid = this.QuestionID;

            switch (avid)
            {
                // +tp (+tax); +dn (+discount)... etc.
                case ABID.linpl:
                    // Reads the distributed tax or add-on for this item and activity from the
                    // project amounts. linpl and linpta are answered the same way.
                    var itemAct = this._projAmounts.ItemDistributedAmounts.GetLinInfo(itemID, act);

                    this._answer = this.GetTaxOrAddonFromItemDistributed(itemAct);


                    return ABStatus.OK;

                // sbss
                case ABID.sbsamt:
                    // Sums unit prices only for L and H division components, honoring the
                    // homeowner flag. An activity without assemblies gives 0.0.
                    var sum = 0.0;
                    var asms = itemActDoc.ItemAssemblies;
                    TransferItemAssemblyDoc iasm;
                    if (asms.GetFirst(out iasm)) // Cycle through all assemblies
                    {
                        do
                        {
                            var comp = iasm.Component;

                            // Get only Extra labor for OT
                            if (comp.Div == ComDiv.L || comp.Div == ComDiv.H)
                            {
                                sum += iasm.ComputeUnitPrice(this._cachedLinTrItem.Homeowner);
                            }

                        } while (asms.GetNext(ref iasm));
                    }
                    this._answer = sum;
                    return ABStatus.OK;

                case ABID.linpta:
                    itemAct = this._projAmounts.ItemDistributedAmounts.GetLinInfo(itemID, act);
                    this._answer = this.GetTaxOrAddonFromItemDistributed(itemAct);
                    return ABStatus.OK;

                default:
                    return this.GetValueFromItemAct(itemActDoc);
            }
        }

        /// <summary>
        /// Answers plain activity properties: a phase ID, bool modified flags, and the assembly
        /// count for aqty.
        /// </summary>
        private ABStatus GetValueFromItemAct([NotNull] TransferItemActivityDoc itemAct)
        {
            switch (this.QuestionID)
            {
                // Activity Type
                case ABID.linat:
                    this._answer = itemAct.PhaseID;
                    break;

                // Unit Price Modified
                case ABID.linup:
                    this._answer = itemAct.UnitPriceModified;
                    break;

                // Soft Costs Modified
                case ABID.linsc:
                    this._answer = itemAct.SoftCostsModified;
                    break;

                // Activity has assemblies with material component type that has price modified
                case ABID.linpcm:
                    this._answer = itemAct.GetComponentTypePriceChanged(ComDiv.M);
                    break;

                // Activity has assemblies with equipment component type that has price modified
                case ABID.linpce:
                    this._answer = itemAct.GetComponentTypePriceChanged(ComDiv.E);
                    break;

                // Activity has assemblies with labor component type that has price modified
                case ABID.linpcl:
                    this._answer = itemAct.GetComponentTypePriceChanged(ComDiv.L);
                    break;

                // The number of assemblies
                case ABID.aqty:
                    this._answer = itemAct.ItemAssemblies.Count;
                    break;

                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        private ABStatus GetValueFromItemAsm([NotNull] TransferItemActivityDoc itemAct, [NotNull] ABPair filter)
        {
            ABStatus code;
            if (!CheckFilter(filter, true, false, out code))
            {
                return code;
            }
            // The filter answer is read as an integer position into the activity's assemblies, and
            // a null entry gives NotFound.
            var nth = filter.Answer.GetInt();
            
            var itemAsms = itemAct.ItemAssemblies;
            var itemAsm = itemAsms[nth];
            if (itemAsm == null)
            {
                return ABStatus.NotFound;
            }

            return this.GetValueFromItemAsm(itemAsm, this._cachedLinTrItem.Homeowner);
        }


        /// <summary>
        /// Answers assembly and component values. Base, markup and labor burden apply only to L and
        /// H division components, and any other division returns Error. The homeowner flag zeroes
        /// markup and labor burden but not base.
        /// </summary>
        private ABStatus GetValueFromItemAsm([NotNull] TransferItemAssemblyDoc itemAsm, bool homeowner)
        {
            switch (this.QuestionID)
            {
                // Assembly code
                case ABID.cmpcode:
                    string code = this.Translator.SptCodeToDisplay(itemAsm.Component.Div, itemAsm.GetSptCode());
                    this._answer = code;
                    break;
                // Assembly Desc
                case ABID.cmpdesc:
                    string desc = this.Translator.SptDescToDisplay(itemAsm.Component.Div, itemAsm.GetSptCode(), itemAsm.GetSptDesc());
                    this._answer = desc;
                    break;

                // Component code
                case ABID.itcode:
                    string cmpCode = this.Translator.CmpCodeToDisplay(itemAsm.Component.Div, itemAsm.Component.Code);
                    this._answer = cmpCode;
                    break;

                // Component description
                case ABID.itdscn:
                    string cmpDesc = this.Translator.CmpDescToDisplay(itemAsm.Component.Div, itemAsm.Component.Code, itemAsm.Component.Desc);
                    this._answer = cmpDesc;
                    break;

                // Assembly unit cost
                case ABID.cmpuc:
                    this._answer = itemAsm.ComputeUnitPrice(homeowner);
                    break;

                // Direct yield for extraction
                case ABID.aptt:
                    this._answer = itemAsm.DirectYield;
                    break;

                // Waste/Shrinkage percentage
                case ABID.cmpwsp:
                    this._answer = itemAsm.GetSptRate();
                    break;

                // Component type
                case ABID.cmpdiv:
                    this._answer = itemAsm.Component.Div;
                    break;

                // Assembly unit
                case ABID.cmpunit:
                    string unit = itemAsm.Component.Unit;
                    unit = this.Translator.UnitCodeToDisplay(unit);
                    this._answer = unit;
                    break;

                // Assembly Base
                case ABID.cmpbase:
                    // Get extra labor only for O&P
                    var compDoc = itemAsm.Component;
                    if (compDoc.Div == ComDiv.L || compDoc.Div == ComDiv.H)
                    {
                        this._answer = compDoc.Base;
                    }
                    else
                    {
                        return ABStatus.Error;
                    }
                    break;

                // Assembly Markup
                case ABID.cmpmarkup:
                    // Get extra labor only for O&P
                    compDoc = itemAsm.Component;
                    if (compDoc.Div == ComDiv.L || compDoc.Div == ComDiv.H)
                    {
                        this._answer = homeowner ? 0 : compDoc.Markup;
                    }
                    else
                    {
                        return ABStatus.Error;
                    }
                    break;

                // Assembly labor
                case ABID.cmplabor:
                    compDoc = itemAsm.Component;
                    // Get extra labor only for O&P
                    if (compDoc.Div == ComDiv.L || compDoc.Div == ComDiv.H)
                    {
                        this._answer = homeowner ? 0 : itemAsm.ComputeLabBur();
                    }
                    else
                    {
                        return ABStatus.Error;
                    }
                    break;

                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        #endregion

        #region img

        /// <summary>
        /// Reads the cached item's image. Wildcards and any further filter pairs are refused.
        /// </summary>
        private ABStatus GetValueFromItemImage([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            var next = filter.Next;
            if (next != null)
            {
                return ABStatus.Error;
            }
            
            var img = this._cachedLinTrItem.ItemImage;

            switch (QuestionID)
            {
                // Image type
                case ABID.TYPE:
                    this._answer = img.Type;
                    break;

                // Image description
                case ABID.itdscn:
                    // The description is stored as RTF with tokens. The tokens are converted to
                    // text first, then the RTF is reduced to plain text.
                    this._answer = RtfParser.PlainTextFromRtf(TokenSerializer.ConvertRtfwTokensToString(img.Desc, null));
                    break;

                //image
                case ABID.img:
                    // An empty image file name gives a null answer but still returns OK. Otherwise
                    // the attachment bytes are fetched synchronously and wrapped as a large object
                    // marked for compression.
                    string sourceString = img.GetImageFile(false);
                    if (!string.IsNullOrEmpty(sourceString))
                    {
                        var bytes = this._estData.GetAttachmentSync(sourceString);
                        this._answer = new ABLargeObject(ABLargeObjectType.ImageToCompress, bytes);
                    }
                    else
                    {
                        this._answer = null;
                    }
                    break;

                case ABID.DT_TAKEN:
                    this._answer = img.DateTaken;
                    break;

                case ABID.TAKEN_BY:
                    this._answer = img.TakenBy;
                    break;
                
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        #endregion

        #region note

        /// <summary>
        /// Only linc is handled, and its filter answer is read as a line ID.
        /// </summary>
        private ABStatus GetValueFromItemNote([NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            var next = filter.Next;
            if (next != null)
            {
                return ABStatus.Error;
            }

            // Single answer
            switch (this.QuestionID)
            {
                case ABID.linc:
                    var lineID = filter.Answer.GetInt();
                    // Asking for a different line switches the shared cache. The new transfer item
                    // is loaded, ignoring the load status, and the activity breakdowns and unit
                    // price are cleared so they are rebuilt. _cachedLinLastUnitAct is left as it
                    // is, but the null price still forces GetValueFromItemUnit to recalculate.
                    if (this._cachedLinID != lineID)
                    {
                        this._cachedLinID = lineID;
                        this._cachedLinTrItem = TransferItemDoc.Create();
                        this._cachedLinTrItem.GetFromLinObj(this._estData, lineID);
                        this._cachedLinActBD = null;
                        this._cachedLinUnitExtPrice = null;
                        this._cachedUpgradeLinActBD = null;
                    }

                    if (this._cachedLinTrItem.Type == ItemType.Note)
                    {
                        // Note text is expanded for this line, then converted from MLE or HTML to
                        // RTF. A non-note line returns NotFound, although the cache has already
                        // switched to it.
                        var pageNoteText = this._estData.ExpandNote(this._cachedLinTrItem.ItemNote.Text, lineID);
                        this._answer = SysConvert.MleAndHtmlToRtf(pageNoteText);
                    }
                    else
                    {
                        return ABStatus.NotFound;
                    }
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        #endregion

        #region tag

        /// <summary>
        /// The filter answer is a tag name looked up on the cached item's tags. A null filter, a
        /// non-string answer or an unknown name ends without an answer.
        /// </summary>
        private ABStatus GetValueFromTag(ABPair filter)
        {
            // También debe de tener un filtro, si no sale
            if (filter == null)
            {
                return ABStatus.Error;
            }

            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.Error;
            }

            var tagName = filter.Answer.GetString();

            Tag tag;
            if (tagName != null && this._cachedLinTrItem.Tags.GetTagByName(tagName, out tag))
            {
                switch (tag.Type)
                {
                    case TagTypeEnum.Date:
                    case TagTypeEnum.TagTime:
                        // Date and TagTime values are cast to XWDateTime. Both give the short
                        // date, and TagTime adds a space and the short time.
                        XWDateTime date = (XWDateTime)tag.GetValue();

                        string result = date.ToShortDateString();
                        if (tag.Type == TagTypeEnum.TagTime)
                        {
                            result += " " + date.ToShortTimeString();
                        }
                        this._answer = result;
                        break;

                    case TagTypeEnum.TagRho:
                    case TagTypeEnum.Number:
                        // TagRho and Number values are unboxed as double and formatted with the
                        // current culture by ToString().
                        double numValue = (double)tag.GetValue();

                        this._answer = numValue.ToString();
                        break;

                    default:
                        // Other tag types pass their raw value through unchanged.
                        this._answer = tag.GetValue();
                        break;
                }
                return ABStatus.OK;
            }
            else
            {
                return ABStatus.NotFound;
            }
        }

        #endregion

        #region EP3 flags

        /// <summary>
        /// Gets the value from item flags string.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="trItem"></param>
        /// <returns></returns>
        private ABStatus GetValueFromItemFlagsString([NotNull] ABPair filter, [CanBeNull] TransferItemDoc trItem)
        {
            // Trailing filter pairs, wildcards and non-string answers are refused before any flag
            // is read.
            if (filter.Next != null)
            {
                return ABStatus.Error;
            }

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }

            // A null item or a non-Building item yields an empty string with status OK.
            string flagsStr = "";

            if (trItem != null)
            {
                if(trItem.Type == ItemType.Building) 
                {
                    // Each letter of the answer selects one flag, and marks are appended in the
                    // order the letters are given. For example, asking ChgPrice, Taxable and
                    // Homeowner on a price-modified, non-taxable homeowner item gives "*EH".
                    // Letters outside the cases add nothing.
                    var letters = filter.Answer.GetString();
                    var letterCount = letters.Length;
                    for (var i = 0; i < letterCount; i++)
                    {
                        switch (letters[i])
                        {
                            #region N/A flags
                            // These letters are accepted but deliberately add no mark.
                            case ItemsetChar.CategoryPlan:
                            case ItemsetChar.CreatedByEP2:
                            case ItemsetChar.Dryout:
                            case ItemsetChar.ManEntered:
                            case ItemsetChar.OPOverridePlan:
                            case ItemsetChar.TaxOverridePlan:
                                break;
                            #endregion

                            #region Price Modified
                            // All three modification letters add "*", so two modified aspects give
                            // "**".
                            case ItemsetChar.ChgPrice:
                                if (trItem.UnitPriceModified)
                                {
                                    flagsStr += "*";
                                }
                                break;

                            case ItemsetChar.ChgUnit:
                                if (trItem.UnitModified)
                                {
                                    flagsStr += "*";
                                }
                                break;

                            case ItemsetChar.ChgTask:
                                if (trItem.SoftCostsModified)
                                {
                                    flagsStr += "*";
                                }
                                break;
                            #endregion

                            #region Non-default settings
                            // "E" and "N" mark an item whose taxable or O&P setting is off.
                            case ItemsetChar.Taxable:
                                if (!trItem.Taxable)
                                {
                                    flagsStr += "E";
                                }
                                break;
                            case ItemsetChar.OPable:
                                if (!trItem.OPable)
                                {
                                    flagsStr += "N";
                                }
                                break;
                            case ItemsetChar.BSC:
                                // Appends whatever BSC text the item reports for the current labor
                                // cost model.
                                flagsStr += trItem.GetBSCFlagString(this._estData.Prm.LaborCostModel);
                                break;

                            #endregion

                            #region Special flags
                            case ItemsetChar.Homeowner:
                                if (trItem.Homeowner)
                                {
                                    flagsStr += "H";
                                }
                                break;
                            case ItemsetChar.Credit:
                                if (trItem.CreditItem)
                                {
                                    flagsStr += "C";
                                }
                                break;
                            case ItemsetChar.TaxJob:
                                // Tax job codes appear only when several tax job types are set up.
                                // Type 0 gives TaxCode1, type 1 gives TaxCode2, and any other type
                                // adds nothing.
                                if (this._estData.SalesTaxes.ContainsMultTaxJobTypes)
                                {
                                    if (trItem.TaxJobType == 0)
                                    {
                                        flagsStr += this._estData.SalesTaxes.TaxCode1;
                                    }
                                    else if (trItem.TaxJobType == 1)
                                    {
                                        flagsStr += this._estData.SalesTaxes.TaxCode2;
                                    }
                                }
                                break;
                            #endregion
                        }
                    }
                }
            }

            // Returns OK even when no letter produced a mark.
            this._answer = flagsStr;
            return ABStatus.OK;
        }

        #endregion

        #endregion
    }

    #endregion ProjAB
}
