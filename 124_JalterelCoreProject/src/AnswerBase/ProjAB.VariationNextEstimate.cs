/*
 * Answers questions about an estimate in two modes. The GetValueFrom… methods take an ABPair chain
 * whose answer gives an index or key, find one variation item, base service charge, variation
 * total, labor minimum or PCA recon, and write one field into _answer. GetNextValue is the
 * enumeration side. It uses the filter's top-level answer ID to pick a helper, and that helper
 * uses _abEnum.ItemNum to find the next element, then stores its index or ID in _answer. Each
 * level of a filter chain reads one ABPair and hands its Next pair to a deeper helper. A leftover
 * pair that a level cannot use gives NotHandled. The state these methods share is _answer,
 * _variationAmounts, _abEnum and _cachedCoverageID.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region GET VALUE
        /// <summary>
        /// The filter's answer is an index into _variationAmounts.Items. If a Next pair follows,
        /// that pair's question picks a sub-record: the estimate or price-list unit price
        /// breakdown, their difference, or a note. The current QuestionID then names the field
        /// inside that sub-record. With no Next pair, QuestionID names a field of the item itself.
        /// </summary>
        private ABStatus GetValueFromVariationItem(ABPair filter)
        {
            // A wildcard cannot pick out a single item, so it is rejected before any index is
            // read.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            int indexAnswer = filter.Answer.GetInt();
            VariationUsageItem varItem = null;
            // Only the upper bound is checked here. An index at or past Count leaves varItem null,
            // which gives NotFound.
            if (indexAnswer < _variationAmounts.Items.Count)
                varItem = _variationAmounts.Items[indexAnswer];

            if (varItem == null)
                return ABStatus.NotFound;

            ABPair nextFilter = filter.Next;
            if (nextFilter != null)
            {
                // For example, a Next question of UNIT_PRICE with QuestionID LABOR returns the
                // labor part of the estimate's unit price. A Next question of UNIT_PRICE_DIFF with
                // the same QuestionID returns estimate labor minus price-list labor.
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.UNIT_PRICE:
                        // Both unit-price cases share one helper and differ only in which
                        // breakdown they pass: the estimate one here, the price-list one below.
                        return GetValueFromVariationItemUnitPriceInfo(nextFilter, varItem.UnitPriceInfo);
                    case ABID.PL_UNIT_PRICE:
                        return GetValueFromVariationItemUnitPriceInfo(nextFilter, varItem.PriceListUnitPriceInfo);
                    case ABID.UNIT_PRICE_DIFF:
                        return GetValueFromVariationItemUnitPriceDiff(nextFilter, varItem);
                    case ABID.NOTE:
                        return GetValueFromVariationItemNote(nextFilter, varItem);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // No sub-record was asked for, so the answer comes from the variation item's own
            // fields.
            switch ((ABID)QuestionID)
            {
                case ABID.CAT:
                    // Codes and descriptions are translated for display, using the embedded price
                    // list's NonEnglishBased flag. For CAT, DESC and PL_DESC a null source value
                    // gives a null answer, and the translator is not called.
                    _answer = varItem.CategoryCode != null ? this.Translator.CatCodeToDisplay(varItem.CategoryCode, this.EstData.Estimate.EmbeddedPL.NonEnglishBased) : null;
                    break;
                case ABID.SEL:
                    _answer = this.Translator.SelCodeToDisplay(varItem.CategoryCode, varItem.SelectorCode, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    break;
                case ABID.ACT:
                    _answer = this.Translator.ActCodeToDisplay(varItem.ActivityCode);
                    break;
                case ABID.DESC:
                    _answer = varItem.Description != null ? this.Translator.ItemDescToDisplay(varItem.CategoryCode, varItem.SelectorCode, varItem.Description, this.EstData.Estimate.EmbeddedPL.NonEnglishBased) : null;
                    break;
                case ABID.PL_DESC:
                    _answer = varItem.PriceListDescription != null ? this.Translator.ItemDescToDisplay(varItem.CategoryCode, varItem.SelectorCode, varItem.PriceListDescription, this.EstData.Estimate.EmbeddedPL.NonEnglishBased) : null;
                    break;
                case ABID.TYPE:
                    // TYPE answers with the enum name as a string. The labor-minimum TYPE below
                    // answers with the enum's integer value instead.
                    _answer = varItem.VariationType.ToString();
                    break;
                case ABID.UNIT:
                    {
                        string unit = varItem.Unit;
                        _answer = this.Translator.UnitCodeToDisplay(unit, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    }
                    break;
                case ABID.PL_UNIT:
                    {
                        string unit = varItem.PriceListUnit;
                        _answer = this.Translator.UnitCodeToDisplay(unit, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    }
                    break;
                case ABID.UNIT_PRICE:
                    _answer = varItem.UnitPrice;
                    break;
                case ABID.EXT_PRICE:
                    _answer = varItem.ExtendedPrice;
                    break;
                case ABID.EXT_PRICE_DIFF:
                    // The difference is estimate minus price list. An extended price of 120
                    // against a price-list 100 gives 20, so a positive value means the estimate is
                    // higher.
                    _answer = varItem.ExtendedPrice - varItem.PriceListExtendedPrice;
                    break;
                case ABID.PL_UNIT_PRICE:
                    _answer = varItem.PriceListUnitPrice;
                    break;
                case ABID.PL_EXT_PRICE:
                    _answer = varItem.PriceListExtendedPrice;
                    break;
                case ABID.ITEM_COUNT:
                    _answer = varItem.Count;
                    break;
                case ABID.QTY:
                    _answer = varItem.Quantity;
                    break;
                case ABID.EXISTS_IN_PL:
                    _answer = varItem.ExistsInPriceList;
                    break;
                case ABID.IS_MIL:
                    _answer = varItem.IsMIL;
                    break;
                case ABID.SAME_AS_PL:
                    _answer = varItem.SameAsPriceList;
                    break;
                case ABID.SAME_DESC_AS_PL:
                    _answer = varItem.SameDescriptionAsPriceList;
                    break;
                case ABID.ROUNDING_DIFF:
                    _answer = varItem.RoundingIssue();
                    break;
                case ABID.PL_ROUNDING_DIFF:
                    _answer = varItem.PLRoundingIssue();
                    break;
                case ABID.IS_2ND_OF_RR:
                    _answer = varItem.Is2ndPartOfRemoveAndReplace;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// The unit-price pair must be the last in the chain. QuestionID picks one cost component
        /// from whichever breakdown the caller passed, estimate or price list.
        /// </summary>
        private ABStatus GetValueFromVariationItemUnitPriceInfo(ABPair filter, VariationUnitPriceInfo unitPriceInfo)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;
            switch ((ABID)QuestionID)
            {
                case ABID.LABOR:
                    _answer = unitPriceInfo.Labor;
                    break;
                case ABID.LAB_BASE:
                    _answer = unitPriceInfo.LaborBase;
                    break;
                case ABID.LAB_BURDEN:
                    _answer = unitPriceInfo.LaborBurden;
                    break;
                case ABID.LAB_OVERHEAD:
                    // LAB_OVERHEAD is answered from the LaborMarkup property.
                    _answer = unitPriceInfo.LaborMarkup;
                    break;
                case ABID.MATERIAL:
                    _answer = unitPriceInfo.Material;
                    break;
                case ABID.CONT_SUPPLY:
                    _answer = unitPriceInfo.ContractorSuppliedMaterial;
                    break;
                case ABID.NON_CONT_SUPPLY:
                    _answer = unitPriceInfo.NonContractorSuppliedMaterial;
                    break;
                case ABID.EQUIPMENT:
                    _answer = unitPriceInfo.Equipment;
                    break;
                case ABID.SOFTCOSTS:
                    _answer = unitPriceInfo.SoftCosts;
                    break;
                case ABID.MKT_CONDITIONS:
                    _answer = unitPriceInfo.MarketConditions;
                    break;
                case ABID.HO_ADJUSTMENTS:
                    _answer = unitPriceInfo.HomeOwnerAdjustments;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Subtracts the price-list breakdown from the estimate breakdown, one component at a time.
        /// For example, labor of 12.50 against a price-list 10.00 gives 2.50. SOFTCOSTS and
        /// HO_ADJUSTMENTS are not handled here, although the plain unit-price helper answers them,
        /// so they give NotHandled.
        /// </summary>
        private ABStatus GetValueFromVariationItemUnitPriceDiff(ABPair filter, VariationUsageItem usageItem)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;
            var unitPriceInfo = usageItem.UnitPriceInfo;
            var pLUnitPriceInfo = usageItem.PriceListUnitPriceInfo;
            switch ((ABID)QuestionID)
            {
                case ABID.LABOR:
                    _answer = unitPriceInfo.Labor - pLUnitPriceInfo.Labor;
                    break;
                case ABID.LAB_BASE:
                    _answer = unitPriceInfo.LaborBase - pLUnitPriceInfo.LaborBase;
                    break;
                case ABID.LAB_BURDEN:
                    _answer = unitPriceInfo.LaborBurden - pLUnitPriceInfo.LaborBurden;
                    break;
                case ABID.LAB_OVERHEAD:
                    _answer = unitPriceInfo.LaborMarkup - pLUnitPriceInfo.LaborMarkup;
                    break;
                case ABID.MATERIAL:
                    _answer = unitPriceInfo.Material - pLUnitPriceInfo.Material;
                    break;
                case ABID.CONT_SUPPLY:
                    _answer = unitPriceInfo.ContractorSuppliedMaterial - pLUnitPriceInfo.ContractorSuppliedMaterial;
                    break;
                case ABID.NON_CONT_SUPPLY:
                    _answer = unitPriceInfo.NonContractorSuppliedMaterial - pLUnitPriceInfo.NonContractorSuppliedMaterial;
                    break;
                case ABID.EQUIPMENT:
                    _answer = unitPriceInfo.Equipment - pLUnitPriceInfo.Equipment;
                    break;
                case ABID.MKT_CONDITIONS:
                    _answer = unitPriceInfo.MarketConditions - pLUnitPriceInfo.MarketConditions;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Only the TEXT question is answered. The note pair's answer must be a boxed int, which is
        /// used as an index into the item's Notes list.
        /// </summary>
        private ABStatus GetValueFromVariationItemNote(ABPair filter, VariationUsageItem usageItem)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            if (QuestionID != ABID.TEXT)
                return ABStatus.NotHandled;

            // The type is checked before GetInt, so a non-int answer gives InvalidAnswerType
            // rather than reaching a conversion.
            if (!(filter.Answer.Answer is int))
                return ABStatus.InvalidAnswerType;

            int ansID = filter.Answer.GetInt();
            // An index past the end and a null entry both end in NotFound.
            if (ansID < usageItem.Notes.Count)
            {
                string note = usageItem.Notes[ansID];
                if (note != null)
                {
                    _answer = note;
                    return ABStatus.OK;
                }
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Reads one base service charge, indexed by the filter's answer. When CheckFilter rejects
        /// the filter, the status it produced is returned unchanged.
        /// </summary>
        private ABStatus GetValueFromVariationBSC(ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, true, false, out status))
                return status;
            int indexAnswer = filter.Answer.GetInt();
            VariationBSCItem bscItem = null;
            if (indexAnswer < _variationAmounts.BaseServiceCharges.Count)
                bscItem = _variationAmounts.BaseServiceCharges[indexAnswer];
            if (bscItem == null)
                return ABStatus.NotFound;
            switch ((ABID)QuestionID)
            {
                case ABID.CODE:
                    // Code and description are translated as a component, passing a fixed
                    // component-type argument together with the stored code.
                    _answer = this.Translator.CmpCodeToDisplay("L", bscItem.Code, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    break;
                case ABID.DESC:
                    _answer = this.Translator.CmpDescToDisplay("L", bscItem.Code, bscItem.Description, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                    break;
                case ABID.UNIT:
                    string unit = bscItem.Unit;
                    _answer = this.Translator.UnitCodeToDisplay(unit, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    break;
                case ABID.BSC_QTY:
                    _answer = bscItem.Quantity;
                    break;
                case ABID.PL_BSC_QTY:
                    _answer = bscItem.PriceListQuantity;
                    break;
                case ABID.UNIT_PRICE:
                    _answer = bscItem.UnitPrice;
                    break;
                case ABID.PL_UNIT_PRICE:
                    _answer = bscItem.PriceListUnitPrice;
                    break;
                case ABID.EXT_PRICE:
                    _answer = bscItem.ExtendedPrice;
                    break;
                case ABID.PL_EXT_PRICE:
                    _answer = bscItem.PriceListExtendedPrice;
                    break;
                case ABID.EXT_PRICE_DIFF:
                    // As for variation items, the difference is estimate minus price list. A
                    // charge of 80 against a price-list 95 gives -15.
                    _answer = bscItem.ExtendedPrice - bscItem.PriceListExtendedPrice;
                    break;
                case ABID.ROUNDING_DIFF:
                    _answer = bscItem.RoundingIssue();
                    break;
                case ABID.PL_ROUNDING_DIFF:
                    _answer = bscItem.PLRoundingIssue();
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// The filter's answer ID selects which variation type the totals cover. For TOTAL, null is
        /// passed to the _variationAmounts methods instead of a single type. QuestionID then picks
        /// the count or amount to return.
        /// </summary>
        private ABStatus GetValueFromVariationTotal(ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, true, false, out status))
                return status;

            VariationTypeEnum? variationType;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.TOTAL:
                    variationType = null;
                    break;
                case ABID.BASIC:
                    variationType = VariationTypeEnum.Basic;
                    break;
                case ABID.NFCP:
                    variationType = VariationTypeEnum.NFCP;
                    break;
                case ABID.ZERO_PL_ITEM:
                    variationType = VariationTypeEnum.ItemZeroInPL;
                    break;
                case ABID.NOT_IN_PL:
                    variationType = VariationTypeEnum.NotInPL;
                    break;
                default:
                    // An answer ID outside the five listed types means the filter itself is
                    // malformed, so this gives InvalidAnswer rather than NotHandled.
                    return ABStatus.InvalidAnswer;
            }

            switch ((ABID)QuestionID)
            {
                case ABID.COUNT:
                    _answer = _variationAmounts.GetNumberOfVariations(variationType);
                    break;
                case ABID.LM_COUNT:
                    _answer = _variationAmounts.GetNumberOfLaborMinimumVariations(variationType);
                    break;
                case ABID.SUBTOTAL_DIFF:
                    _answer = _variationAmounts.GetRawVariationTotal(variationType);
                    break;
                case ABID.UPGRADED_ITEM:
                    _answer = _variationAmounts.GetUpgradedItemVariationTotal(variationType);
                    break;
                case ABID.DIFF:
                    _answer = _variationAmounts.GetVariationTotal(variationType);
                    break;

                default:
                    return ABStatus.NotHandled;
            }


            return ABStatus.OK;
        }

        /// <summary>
        /// Looks up a labor minimum by position. The position must pass both the Count check and
        /// GetByIndex, and either failing gives NotFound. With no Next pair, QuestionID reads a
        /// field directly. Otherwise the single allowed Next pair selects the estimate or
        /// price-list side.
        /// </summary>
        private ABStatus GetValueFromVariationLaborMinimum(ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, false, false, out status))
                return status;
            int index = filter.Answer.GetInt();
            VariationLaborMin laborMinimum;
            if (index >= _variationAmounts.LaborMinimums.Count || !_variationAmounts.LaborMinimums.GetByIndex(index, out laborMinimum))
                return ABStatus.NotFound;

            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch ((ABID)QuestionID)
                {
                    case ABID.CODE:
                        _answer = laborMinimum.Code;
                        break;
                    case ABID.TYPE:
                        // The answer is the enum's integer value, not its name.
                        _answer = (int)laborMinimum.VariationType;
                        break;
                    case ABID.DIFF:
                        _answer = laborMinimum.GetVariationAmount();
                        break;
                    case ABID.EXISTS_IN_PL:
                        _answer = laborMinimum.ExistsInPriceList;
                        break;
                    case ABID.SAME_AS_PL:
                        _answer = laborMinimum.SameAsPriceList();
                        break;
                    case ABID.SAME_DESC_AS_PL:
                        _answer = laborMinimum.SameDescriptionAsPriceList();
                        break;

                    default:
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                // The only follow-on question accepted is VARIATION_LAB_MIN_EST_PRICELIST. Its
                // answer ID decides which side of the labor minimum is read.
                if (nextFilter.Question.QuestionID != (int)ABID.VARIATION_LAB_MIN_EST_PRICELIST)
                    return ABStatus.NotHandled;

                return GetValueFromVariationLabMinInfo(nextFilter, laborMinimum);
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// The pair's answer ID must be PRICE_LIST or ESTIMATE, and any other value gives
        /// InvalidAnswer. The flag then chooses between the price-list and estimate versions of
        /// description, base amount or adjusted amount.
        /// </summary>
        private ABStatus GetValueFromVariationLabMinInfo(ABPair filter, VariationLaborMin varLaborMin)
        {
            if (filter.Next != null)
                return ABStatus.NotHandled;

            ABID answerID = (ABID)filter.AnswerID;
            if (answerID != ABID.PRICE_LIST && answerID != ABID.ESTIMATE)
                return ABStatus.InvalidAnswer;

            bool priceList = answerID == ABID.PRICE_LIST;
            switch ((ABID)QuestionID)
            {
                case ABID.DESC:
                    _answer = priceList ? varLaborMin.PriceListDescription : varLaborMin.Description;
                    break;

                case ABID.BASE:
                    _answer = priceList ? varLaborMin.PriceListBaseAmount : varLaborMin.BaseAmount;
                    break;

                case ABID.AMOUNT:
                    // The price-list adjusted amount is computed by a method, while the estimate
                    // side reads a stored property.
                    _answer = priceList ? varLaborMin.GetPriceListAdjustedAmount() : varLaborMin.AdjustedAmount;
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// The answer is a string of the form "sumItemID,reconIndex". The sum item is found through
        /// LaborMinimumVirtualizor, and one of its PCA recon entries is then read.
        /// </summary>
        private ABStatus GetValueFromPCA(ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Question.QuestionID != (int)ABID.VITAL_STS_PAIR)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled;

            //index filter
            string vitalStsPair = filter.Answer.GetString();
            // For "57,2" the comma is at position 2, which gives sum item 57 and recon index 2. A
            // leading comma (position 0) or no comma at all (-1) gives NotFound.
            int commaSepLocation = vitalStsPair.IndexOf(',');
            if (commaSepLocation < 1) // (commaSepLocation == 0)-> , 103 or commaSepLocation == -1-> 103
                return ABStatus.NotFound;

            // Convert.ToInt32 throws FormatException when either part is not a whole number. That
            // exception is not turned into a status.
            int sumItemID = Convert.ToInt32(vitalStsPair.Substring(0, commaSepLocation));
            int iPCAReconIndex = Convert.ToInt32(vitalStsPair.Substring(commaSepLocation + 1));
            ISumItemDoc sumItem;
            // A failed lookup and a successful lookup that yields null both give NotFound.
            if (!LaborMinimumVirtualizor.Get(sumItemID, out sumItem) || sumItem == null)
                return ABStatus.NotFound;

            IPCAReconDoc pcaRecon;
            if ((pcaRecon = sumItem.PCARecons.Items[iPCAReconIndex]) == null)
                return ABStatus.NotFound;

            switch ((ABID)QuestionID)
            {
                case ABID.DESC:
                    string desc = this.Translator.ItemDescToDisplay(
                        sumItem.Cat, sumItem.Sel, sumItem.Desc, this.EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = desc;
                    break;

                case ABID.RCV:
                    _answer = pcaRecon.RCV;
                    break;

                case ABID.ACV:
                    // ACV is replacement cost less depreciation. RCV 1000 with Deprec 250 gives
                    // 750.
                    _answer = pcaRecon.RCV - pcaRecon.Deprec;
                    break;

                case ABID.DEP_FLAG:
                    // The depreciation is formatted with the "N" numeric format, which depends on
                    // the current culture. A depreciation that is not recoverable is wrapped in
                    // angle brackets, so 250 becomes "<250.00>" in a culture that uses a period
                    // and two decimals.
                    double depFlag = pcaRecon.Deprec;
                    string depFlagStr = depFlag.ToString("N");
                    if (!pcaRecon.Recoverable)
                        depFlagStr = '<' + depFlagStr + '>';
                    _answer = depFlagStr;
                    break;

                case ABID.INCURRED:
                    // A non-empty note replaces the formatted incurred amount as the answer.
                    _answer = pcaRecon.Note.Length == 0 ? pcaRecon.Incurred.ToString("N") : pcaRecon.Note;
                    break;

                case ABID.ALLOWED:
                    _answer = pcaRecon.Allowed;
                    break;

                // EXCESS and DIFF share one calculation. DIFF returns excessAmount and EXCESS
                // returns excessToInsured. A non-empty note makes both answers 0.
                case ABID.EXCESS:
                case ABID.DIFF:
                    double excessAmount = 0;
                    if (pcaRecon.Note.Length > 0)
                    {
                        _answer = excessAmount;
                        break;
                    }
                    double incurred = pcaRecon.Incurred;
                    double allowed = pcaRecon.Allowed;
                    double rcv = pcaRecon.RCV;
                    double acv = pcaRecon.RCV - pcaRecon.Deprec;
                    // If incurred is 0 or ACV is above incurred, there is no excess. Otherwise the
                    // cap is the allowed amount, or RCV when allowed is 0. Whichever of cap and
                    // incurred CompareDoubles finds smaller has ACV subtracted from it.
                    if (incurred == 0 || acv > incurred)
                        excessAmount = 0;
                    else if (allowed == 0)
                    {
                        if (SysMath.CompareDoubles(rcv, incurred) < 0)
                            excessAmount = rcv - acv;
                        else
                            excessAmount = incurred - acv;
                    }
                    else
                    {
                        // For RCV 1000, Deprec 250 (ACV 750), allowed 900 and incurred 1200,
                        // allowed is below incurred, so excessAmount = 900 - 750 = 150.
                        if (SysMath.CompareDoubles(allowed, incurred) < 0)
                            excessAmount = allowed - acv;
                        else
                            excessAmount = incurred - acv;
                    }

                    // Continuing that example, 1200 - 150 - 750 = 300 is answered for EXCESS, and
                    // 150 for DIFF.
                    double excessToInsured = incurred == 0 ? 0 : incurred - excessAmount - acv;
                    // When ACV exceeds incurred the raw value goes negative. Incurred 700 with ACV
                    // 750 gives -50 before this call.
                    excessToInsured = SysMath.AtLeastZero(excessToInsured);
                    _answer = QuestionID == ABID.DIFF ? excessAmount : excessToInsured;
                    break;
                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }
        #endregion

        /// <summary>
        /// The enumeration entry point. The filter is checked first with
        /// AnswerBase.TopLevelFilterCheck, and any status other than OK is returned unchanged. The
        /// top-level answer ID then picks a helper, and each helper locates the next element using
        /// _abEnum.ItemNum.
        /// </summary>
        protected override ABStatus GetNextValue(ABPair filter)
        {
            var basicFilterCheck = AnswerBase.TopLevelFilterCheck(filter);
            if (basicFilterCheck != ABStatus.OK)
                return basicFilterCheck;
            ABPair nextFilter = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.ESTIMATE:
                    return this.GetNextValueFromEstimate(filter);

                case ABID.GROUPING:
                    return this.GetNextValueFromGrouping(filter, null, null);

                case ABID.ACTIVITY:
                    return this.GetNextValueFromActivity(filter);

                case ABID.CATEGORY:
                    return this.GetNextValueFromCategory(filter);

                case ABID.TAG:
                    return this.GetNextValueFromTag(filter);

                case ABID.PHASE:
                    return this.GetNextValueFromPhase(filter);

                case ABID.ITEM:
                    return this.GetNextValueFromItem(filter);

                case ABID.ITEM_IMAGE:
                    return this.GetNextValueFromItemImage(filter);

                case ABID.IMAGE:
                    return this.GetNextValueFromImage(filter);

                case ABID.ITEM_NOTE:
                    return this.GetNextValueFromItemNote(filter);

                case ABID.SUMMARY_ITEM:
                    return GetNextValueFromSummaryItem(filter, null, null);

                case ABID.STATS:
                    return this.GetNextValueFromStats(filter);

                case ABID.AUDIT_TRAIL:
                    // The audit trail enumeration does not use the filter.
                    return this.GetNextValueFromAudit();

                case ABID.COMPONENT:
                    return this.GetNextValueFromComponent(filter);

                case ABID.VARIATION_ITEM:
                    return this.GetNextValueFromVariationItem(filter);

                case ABID.SKETCH:
                    return this.GetNextValueFromSketch(filter);

                case ABID.CLAIM_INFO:
                    // Claim info is handed to ClaimAB together with the current question and
                    // enumerator, and the result is written straight into _answer.
                    return this.ClaimAB.GetNextValueFromClaimInfo(filter, _question, _abEnum, out _answer);

                case ABID.PCA:
                    return this.GetNextValueFromPCA(filter);

                case ABID.PAYMENT_TRACKER:
                    return this.GetNextValueFromPaymentTracker(filter, this._estData.Estimate.PaymentTracker);

                case ABID.CORROSION_MITIGATION:
                    return this.GetNextValueFromCorrosionMitigation(filter);

                case ABID.VENDOR_INVOICE:
                    return this.GetNextValueFromVendorInvoice(filter, this._estData.Estimate.VendorInvoices);

                case ABID.PERMIT:
                    return GetNextValueFromPermitsAndFees(filter);

                case ABID.CUSTOM_ITEMS:
                    // Custom items receive the pair after the top-level one, which may be null,
                    // rather than the top-level filter.
                    return this.GetNextValueFromCustomItems(nextFilter);

                case ABID.DISCOUNTED_ITEMS:
                    return GetNextValueFromDiscountedItems(filter);

                case ABID.ITEMS_BY_AGE:
                    return GetNextValueFromItemsByAge(filter);

                case ABID.QUALITY_REVIEW:
                case ABID.PC_EST1:
                case ABID.PC_EST2:
                case ABID.PC_TOTALS:
                case ABID.PC_ROOMS:
                case ABID.PC_BSC:
                case ABID.PC_SKETCH:
                case ABID.PC_SALES_TAX:
                case ABID.PC_ADDONS:
                case ABID.PC_CATEGORY:
                    // PC_CATEGORY passes the pair after the top-level one, while the other
                    // quality-review IDs pass the whole filter. After an OK result the
                    // enumerator's ItemNum is lowered by one.
                    var dumbStatus = this.QualityReviewAnswerBase.GetNextValue(
                        filter.AnswerID == (int)ABID.PC_CATEGORY
                            ? nextFilter
                            : filter, _question, _abEnum, out _answer);
                    if (dumbStatus == ABStatus.OK)
                        --_abEnum.ItemNum;
                    return dumbStatus;

                // A top-level answer ID not listed here gives InvalidAnswer.
                default:
                    return ABStatus.InvalidAnswer;
            }
        }

        #region ESTIMATE

        /// <summary>
        /// With no Next pair, QuestionID chooses what to enumerate directly under the estimate.
        /// With a Next pair, that pair's question chooses the sub-area, and the helper receives the
        /// Next pair.
        /// </summary>
        private ABStatus GetNextValueFromEstimate(ABPair filter)
        {
            ABPair nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch ((ABID)QuestionID)
                {
                    case ABID.SALES_TAX:
                        // nextFilter is null in this branch, so the sales-tax helper takes its
                        // path that enumerates the taxes themselves.
                        return this.GetNextValueFromSalesTax(nextFilter);
                    case ABID.COV_INFO:
                        return this.GetNextValueFromCoverage(nextFilter);
                    case ABID.SALES_TAX_W_OP_ON_TAX:
                        return this.GetNextValueFromSalesTaxWithOrWithoutOPOnTax(true);
                    case ABID.EST_IMAGE:
                        return this.GetNextValueFromEstImage();
                    case ABID.SALES_TAX_WO_OP_ON_TAX:
                        return this.GetNextValueFromSalesTaxWithOrWithoutOPOnTax(false);
                    case ABID.SF_PURCHASE_ORDER:
                        return this.GetNextValueFromSFPO();
                    case ABID.CUSTOM_FORMS_FORM:
                        return this.GetNextValueFromCustomFormsForm(nextFilter);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.CLIENT:
                    return this.GetNextValueFromClient(nextFilter);

                case ABID.CLAIM_REP:
                    return this.GetNextValueFromClaimRep(nextFilter);

                case ABID.ESTIMATOR:
                    return this.GetNextValueFromEstimator(nextFilter);

                case ABID.SALES_REP:
                    return this.GetNextValueFromSalesRep(nextFilter);

                case ABID.REFERENCE:
                    return this.GetNextValueFromReference(nextFilter);

                case ABID.CONTRACTOR:
                    return this.GetNextValueFromContractor(nextFilter);

                case ABID.PROPERTY_CONTACT:
                    return this.GetNextValueFromPropertyContact(nextFilter);

                case ABID.REPORT_TOTALS:
                    return this.GetNextValueFromReportTotals(nextFilter);

                case ABID.COV_INFO:
                    return this.GetNextValueFromCoverage(nextFilter);

                case ABID.SALES_TAX:
                    return this.GetNextValueFromSalesTax(nextFilter);

                case ABID.UNDERWRITING_CHECKLIST:
                    // The checklist helper receives the pair after the checklist pair, which may
                    // be null.
                    return this.GetNextValueFromUnderwritingChecklist(nextFilter.Next);
                case ABID.CUSTOM_FORMS_FORM:
                    return this.GetNextValueFromCustomFormsForm(nextFilter);
                case ABID.XPERT_VARS:
                    {
                        // A scratch ABPair is built from the current question and a boxed 0.
                        // GetIndexedAnswer fills in its answer for position ItemNum, and that
                        // value is copied out. A false return means there is no entry at that
                        // position.
                        var questionFilter = nextFilter.Next;

                        var questionAnswer = new ABPair(_question, new ABAnswer((object)0));
                        if (!_estData.Estimate.Info.XpertVars.GetIndexedAnswer(questionFilter, _abEnum.ItemNum,
                                                                               questionAnswer))
                            return ABStatus.NotFound;
                        _answer = questionAnswer.Answer.Answer;
                        return ABStatus.OK;
                    }

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// The component must exist in the estimate and be contractor labor. The answer is the Type
        /// of its ItemNum-th burden tax, and a missing component or tax gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromLabBrdTax(int cmpID)
        {
            IComponentDoc cmp;
            if (!((IProjectDoc)this._estData.Estimate).Get(cmpID, out cmp)
                || !cmp.IsContractorLabor())
                return ABStatus.NotFound;
            var laborBrdTax = cmp.BurdenTaxes.Items.ElementAtOrDefault(this._abEnum.ItemNum);
            if (laborBrdTax == null)
                return ABStatus.NotFound;
            this._answer = laborBrdTax.Type;
            return ABStatus.OK;
        }

        /// <summary>
        /// With no filter, the sales taxes are enumerated, and the answer is ItemNum itself
        /// whenever the ItemNum-th tax exists. With a filter, only a final EXCEPTION question is
        /// handled. The filter's answer picks the tax, and ItemNum walks its exceptions.
        /// </summary>
        private ABStatus GetNextValueFromSalesTax(ABPair filter)
        {
            if (filter == null)
            {
                if (_estData.Estimate.Prm.SalesTaxes.Items.ElementAtOrDefault(_abEnum.ItemNum) == null)
                    return ABStatus.NotFound;
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }

            if (filter.Next != null || (ABID)QuestionID != ABID.EXCEPTION)
                return ABStatus.NotHandled;

            int salesTaxIndex = filter.Answer.GetInt();
            ISalesTaxDoc salesTax = _estData.Estimate.Prm.SalesTaxes.Items.ElementAtOrDefault(salesTaxIndex);
            if (salesTax == null)
                return ABStatus.NotFound;

            if (salesTax.Exceptions.Items.ElementAtOrDefault(_abEnum.ItemNum) == null)
                return ABStatus.NotFound;

            _answer = _abEnum.ItemNum;
            return ABStatus.OK;
        }

        /// <summary>
        /// Counts only the taxes whose OP-on-tax setting matches the flag, but answers with the
        /// tax's position in the full list. For taxes [A on-tax, B not, C on-tax], withOPOnTax true
        /// and ItemNum 1, A is skipped as match 0 and C matches as match 1, so the answer is 2.
        /// </summary>
        private ABStatus GetNextValueFromSalesTaxWithOrWithoutOPOnTax(bool withOPOnTax)
        {
            int index = 0;
            int validTaxCount = 0;
            foreach (var salesTax in _estData.Estimate.Prm.SalesTaxes.Items)
            {
                if ((salesTax.TaxOP == Jalterel.Core.Pricelist.TaxOPType.OPOnTax) == withOPOnTax)
                {
                    if (validTaxCount == _abEnum.ItemNum)
                    {
                        _answer = index;
                        return ABStatus.OK;
                    }
                    ++validTaxCount;
                }

                ++index;
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// The answer is the purchase order item's ID, not its position.
        /// </summary>
        private ABStatus GetNextValueFromSFPO()
        {
            IPurchaseOrderItemDoc poItem = this._estData.Estimate.SFPurchaseOrder.Components.Items.ElementAtOrDefault(
                this._abEnum.ItemNum);
            if (poItem == null)
                return ABStatus.NotFound;
            _answer = poItem.ID;
            return ABStatus.OK;
        }

        /// <summary>
        /// With no filter, coverage IDs are enumerated. When a GROUPING or SUBLIMIT pair follows,
        /// the filter's answer is turned into a coverage ID by GetOfficialCoverageID before the
        /// call goes down.
        /// </summary>
        private ABStatus GetNextValueFromCoverage(ABPair filter)
        {
            if (filter == null)
                return GetNextCoverageID();
            var nextFilter = filter.Next;
            if (nextFilter != null)
            {
                switch ((ABID)nextFilter.Question.QuestionID)
                {
                    case ABID.GROUPING:
                        return this.GetNextValueFromGrouping(filter,
                                                             this.GetOfficialCoverageID(filter.Answer.GetInt()), null);
                    case ABID.SUBLIMIT:
                        return this.GetNextValueFromSublimit(nextFilter,
                                                             this.GetOfficialCoverageID(filter.Answer.GetInt()));
                    default:
                        return ABStatus.NotHandled;
                }
            }
            switch ((ABID)QuestionID)
            {
                case ABID.SALES_TAX:
                    // The sales-tax cases pass no filter, so the coverage chosen by the filter
                    // does not narrow the taxes enumerated.
                    return this.GetNextValueFromSalesTax(null);
                case ABID.SALES_TAX_W_OP_ON_TAX:
                    return this.GetNextValueFromSalesTaxWithOrWithoutOPOnTax(true);
                case ABID.SALES_TAX_WO_OP_ON_TAX:
                    return this.GetNextValueFromSalesTaxWithOrWithoutOPOnTax(false);
                case ABID.STATEMENTOFLOSS:
                    return this.GetNextValueFromStatementOfLoss(filter);
                case ABID.SUBLIMIT:
                    return GetNextSublimit(filter);
                case ABID.ADDL_COV:
                    return this.GetNextValueFromAdditionalCov(filter);
                case ABID.GROUPING:
                    return this.GetNextValueFromGrouping(filter, this.GetOfficialCoverageID(filter.Answer.GetInt()),
                                                         null);
                case ABID.PERMIT:
                    // A coverage index of 0 reuses _cachedCoverageID, and any non-zero index
                    // replaces it. After a request for coverage 3, a later request with 0 lists
                    // permits for coverage 3 again.
                    var coverageIndex = filter.Answer.GetInt();
                    if (coverageIndex == 0)
                        coverageIndex = this._cachedCoverageID;
                    else
                        this._cachedCoverageID = coverageIndex;
                    return GetNextValueFromPermitOrFee(filter, coverageIndex);
                default:
                    return ABStatus.NotHandled;
            }
        }
        #endregion
    }
}
