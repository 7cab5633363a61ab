/*
 * Answers report questions by following a chain of ABPair filter nodes and reading the matching
 * value out of the claim data held in an EstData. GetValueFromClaimInfo is the entry point. It
 * stores the question in _question, then either answers a few top-level claim fields itself or
 * switches on the next node's question ID and hands the matching claim document to a section
 * reader. Each reader either goes one level deeper while the chain has another node, or, at the
 * last node, switches on the stored question ID, writes the value into the shared _answer field
 * and returns a status. Project and billing-sheet amounts are resolved lazily: a cached value is
 * used if present, otherwise EnsureLossRecapUpdated is called and a fresh fallback object is built
 * if the cache is still empty.
 */
namespace Ixrerio.Rpt.ProjAB {
    using System;
    using System.Linq;
    using Core.Busi;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Rpt.Print;
    using Core.Rpt.Res;
    using Core.Sys;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.ProjAccum;
    using Ixrerio.Data;
    using Ixrerio.Data.ClaimDoc;
    using Ixrerio.Data.Contact;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Rpt.ContactAB;
    using Translator = Ixrerio.Interface.ITables.Translator;
    using RS = Ixrerio.Data.Res.RS;

    public partial class ClaimAB {
        /// <summary>
        /// The question from the latest GetValueFromClaimInfo call. Every reader switches on this
        /// field rather than on a parameter, so readers give meaningful results only after the
        /// entry point has set it.
        /// </summary>
        private ABQuestion _question;
        /// <summary>
        /// Shared result slot written by whichever reader matches, then copied to the out parameter
        /// of GetValueFromClaimInfo. It is never reset between calls, so a NotFound lookup hands
        /// back whatever value the previous successful lookup left here.
        /// </summary>
        private object _answer;

        /// <summary>
        /// Source of every value this class reports. It is set once by either constructor and never
        /// replaced.
        /// </summary>
        [NotNull]
        private readonly EstData _estData;
        /// <summary>
        /// Either supplied through the second constructor or left null and resolved on demand by
        /// the ProjAmounts property.
        /// </summary>
        [CanBeNull]
        private ProjAmounts _projAmounts;
        /// <summary>
        /// Starts null and is resolved on demand by the BSAmounts property.
        /// </summary>
        [CanBeNull]
        private BillingSheetAmounts _bsAmounts;
        private bool _lossRecapUpdated;
        /// <summary>
        /// Backing field for FinalRptAmounts. That property calls EnsureFinalRptAmountsConfigured
        /// before each read of this field.
        /// </summary>
        private FinalReportAmounts _finalRptAmts;
        /// <summary>
        /// Created on first use by the ContactAB property and then reused.
        /// </summary>
        private ContactAB _contactAB;

        /// <summary>
        /// Leaves the project and billing-sheet amounts null so that they are resolved only when
        /// first read.
        /// </summary>
        public ClaimAB([NotNull] EstData estData) {
            _estData = estData;
        }

        /// <summary>
        /// Lets a caller pass in project amounts that are already computed. Passing null makes this
        /// constructor behave like the single-argument one.
        /// </summary>
        public ClaimAB([NotNull] EstData estData, ProjAmounts projAmounts) {
            _estData = estData;
            _projAmounts = projAmounts;
        }

        /// <summary>
        /// With nothing cached, this asks EnsureLossRecapUpdated to fill the field. If the field is
        /// still null, it returns a new ProjAmounts built with IgnoreAll without storing it, so
        /// each such read builds a new object.
        /// </summary>
        [NotNull]
        private ProjAmounts ProjAmounts {
            get {
                if (_projAmounts == null) {
                    EnsureLossRecapUpdated();
                    if (_projAmounts == null) {
                        return new ProjAmounts(_estData, ProjAmountsIgnore.IgnoreAll);
                    }
                }
                return _projAmounts;
            }
        }

        /// <summary>
        /// Runs the configuration step on every read before returning the backing field.
        /// </summary>
        private FinalReportAmounts FinalRptAmounts {
            get {
                EnsureFinalRptAmountsConfigured();
                return _finalRptAmts;
            }
        }

        /// <summary>
        /// Uses the same pattern as ProjAmounts. The uncached fallback is built from the
        /// ProjAmounts property, so it may rest on an IgnoreAll fallback as well, and it is rebuilt
        /// on every read until the field is filled.
        /// </summary>
        [NotNull]
        public BillingSheetAmounts BSAmounts {
            get {
                if (_bsAmounts == null) {
                    EnsureLossRecapUpdated();
                    if (_bsAmounts == null) {
                        return new BillingSheetAmounts(_estData, ProjAmounts);
                    }
                }
                return _bsAmounts;
            }
        }

        /// <summary>
        /// Prefers the estimate's own translator. Otherwise it builds one from Xm8State on every
        /// read, because the result is not cached.
        /// </summary>
        [NotNull]
        public Translator Translator {
            get {
                return _estData.Translator ?? new Translator(_estData.Xm8State);
            }
        }

        /// <summary>
        /// The null-coalescing assignment creates the ContactAB once and keeps it for later reads.
        /// </summary>
        private ContactAB ContactAB {
            get {
                return _contactAB ?? (_contactAB = new ContactAB(_estData.Xm8State));
            }
        }

        /// <summary>
        /// Adds the building and contents advance payments from the preliminary report. For
        /// example, 1500 + 250 = 1750 is formatted as currency in the current culture ("$1,750.00"
        /// under en-US). A total of zero or less yields a blank underline instead.
        /// </summary>
        private string AdvancePaymentTotal {
            get {
                double total = _estData.ClaimInfo.PreliminaryRpt.AdvancePayment.Building
                               + _estData.ClaimInfo.PreliminaryRpt.AdvancePayment.Contents;
                if (total > 0) {
                    return total.ToString("C");
                }
                return "____________";
            }
        }

        /// <summary>
        /// Returns the reference contact's name, or an underline when the name is null or empty.
        /// </summary>
        private string AdvancePaymentReferenceName {
            get {
                string refName = _estData.Contacts.Reference.Name;
                if (!string.IsNullOrEmpty(refName)) {
                    return refName;
                }
                return "______________";
            }
        }

        /// <summary>
        /// Entry point. Here the filter is the claim-info node, and its Next decides whether the
        /// question is a top-level claim field or belongs to a section document. The returned
        /// status tells the caller whether the out value is meaningful.
        /// </summary>
        public ABStatus GetValueFromClaimInfo([NotNull] ABPair filter, [NotNull] ABQuestion question, out object answer) {
            // Returned unchanged when no case matches at either level.
            var status = ABStatus.NotFound;
            // This must be stored before any dispatch, because every reader takes the question ID
            // from this field.
            _question = question;
            ABPair next = filter.Next;
            if (next == null) {
                // No further node means only the claim-level fields below can be answered.
                switch ((ABID)_question.QuestionID) {
                    case ABID.NOTES:
                        _answer = _estData.ClaimInfo.Notes;
                        status = ABStatus.OK;
                        break;
                    case ABID.AUTO_UPDATE_CM:
                        _answer = _estData.ClaimInfo.AutoUpdateCM;
                        status = ABStatus.OK;
                        break;
                    case ABID.ADVANCED_PAYMENTS:
                        // Both pieces fall back to underlines, so the request text is always
                        // complete even when no reference or payment is recorded.
                        _answer = RS.ADVANCE_PAYMENT_REQUEST_TEXT(AdvancePaymentReferenceName, AdvancePaymentTotal);
                        status = ABStatus.OK;
                        break;
                }
            } else {
                // Each case hands the reader the next node rather than the current one, so that
                // reader can decide whether to descend again or answer a leaf question.
                switch ((ABID)next.Question.QuestionID) {
                    case ABID.CONTACT_LETTER: {
                            status = GetValueFromContactLetter(_estData.ClaimInfo.ContactLetter, next);
                            break;
                        }

                    case ABID.ACTIVITY: {
                            status = GetValueFromActivities(_estData.ClaimInfo.Activities, next);
                            break;
                        }

                    case ABID.DAYCARD: {
                            status = GetValueFromDayCard(_estData.ClaimInfo.Daycard, next);
                            break;
                        }

                    case ABID.ADMIN: {
                            status = GetValueFromAdminInfo(_estData.ClaimInfo.AdminInfo, next);
                            break;
                        }

                    case ABID.ALE: {
                            status = GetValueFromALERpt(_estData.ClaimInfo.AddlLivingExpenses, next);
                            break;
                        }

                    case ABID.APPRAISAL_PLUS: {
                            status = GetValueFromAppraisalPlusRpt(_estData, next);
                            break;
                        }

                    case ABID.APPRAISAL_RECAP: {
                            status = GetValueFromAppraisalRecapRpt(_estData, next);
                            break;
                        }

                    case ABID.AR: {
                            status = GetValueFromAssignReferralRpt(
                                _estData.ClaimInfo.AssignmentReferral, next);
                            break;
                        }

                    case ABID.BS: {
                            status = GetValueFromBSRpt(_estData.ClaimInfo.BillingSheet, next);
                            break;
                        }

                    case ABID.BUILDING_WKS: {
                            status = GetValueFromBuildingWks(_estData.ClaimInfo.BuildingWks, next);
                            break;
                        }

                    case ABID.CAUSE_LOSS: {
                            status = GetValueFromCauseOfLoss(_estData.ClaimInfo.CauseOfLoss, next);
                            break;
                        }

                    case ABID.CONTENTS_WKS: {
                            status = GetValueFromContentsWks(_estData.ClaimInfo.ContentsWks, next);
                            break;
                        }

                    case ABID.EvvezoACVProofOfLoss: {
                            status = GetValueFromEvvezoACVProofOfLoss(_estData.ClaimInfo.EvvezoACVProofOfLoss, next);
                            break;
                        }

                    case ABID.CombinedProofOfLoss: {
                            status = GetValueFromCombinedProofOfLoss(_estData.ClaimInfo.ProofOfLoss, next);
                            break;
                        }

                    case ABID.FINAL: {
                            status = GetValueFromFinalRpt(_estData.ClaimInfo.FinalRpt, next);
                            break;
                        }

                    case ABID.GENERAL_LOSS: {
                            status = GetValueFromGeneralLoss(_estData.ClaimInfo.GeneralLossRpt, next);
                            break;
                        }

                    case ABID.LOSS: {
                            status = GetValueFromLossInfo(_estData.ClaimInfo.LossInfo, next);
                            break;
                        }

                    case ABID.NARRATIVE: {
                            status = GetValueFromNarrative(_estData.ClaimInfo.NarrativeRpt, next);
                            break;
                        }

                    case ABID.NoticeOfLoss: {
                            status = GetValueFromNoticeOfLoss(_estData.ClaimInfo.NoticeOfLoss, next);
                            break;
                        }

                    case ABID.PreliminaryRpt: {
                            status = GetValueFromPreliminaryRpt(_estData.ClaimInfo.PreliminaryRpt, next);
                            break;
                        }

                    case ABID.PROGRESS: {
                            // Progress-report lookups also need the reserve from the service
                            // history, so it is passed in with the report.
                            status = GetValueFromProgressRpt(_estData.ClaimInfo.ProgressRpt, _estData.ClaimInfo.ServiceHistory.Reserve, next);
                            break;
                        }

                    case ABID.PROPERTY_ADJ_TRANS: {
                            status = GetValueFromPropertyAdjTrans(_estData.ClaimInfo.PropertyAdjTrans, next);
                            break;
                        }

                    case ABID.GenACVProofOfLossRpt: {
                            status = GetValueFromGenACVProofOfLoss(_estData.ClaimInfo.GenACVProofOfLoss, next);
                            break;
                        }

                    case ABID.RCVProofOfLossRpt: {
                            status = GetValueFromRCVProofOfLossRpt(_estData, next);
                            break;
                        }

                    case ABID.REINSPECTION: {
                            status = GetValueFromReinspection(_estData.ClaimInfo.ReinspectionPlus, next);
                            break;
                        }

                    case ABID.SERVICE_HISTORY: {
                            status = GetValueFromServiceHistory(_estData.ClaimInfo.ServiceHistory, next);
                            break;
                        }

                    case ABID.STATEMENT: {
                            status = GetValueFromStatementOfLossRpt(_estData.ClaimInfo.StatementOfLoss, next);
                            break;
                        }

                    case ABID.TAG: {
                            status = GetValueFromTagRpt(_estData.ClaimInfo.TagRpt, next);
                            break;
                        }

                    case ABID.ReplacementCostRpt: {
                            status = GetValueFromReplacementCost(_estData, next);
                            break;
                        }

                    case ABID.PROPERTY_REPORT: {
                            status = GetValueFromPropertyReport(_estData.ClaimInfo.PropertyReport, next);
                            break;
                        }

                    case ABID.PreliminaryDamageAssessment: {
                            status = GetValueFromPreliminaryDamageAssessment(_estData.ClaimInfo.PrelimDmgAssessment, next);
                            break;
                        }

                    case ABID.ICCAdjusterReport_Rpt: {
                            status = GetValueFromICCAdjusterReport(_estData.ClaimInfo.ICCAdjusterReport, next);
                            break;
                        }

                    case ABID.AGREED_APPRAISAL: {
                            status = GetValueFromAgreedAppraisal(_estData, next);
                            break;
                        }

                    case ABID.INSURED_CORRESPONDENCE: {
                            // The claimant's name is passed in alongside the correspondence
                            // document.
                            status = GetValueFromInsuredCorrespondence(_estData.ClaimInfo.InsuredCorrespondence,
                                                            _estData.Contacts.Claimant.Name, next);
                            break;
                        }

                    case ABID.MOBILE_HOME_WORKSHEET: {
                            status = GetValueFromMobileHomeWorksheet(_estData.ClaimInfo.MobileHomeWorksheet, next);
                            break;
                        }
                }
            }
            // The value is copied whatever the status, so callers should check the status before
            // using it.
            answer = _answer;
            return status;
        }

        /// <summary>
        /// Answers replacement-cost form questions only at the end of the chain. An all-answers
        /// request returns NotFound, and so does any deeper chain.
        /// </summary>
        private ABStatus GetValueFromReplacementCost([NotNull] EstData estData,
                                                     [NotNull] ABPair filter) {
            if (filter.Answer.AllAnswers) {
                return ABStatus.NotFound;
            }
            if (filter.Next == null) {
                // Runs the loss-recap update before any of the locals below are captured or any
                // amount is read.
                EnsureLossRecapUpdated();
                ProjectType type = estData.Info.ProjType;
                CovLossInfoDoc covLossInfo = estData.Adm.CoverageLossInfo;
                ClaimInfoDoc claimDoc = estData.ClaimInfo;
                LossInfoDoc loss = claimDoc.LossInfo;
                ReplacementCostRptDoc item = estData.ClaimInfo.ReplacementCostRpt;
                // Most cases read the replacement-cost document or the building figures of the
                // loss info directly. The later cases total across coverages through
                // FloodFormUtils.
                switch ((ABID)_question.QuestionID) {
                    case ABID.RCAgentStreet: {
                            _answer = item.AgentStreet;
                            return ABStatus.OK;
                        }

                    case ABID.RCAgentCSZ: {
                            _answer = item.AgentCSZ;
                            return ABStatus.OK;
                        }

                    case ABID.RCAgentName: {
                            _answer = item.AgentName;
                            return ABStatus.OK;
                        }

                    case ABID.RCPropertyType: {
                            _answer = item.PropertyType;
                            return ABStatus.OK;
                        }

                    case ABID.RCPolicyLimit: {
                            // The policy limit is summed over the building coverage base type, not
                            // taken from a single coverage.
                            _answer = estData.GetSummedPolicyLimit(CovBaseType.Building);
                            return ABStatus.OK;
                        }

                    case ABID.RCReplacementCostAmt: {
                            _answer = loss.EstimatedReplacementCost.Building;
                            return ABStatus.OK;
                        }

                    case ABID.RCFullRepair: {
                            _answer = item.FullRepair;
                            return ABStatus.OK;
                        }

                    case ABID.RCDepreciationAmt: {
                            _answer = loss.Depreciation.Building;
                            return ABStatus.OK;
                        }

                    // Actual cash value is full repair minus building depreciation, floored at
                    // zero. For example, 10000 − 12000 = −2000 is reported as 0.
                    case ABID.RCACV: {
                            double acv = item.FullRepair - loss.Depreciation.Building;
                            acv = SysMath.AtLeastZero(acv);
                            _answer = acv;
                            return ABStatus.OK;
                        }

                    case ABID.RCDeductibles: {
                            _answer = item.Deductibles;
                            return ABStatus.OK;
                        }

                    // Payable is full repair minus building depreciation minus deductibles,
                    // floored at zero. For example, 10000 − 2000 − 1000 = 7000, while 3000 − 2000
                    // − 1500 = −500 becomes 0.
                    case ABID.RCPayableAmount: {
                            double payable = item.FullRepair - loss.Depreciation.Building - item.Deductibles;
                            payable = SysMath.AtLeastZero(payable);
                            _answer = payable;
                            return ABStatus.OK;
                        }

                    case ABID.RCDaysToFile: {
                            _answer = item.DaysToFile;
                            return ABStatus.OK;
                        }

                    case ABID.RCSuplementaryClaim: {
                            // With the new flood form UI, the amount is summed over the coverage
                            // types selected on the form and floored at zero. Otherwise the
                            // building recoverable depreciation is returned as stored, with no
                            // floor.
                            if (_estData.ClaimInfo.UseNewFloodFormUI) {
                                CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                                _answer = SysMath.AtLeastZero(FloodFormUtils.RC_GetSuppClaimAmt(covLossInfo, coverageTypes, type));
                            }
                            else {
                                _answer = _estData.ClaimInfo.LossInfo.RecoverableDepreciation.Building;
                            }
                            return ABStatus.OK;
                        }

                    case ABID.NFIPHeaderPrintFlag: {
                            _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
                            return ABStatus.OK;
                        }

                    case ABID.NFIPFormNumberPrintFlag: {
                            // The form number is printed only when the NFIP header is printed as
                            // well, so a false header flag forces this to false.
                            _answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood) && _estData.ClaimInfo.GetPrintFormNumber(_estData.Info.IsFemaFlood);
                            return ABStatus.OK;
                        }

                    case ABID.RCDisclaimer: {
                            // A null or empty disclaimer on the form falls back to the project
                            // default disclaimer.
                            _answer = string.IsNullOrEmpty(item.Disclaimer) ? estData.Xm8State.ProjDefaults.Disclaimer : item.Disclaimer;
                            return ABStatus.OK;
                        }

                    case ABID.RCFullReplacementCostAmt: {
                            // From here on, amounts come from the coverage-level loss info,
                            // limited to the coverage types picked on the form, rather than from
                            // the building-only fields used above.
                            CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                            _answer = FloodFormUtils.RC_GetFullReplacementCostAmt(covLossInfo, coverageTypes, type);
                            return ABStatus.OK;
                        }

                    case ABID.RCFullRepairsAmt: {
                            CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                            _answer = FloodFormUtils.RC_GetFullRepairAmt(covLossInfo, coverageTypes, type);
                            return ABStatus.OK;
                        }

                    case ABID.RCDepreciationAmt2: {
                            CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                            _answer = FloodFormUtils.RC_GetDepreciationAmt(covLossInfo, coverageTypes, type);
                            return ABStatus.OK;
                        }

                    case ABID.RCACVLossAmt: {
                            CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                            _answer = FloodFormUtils.RC_GetACVLossAmt(covLossInfo, coverageTypes, type);
                            return ABStatus.OK;
                        }

                    case ABID.RCDeductiblesAmt: {
                            CovBaseType[] coverageTypes = FloodFormUtils.RC_GetCoverageTypes(item);
                            _answer = FloodFormUtils.RC_GetDeductiblesAndExcessAmt(covLossInfo, coverageTypes, type);
                            return ABStatus.OK;
                        }

                    case ABID.RC2InsurancePayAmt: {
                            _answer = FloodFormUtils.RC_GetACVClaimAmt(covLossInfo, FloodFormUtils.RC_GetCoverageTypes(item), type);
                            return ABStatus.OK;
                        }

                    case ABID.RCTotalInsurance: {
                            // This case alone passes true to RC_GetCoverageTypes and passes the
                            // whole EstData, so its coverage set can differ from the other totals.
                            _answer = FloodFormUtils.RC_GetTotalInsuranceAmt(estData, FloodFormUtils.RC_GetCoverageTypes(item, true));
                            return ABStatus.OK;
                        }

                    case ABID.RCCostToRepairLabelId: {
                            string costToRepairLabel;
                            // The label comes back through the out parameter and is lowercased
                            // before being returned.
                            FloodFormUtils.FiledUnitsEnumToString(item.FiledUnits, out costToRepairLabel, true);
                            _answer = costToRepairLabel.ToLower();
                            return ABStatus.OK;
                        }
                }
            }
            // Reached when the chain continues past this node or the question ID matches no case.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Only leaf questions are answered. A filter with another node below it always yields
        /// NotFound.
        /// </summary>
        private ABStatus GetValueFromContactLetter([NotNull] ContactLetterDoc doc,
                                                   [NotNull] ABPair filter) {
            ABPair next = filter.Next;
            if (next == null) {
                switch ((ABID)_question.QuestionID) {
                    case ABID.ATTENTION: {
                            _answer = doc.AddressTo;
                            return ABStatus.OK;
                        }

                    case ABID.ContactLetterStreetAddress: {
                            // All street lines are joined with newlines, so a multi-line street
                            // address prints as a block.
                            _answer = doc.Address.AllStreets("\n");
                            return ABStatus.OK;
                        }

                    case ABID.CSZ: {
                            _answer = doc.Address.CityStatePostal;
                            return ABStatus.OK;
                        }

                    case ABID.COUNTRY: {
                            // The stored country value is turned into its display name through
                            // Country.GetName.
                            _answer = Country.GetName(doc.Address.Country);
                            return ABStatus.OK;
                        }

                    case ABID.ContactLetterBody: {
                            // The letter body is returned as stored RTF, without conversion.
                            _answer = doc.LetterRtf;
                            return ABStatus.OK;
                        }
                }
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// With a further node, its integer answer selects one activity. A non-integer answer, such
        /// as a request for all answers, returns NotHandled rather than NotFound. Without a further
        /// node, the leaf questions give totals across all activities.
        /// </summary>
        private ABStatus GetValueFromActivities([NotNull] ActivitiesDoc doc,
                                                [NotNull] ABPair filter) {
            ABStatus status = ABStatus.NotFound;
            ABPair next = filter.Next;
            if (next != null) {
                if (next.Answer.Answer is int) {
                    // If the indexer yields null for this index, GetValueFromActivity reports
                    // EndOfList, which stops a walk past the last activity.
                    status = GetValueFromActivity(doc[next.Answer.GetInt()], next);
                }
                else {
                    status = ABStatus.NotHandled;
                }
            }
            else {
                switch ((ABID)_question.QuestionID) {
                    case ABID.ActAcctPayTotal: {
                            _answer = doc.TotalExpensesAmount;
                            return ABStatus.OK;
                        }

                    case ABID.ActTotalMiles: {
                            _answer = doc.TotalExpenseMiles;
                            return ABStatus.OK;
                        }

                    case ABID.ActTotalHours: {
                            _answer = doc.TotalExpenseHours;
                            return ABStatus.OK;
                        }
                }
            }
            return status;
        }

        /// <summary>
        /// The guards run in a fixed order: an all-answers filter returns NotFound even when doc is
        /// null, and only then does a null doc return EndOfList.
        /// </summary>
        private ABStatus GetValueFromActivity(ActivityDoc doc,
                                              [NotNull] ABPair filter) {
            if (filter.Answer.AllAnswers) {
                return ABStatus.NotFound;
            }
            if (doc == null) {
                return ABStatus.EndOfList;
            }
            ABPair next = filter.Next;
            if (next == null) {
                switch ((ABID)_question.QuestionID) {
                    case ABID.ACTIVITY: {
                            // Process and activity codes are passed through the Translator, so the
                            // displayed text depends on the translator in use.
                            _answer = Translator.ProcessActivityToDisplay(doc.Process, doc.Activity);
                            return ABStatus.OK;
                        }

                    case ABID.DESC: {
                            _answer = Translator.ProcessActivityDescToDisplay(doc.Description);
                            return ABStatus.OK;
                        }

                    case ABID.D_FINISH: {
                            // D_FINISH maps to the completed date, while D_START below maps to the
                            // due date.
                            _answer = doc.Completed;
                            return ABStatus.OK;
                        }

                    case ABID.D_START: {
                            _answer = doc.Due;
                            return ABStatus.OK;
                        }

                    case ABID.LONG_DESC: {
                            _answer = doc.LongDescription;
                            return ABStatus.OK;
                        }

                    case ABID.PROCESS: {
                            _answer = doc.Process;
                            return ABStatus.OK;
                        }

                    case ABID.DT_MODIFY: {
                            _answer = doc.LastUpdated;
                            return ABStatus.OK;
                        }
                }
            }
            else {
                // A deeper node either selects one expense by index or asks for totals. These
                // totals cover only this activity's expenses, not all activities.
                switch ((ABID)next.Question.QuestionID) {
                    case ABID.ActExpenseItem: {
                            // A non-integer index here returns NotFound, unlike the NotHandled
                            // returned at the activities level.
                            if (next.Answer.Answer is int) {
                                return GetValueFromActivityExpenseItem(
                                    doc.Expenses[next.Answer.GetInt()], next);
                            }
                            return ABStatus.NotFound;
                        }

                    case ABID.ActAcctPayTotal: {
                            _answer = doc.Expenses.TotalAmount;
                            return ABStatus.OK;
                        }

                    case ABID.ActTotalMiles: {
                            _answer = doc.Expenses.TotalMiles;
                            return ABStatus.OK;
                        }

                    case ABID.ActTotalHours: {
                            _answer = doc.Expenses.TotalHours;
                            return ABStatus.OK;
                        }
                }
            }
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Uses the same guard order as GetValueFromActivity: all-answers first, then a null
        /// expense ends the list.
        /// </summary>
        private ABStatus GetValueFromActivityExpenseItem(ExpenseDoc doc,
                                                         [NotNull] ABPair filter) {
            if (filter.Answer.AllAnswers) {
                return ABStatus.NotFound;
            }
            if (doc == null) {
                return ABStatus.EndOfList;
            }
            ABPair next = filter.Next;
            if (next == null) {
                switch ((ABID)_question.QuestionID) {
                    case ABID.ActAcctPayCode: {
                            _answer = doc.Code;
                            return ABStatus.OK;
                        }

                    case ABID.ActAmount: {
                            _answer = doc.Amount;
                            return ABStatus.OK;
                        }

                    case ABID.ActAcctPayCodeDesc: {
                            _answer = doc.CodeDesc;
                            return ABStatus.OK;
                        }

                    case ABID.ActCodeAndDesc: {
                            // Code "A1" with description "Mileage" gives "A1-Mileage". An empty
                            // code gives an empty string even when a description exists, and the
                            // Length check requires the code to be non-null.
                            string code = doc.Code;
                            if (code.Length > 0) {
                                _answer = code + "-" + doc.CodeDesc;
                            }
                            else {
                                _answer = string.Empty;
                            }
                            return ABStatus.OK;
                        }

                    case ABID.ActHours: {
                            _answer = doc.Hours;
                            return ABStatus.OK;
                        }

                    case ABID.ActNoCharge: {
                            _answer = doc.NoCharge;
                            return ABStatus.OK;
                        }

                    case ABID.ActPaidByEmployee: {
                            _answer = doc.PaidByEmployee;
                            return ABStatus.OK;
                        }

                    case ABID.ActPersonalCar: {
                            _answer = doc.PersonalCar;
                            return ABStatus.OK;
                        }

                    case ABID.ActProrated: {
                            _answer = doc.Prorated;
                            return ABStatus.OK;
                        }

                    case ABID.ActWorkType: {
                            _answer = doc.WorkType;
                            return ABStatus.OK;
                        }

                    case ABID.ActCompletedDate: {
                            _answer = doc.CompletedDate;
                            return ABStatus.OK;
                        }

                    case ABID.DESC: {
                            _answer = doc.Description;
                            return ABStatus.OK;
                        }

                    case ABID.ActMiles: {
                            _answer = doc.Miles;
                            return ABStatus.OK;
                        }
                }
            }
            // Reached when the chain continues past the expense or the question ID matches no
            // case.
            return ABStatus.NotFound;
        }
    }
}
