/*
 * Answers report questions about a claim's final report and general loss report by reading project
 * data and writing the result into the shared _answer field. Each GetValueFrom method first
 * rejects wildcard answers and then switches on a question ID, returning an ABStatus alongside the
 * value. For leaf values that ID is the current _question's. When the code must go down into a
 * sub-document, it is the ID of the next ABPair in the filter chain, and that pair is passed on as
 * the handler's filter. The per-coverage helpers at the top compute deductible, excess and claim
 * payable for the FinalRptCovType cases, choosing between stored final-report figures and
 * coverage-derived figures by the project's UseNewFloodFormUI flag. The coverage-totals handler
 * sums them across the four slots, and the helpers cast _estData to ProjectDoc, so that field must
 * hold one.
 */
using System;
using System.Linq;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Ixrerio.Rpt.ProjAB
{
    /// This portion of the code contains logic related to Claim Estimates.
    public partial class ClaimAB
    {
        #region Final Report - CovValue Totals

        /// <summary>
        /// Returns the deductible for one coverage slot. With the old flood form UI the figure is
        /// the stored FinalRpt deductible. With the new UI it is DeductApplied from the loss recap
        /// of the first matching coverage, or 0 when none exists. ContentsUnit reads the stored
        /// figure whatever the flag says, and an unlisted enum value yields 0.
        /// </summary>
        double GetLessDeductibleFromCoverage(FinalRptCovType covType)
        {
            // Make sure any updates are triggered.
            EnsureLossRecapUpdated();

            // New COV only
            bool UseNewFloodFormUI = ((ProjectDoc)_estData).ClaimInfo.UseNewFloodFormUI;

            // Fetched once up front, although only the new-UI branches below read it.
            CoveragesDoc Coverages = ((ProjectDoc)_estData).Adm.CoverageLossInfo.Coverages;
            CoverageDoc firstStructural, firstUnit, firstContents;
            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgMain.Deductible;
                    // BuildingMain maps to the first structural coverage, BuildingUnit to the
                    // first other-structures coverage and ContentsMain to the first contents
                    // coverage, so later coverages of the same kind are not counted here.
                    firstStructural = Coverages.GetFirstStructural();
                    if (firstStructural == null)
                        return 0;

                    // Read after the EnsureLossRecapUpdated call at the top of the method, so the
                    // value reflects that refresh.
                    return firstStructural.LossRecapData.DeductApplied;

                case FinalRptCovType.BuildingUnit:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgUnit.Deductible;
                    firstUnit = Coverages.GetFirstOtherStructures();
                    if (firstUnit == null)
                        return 0;

                    return firstUnit.LossRecapData.DeductApplied;

                case FinalRptCovType.ContentsMain:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsMain.Deductible;
                    firstContents = Coverages.GetFirstContents();
                    if (firstContents == null)
                        return 0;

                    return firstContents.LossRecapData.DeductApplied;

                // Contents unit has no new-UI path: the stored value is used for both settings of
                // the flag.
                case FinalRptCovType.ContentsUnit:
                    return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsUnit.Deductible;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the excess for one coverage slot: the stored FinalRpt excess under the old UI,
        /// otherwise the matching FinalRptAmounts figure. Unlike the deductible helper, there is no
        /// check for whether a coverage of that kind exists. ContentsUnit uses the stored excess
        /// under either UI, and other enum values give 0.
        /// </summary>
        double GetExcessFromCoverage(FinalRptCovType covType)
        {
            // New COV only
            bool UseNewFloodFormUI = ((ProjectDoc)_estData).ClaimInfo.UseNewFloodFormUI;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgMain.Excess;
                    return FinalRptAmounts.StructExcess;

                case FinalRptCovType.BuildingUnit:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgUnit.Excess;
                    return FinalRptAmounts.OtherStructExcess;

                case FinalRptCovType.ContentsMain:
                    if (UseNewFloodFormUI == false)
                        return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsMain.Excess;
                    return FinalRptAmounts.ContentsExcess;

                case FinalRptCovType.ContentsUnit:
                    return ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsUnit.Excess;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the amount payable for one coverage slot. Under the old UI this is the stored
        /// ClaimPayable. Under the new UI it is total loss minus salvage minus deductible minus
        /// excess, computed only when the first coverage of that kind exists and otherwise left at
        /// 0. For example, 10000 - 500 - 1250 - 0 = 8250.
        /// </summary>
        double GetClaimPayableFromCoverage(FinalRptCovType covType)
        {
            // New COV only
            bool UseNewFloodFormUI = ((ProjectDoc)_estData).ClaimInfo.UseNewFloodFormUI;

            // Starts at 0 so that a missing coverage, or a covType with no case in the switch,
            // ends at 0.
            double ClaimPayable = 0;
            CoveragesDoc Coverages = ((ProjectDoc)_estData).Adm.CoverageLossInfo.Coverages;
            CoverageDoc firstStructural, firstUnit, firstContents;
            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (UseNewFloodFormUI == false)
                    {
                        ClaimPayable = ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgMain.ClaimPayable;
                        // break rather than return, so the stored figure also goes through the
                        // SysMath.AtLeastZero call at the end.
                        break;
                    }
                    firstStructural = Coverages.GetFirstStructural();
                    // Each term calls back into a sibling helper, and
                    // GetLessDeductibleFromCoverage refreshes the loss recap each time it is
                    // called.
                    if (firstStructural != null)
                        ClaimPayable = GetTotalLossFromCoverage(FinalRptCovType.BuildingMain) -
                                GetLessSalvageFromCoverage(FinalRptCovType.BuildingMain) -
                                GetLessDeductibleFromCoverage(FinalRptCovType.BuildingMain) -
                                GetExcessFromCoverage(FinalRptCovType.BuildingMain);
                    break;

                case FinalRptCovType.BuildingUnit:
                    if (UseNewFloodFormUI == false)
                    {
                        ClaimPayable = ((ProjectDoc)_estData).ClaimInfo.FinalRpt.BldgUnit.ClaimPayable;
                        break;
                    }
                    firstUnit = Coverages.GetFirstOtherStructures();
                    if (firstUnit != null)
                        ClaimPayable = GetTotalLossFromCoverage(FinalRptCovType.BuildingUnit) -
                                GetLessSalvageFromCoverage(FinalRptCovType.BuildingUnit) -
                                GetLessDeductibleFromCoverage(FinalRptCovType.BuildingUnit) -
                                GetExcessFromCoverage(FinalRptCovType.BuildingUnit);
                    break;

                case FinalRptCovType.ContentsMain:
                    if (UseNewFloodFormUI == false)
                    {
                        ClaimPayable = ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsMain.ClaimPayable;
                        break;
                    }
                    firstContents = Coverages.GetFirstContents();
                    if (firstContents != null)
                        ClaimPayable = GetTotalLossFromCoverage(FinalRptCovType.ContentsMain) -
                                GetLessSalvageFromCoverage(FinalRptCovType.ContentsMain) -
                                GetLessDeductibleFromCoverage(FinalRptCovType.ContentsMain) -
                                GetExcessFromCoverage(FinalRptCovType.ContentsMain);
                    break;

                case FinalRptCovType.ContentsUnit:
                    ClaimPayable = ((ProjectDoc)_estData).ClaimInfo.FinalRpt.CntsUnit.ClaimPayable;
                    break;
            }
            // Every path ends here, so a difference such as 1000 - 0 - 1250 - 0 = -250 is handed
            // to SysMath.AtLeastZero rather than returned as is.
            return SysMath.AtLeastZero(ClaimPayable);
        }

        #endregion

        /// <summary>
        /// Sums one final-report figure across all four coverage slots, chosen by the current
        /// question ID. Most figures come from the per-coverage helpers, which read _estData rather
        /// than doc; only OTHER_CAUSE and REMOVAL read doc's four entries directly. An unrecognised
        /// question returns WildcardNotSupported, the same status as a wildcard filter.
        /// </summary>
        ABStatus GetValueFromFinalRptCovValueTotals([NotNull] FinalRptDoc doc, [NotNull] ABPair filter)
        {
            // A wildcard filter cannot be totalled, so it is rejected before any value is
            // computed.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.DEDUCT: // Deductible
                    {
                        _answer = GetLessDeductibleFromCoverage(FinalRptCovType.BuildingMain) + GetLessDeductibleFromCoverage(FinalRptCovType.BuildingUnit) + GetLessDeductibleFromCoverage(FinalRptCovType.ContentsMain) + GetLessDeductibleFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.RCV: // RCV
                    {
                        _answer = GetRCVFromCoverage(FinalRptCovType.BuildingMain) + GetRCVFromCoverage(FinalRptCovType.BuildingUnit) + GetRCVFromCoverage(FinalRptCovType.ContentsMain) + GetRCVFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.ACV: // ACV
                    {
                        _answer = GetACVFromCoverage(FinalRptCovType.BuildingMain) + GetACVFromCoverage(FinalRptCovType.BuildingUnit) + GetACVFromCoverage(FinalRptCovType.ContentsMain) + GetACVFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.EXCESS: // Excess
                    {
                        _answer = GetExcessFromCoverage(FinalRptCovType.BuildingMain) + GetExcessFromCoverage(FinalRptCovType.BuildingUnit) + GetExcessFromCoverage(FinalRptCovType.ContentsMain) + GetExcessFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.CLAIM: // ClaimPayable
                    {
                        // Each addend has already passed individually through SysMath.AtLeastZero
                        // inside GetClaimPayableFromCoverage.
                        _answer = GetClaimPayableFromCoverage(FinalRptCovType.BuildingMain) + GetClaimPayableFromCoverage(FinalRptCovType.BuildingUnit) + GetClaimPayableFromCoverage(FinalRptCovType.ContentsMain) + GetClaimPayableFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.LOSS: // TotalLoss
                    {
                        _answer = GetTotalLossFromCoverage(FinalRptCovType.BuildingMain) + GetTotalLossFromCoverage(FinalRptCovType.BuildingUnit) + GetTotalLossFromCoverage(FinalRptCovType.ContentsMain) + GetTotalLossFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.OTHER_CAUSE: // Excluded from Other
                    {
                        // Read straight from the doc argument, not through a helper, so no
                        // UseNewFloodFormUI choice applies to this total.
                        _answer = doc.BldgMain.FromOtherCause + doc.BldgUnit.FromOtherCause + doc.CntsMain.FromOtherCause + doc.CntsUnit.FromOtherCause;
                        return ABStatus.OK;
                    }

                case ABID.DAMAGE: // Estimated Damage
                    {
                        _answer = GetDamageFromCoverage(FinalRptCovType.BuildingMain) + GetDamageFromCoverage(FinalRptCovType.BuildingUnit) + GetDamageFromCoverage(FinalRptCovType.ContentsMain) + GetDamageFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.GROSS: // Gross Loss
                    {
                        _answer = GetGrossLossFromCoverage(FinalRptCovType.BuildingMain) + GetGrossLossFromCoverage(FinalRptCovType.BuildingUnit) + GetGrossLossFromCoverage(FinalRptCovType.ContentsMain) + GetGrossLossFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }

                case ABID.REMOVAL: // Removal
                    {
                        _answer = doc.BldgMain.Removal + doc.BldgUnit.Removal + doc.CntsMain.Removal + doc.CntsUnit.Removal;
                        return ABStatus.OK;
                    }

                case ABID.SALVAGE: // Salvage
                    {
                        _answer = GetLessSalvageFromCoverage(FinalRptCovType.BuildingMain) + GetLessSalvageFromCoverage(FinalRptCovType.BuildingUnit) + GetLessSalvageFromCoverage(FinalRptCovType.ContentsMain) + GetLessSalvageFromCoverage(FinalRptCovType.ContentsUnit);
                        return ABStatus.OK;
                    }
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Routes an excluded-amount question to one of four range values on doc. The next pair in
        /// the filter chain names the category (building or contents, damage or value) and is
        /// passed on as the filter, so the leaf question is answered by
        /// GetValueFromFinalRptExcludedDetails. No next pair, or an unknown category, gives
        /// WildcardNotSupported.
        /// </summary>
        ABStatus GetValueFromFinalRptExcluded([NotNull] ExcludedDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            #region Damage Category
            {
                ABPair p = filter.Next;
                if (p != null)
                {
                    // Dispatch here is on the next pair's question, not on _question, which is
                    // left for the detail method to match.
                    switch ((ABID)p.Question.QuestionID)
                    {
                        case ABID.BLDG_DMG: // Excluded Damage to the building
                            return GetValueFromFinalRptExcludedDetails(doc.BuildingDamage, p);

                        case ABID.BLDG_VAL: // Excluded Value of the building
                            return GetValueFromFinalRptExcludedDetails(doc.BuildingValue, p);

                        case ABID.CNTS_DMG: // Excluded Damage to contents
                            return GetValueFromFinalRptExcludedDetails(doc.ContentsDamage, p);

                        case ABID.CNTS_VAL: // Excluded Value of the contents
                            return GetValueFromFinalRptExcludedDetails(doc.ContentsValue, p);
                    }
                }
            }
            #endregion

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Maps a yes/no/unset value to display text: the yes and no resource strings, and an empty
        /// string for Unset or any other value.
        /// </summary>
        static string GetStringForYesNoUnsetEnum(YesNoUnsetEnum value)
        {
            switch (value)
            {
                case YesNoUnsetEnum.Yes: return RS.PRAB_YES;
                case YesNoUnsetEnum.No: return RS.PRAB_NO;
                case YesNoUnsetEnum.Unset: return string.Empty;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Answers a question about one excluded AmountRangeEnum value, either the value itself for
        /// TYPE or a yes/no test of it against one range. It answers only when filter is the last
        /// pair in the chain; a further pair gives WildcardNotSupported.
        /// </summary>
        ABStatus GetValueFromFinalRptExcludedDetails(AmountRangeEnum type, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.TYPE: // Excluded Type
                        _answer = type;
                        return ABStatus.OK;

                    // The AB_HOCC1_1_112x IDs here mean "type equals this range".
                    // GetValueFromFinalRptHabitable reuses the same IDs for duration buckets, so
                    // their meaning depends on which handler receives them. For example, type
                    // Basement answers true only for AB_HOCC1_1_1125.
                    case ABID.AB_HOCC1_1_1121: // Type = Minimal damage
                        _answer = (type == AmountRangeEnum.Minimal);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1122: // Type = Affected area under US$2500
                        _answer = (type == AmountRangeEnum.Under2500);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1123: // Type = Considerable area
                        _answer = (type == AmountRangeEnum.Considerable);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1124: // Type = Split level house
                        _answer = (type == AmountRangeEnum.SplitLevelHouse);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1125: // Type = Basement
                        _answer = (type == AmountRangeEnum.Basement);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1126: // Type = Fence
                        _answer = (type == AmountRangeEnum.Fence);
                        return ABStatus.OK;
                }
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Answers uninhabitable-duration questions from doc: the DurationEnum itself for
        /// HABITABLE, or a bool for one bucket. Like the excluded-detail method, it answers only
        /// when filter has no next pair. AB_HOCC1_1_1126 has no case here and so returns
        /// WildcardNotSupported.
        /// </summary>
        ABStatus GetValueFromFinalRptHabitable([NotNull] FinalRptDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.HABITABLE: // Uninhabitable (Duration)
                        _answer = doc.Uninhabitable;
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1121:
                        _answer = (doc.Uninhabitable == DurationEnum.ZeroToTwoMonths);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1122:
                        _answer = (doc.Uninhabitable == DurationEnum.TwoToFourMonths);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1123:
                        _answer = (doc.Uninhabitable == DurationEnum.FourToSixMonths);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1124:
                        _answer = (doc.Uninhabitable == DurationEnum.SixToEightMonths);
                        return ABStatus.OK;

                    case ABID.AB_HOCC1_1_1125:
                        _answer = (doc.Uninhabitable == DurationEnum.OverEightMonths);
                        return ABStatus.OK;
                }
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Answers date, amount, insured-status and repaired questions for one loss record; doc is
        /// the one argument in these handlers that may be null.
        /// </summary>
        ABStatus GetValueFromFinalRptLoss(LossDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            // The wildcard test runs first, so a wildcard on a missing record reports
            // WildcardNotSupported, not NotFound.
            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.DATE: // Date Of Loss
                    _answer = doc.Date;
                    return ABStatus.OK;

                case ABID.AMOUNT: // Amount
                    _answer = doc.Amount;
                    return ABStatus.OK;

                // The three insured questions each give a bool for one InsuredEnum value, while
                // INSURED_TYPE returns the enum itself. For example, Unknown answers false to
                // NOT_INSURED and INSURED and true to AB_HOCC1_1_1193.
                case ABID.NOT_INSURED: // Owner Occupied = No
                    _answer = doc.Insured == InsuredEnum.NotInsured;
                    return ABStatus.OK;

                case ABID.INSURED: // Owner Occupied = Yes
                    _answer = doc.Insured == InsuredEnum.Insured;
                    return ABStatus.OK;

                case ABID.INSURED_TYPE: // Owner Occupied 
                    _answer = doc.Insured;
                    return ABStatus.OK;

                case ABID.AB_HOCC1_1_1193: // Owner Occupied = Unset
                    _answer = doc.Insured == InsuredEnum.Unknown;
                    return ABStatus.OK;

                case ABID.AB_HOCC1_1_729: // Repaired
                    _answer = doc.Repaired;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Copies one other-insurance field into _answer according to the question ID; nothing is
        /// derived here.
        /// </summary>
        ABStatus GetValueFromFinalRptOtherInsurance([NotNull] OtherInsuranceDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.COMPANY: // Company
                    _answer = doc.Company;
                    return ABStatus.OK;

                case ABID.COVERS_FLOOD: // Covers Flood
                    _answer = doc.CoversFlood;
                    return ABStatus.OK;

                case ABID.POLICY_NUM: // Policy
                    _answer = doc.Policy;
                    return ABStatus.OK;

                case ABID.TYPE: // Type
                    _answer = doc.Type;
                    return ABStatus.OK;

                case ABID.BUILDING: // Structure coverage
                    _answer = doc.BldgCov;
                    return ABStatus.OK;

                case ABID.AB_HOCC1_1_45: // UPP coverage
                    _answer = doc.UPPCov;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Answers general loss report questions in two stages. When filter has a next pair, that
        /// pair's question ID picks a sub-document handler, which receives the next pair as its own
        /// filter. Every branch of that switch returns, so the category switch below runs only when
        /// filter is the last pair. Unknown sub-categories give NotHandled, whereas unknown
        /// category questions give WildcardNotSupported.
        /// </summary>
        ABStatus GetValueFromGeneralLoss([NotNull] GeneralLossRptDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            #region SubCategory
            {
                ABPair p = filter.Next;
                if (p != null)
                {
                    switch ((ABID)p.Question.QuestionID)
                    {
                        case ABID.ADMIN: // Administration
                            return GetValueFromGeneralLossAdmin(doc.Admin, p);

                        case ABID.COVERAGE: // Coverage
                            return GetValueFromGeneralLossCoverage(doc.Coverage, p);

                        // Enclosures are answered the same way whether reached as a sub-category
                        // here or as a category question below.
                        case ABID.ENCLOSURE: // Enclosures
                            _answer = Calculations.GetGeneralLossEnclosureString(doc.NewEnclosures);
                            return ABStatus.OK;

                        case ABID.AB_HOCC1_1_743: // Notes
                            // The note index and its type test are both taken from p's answer.
                            // An out-of-range index in doc.Notes is not
                            // checked here. If p's answer is not an int, the result is Error.
                            if (p.Answer.Answer is int)
                                return GetValueFromGeneralLossNote(doc.Notes[p.Answer.GetInt()], p);

                            return ABStatus.Error;

                        case ABID.RECOMMEND: // Recommend
                            return GetValueFromGeneralLossRecommend(doc.Recommend, p);

                        case ABID.AB_HOCC1_1_745: // Statement
                            return GetValueFromGeneralLossStatement(doc.Statement, p);

                        // NotHandled here differs from the WildcardNotSupported that the other
                        // handlers return for unmatched IDs.
                        default:
                            return ABStatus.NotHandled;
                    }
                }
            }
            #endregion

            #region Category
            switch ((ABID)_question.QuestionID)
            {
                // String == is an exact, case-sensitive comparison, so "acv" or a null AmountType
                // answers false.
                case ABID.ACV: // Actual Cash Value
                    _answer = doc.Recommend.AmountType == "ACV";
                    return ABStatus.OK;

                case ABID.RCV: // RCV
                    _answer = doc.Recommend.AmountType == "RCV";
                    return ABStatus.OK;

                // True when any of the six depreciation figures is strictly positive; all zero or
                // negative gives false. For example, every figure 0 gives false, while Contents
                // 12.5 with the rest 0 gives true.
                case ABID.DEPREC: // Depreciation is not 0.
                    if (doc.Statement.Depreciation.APS > 0 ||
                        doc.Statement.Depreciation.Building > 0 ||
                        doc.Statement.Depreciation.Contents > 0 ||
                        doc.Statement.Depreciation.Other > 0 ||
                        doc.Statement.NonrecoverableDepreciation > 0 ||
                        doc.Statement.RecoverableDepreciation > 0)
                    {
                        _answer = true;
                    }
                    else
                        _answer = false;
                    return ABStatus.OK;

                case ABID.ENCLOSURE: // Enclosures
                    _answer = Calculations.GetGeneralLossEnclosureString(doc.NewEnclosures);
                    return ABStatus.OK;

                case ABID.REPORT_UPDATED: // Report Updated (General Loss Report)
                    _answer = doc.ReportUpdated;
                    return ABStatus.OK;

                // Builds the report title from admin flags. Supplement takes precedence over
                // reinspection, and a Final or Status suffix is appended in every case. Supplement
                // and final gives "Supplement - Final", and neither prefix flag with not final
                // gives "Status".
                case ABID.SECTION_TITLE: // Report Type
                    string value = "";

                    if (doc.Admin.IsSupplement)
                        value = "Supplement - ";
                    else if (doc.Admin.IsReinspection)
                        value = "Reinspection - ";

                    if (doc.Admin.IsFinal)
                        value += "Final";
                    else
                        value += "Status";

                    _answer = value;
                    return ABStatus.OK;

                case ABID.ENC_SOL: // Enclosures - Statement of Loss (General Loss Report)
                    _answer = doc.NewEnclosures.StatementOfLoss;
                    return ABStatus.OK;
            }
            #endregion

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Copies one administration field (final flag, report number, supplement flag or
        /// attention) into _answer.
        /// </summary>
        ABStatus GetValueFromGeneralLossAdmin([NotNull] GLAdminDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.FINAL: // Final
                    _answer = doc.IsFinal;
                    return ABStatus.OK;

                case ABID.NUMBER: // No.
                    _answer = doc.ReportNumber;
                    return ABStatus.OK;

                case ABID.SUPPLEMENT: // Supplement
                    _answer = doc.IsSupplement;
                    return ABStatus.OK;

                case ABID.AB_HOCC1_1_833: // Attention
                    _answer = doc.Attention;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Copies one coverage field from doc: the coinsurance flag, the A to D amounts, the date
        /// range, forms or mortgagee.
        /// </summary>
        ABStatus GetValueFromGeneralLossCoverage([NotNull] GLCoverageDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.COINSURANCE: // Coinsurance
                    _answer = doc.CoinsuranceApplies;
                    return ABStatus.OK;

                case ABID.COV_A: // A Structural
                    _answer = doc.A;
                    return ABStatus.OK;

                case ABID.COV_B: // B Other Structures
                    _answer = doc.B;
                    return ABStatus.OK;

                case ABID.COV_C: // C Contents
                    _answer = doc.C;
                    return ABStatus.OK;

                case ABID.COV_D: // D Loss of Use
                    _answer = doc.D;
                    return ABStatus.OK;

                // D_FINISH maps to ToDate and D_START to FromDate.
                case ABID.D_FINISH: // End
                    _answer = doc.ToDate;
                    return ABStatus.OK;

                case ABID.D_START: // Start
                    _answer = doc.FromDate;
                    return ABStatus.OK;

                case ABID.FORMS: // Forms
                    _answer = doc.Forms;
                    return ABStatus.OK;

                case ABID.AB_HOCC1_1_755: // Mortgagee Name
                    _answer = doc.Mortgagee;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Answers the heading or text of one note. A null doc gives NotFound, but only after the
        /// wildcard test has passed.
        /// </summary>
        ABStatus GetValueFromGeneralLossNote(GLNoteDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.HEADING: // Heading
                    _answer = doc.Heading;
                    return ABStatus.OK;

                case ABID.TEXT: // Text
                    _answer = doc.Text;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Answers recommendation fields from doc; TEXT goes through doc.GetRecommendText rather
        /// than a stored field.
        /// </summary>
        ABStatus GetValueFromGeneralLossRecommend([NotNull] GLRecommendDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.AMT_TYPE: // Amount Type
                    _answer = doc.AmountType;
                    return ABStatus.OK;

                case ABID.OTHER: // Other
                    _answer = doc.Other;
                    return ABStatus.OK;

                case ABID.PAY_TO: // Payment To
                    _answer = doc.PaymentTo;
                    return ABStatus.OK;

                case ABID.RECOMMEND: // Recommend
                    _answer = doc.Recommend;
                    return ABStatus.OK;

                case ABID.TEXT: // (indirectly) from Text
                    _answer = doc.GetRecommendText();
                    return ABStatus.OK;

                // REPORT_UPDATED is answered true without reading doc.
                case ABID.REPORT_UPDATED: // Report Updated (General Loss Report)
                    _answer = true;
                    return ABStatus.OK;
            }

            return ABStatus.WildcardNotSupported;
        }
    }
}
