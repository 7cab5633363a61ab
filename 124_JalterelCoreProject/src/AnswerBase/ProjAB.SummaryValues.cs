/*
 * Answers project queries about summary items, their flag strings and price-list components by
 * walking a linked chain of question/answer filter pairs. GetValueFromSummary turns the pair's
 * answer into a summary ID and an optional activity, loads that transfer item once and keeps it in
 * the _cachedSum* fields. It then either passes the next pair to a sub-handler or answers the
 * current QuestionID straight from the cached item or the accumulated project amounts. The summary
 * sub-handlers read those cached fields, so they rely on GetValueFromSummary having loaded the
 * item first. Each handler leaves its value in _answer and reports the outcome through an
 * ABStatus.
 */
namespace Jalterel.Core.Project.AnswerBase
{
    using System;
    using System.Linq;

    using Jalterel.Core.Project.Accumulation;
    using Jalterel.Core.Pricelist.Calculations;
    using Jalterel.Core.Collections;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Extensions;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Busi.Transfer;


    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Treats the answer string as a list of one-letter codes and appends a marker for each
        /// code whose condition holds on the item, in the order the codes are given. For example,
        /// the answer "PEC" on an item whose unit price was modified, which is not taxable and is
        /// not a credit gives "*E". Only a final pair is accepted, so a chained pair returns
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromItemFlagsString(ABSymbolTree3Doc.ABPair filter, ITransferContainerWithItem trItemContainer)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }

            // With no container, or with a container whose item is not of type Item, the loop is
            // skipped and an empty string is still returned with OK.
            var str = "";
            if (trItemContainer != null && trItemContainer.Item.Type == TransferItemType.Item)
            {
                var tritem = trItemContainer.Item;
                var answer = filter.Answer.GetString();
                int numChars = answer.Length;
                for (var i = 0; i < numChars; i++)
                {
                    // Letters not listed below add nothing, so an unknown code does not cause an
                    // error.
                    switch (answer[i])
                    {
                        case 'P':
                            if (tritem.UnitPriceModified)
                            {
                                str += "*";
                            }

                            break;
                        case 'U':
                            if (tritem.UnitModified)
                            {
                                str += "*";
                            }

                            break;
                        case 'S':
                            if (tritem.SoftCostsModified)
                            {
                                str += "*";
                            }

                            break;
                        case 'E':
                            if (tritem.Taxable == false)
                            {
                                str += "E";
                            }

                            break;
                        case 'N':
                            if (tritem.IsOPable() == false)
                            {
                                str += "N";
                            }

                            break;
                        case 'B':
                            // Unlike the other codes, 'B' always appends the item's BSC flag
                            // string, which can be empty, and its content depends on the
                            // estimate's labor cost model.
                            str += tritem.GetBSCFlagString(trItemContainer.Container, _estData.Estimate.Prm.LaborCostModel);
                            break;
                        case 'H':
                            if (tritem.Homeowner)
                            {
                                str += "H";
                            }

                            break;
                        case 'C':
                            if (tritem.CreditItem)
                            {
                                str += "C";
                            }

                            break;
                        case 'J':
                            // Tax codes are appended only when the sales taxes hold several tax
                            // job types; any TaxJobType other than 0 or 1 appends nothing.
                            if (_estData.Estimate.Prm.SalesTaxes.ContainsMultTaxJobTypes())
                            {
                                if (tritem.TaxJobType == 0)
                                {
                                    str += _estData.Estimate.Prm.SalesTaxes.TaxCode1;
                                }
                                else if (tritem.TaxJobType == 1)
                                {
                                    str += _estData.Estimate.Prm.SalesTaxes.TaxCode2;
                                }
                            }
                            break;
                    }
                }
            }

            _answer = str;
            return ABStatus.OK;
        }

        /// <summary>
        /// Entry point for summary queries, where covID is passed on to coverage-aware
        /// sub-handlers. Loading and parsing happen on every call, but the item is reloaded only
        /// when the summary ID or activity differs from the cached one, so repeated questions about
        /// the same summary reuse one loaded item.
        /// </summary>
        private ABStatus GetValueFromSummary(ABSymbolTree3Doc.ABPair filter, int? covID)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            // A SUM_META_INFO pair only wraps the real summary pair that follows it, so it is
            // skipped. Without a following pair there is nothing to look up.
            if (filter.Question.QuestionID == (int)ABID.SUM_META_INFO)
            {
                if (filter.Next == null)
                {
                    return ABStatus.NotHandled;
                }

                filter = filter.Next;
            }

            int sumID;
            string sumAct = null;
            // A string answer may end in an activity letter after the numeric ID. For example,
            // "12+" gives sumID 12 and sumAct "+", while "12" gives sumID 12 and no activity. An
            // empty string makes Substring throw, and a non-numeric prefix makes Convert.ToInt32
            // throw.
            if (filter.Answer.Answer is string)
            {
                var s = filter.Answer.GetString();
                sumAct = s.Substring(s.Length - 1, 1);
                if (char.IsDigit(sumAct[0]))
                {
                    sumAct = null;
                    sumID = Convert.ToInt32(s);
                }
                else
                {
                    sumID = Convert.ToInt32(s.Substring(0, s.Length - 1));
                }
            }
            else
            {
                // Non-string answers are converted directly and carry no activity.
                sumID = Convert.ToInt32(filter.Answer.Answer);
            }

            // Reload when nothing is cached yet or when either part of the key changed. Comparing
            // sumAct matters because "12+" and "12" name different loads of the same summary.
            if (_cachedSumTrItemContainerWithItem == null || _cachedSumID != sumID || _cachedSumAct != sumAct)
            {
                ITransferContainerWithItem trItemContainerWithItem;
                // The flag set chosen here decides which parts of the item are loaded. The later
                // handlers read units, prices, attributes, components and assemblies from this
                // item, so narrowing the set would leave those reads without data.
                if (!LaborMinimumVirtualizor.GetTransferItemFromSum(sumID, sumAct, ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components, out trItemContainerWithItem))
                {
                    return ABStatus.NotFound;
                }

                _cachedSumID = sumID;
                _cachedSumAct = sumAct;
                _cachedSumTrItemContainerWithItem = trItemContainerWithItem;
                // For an item whose activity is "&" while only marked categories are accumulated,
                // the item is reloaded with just one side. It gets "+" when its category is marked
                // but the remove category is not, and "-" in the reverse case. This happens only
                // when MinusAccumsWithCat is off.
                if (AccumSettings.AllCategories == false && _cachedSumTrItem.Act == "&")
                {
                    if (AccumSettings.MarkedCats.Contains(_cachedSumTrItem.Cat))
                    {
                        if (AccumSettings.MarkedCats.Contains(_estData.Estimate.EmbeddedPL.CategoryForRemove) == false)
                        {
                            if (AccumSettings.MinusAccumsWithCat == false &&
                                _cachedSumTrItem.GetFromSum(_cachedSumTrContainer, _estData.GetGeneralDataProvider().GetTranslator(), _estData.Estimate, sumID, "+", ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components) !=
                                ErrorStatus.Success)
                            {
                                return ABStatus.NotFound;
                            }
                        }
                    }
                    else
                    {
                        if (AccumSettings.MarkedCats.Contains(_estData.Estimate.EmbeddedPL.CategoryForRemove))
                        {
                            if (AccumSettings.MinusAccumsWithCat == false &&
                                _cachedSumTrItem.GetFromSum(_cachedSumTrContainer, _estData.GetGeneralDataProvider().GetTranslator(), _estData.Estimate, sumID, "-", ItemFlags.Item | ItemFlags.CatData | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components) !=
                                ErrorStatus.Success)
                            {
                                return ABStatus.NotFound;
                            }
                        }
                    }
                }

                // Amounts are adjusted only after the item's final form is settled. Clearing the
                // unit price cache makes GetValueFromSummaryUnit recompute the price for the newly
                // loaded item.
                _projAmounts.AdjustBasedOnAccumSettings(_cachedSumTrItem);
                _cachedSumUnitExtPrice = null;
            }

            // A following pair picks a sub-handler and the chain goes on. Without one, the
            // QuestionID property picks the value read from the cached item.
            ABSymbolTree3Doc.ABPair newFilter = filter.Next;
            if (newFilter != null)
            {
                switch ((ABID)newFilter.Question.QuestionID)
                {
                    case ABID.ACT_ACCUM:
                        {
                            SummaryItemInfo sumInfo;
                            if (_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out sumInfo))
                            {
                                // The activity taken from the summary ID is written into the next
                                // pair's answer in place when that pair's question ID is 3. The
                                // breakdown is then read for that activity instead of the one in
                                // the query.
                                if (sumAct != null && newFilter.Question.QuestionID == 3)
                                {
                                    newFilter.Answer.Answer = sumAct;
                                }

                                if (covID != null)
                                {
                                    // The coverage is set on the filter before the breakdown is
                                    // read, so the totals are limited to that coverage.
                                    SetCoverageType((int)covID, newFilter);
                                }

                                return GetValueFromActivityBreakdown(sumInfo.SumTotals, newFilter);
                            }

                            // A summary with no entry in SummaryItemList gives NotHandled here,
                            // while the terminal QTY question gives NotFound for the same case.
                            return ABStatus.NotHandled;
                        }

                    case ABID.UNIT_ACCUM:
                        return GetValueFromSummaryUnit(newFilter);
                    case ABID.ITEM:
                        return GetValueFromItem(newFilter, covID);
                    case ABID.ACT_INFO:
                        return GetValueFromSummaryAct(newFilter, _cachedSumID);
                    case ABID.ITEM_FLAGS_STRING:
                        return GetValueFromItemFlagsString(newFilter, _cachedSumTrItemContainerWithItem);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // Terminal questions read from the cached item. Every branch writes _answer before it
            // returns OK.
            switch (QuestionID)
            {
                case ABID.QTY:
                    {
                        SummaryItemInfo sumInfo;
                        if (_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out sumInfo) == false)
                        {
                            return ABStatus.NotFound;
                        }

                        _answer = sumInfo.Qty;
                        return ABStatus.OK;
                    }

                case ABID.CAT:
                    {
                        // Codes are turned into display text, and the NonEnglishBased setting of
                        // the embedded price list decides which form is used.
                        string t = Translator.CatCodeToDisplay(_cachedSumTrItem.Cat, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        _answer = t;
                        return ABStatus.OK;
                    }

                case ABID.SEL:
                    {
                        string t = Translator.SelCodeToDisplay(_cachedSumTrItem.Cat, _cachedSumTrItem.Sel, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        _answer = t;
                        return ABStatus.OK;
                    }

                case ABID.ACT:
                    {
                        string t = Translator.ActCodeToDisplay(_cachedSumTrItem.Act);
                        _answer = t;
                        return ABStatus.OK;
                    }

                case ABID.DESC:
                case ABID.PREFIXED_DESC:
                    {
                        var desc = Translator.ItemDescToDisplay(_cachedSumTrItem.Cat, _cachedSumTrItem.Sel, _cachedSumTrItem.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        // The display description is expanded with the item's referenced summary
                        // ID. Only PREFIXED_DESC then adds the prefix built from the container.
                        desc = _estData.ExpandSummaryDesc(desc, _cachedSumTrItem.RefSumItemID, false);
                        if (QuestionID == ABID.PREFIXED_DESC)
                        {
                            PrefixDescription(ref desc, _cachedSumTrItemContainerWithItem);
                        }

                        _answer = desc;
                        return ABStatus.OK;
                    }

                case ABID.UNIT:
                    {
                        string t = _cachedSumTrItem.Unit;
                        t = Translator.UnitCodeToDisplay(t, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                        _answer = t;
                        return ABStatus.OK;
                    }

                case ABID.IS_TAXABLE:
                    {
                        _answer = _cachedSumTrItem.Taxable;
                        return ABStatus.OK;
                    }

                case ABID.IS_OP:
                    {
                        _answer = _cachedSumTrItem.IsOPable();
                        return ABStatus.OK;
                    }

                case ABID.IS_HOMEOWNER:
                    {
                        _answer = _cachedSumTrItem.Homeowner;
                        return ABStatus.OK;
                    }

                case ABID.IS_CREDIT:
                    {
                        _answer = _cachedSumTrItem.CreditItem;
                        return ABStatus.OK;
                    }

                case ABID.IS_USED_IN_SETTLEMENT:
                    {
                        // An item flagged PaidIfIncurred is reported as unused when IsNonSFPWI
                        // holds. Otherwise the item counts as used unless the summary item is
                        // entirely of settlement type.
                        if (_cachedSumTrItem.PaidIfIncurred && _estData.IsNonSFPWI())
                        {
                            _answer = false;
                        }
                        else
                        {
                            _answer = LaborMinimumVirtualizor.IsSummaryItemCompletelySettlementType(_cachedSumID, false) == false;
                        }

                        return ABStatus.OK;
                    }

                case ABID.ITEM_TYPE:
                    // ITEM_TYPE is never answered and always throws, so such queries have to use
                    // COVERAGE.
                    throw new Exception("ITEM_TYPE replaced with COVERAGE");
                case ABID.COVERAGE:
                    {
                        int covId, sheetId;
                        // Only the coverage ID is returned and the resolved sheet ID is dropped.
                        _estData.ResolveCoverageIDs(_cachedSumTrItem, false, out covId, out sheetId);
                        _answer = covId;
                        return ABStatus.OK;
                    }

                case ABID.HAS_PRC_NOTE:
                    {
                        string noteStr;
                        // GetUnitPrice is called only for its note output and the price it returns
                        // is not used. An empty note means false here.
                        _cachedSumTrItem.GetUnitPrice(_cachedSumTrItem.Act, out noteStr, _estData.GetUnitPriceDecPlaces());
                        _answer = noteStr.Length > 0;
                        return ABStatus.OK;
                    }

                case ABID.PRC_NOTE:
                    {
                        string noteStr;
                        _cachedSumTrItem.GetUnitPrice(_cachedSumTrItem.Act, out noteStr, _estData.GetUnitPriceDecPlaces());
                        if (noteStr.Length > 0)
                        {
                            _answer = noteStr;
                            return ABStatus.OK;
                        }

                        // Unlike HAS_PRC_NOTE, an item without a note gives NotFound instead of an
                        // empty answer.
                        return ABStatus.NotFound;
                    }

                case ABID.PRICE_CHANGED:
                    _answer = _cachedSumTrItem.UnitPriceModified;
                    return ABStatus.OK;
                case ABID.SC_CHANGED:
                    _answer = _cachedSumTrItem.SoftCostsModified;
                    return ABStatus.OK;
                case ABID.LAB_COMP_CHANGED:
                    // The letters "L", "M" and "E" pick the labor, material and equipment
                    // component types to test for changed prices.
                    _answer = _cachedSumTrItem.GetComponentTypePriceChanged(_cachedSumTrContainer, "L");
                    return ABStatus.OK;
                case ABID.MAT_COMP_CHANGED:
                    _answer = _cachedSumTrItem.GetComponentTypePriceChanged(_cachedSumTrContainer, "M");
                    return ABStatus.OK;
                case ABID.EQU_COMP_CHANGED:
                    _answer = _cachedSumTrItem.GetComponentTypePriceChanged(_cachedSumTrContainer, "E");
                    return ABStatus.OK;
                case ABID.DESC_CHANGED:
                    _answer = _cachedSumTrItem.DescModified;
                    return ABStatus.OK;
                case ABID.UNIT_CHANGED:
                    _answer = _cachedSumTrItem.UnitModified;
                    return ABStatus.OK;
                case ABID.BSC_FACTORED_IN:
                    // Both BSC checks give false whenever the labor cost model is not BSC,
                    // whatever the item contains.
                    _answer = _estData.Estimate.Prm.LaborCostModel == LCMChoice.BSC && _cachedSumTrItem.ContainsBSCFactoredIn(_cachedSumTrContainer);
                    return ABStatus.OK;
                case ABID.BSC_DONT_APPLY:
                    _answer = _estData.Estimate.Prm.LaborCostModel == LCMChoice.BSC && _cachedSumTrItem.ContainsBSCDontApply(_cachedSumTrContainer);
                    return ABStatus.OK;
                case ABID.BSC_FLAGS_STRING:
                    _answer = _cachedSumTrItem.GetBSCFlagString(_cachedSumTrContainer, _estData.Estimate.Prm.LaborCostModel);
                    return ABStatus.OK;
                case ABID.ITEM_FLAGS_STRING:
                    // Builds the full attribute string in one step and then adds the tax code by
                    // the same rule as the 'J' code in GetValueFromItemFlagsString.
                    _answer = _cachedSumTrItem.GetItemAttribString(_cachedSumTrContainer, _estData.Estimate.Prm.LaborCostModel);
                    if (_estData.Estimate.Prm.SalesTaxes.ContainsMultTaxJobTypes())
                    {
                        if (_cachedSumTrItem.TaxJobType == 0)
                        {
                            _answer += _estData.Estimate.Prm.SalesTaxes.TaxCode1;
                        }
                        else if (_cachedSumTrItem.TaxJobType == 1)
                        {
                            _answer += _estData.Estimate.Prm.SalesTaxes.TaxCode2;
                        }
                    }
                    
                    return ABStatus.OK;
                case ABID.DEPREC:
                    return GetValueFromSummaryDepreciation();
                case ABID.COST:
                    return GetValueFromSummaryPrice();
                case ABID.PR_REMOVE:
                    return GetValueFromRemoveSummaryPrice();
                case ABID.NON_CMP_NCS_MAT:
                    {
                        SummaryItemInfo sumInfo;
                        if (_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out sumInfo) == false)
                        {
                            return ABStatus.NotFound;
                        }

                        // The item's non-component material cost is multiplied by the accumulated
                        // quantity and rounded to 2 decimal places.
                        _answer = Calculate.ExtendedCost(_cachedSumTrItem.NonComponentNonContractorSuppliedMaterial, sumInfo.Qty, 2);
                        return ABStatus.OK;
                    }

                case ABID.RCV_TOTAL:
                    // These distributed totals are looked up by summary ID and the item's own
                    // activity. A missing entry gives 0.0 instead of NotFound.
                    _answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.RCV ?? 0.0;
                    return ABStatus.OK;
                case ABID.ACV_TOTAL:
                    _answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.ACV ?? 0.0;
                    return ABStatus.OK;

                case ABID.ADDL_AMT:
                    _answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.MaxAddlAmt ?? 0.0;
                    return ABStatus.OK;

                case ABID.NON_REC_DEPREC:
                    _answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.NonRecDepreciation ?? 0.0;
                    return ABStatus.OK;

                case ABID.ADDONS:
                    _answer = _projAmounts.ItemDistributedAmounts.GetSumInfo(_cachedSumID, _cachedSumTrItem.Act)?.Addons ?? 0.0;
                    return ABStatus.OK;
                default:
                    // An unknown terminal question gives InvalidAnswer, while an unknown chained
                    // question above gives NotHandled.
                    return ABStatus.InvalidAnswer;
            }
        }

        /// <summary>
        /// Computes the extended price of one unit of the cached item and answers the next pair
        /// from it. A wildcard answer prices all activities (act is null). The string "C", in any
        /// case, stands for the item's own activity, and any other string names an activity
        /// directly.
        /// </summary>
        private ABStatus GetValueFromSummaryUnit(ABSymbolTree3Doc.ABPair filter)
        {
            var useSumAct = false;
            string xtrSumAct = null;
            if (filter.Answer.AllAnswers)
            {
                useSumAct = true;
            }
            else if (filter.Answer.Answer is string)
            {
                xtrSumAct = (string)filter.Answer.Answer;
                if (string.Compare(xtrSumAct, "C", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    xtrSumAct = _cachedSumTrItem.Act;
                }
            }
            else
            {
                return ABStatus.InvalidAnswerType;
            }

            // The cached unit price is kept only when it was computed for the same activity. A
            // wildcard is stored as null, so a wildcard call after a call for "-" finds a
            // non-empty last activity and recomputes.
            if (_cachedSumUnitExtPrice != null)
            {
                if (useSumAct)
                {
                    if (!string.IsNullOrEmpty(_cachedSumLastUnitAct))
                    {
                        _cachedSumUnitExtPrice = null;
                    }
                }
                else if (_cachedSumLastUnitAct != xtrSumAct)
                {
                    _cachedSumUnitExtPrice = null;
                }
            }

            _cachedSumLastUnitAct = xtrSumAct;
            if (_cachedSumUnitExtPrice == null && _cachedSumTrItem != null)
            {
                // The quantity is set to 1 so the price comes out per unit. The real quantity is
                // restored afterward, because the same cached item answers QTY-based and extended
                // questions later.
                var oldQty = _cachedSumTrItem.Qty;
                _cachedSumTrItem.Qty = 1;

                _cachedSumUnitExtPrice = new ExtendedPriceData();
                string errMsg;
                string act;
                if (useSumAct)
                {
                    act = null;
                }
                else
                {
                    act = xtrSumAct;
                }

                // The four true arguments and the remove category come from the estimate's
                // settings. act picks the activity, and null means all activities.
                _cachedSumUnitExtPrice.GetFromTransferItem(
                    _projAmounts.Settings.ExtPriceCalc,
                    _cachedSumTrItemContainerWithItem,
                    _estData.Estimate.Prm.UsingTaxableDefaultsPricelist,
                    act,
                    true,
                    true,
                    true,
                    true,
                    _estData.Estimate.Prm.LaborEfficienciesTypeValue,
                    _estData.Estimate.EmbeddedPL.CategoryForRemove,
                    out errMsg);

                _cachedSumTrItem.Qty = oldQty;
            }

            return GetValueFromExtPrice(_cachedSumUnitExtPrice, filter);
        }

        /// <summary>
        /// Sums the depreciation subtotals in the summary's accumulated activity breakdown. A
        /// summary that was never accumulated gives NotFound.
        /// </summary>
        private ABStatus GetValueFromSummaryDepreciation()
        {
            SummaryItemInfo sumInfo;
            if (_projAmounts.SummaryItemList.TryGetValue(_cachedSumID, out sumInfo) == false)
            {
                return ABStatus.NotFound;
            }

            ActivityBreakdown actBd = sumInfo.SumTotals;
            var values = new ActBDCalcSumValues
            {
                vType = Accumulation.ValueType.Deprec,
                epType = ExtPriceType.Subtotal
            };

            _answer = actBd.CalculateSum(values);
            return ABStatus.OK;
        }

        /// <summary>
        /// Returns the extended summary price. An item with the combined "&amp;" activity is priced
        /// as "+", and any other activity is priced as it stands.
        /// </summary>
        private ABStatus GetValueFromSummaryPrice()
        {
            string origAct = _cachedSumTrItem.Act;
            string newAct = origAct == "&" ? "+" : origAct;
            int laborMinID;
            double laborUnitPr, price;
            LaborMinimumVirtualizor.GetExtendedSummaryInfo(_cachedSumID, newAct, out laborMinID, out laborUnitPr, out price);
            _answer = price;
            return ABStatus.OK;
        }

        /// <summary>
        /// Returns the removal price. Only the "&amp;" and "-" activities have a removal part, so
        /// any other activity answers 0.0 with OK.
        /// </summary>
        private ABStatus GetValueFromRemoveSummaryPrice()
        {
            string origAct = _cachedSumTrItem.Act;
            if (origAct == "&" || origAct == "-")
            {
                int laborMinID;
                double laborUnitPr;
                double price;
                _estData.GetExtendedSummaryInfo(_cachedSumID, "-", null, out laborMinID, out laborUnitPr, out price);
                _answer = price;
            }
            else
            {
                _answer = 0.0;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Answers questions about one activity of the cached summary item. Here "C" is compared
        /// case-sensitively, unlike in GetValueFromSummaryUnit, and means the item's own activity.
        /// An activity the item does not have gives NotFound.
        /// </summary>
        private ABStatus GetValueFromSummaryAct(ABSymbolTree3Doc.ABPair filter, int sumID)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }

            var actStr = (string)filter.Answer.Answer;
            if (actStr == "C")
            {
                actStr = _cachedSumTrItem.Act;
            }

            ITransferItemActivityDoc itemAct = _cachedSumTrItem.ItemActivities.GetByActivity(actStr);
            if (itemAct == null)
            {
                return ABStatus.NotFound;
            }

            ABSymbolTree3Doc.ABPair newFilter = filter.Next;
            if (newFilter != null)
            {
                // ASM_INFO is the only chained question accepted under an activity.
                if ((ABID)newFilter.Question.QuestionID == ABID.ASM_INFO)
                {
                    return GetValueFromSummaryAsm(itemAct.ItemAssemblies, _cachedSumTrContainer, newFilter);
                }

                return ABStatus.NotHandled;
            }

            switch (QuestionID)
            {
                case ABID.LABOR_UNIT_PRICE:
                    {
                        // The labor total depends on whether the item is a homeowner item.
                        _answer = itemAct.GetLabTotal(_cachedSumTrItem.Homeowner);
                        return ABStatus.OK;
                    }

                case ABID.TAXES:
                case ABID.ADDONS:
                    {
                        // Taxes and add-ons come from the distributed amounts for this summary and
                        // the requested activity, not from the activity record.
                        ItemDistributed itemDist = _projAmounts.ItemDistributedAmounts.GetSumInfo(sumID, actStr);
                        _answer = GetTaxOrAddonFromItemDistributed(itemDist);
                        return ABStatus.OK;
                    }
            }

            // All other questions are answered from the activity record itself.
            return GetValueFromItemAct(itemAct, _cachedSumTrContainer);
        }

        /// <summary>
        /// Returns the tax or add-on amount according to QuestionID. It gives 0.0 when there is no
        /// distributed entry or when the question is neither TAXES nor ADDONS.
        /// </summary>
        private double GetTaxOrAddonFromItemDistributed(ItemDistributed itemDist)
        {
            double answer = 0.0;
            if (itemDist != null)
            {
                if (QuestionID == ABID.TAXES)
                {
                    answer += itemDist.Tax;
                }
                else if (QuestionID == ABID.ADDONS)
                {
                    answer += itemDist.Addons;
                }
            }

            return answer;
        }

        /// <summary>
        /// The answer is a zero-based assembly index. The checks run in order: wildcard,
        /// non-integer answer, chained pair, missing list and then missing index.
        /// ElementAtOrDefault returns null for an index outside the list, including a negative one,
        /// so those cases end as NotFound.
        /// </summary>
        private ABStatus GetValueFromSummaryAsm(ITransferItemAssembliesDoc itemAsms, ITransferContainerDoc container, ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            int asmNo;
            if (!filter.GetInt(out asmNo))
            {
                return ABStatus.InvalidAnswerType;
            }

            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }

            if (itemAsms == null)
            {
                return ABStatus.NotFound;
            }

            ITransferItemAssemblyDoc asm = itemAsms.Items.ElementAtOrDefault(asmNo);
            if (asm == null)
            {
                return ABStatus.NotFound;
            }

            return GetValueFromItemAsm(asm, container, _cachedSumTrItem.Homeowner);
        }

        private ABStatus GetValueFromComponent(ABSymbolTree3Doc.ABPair filter)
        {
            // Starts the component queries by the first question. DIV followed by another pair
            // hands that pair to GetValueFromCmp, while DIV alone asks for a count in that
            // division.
            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.DIV:
                    ABSymbolTree3Doc.ABPair f = filter.Next;
                    if (f != null)
                    {
                        return GetValueFromCmp(f);
                    }

                    return GetValueFromCmpDivision(filter);
                case ABID.BSC:
                    return GetValueFromBsc(filter);
                case ABID.COMPONENT:
                    return GetValueFromCmp(filter);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Counts the components of the division named by its letter: contractor labor, homeowner
        /// labor, material or equipment. Only COUNT is answered, and any other letter or question
        /// gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromCmpDivision(ABSymbolTree3Doc.ABPair filter)
        {
            if (QuestionID != ABID.COUNT)
            {
                return ABStatus.NotHandled;
            }

            switch (filter.Answer.GetString())
            {
                case "L":
                {
                    _answer = _estData.Estimate.EmbeddedPL.Components.ContractorLabComponents.Items.Count;
                    return ABStatus.OK;
                }

                case "H":
                {
                    _answer = _estData.Estimate.EmbeddedPL.Components.HomeownerLabComponents.Items.Count;
                    return ABStatus.OK;
                }

                case "M":
                {
                    _answer = _estData.Estimate.EmbeddedPL.Components.MatComponents.Items.Count;
                    return ABStatus.OK;
                }

                case "E":
                {
                    _answer = _estData.Estimate.EmbeddedPL.Components.EquComponents.Items.Count;
                    return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromBsc(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            bool bscIsFakeCredit;
            // The BSC iteration answer is mapped to a component ID. The mapping also says whether
            // that entry is a fake credit, and that flag picks the list searched later.
            int cmpId = GetCmpIdFromBscIteration(filter.Answer.Answer, out bscIsFakeCredit);
            return GetValueFromComponent(filter.Next, cmpId, bscIsFakeCredit);
        }

        /// <summary>
        /// Only ACT_ACCUM is supported for BSC totals, and it reads the project-wide BSC breakdown.
        /// </summary>
        private ABStatus GetValueFromBSCTotals(ABSymbolTree3Doc.ABPair filter)
        {
            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.ACT_ACCUM:
                    return GetValueFromActivityBreakdown(ProjAmounts.BSC, filter);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromCmp(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            // The answer is read as the component ID, which is looked up in the regular component
            // list.
            return GetValueFromComponent(filter.Next, filter.Answer.GetInt(), false);
        }

        /// <summary>
        /// Looks up the component in the fake-credit BSC list or in the regular list. Whether the
        /// lookup succeeded is passed on as wasAccumed.
        /// </summary>
        private ABStatus GetValueFromComponent(ABSymbolTree3Doc.ABPair filter, int cmpID, bool isFakeCreditBsc)
        {
            ComponentInfo cmpInfo;
            var ret = isFakeCreditBsc ? _projAmounts.FakeCreditBscList.TryGetValue(cmpID, out cmpInfo) : _projAmounts.ComponentList.TryGetValue(cmpID, out cmpInfo);
            return GetValueFromComponent(filter, cmpInfo, ret, isFakeCreditBsc);
        }

        /// <summary>
        /// A null component gives NotFound. A chained pair needs a component that was accumulated,
        /// and a component that was not gives InvalidAnswer. Without a chained pair the component's
        /// own values are answered by the two-argument overload.
        /// </summary>
        private ABStatus GetValueFromComponent(ABSymbolTree3Doc.ABPair filter, ComponentInfo cmpInfo, bool wasAccumed, bool isFakeCreditBsc)
        {
            if (cmpInfo == null)
            {
                return ABStatus.NotFound;
            }

            if (filter != null)
            {
                if (wasAccumed == false)
                {
                    return ABStatus.InvalidAnswer;
                }

                switch ((ABID)filter.Question.QuestionID)
                {
                    case ABID.LAB_BRD_TAX:
                        return GetValueFromLabBrdTax(cmpInfo.CmpID, filter);
                    case ABID.COV:
                        return GetValueFromComponentCov(cmpInfo, filter, isFakeCreditBsc);
                    case ABID.AMOUNT:
                        return GetValueFromComponentAmounts(cmpInfo, filter, isFakeCreditBsc);
                    case ABID.ACT_ACCUM:
                    {
                        ActivityBreakdown actBd;
                        // The activity breakdown for a component is kept separately in BSCList
                        // under the same component ID, and it can be missing even when the
                        // component itself exists.
                        if (_projAmounts.BSCList.TryGetValue(cmpInfo.CmpID, out actBd) == false)
                        {
                            return ABStatus.NotFound;
                        }

                        return GetValueFromActivityBreakdown(actBd, filter);
                    }
                }

                return ABStatus.NotHandled;
            }

            return GetValueFromComponent(cmpInfo, isFakeCreditBsc);
        }
    }
}
