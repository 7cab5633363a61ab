/*
 * Resolves one report answer for the current question (_question) from flood claim documents and
 * writes it into the shared _answer field. Each ABStatus-returning method receives an ABPair
 * filter chain and rejects filters that ask for all answers. With no Next pair, it reads the field
 * that matches the question ID. Otherwise it uses the Next pair to pick a sub-document or an
 * indexed item and hands that pair on to a narrower method. Coverage amounts come from the stored
 * FinalRpt values, or, when UseNewFloodFormUI is set, from the first matching coverage's loss
 * recap after EnsureLossRecapUpdated has run.
 */
using System;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ClaimAB
    {
        /// <summary>
        /// Answers questions from a contents worksheet. With no further filter pair, only the
        /// report date and the insurer header are answered. A next pair whose question is 123 and
        /// whose answer is an integer selects that entry of wks.Items and passes the item to
        /// GetValueFromWksItem.
        /// </summary>
        private ABStatus GetValueFromContentsWks([NotNull]ContentsWksDoc wks, [NotNull]ABPair filter)
        {
            // An all-answers filter cannot produce a single value, so it is refused before any
            // worksheet field is read.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            var pNext = filter.Next;
            if (pNext == null)
            {
                // The field is chosen by the shared _question, not by the filter; the filter only
                // decides which document the answer is read from.
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.DATE:
                        _answer = wks.ReportDate;
                        return ABStatus.OK;
                    case ABID.att_InsurersStateID:
                        // The header text depends on the IsFemaFlood flag; GetValueFromFinalRpt
                        // answers this question with the same call.
                        _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
                        return ABStatus.OK;
                }
            }
            else if (pNext.Question.QuestionID == 123)		// Item
            {
                // The item answer must be a boxed Int32 to be used as an index; for example, an
                // answer of 2 passes 2 to the Items indexer, while a non-integer answer gives
                // IncompleteFilter.
                if (pNext.Answer.Answer is Int32)
                {
                    var item = wks.Items[pNext.Answer.GetInt()];
                    return GetValueFromWksItem(item, pNext);
                }
                return ABStatus.IncompleteFilter;
            }
            // Unknown question IDs, and next pairs that are not item selectors, also end here with
            // WildcardNotSupported.
            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Reads one worksheet item for the current question. Most fields are read from the
        /// BuildingWksItemDoc itself. Age and LossOrDamage are read only when the item is a
        /// ContentsWksItemDoc.
        /// </summary>
        private ABStatus GetValueFromWksItem(BuildingWksItemDoc doc, [NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            // A null item reports NotHandled rather than WildcardNotSupported, so a missing item
            // can be told apart from an unanswerable question.
            if (doc == null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.att_Repair:
                    _answer = doc.RepairCost;
                    return ABStatus.OK;
                case ABID.att_WksItemDeprec:
                    _answer = doc.Depreciation;
                    return ABStatus.OK;
                case ABID.att_WksItemDescription:
                    _answer = doc.Description;
                    return ABStatus.OK;
                case ABID.att_Qty:
                    _answer = doc.Quantity;
                    return ABStatus.OK;
                case ABID.att_Age:
                {
                    // Age is read only from contents items; for any other item this case returns
                    // WildcardNotSupported and leaves _answer unchanged.
                    var c = doc as ContentsWksItemDoc;
                    if (c != null)
                    {
                        _answer = c.Age;
                        return ABStatus.OK;
                    }
                    return ABStatus.WildcardNotSupported;
                }
                case ABID.att_FloodLoss:
                    _answer = doc.FloodLoss;
                    return ABStatus.OK;
                case ABID.att_WindLoss:
                    _answer = doc.WindLoss;
                    return ABStatus.OK;
                case ABID.att_Loss:
                {
                    // As with Age, LossOrDamage is available only when the cast to
                    // ContentsWksItemDoc succeeds.
                    var c = doc as ContentsWksItemDoc;
                    if (c != null)
                    {
                        _answer = c.LossOrDamage;
                        return ABStatus.OK;
                    }
                    return ABStatus.WildcardNotSupported;
                }
            }
            return ABStatus.WildcardNotSupported;
        }


        /// <summary>
        /// Answers only the enclosure name question. A null enclosure gives NotHandled, and every
        /// other question gives WildcardNotSupported.
        /// </summary>
        private ABStatus GetValueFromEnclosure(EnclosureDoc doc, [NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (doc == null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.att_Encl1Name:
                    _answer = doc.Name;
                    return ABStatus.OK;
            }
            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Main entry for final report questions. With no next pair, the question is answered from
        /// report-level fields or computed totals. With a next pair, that pair's question ID picks
        /// a sub-document (alterations, coverage values, documents, exclusions, prior losses,
        /// habitability, other insurance, totals), and the pair is passed on.
        /// </summary>
        private ABStatus GetValueFromFinalRpt([NotNull]FinalRptDoc doc, [NotNull]ABPair filter)
        {
            // Runs before the wildcard check, so the amounts are configured even when the filter
            // is then rejected.
            EnsureFinalRptAmountsConfigured();

            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            var pNext = filter.Next;
            if (pNext == null)
            {
                {
                    var qid = (ABID)_question.QuestionID;
                    switch (qid)
                    {
                        case ABID.att_Cause:
                            _answer = doc.Cause;
                            return ABStatus.OK;
                        case ABID.CLAIM:
                            // The RC portion of the total is included only when QualifiesForRC is
                            // Yes; see GetTotalBuildingClaim.
                            _answer = GetTotalBuildingClaim(doc.QualifiesForRC);
                            return ABStatus.OK;
                        case ABID.DATE:
                            _answer = doc.ReportDate;
                            return ABStatus.OK;
                        case ABID.D_CONSTRUCT:
                            _answer = doc.DateConstructed;
                            return ABStatus.OK;
                        case ABID.att_InsurersStateID:
                            _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
                            return ABStatus.OK;
                        case ABID.QUALIFIES_TYPE:
                            _answer = doc.QualifiesForRC;
                            return ABStatus.OK;
                        // QUALIFIES, DOES_NOT_QUALIFY and NA each compare the same tri-state
                        // value, so at most one of them is true for a given report.
                        case ABID.QUALIFIES:
                            _answer = doc.QualifiesForRC == YesNoNaEnum.Yes;
                            return ABStatus.OK;
                        case ABID.DOES_NOT_QUALIFY:
                            _answer = doc.QualifiesForRC == YesNoNaEnum.No;
                            return ABStatus.OK;
                        case ABID.NA:
                            _answer = doc.QualifiesForRC == YesNoNaEnum.NA;
                            return ABStatus.OK;
                        case ABID.DT_POLICY_START:
                            _answer = doc.InsuredAtPremiseDate;
                            return ABStatus.OK;
                        case ABID.RC:
                            // Under the new flood form UI this reads PotentialSupp from the first
                            // structural coverage; otherwise it reads the stored RCClaim.
                            _answer = GetValueFromRCClaim();
                            return ABStatus.OK;
                        case ABID.RCV:	// FEMA, try this first.
                            // This report-level RCV always refers to the main building;
                            // per-coverage RCV is answered through the BLDG_MAIN and other
                            // coverage pairs below.
                            _answer = GetValueFromMainBuildingRCV();
                            return ABStatus.OK;
                    }
                }
            }
            else
            {
                // This switch keys on the next pair's question, while the methods it calls still
                // use _question to choose the leaf field.
                switch ((ABID)pNext.Question.QuestionID)
                {
                    case ABID.att_Alterations:
                        // Alterations need an integer index, as item selection does for
                        // worksheets; any other answer gives IncompleteFilter.
                        if (pNext.Answer.Answer is Int32)
                        {
                            var item = doc.Alterations[pNext.Answer.GetInt()];
                            return GetValueFromFinalRptAlteration(item, pNext);
                        }
                        return ABStatus.IncompleteFilter;
                    // All four coverage selectors share one method. The FinalRptCovType argument,
                    // not the CovValueDoc, decides where most of the amounts come from.
                    case ABID.BLDG_MAIN:
                        return GetValueFromFinalRptCovValueDoc(doc.BldgMain, pNext, FinalRptCovType.BuildingMain);
                    case ABID.BLDG_UNIT:
                        return GetValueFromFinalRptCovValueDoc(doc.BldgUnit, pNext, FinalRptCovType.BuildingUnit);
                    case ABID.CNTS_MAIN:
                        return GetValueFromFinalRptCovValueDoc(doc.CntsMain, pNext, FinalRptCovType.ContentsMain);
                    case ABID.CNTS_UNIT:
                        return GetValueFromFinalRptCovValueDoc(doc.CntsUnit, pNext, FinalRptCovType.ContentsUnit);
                    case ABID.DOCUMENTS:
                        return GetValueFromDocuments(doc.Documents, pNext);
                    case ABID.EXCLUDED:
                        return GetValueFromFinalRptExcluded(doc.Excluded, pNext);
                    case ABID.att_Loss:
                        // att_Loss as a selector indexes PriorLosses in the same way that
                        // alterations are indexed.
                        if (pNext.Answer.Answer is Int32)
                        {
                            var item = doc.PriorLosses[pNext.Answer.GetInt()];
                            return GetValueFromFinalRptLoss(item, pNext);
                        }
                        return ABStatus.IncompleteFilter;
                    case ABID.HABITABLE:
                        // Habitability and totals receive the whole report, because their answers
                        // draw on more than one sub-document.
                        return GetValueFromFinalRptHabitable(doc, pNext);
                    case ABID.OTHER_INS:
                        return GetValueFromFinalRptOtherInsurance(doc.OtherInsurance, pNext);
                    case ABID.TOTALS:
                        return GetValueFromFinalRptCovValueTotals(doc, pNext);
                }
            }
            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// The old UI returns the stored MainBuildingRCV. The new UI computes the same value as a
        /// BLDG_MAIN pair asking for RCV.
        /// </summary>
        private double GetValueFromMainBuildingRCV()
        {
            if (!_estData.ClaimInfo.UseNewFloodFormUI)
                return _estData.ClaimInfo.FinalRpt.MainBuildingRCV;
            return GetRCVFromCoverage(FinalRptCovType.BuildingMain);
        }

        private double GetValueFromRCClaim()
        {
            // The loss recap is refreshed before either branch, so it runs even when the stored
            // value is returned.
            EnsureLossRecapUpdated();
            if (!_estData.ClaimInfo.UseNewFloodFormUI)
                return _estData.ClaimInfo.FinalRpt.RCClaim;
            var data = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
            // When there is no structural coverage, the RC claim is 0.0 rather than an error.
            if (data == null)
                return 0.0;
            return data.LossRecapData.PotentialSupp;
        }

        /// <summary>
        /// Old UI returns the stored TotalBuildingClaim and ignores the argument. New UI example:
        /// main payable 1000, unit payable 200 and RC claim 300 give 1500 when qualifiesForRc is
        /// Yes, and 1200 when it is No or NA, because rc is then 0.0.
        /// </summary>
        private double GetTotalBuildingClaim(YesNoNaEnum qualifiesForRc)
        {
            if (!_estData.ClaimInfo.UseNewFloodFormUI)
                return _estData.ClaimInfo.FinalRpt.TotalBuildingClaim;
            double rc = qualifiesForRc == YesNoNaEnum.Yes ? GetValueFromRCClaim() : 0.0;
            return GetClaimPayableFromCoverage(FinalRptCovType.BuildingMain) + GetClaimPayableFromCoverage(FinalRptCovType.BuildingUnit) + rc;
        }

        /// <summary>
        /// Reads one alteration entry chosen by GetValueFromFinalRpt. A null entry gives
        /// NotHandled, and unknown questions give WildcardNotSupported.
        /// </summary>
        private ABStatus GetValueFromFinalRptAlteration(AlterationDoc doc, [NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (doc == null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.COST:
                    _answer = doc.Cost;
                    return ABStatus.OK;
                case ABID.DATE:
                    _answer = doc.Date;
                    return ABStatus.OK;
                case ABID.DESC:
                    _answer = doc.Description;
                    return ABStatus.OK;
                case ABID.att_AlterationAddition:
                    // The three type flags each compare Type with one enum member, so each is true
                    // only for its own alteration type; TYPE returns the enum itself.
                    _answer = doc.Type == AlterationTypeEnum.Addition;
                    return ABStatus.OK;
                case ABID.att_AlterationBetter:
                    _answer = doc.Type == AlterationTypeEnum.Better;
                    return ABStatus.OK;
                case ABID.att_AlterationOther:
                    _answer = doc.Type == AlterationTypeEnum.Other;
                    return ABStatus.OK;
                case ABID.SUBSTANTIAL:
                    _answer = doc.Substantial;
                    return ABStatus.OK;
                case ABID.TYPE:
                    _answer = doc.Type;
                    return ABStatus.OK;
                case ABID.att_MarketValue1:
                    _answer = doc.MarketValue;
                    return ABStatus.OK;
            }
            return ABStatus.WildcardNotSupported;
        }


        /// <summary>
        /// Answers document checklist questions. Counts are exposed both as numbers and as presence
        /// flags. For example, BuildingWorksheets of 3 gives BUILDING_WKS true and att_WksDocs 3,
        /// while a count of 0 gives false.
        /// </summary>
        private ABStatus GetValueFromDocuments([NotNull]DocumentsDoc doc, [NotNull]ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.BUILDING_WKS:
                    _answer = doc.BuildingWorksheets > 0;
                    return ABStatus.OK;
                case ABID.CONTENTS_WKS:
                    _answer = doc.ContentsWorksheets > 0;
                    return ABStatus.OK;
                case ABID.PHOTO:
                    _answer = doc.Photographs > 0;
                    return ABStatus.OK;
                case ABID.att_WksDocs:
                    _answer = doc.BuildingWorksheets;
                    return ABStatus.OK;
                case ABID.att_WksContents:
                    _answer = doc.ContentsWorksheets;
                    return ABStatus.OK;
                case ABID.NARRATIVE:
                    _answer = doc.Narratives > 0;
                    return ABStatus.OK;
                case ABID.att_NarrNumber:
                    _answer = doc.Narratives;
                    return ABStatus.OK;
                case ABID.OTHER1:
                    // The free-text other entries count as present when their text has at least
                    // one character; the OTHER_DESC cases return the text itself.
                    _answer = doc.Other1.Length > 0;
                    return ABStatus.OK;
                case ABID.OTHER_DESC1:
                    _answer = doc.Other1;
                    return ABStatus.OK;
                case ABID.OTHER2:
                    _answer = doc.Other2.Length > 0;
                    return ABStatus.OK;
                case ABID.OTHER_DESC2:
                    _answer = doc.Other2;
                    return ABStatus.OK;
                case ABID.att_Photograph:
                    _answer = doc.Photographs;
                    return ABStatus.OK;
                case ABID.PROOF_LOSS:
                    // ProofOfLoss and RCProof are returned as stored, with no count-to-flag
                    // conversion.
                    _answer = doc.ProofOfLoss;
                    return ABStatus.OK;
                case ABID.att_RCProof:
                    _answer = doc.RCProof;
                    return ABStatus.OK;
            }
            return ABStatus.WildcardNotSupported;
        }




        /// <summary>
        /// Answers per-coverage amounts. Only OTHER_CAUSE and REMOVAL read the passed CovValueDoc.
        /// Every other amount comes from a helper keyed by covType, which picks between the stored
        /// report and the coverage loss recap.
        /// </summary>
        private ABStatus GetValueFromFinalRptCovValueDoc([NotNull]CovValueDoc doc, [NotNull]ABPair filter, FinalRptCovType covType)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.ACV:
                    // Each helper below refreshes or reads the shared loss recap on its own, so
                    // these cases can be evaluated in any order.
                    _answer = GetACVFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.CLAIM:
                    _answer = GetClaimPayableFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.DEDUCT:
                    _answer = GetLessDeductibleFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.EXCESS:
                    _answer = GetExcessFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.DAMAGE:
                    _answer = GetDamageFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.GROSS:
                    _answer = GetGrossLossFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.OTHER_CAUSE:
                    _answer = doc.FromOtherCause;
                    return ABStatus.OK;
                case ABID.REMOVAL:
                    _answer = doc.Removal;
                    return ABStatus.OK;
                case ABID.SALVAGE:
                    _answer = GetLessSalvageFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.LOSS:
                    _answer = GetTotalLossFromCoverage(covType);
                    return ABStatus.OK;
                case ABID.RCV:
                    _answer = GetRCVFromCoverage(covType);
                    return ABStatus.OK;
            }
            return ABStatus.WildcardNotSupported;
        }

        /// <summary>
        /// Shared pattern for RCV, ACV, gross loss, damage and salvage. Under the new UI, building
        /// main maps to the first structural coverage, building unit to the first other-structures
        /// coverage, and contents main to the first contents coverage. A missing coverage yields 0.
        /// Contents unit always reads the stored FinalRpt value, whatever the UI flag says.
        /// </summary>
        private double GetRCVFromCoverage(FinalRptCovType covType)
        {
            // Refreshes the loss recap before any ValRCV is read, so figures from coverage edits
            // are current.
            EnsureLossRecapUpdated();
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var c = _estData.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgMain.RCV;
                    var s = c.GetFirstStructural();
                    return s == null ? 0 : s.LossRecapData.ValRCV;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgUnit.RCV;
                    var osa = c.GetFirstOtherStructures();
                    return osa == null ? 0 : osa.LossRecapData.ValRCV;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.CntsMain.RCV;
                    var cts = c.GetFirstContents();
                    return cts == null ? 0 : cts.LossRecapData.ValRCV;

                case FinalRptCovType.ContentsUnit:
                    // Contents unit has no coverage-based branch, so the stored value is used
                    // under both UIs.
                    return _estData.ClaimInfo.FinalRpt.CntsUnit.RCV;
            }
            // Any covType outside the four handled values gives 0.0.
            return 0.0;
        }
        
        /// <summary>
        /// Same mapping as GetRCVFromCoverage, but it reads ValACV from the loss recap or ACV from
        /// the stored report.
        /// </summary>
        private double GetACVFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var c = _estData.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgMain.ACV;
                    var s = c.GetFirstStructural();
                    return s == null ? 0 : s.LossRecapData.ValACV;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgUnit.ACV;
                    var osa = c.GetFirstOtherStructures();
                    return osa == null ? 0 : osa.LossRecapData.ValACV;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.CntsMain.ACV;
                    var cts = c.GetFirstContents();
                    return cts == null ? 0 : cts.LossRecapData.ValACV;

                case FinalRptCovType.ContentsUnit:
                    return _estData.ClaimInfo.FinalRpt.CntsUnit.ACV;

                default:
                    return 0.0;
            }
        }


        /// <summary>
        /// Gross loss maps to the loss recap's RCL value under the new UI, and to the stored
        /// GrossLoss otherwise.
        /// </summary>
        private double GetGrossLossFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var c = _estData.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgMain.GrossLoss;
                    var s = c.GetFirstStructural();
                    return s == null ? 0 : s.LossRecapData.RCL;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgUnit.GrossLoss;
                    var osa = c.GetFirstOtherStructures();
                    return osa == null ? 0 : osa.LossRecapData.RCL;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.CntsMain.GrossLoss;
                    var cts = c.GetFirstContents();
                    return cts == null ? 0 : cts.LossRecapData.RCL;

                case FinalRptCovType.ContentsUnit:
                    return _estData.ClaimInfo.FinalRpt.CntsUnit.GrossLoss;
            }
            return 0.0;
        }



        /// <summary>
        /// Damage maps to the loss recap's ACVLoss under the new UI. GetTotalLossFromCoverage
        /// builds on this value.
        /// </summary>
        private double GetDamageFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var c = _estData.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgMain.Damage;
                    var s = c.GetFirstStructural();
                    return s == null ? 0.0 : s.LossRecapData.ACVLoss;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgUnit.Damage;
                    var osa = c.GetFirstOtherStructures();
                    return osa == null ? 0.0 : osa.LossRecapData.ACVLoss;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.CntsMain.Damage;
                    var cts = c.GetFirstContents();
                    return cts == null ? 0.0 : cts.LossRecapData.ACVLoss;

                case FinalRptCovType.ContentsUnit:
                    return _estData.ClaimInfo.FinalRpt.CntsUnit.Damage;
            }
            return 0.0;
        }

        /// <summary>
        /// Under the new UI, total loss is damage plus the stored removal amount for the same
        /// coverage. For example, ACVLoss 5000 plus Removal 800 gives 5800. The loss recap refresh
        /// happens inside GetDamageFromCoverage, not here.
        /// </summary>
        private double GetTotalLossFromCoverage(FinalRptCovType covType)
        {
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var r = _estData.ClaimInfo.FinalRpt;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return r.BldgMain.TotalLoss;
                    return GetDamageFromCoverage(FinalRptCovType.BuildingMain) + r.BldgMain.Removal;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return r.BldgUnit.TotalLoss;
                    return GetDamageFromCoverage(FinalRptCovType.BuildingUnit) + r.BldgUnit.Removal;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return r.CntsMain.TotalLoss;
                    return GetDamageFromCoverage(FinalRptCovType.ContentsMain) + r.CntsMain.Removal;

                case FinalRptCovType.ContentsUnit:
                    // Contents unit again returns the stored TotalLoss under both UIs, so its
                    // removal amount is never added here.
                    return r.CntsUnit.TotalLoss;
            }
            return 0.0;
        }

        /// <summary>
        /// Salvage follows the same coverage mapping and reads the loss recap's Salvage value;
        /// missing coverages yield 0.0.
        /// </summary>
        private double GetLessSalvageFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            var isNewFloodFormUi = _estData.ClaimInfo.UseNewFloodFormUI;
            var c = _estData.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {
                case FinalRptCovType.BuildingMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgMain.Salvage;
                    var s = c.GetFirstStructural();
                    return s == null ? 0.0 : s.LossRecapData.Salvage;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.BldgUnit.Salvage;
                    var osa = c.GetFirstOtherStructures();
                    return osa == null ? 0.0 : osa.LossRecapData.Salvage;

                case FinalRptCovType.ContentsMain:
                    if (!isNewFloodFormUi) return _estData.ClaimInfo.FinalRpt.CntsMain.Salvage;
                    var cts = c.GetFirstContents();
                    return cts == null ? 0.0 : cts.LossRecapData.Salvage;

                case FinalRptCovType.ContentsUnit:
                    return _estData.ClaimInfo.FinalRpt.CntsUnit.Salvage;
            }
            return 0.0;
        }

    }
}
