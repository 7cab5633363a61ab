/*
 * Answers report-template questions about a claim by walking an ABPair filter chain and reading
 * values from the claim documents held by the estimate data. GetValue and GetValueFromClaimInfo
 * look at the next pair in the chain and hand it to a GetValueFrom… helper for that report
 * section, or to a section answer object built on first use. Each helper checks the current
 * question ID, writes the result into the shared _answer field and returns an ABStatus.
 * GetNextValueFromClaimInfo answers enumeration requests by confirming that an indexed entry
 * exists. Amount-based answers first run EnsureLossRecapUpdated, which computes project, loss
 * recap and billing sheet amounts once per instance, and final report excess values also need the
 * accumulation done by EnsureFinalRptAmountsConfigured.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.AnswerBase.ClaimManagerAB;
using Jalterel.Core.Project.AnswerBase.ClaimManagerAB.PreliminaryAB;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.CustomForms;
using ABQuestion = Jalterel.Core.Project.ABSymbolTree3Doc.ABQuestion;
using Jalterel.Core.ResourceStrings.Data;

using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB;
using Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.AnswerBase.ContactAB;

namespace Jalterel.Core.Project.AnswerBase
{
    #region ClaimAB
    /// <summary>
    /// Claim answer base. One instance keeps the question being answered in _question and the
    /// result in _answer, so every public query must set _question before any helper runs, and
    /// calls on one instance must not overlap. Amounts computed by EnsureLossRecapUpdated and
    /// EnsureFinalRptAmountsConfigured are cached and not recalculated for the rest of the
    /// instance's life.
    /// </summary>
    public class ClaimAB : IAnswerBase
    {
        #region Private Members

        /// <summary>
        /// The question being answered. GetValueFromClaimInfo and GetNextValueFromClaimInfo set it,
        /// and every helper reads the question ID from here instead of taking it as a parameter.
        /// </summary>
        private ABQuestion _question;
        /// <summary>
        /// Result slot written by whichever helper handles the question; the public methods copy it
        /// to their out parameter. It is never cleared between calls.
        /// </summary>
        private object _answer;
        /// <summary>
        /// Estimate data that every answer reads from. It is readonly and shared with each section
        /// answer object created by the lazy properties below.
        /// </summary>
        private readonly EstDataBase _estData;
        /// <summary>
        /// Project amounts: either passed to the second constructor or filled by
        /// ProjAccumUtils.CalculateProjAmounts inside EnsureLossRecapUpdated.
        /// </summary>
        private ProjAmounts _projAmounts;
        /// <summary>
        /// Billing sheet amounts, filled only as the out value of
        /// FloodFormUtils.CalculateBSTaxesAndTotals inside EnsureLossRecapUpdated.
        /// </summary>
        private BillingSheetAmounts _bsAmounts;
        /// <summary>
        /// Guard that limits the work in EnsureLossRecapUpdated to one completed run per instance.
        /// Nothing resets it.
        /// </summary>
        private bool _lossRecapUpdated;
        /// <summary>
        /// Final report accumulation, created by EnsureFinalRptAmountsConfigured and read only
        /// through the FinalRptAmounts property.
        /// </summary>
        private FinalReportAmounts _finalRptAmts;
        /// <summary>
        /// Backing field for the Contact property, created on first use.
        /// </summary>
        private ContactAB.ContactAB _contactAB;
        /// <summary>
        /// Forms factory kept only to hand to PreliminaryRptAB when that section object is built.
        /// </summary>
        private IFormsDataFactory _formsDataFactory;
        #endregion
        /// <summary>
        /// Billing sheet fees type.
        /// </summary>
        public enum BSFee
        {
            TandE,
            FlatRate,
            PctOfLoss,
            DrivingTime,
            AddlService,
            Miles,
            Photos,
            Phone,
            Other,
            Tax,
            All,
            AllandTax,
            NfipFeeSchedule
        }

        #region Public Constructors

        /// <summary>
        /// ClaimAB
        /// </summary>
        public ClaimAB(EstDataBase estData, IFormsDataFactory formsDataFactory)
        {
            // This constructor leaves _projAmounts null, so the first amount-based question
            // computes project amounts inside EnsureLossRecapUpdated.
            _estData = estData;
            _formsDataFactory = formsDataFactory;
        }

        /// <summary>
        /// Accepts precomputed project amounts. EnsureLossRecapUpdated then reuses them, and it
        /// runs Accumulate or UpdateLossRecap only if the object's own flags show those steps have
        /// not run yet.
        /// </summary>
        public ClaimAB(EstDataBase estData, ProjAmounts projAmounts, IFormsDataFactory formsDataFactory)
        {
            _estData = estData;
            _projAmounts = projAmounts;
            _formsDataFactory = formsDataFactory;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The estimate data given at construction, exposed read-only.
        /// </summary>
        public EstDataBase EstData
        {
            get { return _estData; }
        }

        /// <summary>
        /// Read only by BSAmounts in this class, to build a fallback BillingSheetAmounts. Reading
        /// it can trigger the full one-time recap step, and on the fallback path each read builds a
        /// new ProjAmounts that is not stored.
        /// </summary>
        private ProjAmounts ProjAmounts
        {
            get
            {
                if (_projAmounts == null)
                {
                    EnsureLossRecapUpdated();
                    
                    if (_projAmounts == null)
                    {
                        // It is possible to call EnsureLossRecapUpdated() but not have _projAmounts.  We need to remember this value so we don't compute it more than once.
                        // The easiest way to handle this is to set _projAmounts to a new ProjAmounts in EnsureLossRecapUpdated().
                        // However, we don't want EnsureLossRecapUpdated() to have any knowledge of how ProjAmounts are used, so we create one here instead.
                        return new ProjAmounts(_estData, _estData.GetGeneralDataProvider(), _estData.GetGeneralDataProvider().GetCompanyType(), ProjAmountsIgnore.IgnoreCatTimeAndMaterial);
                    }
                }

                return _projAmounts;
            }
        }

        /// <summary>
        /// The first read runs the final report accumulation. GetExcessFromCoverage reads the
        /// excess figures through this property in the new flood form layout.
        /// </summary>
        private FinalReportAmounts FinalRptAmounts {
            get
            {
                EnsureFinalRptAmountsConfigured();
                return _finalRptAmts;
            }
        }

        /// <summary>
        /// Billing sheet amounts for the NFIP fee questions. The value cached by
        /// EnsureLossRecapUpdated is returned when there is one; if that out value stayed null,
        /// every read builds a new BillingSheetAmounts from the estimate and ProjAmounts without
        /// caching it.
        /// </summary>
        public BillingSheetAmounts BSAmounts
        {
            get
            {
                if (_bsAmounts == null)
                {
                    EnsureLossRecapUpdated();

                    if (_bsAmounts == null)
                    {
                        return new BillingSheetAmounts(_estData.Estimate, ProjAmounts);
                    }
                }

                return _bsAmounts;
            }
        }

        /// <summary>
        /// Fetched from the data provider on each access rather than cached.
        /// </summary>
        public ITranslator Translator
        {
            get { return _estData.GetGeneralDataProvider().GetTranslator(); }
        }
        #endregion

        /// <summary>
        /// Created on first use from the translator, the area-code-dash setting and the build
        /// product type as they are at that moment. Later changes to those provider settings do not
        /// reach this cached object.
        /// </summary>
        private ContactAB.ContactAB Contact => _contactAB ?? (_contactAB = new ContactAB.ContactAB(_estData.GetGeneralDataProvider().GetTranslator(), _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), _estData.GetGeneralDataProvider().GetBuildTypeProduct()));

        #region Private Properties:

        /// <summary>
        /// Sums the preliminary report's building and contents advance payments. A positive total
        /// is formatted as currency in the current culture: 1500 + 250 gives 1750, shown as
        /// $1,750.00 under en-US. A sum of zero or less gives an underline placeholder for the
        /// form.
        /// </summary>
        private string AdvancePaymentTotal
        {
            get
            {
                var amount =
                    _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Building +
                    _estData.Estimate.ClaimInfo.PreliminaryRpt.AdvancePayment.Contents;
                return amount > 0.0 ? amount.ToString("C") : "____________";
            }
        }

        /// <summary>
        /// Reference contact name, or an underline placeholder when the name is null or empty, so
        /// the advance payment sentence always has something in the name slot.
        /// </summary>
        private string AdvancePaymentReferenceName
        {
            get
            {
                var name = _estData.Estimate.Contacts.Reference.Name;
                return !string.IsNullOrEmpty(name) ? name : "______________";
            }
        }
        #endregion

        #region IAnswerBase Interface

        /// <summary>
        /// IAnswerBase entry point; it adds nothing of its own and passes straight to
        /// GetValueFromClaimInfo.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            return GetValueFromClaimInfo(filter, question, out answer);
        }

        /// <summary>
        /// Routes one question. With no next pair, only a few top-level claim fields are answered.
        /// Otherwise the next pair's question ID picks the report section, and that pair becomes
        /// the filter for the section helper or section object. Unrecognized IDs keep the status
        /// NotHandled.
        /// </summary>
        public ABStatus GetValueFromClaimInfo(ABPair filter, ABQuestion question, out object answer)
        {
            var status = ABStatus.NotHandled;

            // Must be set before dispatch, because each helper reads the question ID from this
            // field.
            _question = question;

            // The first pair in the filter stands for claim info itself; the pair after it names
            // the section.
            var child = filter.Next;

            if (child == null)
            {
                // At the leaf only notes, the auto-update flag and the advance payment text are
                // handled; any other ID stays NotHandled.
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.NOTES:
                        _answer = _estData.Estimate.ClaimInfo.Notes;
                        status = ABStatus.OK;
                        break;
                    case ABID.AUTO_UPDATE_CM:
                        _answer = _estData.Estimate.ClaimInfo.AutoUpdateCM;
                        status = ABStatus.OK;
                        break;
                    case ABID.ADVANCED_PAYMENTS:
                        // Builds the advance payment sentence from the reference name and the
                        // formatted total, each replaced by underlines when blank.
                        _answer = RS.ADVANCE_PAYMENT_REQUEST_TEXT(AdvancePaymentReferenceName, AdvancePaymentTotal);
                        status = ABStatus.OK;
                        break;
                }
            }
            else
            {
                // Section routing uses the child pair's question, not _question; _question still
                // holds the final field being asked for.
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.CONTACT_LETTER:
                        status =
                            GetValueFromContactLetter(_estData.Estimate.ClaimInfo.ContactLetter, child);
                        break;

                    case ABID.ACTIVITY:
                        status =
                            GetValueFromActivities(_estData.Estimate.ClaimInfo.Activities, child);
                        break;

                    case ABID.DAYCARD:
                        status =
                            GetValueFromDayCard(_estData.Estimate.ClaimInfo.Daycard, child);
                        break;

                    case ABID.ADMIN:
                        status =
                            GetValueFromAdminInfo(_estData.Estimate.ClaimInfo.AdminInfo, child);
                        break;

                    case ABID.ALE:
                        status =
                            GetValueFromALERpt(_estData.Estimate.ClaimInfo.AddlLivingExpenses, child);
                        break;

                    case ABID.APPRAISAL_PLUS:
                        status =
                            GetValueFromAppraisalPlusRpt(_estData, child);
                        break;

                    case ABID.APPRAISAL_RECAP:
                        status =
                            GetValueFromAppraisalRecapRpt(_estData, child);
                        break;

                    case ABID.AR:
                        status =
                            GetValueFromAssignReferralRpt(_estData.Estimate.ClaimInfo.AssignmentReferral, child);
                        break;

                    case ABID.BS:
                        status =
                            GetValueFromBSRpt(_estData.Estimate.ClaimInfo.BillingSheet, child);
                        break;

                    case ABID.BUILDING_WKS:
                        // Section objects write into _answer through their own out parameter. Each
                        // is created on first use by the properties further down and then reused.
                        status = BuildingWksAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.CAUSE_LOSS:
                        status =
                            GetValueFromCauseOfLoss(_estData.Estimate.ClaimInfo.CauseOfLoss, child);
                        break;

                    case ABID.CONTENTS_WKS:
                        status = ContentsWksAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.EVVEZO_PROOF_LOSS:
                        status = EvvezoACVProofOfLoss.GetValue(child, _question, out _answer);
                        break;

                    case ABID.COMBINED_POL:
                        // The one-time recap step runs before the combined proof of loss object is
                        // asked; most other section objects are called without it.
                        EnsureLossRecapUpdated();
                        status = ProofOfLossCombined.GetValue(child, _question, out _answer);
                        break;

                    case ABID.FINAL:
                        status =
                            GetValueFromFinalRpt(_estData.Estimate.ClaimInfo.FinalRpt, child);
                        break;

                    case ABID.GENERAL_LOSS:
                        status =
                            GetValueFromGeneralLoss(_estData.Estimate.ClaimInfo.GeneralLossRpt, child);
                        break;

                    case ABID.LOSS:
                        status =
                            GetValueFromLossInfo(_estData.Estimate.ClaimInfo.LossInfo, child);
                        break;

                    case ABID.NARRATIVE:
                        status =
                            GetValueFromNarrative(_estData.Estimate.ClaimInfo.NarrativeRpt, child);
                        break;

                    case ABID.NOTICE:
                        status = NoticeOfLossAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.PRELIMINARY:
                        status = PreliminaryRptAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.PRELIM_DMG_ASSESSMENT:
                        status = PrelimDmgAssessmentAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.PROGRESS:
                        // The progress report also receives the service history reserve amounts,
                        // which it uses for its total when auto update is off.
                        status =
                            GetValueFromProgressRpt(_estData.Estimate.ClaimInfo.ProgressRpt,
                                                    _estData.Estimate.ClaimInfo.ServiceHistory.Reserve, child);
                        break;

                    case ABID.PROPERTY_ADJ_TRANS:
                        status =
                            GetValueFromPropertyAdjTrans(_estData.Estimate.ClaimInfo.PropertyAdjTrans, child);
                        break;

                    case ABID.PROOF_LOSS:
                        status = GenACVProofOfLoss.GetValue(child, _question, out _answer);
                        break;

                    case ABID.RCV_POL:
                        status = ProofOfLossRCV.GetValue(child, _question, out _answer);
                        break;

                    case ABID.REINSPECTION:
                        status =
                            GetValueFromReinspection(_estData.Estimate.ClaimInfo.ReinspectionPlus, child);
                        break;

                    case ABID.ICC_ADJUSTER_REPORT:
                        status = ICCAdjusterReportAB.GetValue(child, _question, out _answer);
                        break;

                    case ABID.SERVICE_HISTORY:
                        status =
                            GetValueFromServiceHistory(_estData.Estimate.ClaimInfo.ServiceHistory, child);
                        break;

                    case ABID.STATEMENT:
                        status =
                            GetValueFromStatementOfLossRpt(_estData.Estimate.ClaimInfo.StatementOfLoss, child);
                        break;

                    case ABID.TAG:
                        status =
                            GetValueFromTagRpt(_estData.Estimate.ClaimInfo.TagRpt, child);
                        break;

                    case ABID.REPLACEMENT_COST:
                        EnsureLossRecapUpdated();
                        // Like the combined proof of loss, replacement costs are preceded by the
                        // one-time recap step.
                        status = ReplacementCosts.GetValue(child, _question, out _answer);
                        break;

                    case ABID.PROPERTY_REPORT:
                        // Passes false, so UpdateLossRecap is told not to reset report totals.
                        // This only applies if no earlier question on this instance has run the
                        // recap step; once _lossRecapUpdated is set the argument has no effect,
                        // and an earlier call with the default true wins.
                        EnsureLossRecapUpdated(false);

                        status = GetValueFromPropertyReport(_estData.Estimate.ClaimInfo.PropertyReport, child);
                        break;

                    case ABID.AGREED_APPRAISAL:
                        // The agreed appraisal helper receives the whole estimate data because it
                        // also reads policy limits and coverage information.
                        status = GetValueFromAgreedAppraisal(_estData, child);                       
                        break;

                    case ABID.INSURED_CORRESPONDENCE:
                        // The claimant's name comes from the estimate contacts, not from the
                        // correspondence doc.
                        status =  GetValueFromInsuredCorrespondence(_estData.Estimate.ClaimInfo.InsuredCorrespondence, 
                                                                    _estData.Estimate.Contacts.Claimant.Name, child);                        
                        break;

                    case ABID.MOBILE_HOME_WORKSHEET:
                        status = MobileHomeWorksheetAB.GetValue(child, _question, out _answer);
                        break;
                }
            }

            // Copies the shared field. _answer is written only by a branch that handles the
            // question, so on NotHandled or an error status this carries whatever an earlier call
            // on this instance left there.
            answer = _answer;
            return status;
        }
        #endregion

        /// <summary>
        /// Each section answer object is built on first use, kept for the life of this ClaimAB, and
        /// shares _estData with it.
        /// </summary>
        public BuildingWksAB BuildingWksAB => _buildingWksAB ?? (_buildingWksAB = new BuildingWksAB(_estData));
        private BuildingWksAB _buildingWksAB;

        public ContentsWksAB ContentsWksAB => _contentsWksAB ?? (_contentsWksAB = new ContentsWksAB(_estData));
        private ContentsWksAB _contentsWksAB;

        /// <summary>
        /// Only this section object receives the forms data factory.
        /// </summary>
        public PreliminaryRptAB PreliminaryRptAB => _preliminaryRptAB ?? (_preliminaryRptAB = new PreliminaryRptAB(_estData, _formsDataFactory));
        private PreliminaryRptAB _preliminaryRptAB;

        public ReplacementCostsAB ReplacementCosts => _replacementCosts ?? (_replacementCosts = new ReplacementCostsAB(_estData));
        private ReplacementCostsAB _replacementCosts;

        public PrelimDmgAssessmentAB PrelimDmgAssessmentAB => _prelimDmgAssessmentAB ?? (_prelimDmgAssessmentAB = new PrelimDmgAssessmentAB(_estData));
        private PrelimDmgAssessmentAB _prelimDmgAssessmentAB;

        public EvvezoACVProofOfLossAB EvvezoACVProofOfLoss => _evvezoACVProofOfLoss ?? (_evvezoACVProofOfLoss = new EvvezoACVProofOfLossAB(_estData));
        private EvvezoACVProofOfLossAB _evvezoACVProofOfLoss;

        public GenACVProofOfLossAB GenACVProofOfLoss => _genACVProofOfLoss ?? (_genACVProofOfLoss = new GenACVProofOfLossAB(_estData));
        private GenACVProofOfLossAB _genACVProofOfLoss;

        public ProofOfLossCombinedAB ProofOfLossCombined => _proofOfLossCombined ?? (_proofOfLossCombined = new ProofOfLossCombinedAB(_estData));
        private ProofOfLossCombinedAB _proofOfLossCombined;

        public NoticeOfLossAB NoticeOfLossAB => _noticeOfLossAB ?? (_noticeOfLossAB = new NoticeOfLossAB(_estData));
        private NoticeOfLossAB _noticeOfLossAB;

        /// <summary>
        /// Receives the RCV proof of loss doc at creation time. If ClaimInfo later returns a
        /// different doc object, the cached section keeps working with the first one.
        /// </summary>
        public RCVProofOfLossAB ProofOfLossRCV => _proofOfLossRCV ?? (_proofOfLossRCV = new RCVProofOfLossAB(_estData, _estData.Estimate.ClaimInfo.RCVProofOfLoss));
        private RCVProofOfLossAB _proofOfLossRCV;

        public ICCAdjusterReportAB ICCAdjusterReportAB => _iccAdjusterReportAB ?? (_iccAdjusterReportAB = new ICCAdjusterReportAB(_estData));
        private ICCAdjusterReportAB _iccAdjusterReportAB;

        public MobileHomeWorksheetAB MobileHomeWorksheetAB => _mobileHomeWorksheetAB ?? (_mobileHomeWorksheetAB = new MobileHomeWorksheetAB(_estData));
        private MobileHomeWorksheetAB _mobileHomeWorksheetAB;

        /// <summary>
        /// Answers contact letter fields at the leaf only; any deeper chain is NotHandled. Street
        /// and city/state/postal strings come from address extension methods, and the country value
        /// becomes a display name through Country.GetName.
        /// </summary>
        private ABStatus GetValueFromContactLetter(IContactLetterDoc doc, ABPair filter)
        {
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ATTENTION:
                        _answer = doc.AddressTo;
                        return ABStatus.OK;

                    case ABID.STREET:
                        _answer = doc.Address.Streets();
                        return ABStatus.OK;

                    case ABID.CSZ:
                        _answer = doc.Address.CityStatePostal();
                        return ABStatus.OK;

                    case ABID.COUNTRY:
                        _answer = Country.GetName(doc.Address.Country);
                        return ABStatus.OK;

                    case ABID.TEXT:
                        _answer = doc.LetterRtf;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Two shapes. With a further pair, its answer is an integer index into the activity list;
        /// without one, the question asks for totals across all activities. A non-integer index
        /// gives InvalidAnswerType.
        /// </summary>
        private ABStatus GetValueFromActivities(IActivitiesDoc doc, ABPair filter)
        {
            ABStatus status = ABStatus.NotHandled;
            var child = filter.Next;

            if (child != null)
            {
                if (child.Answer.Answer is int)
                {
                    var intNo = child.Answer.GetInt();
                    // An index past the end goes to GetValueFromActivity with null, which reports
                    // NotFound, or NotHandled when the pair asks for all answers. With 3
                    // activities, indexes 0 to 2 are valid and 3 is not found.
                    if (doc.Items.Count > intNo)
                    {
                        status = GetValueFromActivity(doc.Items[intNo], child);
                    }
                    else
                    {
                        status = GetValueFromActivity(null, child);
                    }
                }
                else
                {
                    status = ABStatus.InvalidAnswerType;
                }
            }
            else
            {
                // Totals at this level cover every activity's expenses through the activities doc;
                // GetValueFromActivity gives the per-activity totals.
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.EXPENSES_TOTAL:
                        _answer = doc.GetTotalExpenseAmount();
                        return ABStatus.OK;

                    case ABID.EXPENSES_TOTAL_MILES:
                        _answer = doc.GetTotalExpenseMiles();
                        return ABStatus.OK;

                    case ABID.EXPENSES_TOTAL_HOURS:
                        _answer = doc.GetTotalExpenseHours();
                        return ABStatus.OK;
                }
            }

            return status;
        }

        /// <summary>
        /// Answers one activity's fields at the leaf, or descends into its expense list. The
        /// AllAnswers test comes before the null test, so a request for all answers is NotHandled
        /// even for a missing activity.
        /// </summary>
        private ABStatus GetValueFromActivity(IActivityDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ACTIVITY:
                        // Process and activity codes are turned into display text by the
                        // translator rather than returned raw; PROCESS below returns the raw
                        // value.
                        _answer = Translator.ProcessActivityToDisplay(doc.Process, doc.Activity);
                        return ABStatus.OK;

                    case ABID.DESC:
                        // The description also goes through the translator; LONG_DESC is returned
                        // as stored.
                        _answer = Translator.ProcessActivityDescToDisplay(doc.Description);
                        return ABStatus.OK;

                    case ABID.D_FINISH:
                        _answer = doc.Completed;
                        return ABStatus.OK;

                    case ABID.D_START:
                        _answer = doc.Due;
                        return ABStatus.OK;

                    case ABID.LONG_DESC:
                        _answer = doc.LongDescription;
                        return ABStatus.OK;

                    case ABID.PROCESS:
                        _answer = doc.Process;
                        return ABStatus.OK;

                    case ABID.DT_MODIFY:
                        _answer = doc.LastUpdated;
                        return ABStatus.OK;
                }

                // An unknown leaf question stops here, so it never reaches the expense switch
                // below.
                return ABStatus.NotHandled;
            }

            switch ((ABID)child.Question.QuestionID)
            {
                case ABID.EXPENSES:
                    // The expense index comes from the next pair's answer. A non-integer index
                    // here gives NotHandled, not InvalidAnswerType as at the activity level.
                    if (child.Answer.Answer is int)
                    {
                        var expenseDocs = doc.Expenses;
                        var intNo = child.Answer.GetInt();
                        if (expenseDocs.Items.Count > intNo)
                        {
                            return GetValueFromActivityExpenseItem(expenseDocs.Items[intNo], doc, child);
                        }
                        // An out-of-range expense index reaches the item helper as null and
                        // becomes NotFound.
                        return GetValueFromActivityExpenseItem(null, doc, child);
                    }

                    return ABStatus.NotHandled;

                case ABID.EXPENSES_TOTAL:
                    // Per-activity totals come from the activity's expense list, which receives
                    // the activity itself as an argument.
                    _answer = doc.Expenses.GetTotalAmount(doc);
                    return ABStatus.OK;

                case ABID.EXPENSES_TOTAL_MILES:
                    _answer = doc.Expenses.GetTotalMiles(doc);
                    return ABStatus.OK;

                case ABID.EXPENSES_TOTAL_HOURS:
                    _answer = doc.Expenses.GetTotalHours(doc);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Fields of one expense item. FINISHED and DESC come from the parent activity, because the
        /// expense doc supplies only its own fields.
        /// </summary>
        private ABStatus GetValueFromActivityExpenseItem(IExpenseDoc doc, IActivityDoc parentActivity, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            // Answered only at the leaf; a deeper chain under an expense is NotHandled.
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.CODE:
                        _answer = doc.Code;
                        return ABStatus.OK;

                    case ABID.AMOUNT:
                        _answer = doc.Amount;
                        return ABStatus.OK;

                    case ABID.EXP_CODE_DESC:
                        _answer = doc.CodeDesc;
                        return ABStatus.OK;

                    case ABID.CODE_HYPHEN_DESC:
                        // Joins code and description with a hyphen: code A1 and description
                        // Mileage give A1-Mileage. An empty code gives an empty string even when a
                        // description exists.
                        string afterDot = doc.Code;
                        if (afterDot.Length > 0)
                        {
                            _answer = afterDot + "-" + doc.CodeDesc;
                        }
                        else
                        {
                            _answer = string.Empty;
                        }

                        return ABStatus.OK;

                    case ABID.HOURS:
                        _answer = doc.Hours;
                        return ABStatus.OK;

                    case ABID.NO_CHARGE:
                        _answer = doc.NoCharge;
                        return ABStatus.OK;

                    case ABID.EMP_PAID:
                        _answer = doc.PaidByEmployee;
                        return ABStatus.OK;

                    case ABID.PERS_CAR:
                        _answer = doc.PersonalCar;
                        return ABStatus.OK;

                    case ABID.PRORATED:
                        _answer = doc.Prorated;
                        return ABStatus.OK;

                    case ABID.WORK_TYPE:
                        _answer = doc.WorkType;
                        return ABStatus.OK;

                    case ABID.FINISHED:
                        _answer = parentActivity.Completed;
                        return ABStatus.OK;

                    case ABID.DESC:
                        _answer = parentActivity.Description;
                        return ABStatus.OK;

                    case ABID.MILES:
                        _answer = doc.Miles;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Day card answers. Leaf questions read card-wide totals and header fields; a
        /// DAYCARD_EXPENSE pair selects one expense by integer index.
        /// </summary>
        private ABStatus GetValueFromDayCard(IEvvezoDayCardDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            var child = filter.Next;
            if (child != null)
            {
                var type = (ABID)child.Question.QuestionID;
                switch (type)
                {
                    case ABID.DAYCARD_EXPENSE:
                        if (child.Answer.Answer is int)
                        {
                            // ElementAtOrDefault turns an out-of-range index into null, which the
                            // expense helper reports as NotFound.
                            return GetValueFromDayCardExpense(doc.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        // A non-integer expense index is NotHandled here.
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.AMOUNT:
                        _answer = doc.GetTotalAmount();
                        return ABStatus.OK;

                    case ABID.EXPENSES_TOTAL_HOURS:
                        _answer = doc.GetTotalHours();
                        return ABStatus.OK;

                    case ABID.EXPENSES_TOTAL_MILES:
                        _answer = doc.GetTotalMiles();
                        return ABStatus.OK;

                    case ABID.D_START:
                        _answer = doc.StartDate;
                        return ABStatus.OK;

                    case ABID.D_FINISH:
                        _answer = doc.FinishDate;
                        return ABStatus.OK;

                    case ABID.TITLE:
                        // The title puts the start and finish dates, formatted with the current
                        // culture's short date pattern, into the day report resource text.
                        _answer = RS.PRAB_ACT_DAY_RPT(doc.StartDate.ToShortDateString(), doc.FinishDate.ToShortDateString());
                        return ABStatus.OK;

                    case ABID.EMP_NUMBER:
                        _answer = doc.EmployeeNumber;
                        return ABStatus.OK;

                    case ABID.EMP_NAME:
                        _answer = doc.EmployeeName;
                        return ABStatus.OK;

                    case ABID.BRANCH_NUMBER:
                        _answer = doc.BranchNumber;
                        return ABStatus.OK;

                    case ABID.HOURS_X_RATE:
                        // The hours-times-rate total is computed by the day card doc; HOURS_X_RATE
                        // on a single expense uses that expense's own figure.
                        _answer = doc.GetTotalHours_X_Rate();
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Leaf fields of one day card expense; a deeper chain is NotHandled.
        /// </summary>
        private ABStatus GetValueFromDayCardExpense(IDayCardExpenseDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.FILE_NO:
                        _answer = doc.FileNumber;
                        return ABStatus.OK;

                    case ABID.AMOUNT:
                        _answer = doc.Amount;
                        return ABStatus.OK;

                    case ABID.D_FINISH:
                        _answer = doc.DayCardCompletedDate;
                        return ABStatus.OK;

                    case ABID.MILES:
                        _answer = doc.Miles;
                        return ABStatus.OK;

                    case ABID.ACTIVITY:
                        _answer = doc.ActivityCode;
                        return ABStatus.OK;

                    case ABID.PROCESS:
                        _answer = doc.ObjectCode;
                        return ABStatus.OK;

                    case ABID.WORK_TYPE:
                        _answer = doc.WorkType;
                        return ABStatus.OK;

                    case ABID.PERS_CAR:
                        _answer = doc.PersonalCar;
                        return ABStatus.OK;

                    case ABID.CODE:
                        _answer = doc.Code;
                        return ABStatus.OK;

                    case ABID.EMP_PAID:
                        _answer = doc.PaidByEmployee;
                        return ABStatus.OK;

                    case ABID.LAST_MODIFIED:
                        _answer = doc.Updated;
                        return ABStatus.OK;

                    case ABID.HOURS_X_RATE:
                        _answer = doc.GetHours_X_Rate();
                        return ABStatus.OK;

                    case ABID.HOURS:
                        _answer = doc.Hours;
                        return ABStatus.OK;

                    case ABID.WORK_TYPE_CODE:
                        // The work type code is derived by the expense doc; WORK_TYPE above
                        // returns the stored work type.
                        _answer = doc.GetWorkTypeCode();
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Administrative info. Leaf questions read the admin doc, except the time-of-loss group,
        /// which reads the estimate's date of loss. CLIENT descends into the client company helper
        /// and AGENCY always reports NotFound.
        /// </summary>
        private ABStatus GetValueFromAdminInfo(IAdminInfoDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.BRANCH:
                        _answer = doc.Branch;
                        return ABStatus.OK;

                    case ABID.COVERAGE:
                        _answer = doc.Coverage;
                        return ABStatus.OK;

                    case ABID.ADJUSTER_NUMBER:
                        _answer = doc.AdjusterNumber;
                        return ABStatus.OK;

                    case ABID.THIRD_PARTY_CLAIMANT:
                        _answer = doc.ThirdPartyClaimant;
                        return ABStatus.OK;

                    case ABID.THIRD_PARTY_PHONE:
                        // Phone fields are formatted with their extension, the default separator
                        // resource, the format chosen by GetPhoneFormat and the area-code-dash
                        // setting.
                        _answer = PhoneFormatting.FormatPhone(doc.ThirdPartyPhone, doc.ThirdPartyExt, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(), _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;

                    case ABID.NAME:
                        _answer = doc.Name;
                        return ABStatus.OK;

                    case ABID.REASON:
                        _answer = doc.Reason;
                        return ABStatus.OK;

                    case ABID.ORIGIN:
                        _answer = doc.Origin;
                        return ABStatus.OK;

                    case ABID.TYPE:
                        _answer = doc.Type;
                        return ABStatus.OK;

                    case ABID.ORIG_BRANCH:
                        _answer = doc.OrigBranch;
                        return ABStatus.OK;

                    case ABID.ORIG_FILE_NUMBER:
                        _answer = doc.OrigFileNumber;
                        return ABStatus.OK;

                    case ABID.ACCESS_NAME:
                        _answer = doc.AccessName;
                        return ABStatus.OK;

                    case ABID.ACCESS_PHONE:
                        _answer = PhoneFormatting.FormatPhone(doc.AccessPhone, doc.AccessPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(), _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;

                    case ABID.ACCESS_PHONE_EXT:
                        _answer = doc.AccessPhoneExt;
                        return ABStatus.OK;

                    case ABID.BILLING_ARRANG:
                        _answer = doc.BillingArrang;
                        return ABStatus.OK;

                    case ABID.PHONE_CHARGE:
                        _answer = doc.TelephoneCharge;
                        return ABStatus.OK;

                    case ABID.CASE_CREATION:
                        _answer = doc.CaseCreationHour;
                        return ABStatus.OK;

                    case ABID.REFERRAL_DATE:
                        _answer = doc.ReferralDate;
                        return ABStatus.OK;

                    case ABID.TIME_OF_LOSS:
                        // TIME_OF_LOSS, HOURS, AM, PM and AM_OR_PM all read the estimate's date of
                        // loss, not the admin doc.
                        _answer = _estData.Estimate.Adm.DateOfLoss;
                        return ABStatus.OK;

                    case ABID.HOURS:
                        _answer = _estData.Estimate.Adm.DateOfLoss.GetHourTextFromInt();
                        return ABStatus.OK;

                    case ABID.AM:
                        _answer = _estData.Estimate.Adm.DateOfLoss.AM();
                        return ABStatus.OK;

                    case ABID.PM:
                        _answer = _estData.Estimate.Adm.DateOfLoss.PM();
                        return ABStatus.OK;

                    case ABID.AM_OR_PM:
                        // Empty when the date of loss has no time part, so a bare date does not
                        // print a meridiem.
                        _answer = _estData.Estimate.Adm.DateOfLoss.HasTime()
                                      ? _estData.Estimate.Adm.DateOfLoss.GetAMPMTextFromDate()
                                      : "";
                        return ABStatus.OK;

                    case ABID.HOURLY_RATE:
                        _answer = doc.HourlyRate;
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.CLIENT:
                        return GetValueFromAdminInfoInsClient(doc.ClientDoc, child);

                    case ABID.AGENCY:
                        // Agency questions are always reported as NotFound at this level.
                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Client company answers. CLIENT_DESC is read here at the leaf; every other question, at
        /// any depth, goes to the shared ContactAB company lookup with this same filter, which
        /// writes _answer through its out parameter.
        /// </summary>
        private ABStatus GetValueFromAdminInfoInsClient(IClientInfoDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                if (_question.QuestionID == (int)ABID.CLIENT_DESC)
                {
                    _answer = doc.ClientDesc;
                    return ABStatus.OK;
                }

                // Leaf questions other than the description are delegated with the client pair
                // itself.
                return Contact.GetValueFromCompany(doc, filter, _question, out _answer);
            }

            // Deeper chains are also delegated with the client pair, leaving the lookup to walk
            // the rest.
            return Contact.GetValueFromCompany(doc, filter, _question, out _answer);
        }

        /// <summary>
        /// Get a value from amounts doc related data.
        /// </summary>
        /// <param name="doc">The starting amounts doc.</param>
        /// <param name="filter">The hierarchy.</param>
        /// <returns>The ABStatus of the operation.</returns>
        private ABStatus GetValueFromAmounts(IAmountsDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            // Only the question ID is read; a deeper chain below the amounts pair is not checked,
            // so it is answered as if at the leaf.
            var type = (ABID)_question.QuestionID;
            switch (type)
            {
                case ABID.ALE:
                    // ALE and FRV exist only on the extended amounts interface; a plain amounts
                    // doc gives NotHandled for them.
                    if (doc is IAmountsExDoc docEx)
                    {
                        _answer = docEx.ALE;
                        return ABStatus.OK;
                    }
                    
                    return ABStatus.NotHandled;

                case ABID.APS:
                    _answer = doc.APS;
                    return ABStatus.OK;

                case ABID.BUILDING:
                    _answer = doc.Building;
                    return ABStatus.OK;

                case ABID.FRV:
                    if (doc is IAmountsExDoc docEx1)
                    {
                        _answer = docEx1.FRV;
                        return ABStatus.OK;
                    }
                    return ABStatus.NotHandled;

                case ABID.CONTENTS:
                    _answer = doc.Contents;
                    return ABStatus.OK;

                case ABID.OTHER:
                    _answer = doc.Other;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.Total;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only the return product preference sub-section is handled; leaf questions on the
        /// referral itself are NotHandled.
        /// </summary>
        private ABStatus GetValueFromAssignReferralRpt(IAssignmentReferralDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child != null)
            {
                if (child.Question.QuestionID == (int)ABID.RETURN_PROD_PREF)
                {
                    return GetValueFromARREturnProdPref(doc.ReturnProductPreference, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Return product preference fields. filter.Next is not checked, so any chain depth is
        /// answered from the question ID.
        /// </summary>
        private ABStatus GetValueFromARREturnProdPref(IARReturnProductPreference doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.EMAIL_ADDR:
                    _answer = doc.EmailAddress;
                    return ABStatus.OK;

                case ABID.FAX_PHONE:
                    // The plain fax number is formatted with an empty extension;
                    // FORMATTED_PHONE_W_EXT below adds the stored extension.
                    _answer = PhoneFormatting.FormatPhone(doc.FaxPhone, string.Empty, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(), _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                    return ABStatus.OK;

                case ABID.FAX_PHONE_EXT:
                    _answer = doc.FaxPhoneExt;
                    return ABStatus.OK;

                case ABID.FORMATTED_PHONE_W_EXT:
                    _answer = PhoneFormatting.FormatPhone(doc.FaxPhone, doc.FaxPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(),
                                                          _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                    return ABStatus.OK;

                case ABID.EMAIL:
                    _answer = doc.Email;
                    return ABStatus.OK;

                case ABID.LORDEVEX:
                    _answer = doc.Lordevex;
                    return ABStatus.OK;

                case ABID.FAX:
                    _answer = doc.Fax;
                    return ABStatus.OK;

                case ABID.POSTAL_MAIL:
                    _answer = doc.PostalMail;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Static helper for sketch images. ProjAB.GetSketchImagePrintInfo reads the structure
        /// number, level number and image index from the filter, and SketchUtils builds the
        /// building worksheet callback parameters from them. The return value is whatever
        /// SketchUtils returns.
        /// </summary>
        public static bool GetValueFromSketchLevel(ABPair filter, EstDataBase estData, out SketchCallbackParams callbackParams)
        {
            int structNum;
            int levelNum;
            uint index;
            ProjAB.GetSketchImagePrintInfo(filter, out structNum, out levelNum, out index);

            return SketchUtils.GetSketchCallbackParamsForBuildingWks(estData, structNum, levelNum, out callbackParams, index);
        }

        /// <summary>
        /// Cause of loss: three leaf fields, plus CAUSE, INSURED and PARTY sub-sections that each
        /// read one nested doc.
        /// </summary>
        private ABStatus GetValueFromCauseOfLoss(ICauseOfLossDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.FURTHER:
                        _answer = doc.FurtherInvestigation;
                        return ABStatus.OK;

                    case ABID.INVEST:
                        _answer = doc.StateInvestigation;
                        return ABStatus.OK;

                    case ABID.STATUTES:
                        _answer = doc.LimitingStatutes;
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.CAUSE:
                        return GetValueFromCauseOfLossCause(doc.Cause, child);

                    case ABID.INSURED:
                        return GetValueFromCauseOfLossInsured(doc.Insured, child);

                    case ABID.PARTY:
                        return GetValueFromCauseOfLossParty(doc.Party, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Cause sub-section. The question IDs map to differently named properties: BUILDING reads
        /// ImproperBuilding and OTHER reads OtherFactors. No deeper chain is checked.
        /// </summary>
        private ABStatus GetValueFromCauseOfLossCause(ICOLCauseDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.BUILDING:
                    _answer = doc.ImproperBuilding;
                    return ABStatus.OK;

                case ABID.DAM_WATER:
                    _answer = doc.ExcessiveDamWaterRelease;
                    return ABStatus.OK;

                case ABID.DEBRIS:
                    _answer = doc.DebrisAccumulation;
                    return ABStatus.OK;

                case ABID.DIVERSION:
                    _answer = doc.ImproperDiversionOfWater;
                    return ABStatus.OK;

                case ABID.EXPLANATION:
                    _answer = doc.Explanation;
                    return ABStatus.OK;

                case ABID.FLOODPLAIN:
                    _answer = doc.IgnoringFloodplainManagement;
                    return ABStatus.OK;

                case ABID.GRADING:
                    _answer = doc.ImproperGrading;
                    return ABStatus.OK;

                case ABID.OTHER:
                    _answer = doc.OtherFactors;
                    return ABStatus.OK;

                case ABID.PUMPS:
                    _answer = doc.InadequatePumps;
                    return ABStatus.OK;

                case ABID.SEWER:
                    _answer = doc.InadequateSewerLines;
                    return ABStatus.OK;

                case ABID.SEWER_MAINT:
                    _answer = doc.NegligentMaintenanceOfSewerLines;
                    return ABStatus.OK;

                case ABID.USE_PUMPS:
                    _answer = doc.FailureToUsePumps;
                    return ABStatus.OK;

                case ABID.WATER:
                    _answer = doc.ExcessiveWaterRelease;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Insured sub-section: advice, attorney and the date advised.
        /// </summary>
        private ABStatus GetValueFromCauseOfLossInsured(ICOLInsuredDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.ADVISED:
                    _answer = doc.Advised;
                    return ABStatus.OK;

                case ABID.ATTORNEY:
                    _answer = doc.Attorney;
                    return ABStatus.OK;

                case ABID.DATE:
                    _answer = doc.DateAdvised;
                    return ABStatus.OK;

                case ABID.HAS_ATTY:
                    _answer = doc.HasAttorney;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Responsible party sub-section; INSURED here is the party's IsInsured flag, not the
        /// policyholder.
        /// </summary>
        private ABStatus GetValueFromCauseOfLossParty(ICOLPartyDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.ADDRESS:
                    _answer = doc.Address;
                    return ABStatus.OK;

                case ABID.INSURED:
                    _answer = doc.IsInsured;
                    return ABStatus.OK;

                case ABID.INSURED_BY:
                    _answer = doc.InsuredBy;
                    return ABStatus.OK;

                case ABID.NAME:
                    _answer = doc.Name;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enclosure entry chosen by index. A null doc means the index was out of range and gives
        /// NotFound.
        /// </summary>
        private ABStatus GetValueFromEnclosure(IEnclosureDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            // Only the enclosure name is answered; any other question is NotHandled.
            if ((ABID)_question.QuestionID == ABID.NAME)
            {
                _answer = doc.Name;
                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Final report. The final report amounts are configured before anything else, even for
        /// AllAnswers requests, so the excess figures are ready when a coverage helper asks for
        /// them.
        /// </summary>
        private ABStatus GetValueFromFinalRpt(IFinalRptDoc doc, ABPair filter)
        {
            EnsureFinalRptAmountsConfigured();

            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.CAUSE:
                        var cause = doc.Cause;

                        // The NONE resource replaces the cause only when the text is empty and all
                        // four coverage FromOtherCause amounts are zero; any nonzero amount keeps
                        // the empty text.
                        if (cause.Length == 0
                            && SysMath.IsZero(doc.BldgMain.FromOtherCause)
                            && SysMath.IsZero(doc.BldgUnit.FromOtherCause)
                            && SysMath.IsZero(doc.CntsMain.FromOtherCause)
                            && SysMath.IsZero(doc.CntsUnit.FromOtherCause))
                        {
                            cause = RS.NONE;
                        }

                        _answer = cause;   
                        return ABStatus.OK;

                    case ABID.CLAIM:
                        // The total building claim depends on whether the report qualifies for
                        // replacement cost; see GetTotalBuildingClaim.
                        _answer = GetTotalBuildingClaim(doc.QualifiesForRC);
                        return ABStatus.OK;

                    case ABID.DATE:
                        _answer = doc.ReportDate;
                        return ABStatus.OK;

                    case ABID.D_CONSTRUCT:
                        _answer = doc.DateConstructed;
                        return ABStatus.OK;

                    case ABID.QUALIFIES_TYPE:
                        _answer = doc.QualifiesForRC;
                        return ABStatus.OK;

                    case ABID.QUALIFIES:
                        // QUALIFIES, DOES_NOT_QUALIFY and NA are checkbox booleans, each true for
                        // just one of the three enum values.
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
                        _answer = GetValueFromRCClaim();
                        return ABStatus.OK;

                    case ABID.RCV:
                        _answer = GetValueFromMainBuildingRCV();
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.ALTERATION:
                        if (child.Answer.Answer is int)
                        {
                            // An out-of-range index gives a null alteration and then NotFound; a
                            // non-integer index gives InvalidAnswerType.
                            var alt = doc.Alterations.Items.ElementAtOrDefault(child.Answer.GetInt());
                            return GetValueFromFinalRptAlteration(alt, child);
                        }
                        return ABStatus.InvalidAnswerType;

                    case ABID.BLDG_MAIN:
                        // The four coverage pairs share one helper; the FinalRptCovType tells it
                        // which coverage's figures to compute.
                        return GetValueFromFinalRptCovValueDoc(doc.BldgMain, child, FinalRptCovType.BuildingMain);

                    case ABID.BLDG_UNIT:
                        return GetValueFromFinalRptCovValueDoc(doc.BldgUnit, child, FinalRptCovType.BuildingUnit);

                    case ABID.CNTS_MAIN:
                        return GetValueFromFinalRptCovValueDoc(doc.CntsMain, child, FinalRptCovType.ContentsMain);

                    case ABID.CNTS_UNIT:
                        return GetValueFromFinalRptCovValueDoc(doc.CntsUnit, child, FinalRptCovType.ContentsUnit);

                    case ABID.DOCUMENTS:
                        return GetValueFromDocuments(doc.Documents, child);

                    case ABID.EXCLUDED:
                        return GetValueFromFinalRptExcluded(doc.Excluded, child);

                    case ABID.LOSS:
                        if (child.Answer.Answer is int)
                        {
                            // Prior losses follow the same index rule as alterations.
                            return GetValueFromFinalRptLoss(doc.PriorLosses.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        return ABStatus.InvalidAnswerType;

                    case ABID.HABITABLE:
                        return GetValueFromFinalRptHabitable(doc, child);

                    case ABID.OTHER_INS:
                        return GetValueFromFinalRptOtherInsurance(doc.OtherInsurance, child);

                    case ABID.TOTALS:
                        return GetValueFromFinalRptCovValueTotals(doc, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Old flood form layout: the stored report value. New layout: the rounded RCV from the
        /// first structural coverage's loss recap, through GetRCVFromCoverage.
        /// </summary>
        private double GetValueFromMainBuildingRCV()
        {
            if (!_estData.Estimate.ClaimInfo.UseNewFloodFormUI)
            {
                return _estData.Estimate.ClaimInfo.FinalRpt.MainBuildingRCV;
            }

            return GetRCVFromCoverage(FinalRptCovType.BuildingMain);
        }

        /// <summary>
        /// Replacement cost claim. The recap step runs first in both layouts. The new layout takes
        /// the first structural coverage's rounded potential supplement, or 0 when there is no such
        /// coverage.
        /// </summary>
        private double GetValueFromRCClaim()
        {
            EnsureLossRecapUpdated();
                    
            if (!_estData.Estimate.ClaimInfo.UseNewFloodFormUI)
            {                
                return _estData.Estimate.ClaimInfo.FinalRpt.RCClaim;
            }

            var structCov = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
            if (structCov == null)
            {
                return 0;
            }

            return structCov.LossRecapData.GetRounded_PotentialSupp();
        }

        /// <summary>
        /// Old layout: the stored total. New layout: claim payable for main building plus building
        /// unit, plus the replacement cost claim only when qualification is Yes. With 8,500 and
        /// 1,200 payable and a 2,000 RC claim, Yes gives 11,700 and No or NA gives 9,700.
        /// </summary>
        private double GetTotalBuildingClaim(YesNoNaEnum qualifiesForRc)
        {
            if (!_estData.Estimate.ClaimInfo.UseNewFloodFormUI)
            {                
                return _estData.Estimate.ClaimInfo.FinalRpt.TotalBuildingClaim;
            }

            double rcClaim = qualifiesForRc == YesNoNaEnum.Yes ? GetValueFromRCClaim() : 0;

            return GetClaimPayableFromCoverage(FinalRptCovType.BuildingMain) + GetClaimPayableFromCoverage(FinalRptCovType.BuildingUnit) + rcClaim;
        }

        /// <summary>
        /// Alteration entry. IMPRV, RECON and REPAIR are booleans that test the single Type value;
        /// TYPE returns the enum itself.
        /// </summary>
        private ABStatus GetValueFromFinalRptAlteration(IAlterationDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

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

                case ABID.IMPRV:
                    _answer = doc.Type == AlterationTypeEnum.Improvement;
                    return ABStatus.OK;

                case ABID.RECON:
                    _answer = doc.Type == AlterationTypeEnum.Reconstruction;
                    return ABStatus.OK;

                case ABID.REPAIR:
                    _answer = doc.Type == AlterationTypeEnum.Repair;
                    return ABStatus.OK;

                case ABID.SUBSTANTIAL:
                    _answer = doc.Substantial;
                    return ABStatus.OK;

                case ABID.TYPE:
                    _answer = doc.Type;
                    return ABStatus.OK;

                case ABID.VALUE:
                    _answer = doc.MarketValue;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Documents section. Pairs such as PHOTO and PHOTO_COUNT give a checkbox boolean (count
        /// above zero, or non-empty text for OTHER1 and OTHER2) and the raw count or text.
        /// </summary>
        private ABStatus GetValueFromDocuments(IDocumentsDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.BUILDING_WKS:
                    _answer = doc.BuildingWorksheets > 0;
                    return ABStatus.OK;

                case ABID.BUILDING_WKS_COUNT:
                    _answer = doc.BuildingWorksheets;
                    return ABStatus.OK;

                case ABID.CONTENTS_WKS:
                    _answer = doc.ContentsWorksheets > 0;
                    return ABStatus.OK;

                case ABID.CONTENTS_WKS_COUNT:
                    _answer = doc.ContentsWorksheets;
                    return ABStatus.OK;

                case ABID.NARRATIVE:
                    _answer = doc.Narratives > 0;
                    return ABStatus.OK;

                case ABID.NARRATIVE_COUNT:
                    _answer = doc.Narratives;
                    return ABStatus.OK;

                case ABID.OTHER1:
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

                case ABID.PHOTO:
                    _answer = doc.Photographs > 0;
                    return ABStatus.OK;

                case ABID.PHOTO_COUNT:
                    _answer = doc.Photographs;
                    return ABStatus.OK;

                case ABID.PROOF_LOSS:
                    _answer = doc.ProofOfLoss;
                    return ABStatus.OK;

                case ABID.RC_PROOF:
                    _answer = doc.RCProof;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// One coverage row. REMOVAL and OTHER_CAUSE come from the stored doc; every other figure
        /// comes from the Get…FromCoverage helpers, which pick stored or loss recap values by
        /// layout.
        /// </summary>
        private ABStatus GetValueFromFinalRptCovValueDoc(ICovValueDoc doc, ABPair filter, FinalRptCovType covType)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.CLAIM:
                    _answer = GetClaimPayableFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.ACV:
                    _answer = GetACVFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.DAMAGE:
                    _answer = GetDamageFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    _answer = GetLessDeductibleFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.EXCESS:
                    _answer = GetExcessFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.GROSS:
                    _answer = GetGrossLossFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.LOSS:
                    _answer = GetTotalLossFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.OTHER_CAUSE:
                    _answer = doc.FromOtherCause;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = GetRCVFromCoverage(covType);
                    return ABStatus.OK;

                case ABID.REMOVAL:
                    _answer = doc.Removal;
                    return ABStatus.OK;

                case ABID.SALVAGE:
                    _answer = GetLessSalvageFromCoverage(covType);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// RCV for one coverage row. In the new layout each row maps to the first coverage of a
        /// base type: BuildingMain to structural, BuildingUnit to other structures, ContentsMain to
        /// contents; a missing coverage gives 0. ContentsUnit reads the stored value in both
        /// layouts. The recap step runs first.
        /// </summary>
        private double GetRCVFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            // The layout flag is read on each call, so changing it between questions switches the
            // source of every figure.
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;

            var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            switch (covType)
            {            
                case FinalRptCovType.BuildingMain:
                    if (!isNewUI)
                    {                    
                        return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.RCV;
                    }

                    var strucCoverage = coveragesDoc.GetFirstStructural();
                    
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_ValRCV() : 0;

                case FinalRptCovType.BuildingUnit:
                    if (!isNewUI)
                    {
                        return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.RCV;
                    }

                    var otherStrucCoverage = coveragesDoc.GetFirstOtherStructures();                    
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_ValRCV() : 0;

                case FinalRptCovType.ContentsMain:
                    if (!isNewUI)
                    {
                        return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.RCV;
                    }

                    var contentsCoverage = coveragesDoc.GetFirstContents();
                    return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_ValRCV() : 0;
                
                case FinalRptCovType.ContentsUnit:
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.RCV;
            }

            return 0;
        }

        /// <summary>
        /// ACV, with the same row-to-coverage mapping as GetRCVFromCoverage, reading the rounded
        /// ValACV from the loss recap.
        /// </summary>
        private double GetACVFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.ACV;
                }
                {
                    var strucCoverage = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_ValACV() : 0;
                }

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.ACV;
                }
                {
                    var otherStrucCoverage = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_ValACV() : 0;
                }

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.ACV;
                }
                
                var contentsCoverage = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContents();
                return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_ValACV() : 0;

            case FinalRptCovType.ContentsUnit:
                return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.ACV;
            }

            return 0;
        }

        /// <summary>
        /// Gross loss. The new layout uses the loss recap's rounded RCL.
        /// </summary>
        private double GetGrossLossFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
            var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.GrossLoss;
                }

                {
                    var strucCoverage = coveragesDoc.GetFirstStructural();
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_RCL() : 0;
                }
            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.GrossLoss;
                }
                {
                    var otherStrucCoverage = coveragesDoc.GetFirstOtherStructures();
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_RCL() : 0;
                }
            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.GrossLoss;
                }
            
                var contentsCoverage = coveragesDoc.GetFirstContents();
                return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_RCL() : 0;

            case FinalRptCovType.ContentsUnit:
                return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.GrossLoss;
            }

            return 0;
        }

        /// <summary>
        /// Damage. The new layout uses the rounded ACV loss, and GetTotalLossFromCoverage builds on
        /// this value.
        /// </summary>
        private double GetDamageFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
            var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Damage;
                }

                {
                    var strucCoverage = coveragesDoc.GetFirstStructural();
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_ACVLoss() : 0;
                }

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Damage;
                }

                {
                    var otherStrucCoverage = coveragesDoc.GetFirstOtherStructures();
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_ACVLoss() : 0;
                }

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Damage;
                }
            
                var contentsCoverage = coveragesDoc.GetFirstContents();
                return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_ACVLoss() : 0;

            case FinalRptCovType.ContentsUnit:
                return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.Damage;
            }

            return 0;
        }

        /// <summary>
        /// Total loss. The new layout adds the stored removal amount to the computed damage: an ACV
        /// loss of 9,000 and removal of 400 give 9,400. This method does not run the recap step
        /// itself; GetDamageFromCoverage does.
        /// </summary>
        private double GetTotalLossFromCoverage(FinalRptCovType covType)
        {            
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
            var finalRpt = _estData.Estimate.ClaimInfo.FinalRpt;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    return finalRpt.BldgMain.TotalLoss;
                }

                return GetDamageFromCoverage(FinalRptCovType.BuildingMain) + finalRpt.BldgMain.Removal; 

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    return finalRpt.BldgUnit.TotalLoss;
                }

                return GetDamageFromCoverage(FinalRptCovType.BuildingUnit) + finalRpt.BldgUnit.Removal;

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    return finalRpt.CntsMain.TotalLoss;
                }                
                return GetDamageFromCoverage(FinalRptCovType.ContentsMain) + finalRpt.CntsMain.Removal;

            case FinalRptCovType.ContentsUnit:
                return finalRpt.CntsUnit.TotalLoss;
            }

            return 0;
        }

        /// <summary>
        /// Salvage. The new layout uses the loss recap's rounded salvage.
        /// </summary>
        private double GetLessSalvageFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
                var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

                switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                        return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Salvage;
                }

                {
                    var strucCoverage = coveragesDoc.GetFirstStructural();
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_Salvage() : 0;
                }

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                        return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Salvage;
                }

                {
                    var otherStrucCoverage = coveragesDoc.GetFirstOtherStructures();
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_Salvage() : 0;
                }

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                        return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Salvage;
                }
            
                var contentsCoverage = coveragesDoc.GetFirstContents();
                return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_Salvage() : 0;

            case FinalRptCovType.ContentsUnit:
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.Salvage;
            }

                return 0;
        }

        /// <summary>
        /// Deductible. The new layout uses the loss recap's rounded applied deductible, not the
        /// policy deductible.
        /// </summary>
        private double GetLessDeductibleFromCoverage(FinalRptCovType covType)
        {
            EnsureLossRecapUpdated();
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
            var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Deductible;
                }

                {
                    var strucCoverage = coveragesDoc.GetFirstStructural();
                    return strucCoverage != null ? strucCoverage.LossRecapData.GetRounded_DeductApplied() : 0;
                }

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Deductible;
                }

                {
                    var otherStrucCoverage = coveragesDoc.GetFirstOtherStructures();
                    return otherStrucCoverage != null ? otherStrucCoverage.LossRecapData.GetRounded_DeductApplied() : 0;
                }

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    return _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Deductible;
                }
            
                var contentsCoverage = coveragesDoc.GetFirstContents();
                return contentsCoverage != null ? contentsCoverage.LossRecapData.GetRounded_DeductApplied() : 0;                

            case FinalRptCovType.ContentsUnit:
                return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.Deductible;
            }

            return 0;
        }

        /// <summary>
        /// Excess. The new layout reads FinalRptAmounts, which runs the final report accumulation
        /// on first use; ContentsUnit is the stored value in both layouts.
        /// </summary>
        private double GetExcessFromCoverage(FinalRptCovType covType)
        {            
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                return !isNewUI ? _estData.Estimate.ClaimInfo.FinalRpt.BldgMain.Excess : FinalRptAmounts.StructExcess;

            case FinalRptCovType.BuildingUnit:
                return !isNewUI ? _estData.Estimate.ClaimInfo.FinalRpt.BldgUnit.Excess : FinalRptAmounts.OtherStructExcess;

            case FinalRptCovType.ContentsMain:
                return !isNewUI ? _estData.Estimate.ClaimInfo.FinalRpt.CntsMain.Excess : FinalRptAmounts.ContentsExcess;
                
            case FinalRptCovType.ContentsUnit:
                return _estData.Estimate.ClaimInfo.FinalRpt.CntsUnit.Excess;
            }

            return 0;
        }

        /// <summary>
        /// Claim payable for one row. The new layout takes total loss minus salvage, deductible and
        /// excess, and only when the matching coverage exists; otherwise it stays 0. The result is
        /// clamped at zero: 9,400 - 200 - 1,000 - 0 = 8,200, while a deductible of 10,000 gives
        /// -800 and so 0.
        /// </summary>
        private double GetClaimPayableFromCoverage(FinalRptCovType covType)
        {
            bool isNewUI = _estData.Estimate.ClaimInfo.UseNewFloodFormUI;
            var finalRpt = _estData.Estimate.ClaimInfo.FinalRpt;
            double claimPayable = 0;
            var coveragesDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;

            switch(covType)
            {
            case FinalRptCovType.BuildingMain:
                if (!isNewUI)
                {
                    claimPayable = finalRpt.BldgMain.ClaimPayable;
                }
                else if (coveragesDoc.GetFirstStructural() != null)
                {
                    claimPayable = GetTotalLossFromCoverage(FinalRptCovType.BuildingMain) - GetLessSalvageFromCoverage(FinalRptCovType.BuildingMain) - GetLessDeductibleFromCoverage(FinalRptCovType.BuildingMain) - GetExcessFromCoverage(FinalRptCovType.BuildingMain);    
                }
                break;

            case FinalRptCovType.BuildingUnit:
                if (!isNewUI)
                {
                    claimPayable = finalRpt.BldgUnit.ClaimPayable;
                }
                else if (coveragesDoc.GetFirstOtherStructures() != null)
                {                
                    claimPayable = GetTotalLossFromCoverage(FinalRptCovType.BuildingUnit) - GetLessSalvageFromCoverage(FinalRptCovType.BuildingUnit) - GetLessDeductibleFromCoverage(FinalRptCovType.BuildingUnit) - GetExcessFromCoverage(FinalRptCovType.BuildingUnit);
                }
                break;

            case FinalRptCovType.ContentsMain:
                if (!isNewUI)
                {
                    claimPayable = finalRpt.CntsMain.ClaimPayable;
                }
                else if (coveragesDoc.GetFirstContents() != null)
                {
                    claimPayable = GetTotalLossFromCoverage(FinalRptCovType.ContentsMain) - GetLessSalvageFromCoverage(FinalRptCovType.ContentsMain) - GetLessDeductibleFromCoverage(FinalRptCovType.ContentsMain) - GetExcessFromCoverage(FinalRptCovType.ContentsMain);
                }
                break;

            case FinalRptCovType.ContentsUnit:
                claimPayable = finalRpt.CntsUnit.ClaimPayable;
                break;
            }

            // Clamping here means the totals row sums clamped values, so a negative figure on one
            // row never reduces another.
            return SysMath.AtLeastZero(claimPayable);
        }

        /// <summary>
        /// Totals row. Each computed figure is the sum over the four coverage rows through the same
        /// helpers, so it matches the rows shown. OTHER_CAUSE and REMOVAL sum the stored doc
        /// fields.
        /// </summary>
        private ABStatus GetValueFromFinalRptCovValueTotals(IFinalRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.ACV:
                    _answer = GetACVFromCoverage(FinalRptCovType.BuildingMain) + GetACVFromCoverage(FinalRptCovType.BuildingUnit) + GetACVFromCoverage(FinalRptCovType.ContentsMain) + GetACVFromCoverage(FinalRptCovType.ContentsUnit);                    
                    return ABStatus.OK;

                case ABID.CLAIM:
                    _answer = GetClaimPayableFromCoverage(FinalRptCovType.BuildingMain) + GetClaimPayableFromCoverage(FinalRptCovType.BuildingUnit) + GetClaimPayableFromCoverage(FinalRptCovType.ContentsMain) + GetClaimPayableFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;

                case ABID.DAMAGE:
                    _answer = GetDamageFromCoverage(FinalRptCovType.BuildingMain) + GetDamageFromCoverage(FinalRptCovType.BuildingUnit) + GetDamageFromCoverage(FinalRptCovType.ContentsMain) + GetDamageFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    _answer = GetLessDeductibleFromCoverage(FinalRptCovType.BuildingMain) + GetLessDeductibleFromCoverage(FinalRptCovType.BuildingUnit) + GetLessDeductibleFromCoverage(FinalRptCovType.ContentsMain) + GetLessDeductibleFromCoverage(FinalRptCovType.ContentsUnit);                    
                    return ABStatus.OK;


                case ABID.EXCESS:
                    _answer = GetExcessFromCoverage(FinalRptCovType.BuildingMain) + GetExcessFromCoverage(FinalRptCovType.BuildingUnit) + GetExcessFromCoverage(FinalRptCovType.ContentsMain) + GetExcessFromCoverage(FinalRptCovType.ContentsUnit);                    
                    return ABStatus.OK;
                                              
                case ABID.GROSS:
                    _answer = GetGrossLossFromCoverage(FinalRptCovType.BuildingMain) + GetGrossLossFromCoverage(FinalRptCovType.BuildingUnit) + GetGrossLossFromCoverage(FinalRptCovType.ContentsMain) + GetGrossLossFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;

                case ABID.LOSS:
                    _answer = GetTotalLossFromCoverage(FinalRptCovType.BuildingMain) + GetTotalLossFromCoverage(FinalRptCovType.BuildingUnit) + GetTotalLossFromCoverage(FinalRptCovType.ContentsMain) + GetTotalLossFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;

                case ABID.OTHER_CAUSE:
                    _answer = doc.BldgMain.FromOtherCause + doc.BldgUnit.FromOtherCause + doc.CntsMain.FromOtherCause +
                        doc.CntsUnit.FromOtherCause;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = GetRCVFromCoverage(FinalRptCovType.BuildingMain) + GetRCVFromCoverage(FinalRptCovType.BuildingUnit) + GetRCVFromCoverage(FinalRptCovType.ContentsMain) + GetRCVFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;

                case ABID.REMOVAL:
                    _answer = doc.BldgMain.Removal + doc.BldgUnit.Removal + doc.CntsMain.Removal + doc.CntsUnit.Removal;
                    return ABStatus.OK;

                case ABID.SALVAGE:
                    _answer = GetLessSalvageFromCoverage(FinalRptCovType.BuildingMain) + GetLessSalvageFromCoverage(FinalRptCovType.BuildingUnit) + GetLessSalvageFromCoverage(FinalRptCovType.ContentsMain) + GetLessSalvageFromCoverage(FinalRptCovType.ContentsUnit);
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Excluded amounts: four sub-sections, each holding one AmountRangeEnum. Leaf questions at
        /// this level are NotHandled.
        /// </summary>
        private ABStatus GetValueFromFinalRptExcluded(IExcludedDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child != null)
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.BLDG_DMG:
                        return GetValueFromFinalRptExcludedDetails(doc.BuildingDamage, child);

                    case ABID.BLDG_VAL:
                        return GetValueFromFinalRptExcludedDetails(doc.BuildingValue, child);

                    case ABID.CNTS_DMG:
                        return GetValueFromFinalRptExcludedDetails(doc.ContentsDamage, child);

                    case ABID.CNTS_VAL:
                        return GetValueFromFinalRptExcludedDetails(doc.ContentsValue, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Yes and No map to resource strings; Unset and any other value give an empty string, so
        /// the field prints blank.
        /// </summary>
        private static string GetStringForYesNoUnsetEnum(YesNoUnsetEnum value)
        {
            switch (value)
            {
                case YesNoUnsetEnum.Yes:
                    return RS.PRAB_YES;
                case YesNoUnsetEnum.No:
                    return RS.PRAB_NO;
                case YesNoUnsetEnum.Unset:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// TYPE gives the range enum itself; TYPE1 to TYPE6 are checkbox booleans, one per range
        /// from LessThanOne to MoreThanTwenty.
        /// </summary>
        private ABStatus GetValueFromFinalRptExcludedDetails(AmountRangeEnum type, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.TYPE:
                        _answer = type;
                        return ABStatus.OK;

                    case ABID.TYPE1:
                        _answer = type == AmountRangeEnum.LessThanOne;
                        return ABStatus.OK;

                    case ABID.TYPE2:
                        _answer = type == AmountRangeEnum.OneToTwo;
                        return ABStatus.OK;

                    case ABID.TYPE3:
                        _answer = type == AmountRangeEnum.TwoToFive;
                        return ABStatus.OK;

                    case ABID.TYPE4:
                        _answer = type == AmountRangeEnum.FiveToTen;
                        return ABStatus.OK;

                    case ABID.TYPE5:
                        _answer = type == AmountRangeEnum.TenToTwenty;
                        return ABStatus.OK;

                    case ABID.TYPE6:
                        _answer = type == AmountRangeEnum.MoreThanTwenty;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Uninhabitable duration. HABITABLE returns the enum, and TYPE1 to TYPE5 are booleans, one
        /// per duration band.
        /// </summary>
        private ABStatus GetValueFromFinalRptHabitable(IFinalRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.HABITABLE:
                        _answer = doc.Uninhabitable;
                        return ABStatus.OK;

                    case ABID.TYPE1:
                        _answer = doc.Uninhabitable == DurationEnum.ZeroToTwoDays;
                        return ABStatus.OK;

                    case ABID.TYPE2:
                        _answer = doc.Uninhabitable == DurationEnum.ThreeToSevenDays;
                        return ABStatus.OK;

                    case ABID.TYPE3:
                        _answer = doc.Uninhabitable == DurationEnum.TwoToFourWeeks;
                        return ABStatus.OK;

                    case ABID.TYPE4:
                        _answer = doc.Uninhabitable == DurationEnum.OneToTwoMonths;
                        return ABStatus.OK;

                    case ABID.TYPE5:
                        _answer = doc.Uninhabitable == DurationEnum.MoreThanTwoMonths;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Prior loss entry. INSURED_TYPE gives the enum, and the other insured questions give one
        /// boolean per enum value.
        /// </summary>
        private ABStatus GetValueFromFinalRptLoss(ILossDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.DATE:
                    _answer = doc.Date;
                    return ABStatus.OK;

                case ABID.AMOUNT:
                    _answer = doc.Amount;
                    return ABStatus.OK;

                case ABID.INSURED:
                    _answer = doc.Insured == InsuredEnum.Insured;
                    return ABStatus.OK;

                case ABID.INSURED_NO_CLAIM:
                    _answer = doc.Insured == InsuredEnum.InsuredNoClaim;
                    return ABStatus.OK;

                case ABID.INSURED_TYPE:
                    _answer = doc.Insured;
                    return ABStatus.OK;

                case ABID.NOT_INSURED:
                    _answer = doc.Insured == InsuredEnum.NotInsured;
                    return ABStatus.OK;

                case ABID.REPAIRED:
                    _answer = doc.Repaired;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Other insurance. BUILDING and CONTENTS read the building and UPP coverage amounts.
        /// </summary>
        private ABStatus GetValueFromFinalRptOtherInsurance(IOtherInsuranceDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.COMPANY:
                    _answer = doc.Company;
                    return ABStatus.OK;

                case ABID.COVERS_FLOOD:
                    _answer = doc.CoversFlood;
                    return ABStatus.OK;

                case ABID.POLICY_NUM:
                    _answer = doc.Policy;
                    return ABStatus.OK;

                case ABID.TYPE:
                    _answer = doc.Type;
                    return ABStatus.OK;

                case ABID.BUILDING:
                    _answer = doc.BldgCov;
                    return ABStatus.OK;

                case ABID.CONTENTS:
                    _answer = doc.UPPCov;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// General loss report. With a further pair, that pair selects a sub-section; without one,
        /// leaf questions read summary flags and text.
        /// </summary>
        private ABStatus GetValueFromGeneralLoss(IGeneralLossRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child != null)
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.ADMIN:
                        return GetValueFromGeneralLossAdmin(doc.Admin, child);

                    case ABID.COVERAGE:
                        return GetValueFromGeneralLossCoverage(doc.Coverage, child);

                    case ABID.ENCLOSURE:
                        // The enclosure string is built the same way at both levels.
                        _answer = Calculations.GetGeneralLossEnclosureString(doc.NewEnclosures);
                        return ABStatus.OK;
                    // The note index and its type test are both taken from the child's answer.
                    case ABID.NOTE:
                        if (child.Answer.Answer is int)
                        {
                            return GetValueFromGeneralLossNote(doc.Notes.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        return ABStatus.InvalidAnswerType;

                    case ABID.RECOMMEND:
                        return GetValueFromGeneralLossRecommend(doc.Recommend, child);

                    case ABID.STATEMENT:
                        return GetValueFromGeneralLossStatement(doc.Statement, child);
                }
            }
            else
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ACV:
                        // Exact, case-sensitive string comparison with the recommended amount
                        // type.
                        _answer = doc.Recommend.AmountType == "ACV";
                        return ABStatus.OK;
                    case ABID.RCV:
                        _answer = doc.Recommend.AmountType == "RCV";
                        return ABStatus.OK;                    
                    case ABID.DEPREC:
                        // True when any of the four depreciation amounts or either depreciation
                        // total is above zero; false when all are zero or negative.
                        if (doc.Statement.Depreciation.APS > 0
                            || doc.Statement.Depreciation.Building > 0
                            || doc.Statement.Depreciation.Contents > 0
                            || doc.Statement.Depreciation.Other > 0
                            || doc.Statement.NonrecoverableDepreciation > 0
                            || doc.Statement.RecoverableDepreciation > 0)
                        {
                            _answer = true;
                        }
                        else
                        {
                            _answer = false;
                        }
                        return ABStatus.OK;

                    case ABID.ENCLOSURE:
                        _answer = Calculations.GetGeneralLossEnclosureString(doc.NewEnclosures);
                        return ABStatus.OK;

                    case ABID.REPORT_UPDATED:
                        _answer = doc.ReportUpdated;
                        return ABStatus.OK;

                    case ABID.SECTION_TITLE:
                        // Supplement wins over reinspection when both are set, then Final or
                        // Status is appended. Supplement and final give "Supplement - Final";
                        // neither flag and not final give "Status".
                        string section = "";
                        if (doc.Admin.IsSupplement)
                            section = "Supplement - ";
                        else if (doc.Admin.IsReinspection)
                            section = "Reinspection - ";
                        if (doc.Admin.IsFinal)
                            section += "Final";
                        else
                            section += "Status";

                        _answer =  section;
                        return ABStatus.OK;
                    case ABID.ENC_SOL:
                        _answer = doc.NewEnclosures.StatementOfLoss;
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Admin sub-section flags and report number.
        /// </summary>
        private ABStatus GetValueFromGeneralLossAdmin(IGLAdminDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.FINAL:
                    _answer = doc.IsFinal;
                    return ABStatus.OK;

                case ABID.NUMBER:
                    _answer = doc.ReportNumber;
                    return ABStatus.OK;

                case ABID.SUPPLEMENT:
                    _answer = doc.IsSupplement;
                    return ABStatus.OK;

                case ABID.ATTENTION:
                    _answer = doc.Attention;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromGeneralLossCoverage(IGLCoverageDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.COINSURANCE:
                    _answer = doc.CoinsuranceApplies;
                    return ABStatus.OK;

                case ABID.COV_A:
                    _answer = doc.A;
                    return ABStatus.OK;

                case ABID.COV_B:
                    _answer = doc.B;
                    return ABStatus.OK;

                case ABID.COV_C:
                    _answer = doc.C;
                    return ABStatus.OK;

                case ABID.COV_D:
                    _answer = doc.D;
                    return ABStatus.OK;

                case ABID.D_FINISH:
                    _answer = doc.ToDate;
                    return ABStatus.OK;

                case ABID.D_START:
                    _answer = doc.FromDate;
                    return ABStatus.OK;

                case ABID.FORMS:
                    _answer = doc.Forms;
                    return ABStatus.OK;

                case ABID.MORTGAGEE:
                    // When the client's mortgages are marked none, the NONE resource replaces
                    // whatever mortgagee text the coverage doc holds.
                    _answer = _estData.Estimate.Contacts.Client.Mortgages.NoneChecked
                                  ? RS.NONE
                                  : doc.Mortgagee;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Note chosen by index; a null doc means the index was out of range.
        /// </summary>
        private ABStatus GetValueFromGeneralLossNote(IGLNoteDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.HEADING:
                    _answer = doc.Heading;
                    return ABStatus.OK;

                case ABID.TEXT:
                    _answer = doc.Text;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromGeneralLossRecommend(IGLRecommendDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.AMT_TYPE:
                    _answer = doc.AmountType;
                    return ABStatus.OK;

                case ABID.OTHER:
                    _answer = doc.Other;
                    return ABStatus.OK;

                case ABID.PAY_TO:
                    _answer = doc.PaymentTo;
                    return ABStatus.OK;

                case ABID.RECOMMEND:
                    _answer = doc.Recommend;
                    return ABStatus.OK;

                case ABID.TEXT:
                    _answer = doc.GetRecommendText();
                    return ABStatus.OK;

                case ABID.REPORT_UPDATED:
                    // REPORT_UPDATED is always true at this level, while the general loss leaf
                    // returns the doc's own flag.
                    _answer = true;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Statement. The recap step runs first. Sub-pairs ACV, DEPREC, LIMIT and RCV each pass one
        /// amounts doc to GetValueFromAmounts; leaf questions read statement fields or totals from
        /// the estimate's coverage loss info.
        /// </summary>
        private ABStatus GetValueFromGeneralLossStatement(IGLStatementDoc doc, ABPair filter)
        {
            EnsureLossRecapUpdated();

            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ADVANCES:
                        _answer = doc.Advances;
                        return ABStatus.OK;

                    case ABID.DUE:
                        _answer = doc.DueInsured;
                        return ABStatus.OK;

                    case ABID.NET:
                        _answer = doc.NetClaim;
                        return ABStatus.OK;

                    case ABID.NON_RECOVERABLE:
                        _answer = doc.NonrecoverableDepreciation;
                        return ABStatus.OK;

                    case ABID.PAYABLE:
                        _answer = doc.ClaimPayable;
                        return ABStatus.OK;

                    case ABID.EXPLANATION:
                        _answer = doc.UserSetExplanation;
                        return ABStatus.OK;

                    case ABID.RECOVERABLE:
                        _answer = doc.RecoverableDepreciation;
                        return ABStatus.OK;

                    case ABID.RECOVERABLE_LESS_OVER_LIMITS:
                        // Recoverable depreciation less the over-limit total, rounded to cents and
                        // clamped at zero: 1,500.456 - 200 gives 1,300.46, and 100 - 300 gives
                        // -200 and so 0.
                        _answer = SysMath.AtLeastZero(SysMath.Round(doc.RecoverableDepreciation - _estData.Estimate.Adm.CoverageLossInfo.GetOverLimitsTotal(), 2));
                        return ABStatus.OK;

                    case ABID.DEDUCT:
                        _answer = doc.Deductible;
                        return ABStatus.OK;

                    case ABID.TOTAL_RCL:
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapRCLTotal(null);
                        return ABStatus.OK;

                    case ABID.TOTAL_BETTER_DEPREC:
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapBettermentTotal(null);
                        return ABStatus.OK;

                    case ABID.RC_EXCEEDING_LIMITS_RES:
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetOverLimitsTotal();
                        return ABStatus.OK;

                    case ABID.TOTAL_ACV_LOSS:
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapACVLossTotal(null);
                        return ABStatus.OK;

                    case ABID.REPORT_UPDATED:
                        _answer = true;
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.ACV:
                        return GetValueFromAmounts(doc.ACV, child);

                    case ABID.DEPREC:
                        return GetValueFromAmounts(doc.Depreciation, child);

                    case ABID.LIMIT:
                        return GetValueFromAmounts(doc.Limit, child);

                    case ABID.RCV:
                        return GetValueFromAmounts(doc.RCV, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Loss info. Leaf questions read single fields; sub-pairs select one of eleven amounts
        /// docs.
        /// </summary>
        private ABStatus GetValueFromLossInfo(ILossInfoDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    // These IDs only break, so they reach the final NotHandled return.
                    case ABID.CAT_NUMBER:
                    case ABID.NEW:
                    case ABID.DT_POLICY_START:
                    case ABID.DT_POLICY_END:
                    case ABID.RECEIVED_DATE:
                        break;

                    case ABID.ALE:
                        _answer = doc.ALE;
                        return ABStatus.OK;

                    case ABID.DESC_LOSS_INFO:
                        _answer = doc.DescLossInfo;
                        return ABStatus.OK;

                    case ABID.FRV:
                        _answer = doc.FRV;
                        return ABStatus.OK;

                    case ABID.PROBABLE_AMOUNT_LOSS:
                        _answer = doc.ProbableAmountLoss;
                        return ABStatus.OK;

                    case ABID.POLICE_REPORTED:
                        _answer = doc.PoliceReported;
                        return ABStatus.OK;

                    case ABID.RECEIVED_BY:
                        _answer = doc.ReceivedBy;
                        return ABStatus.OK;

                    case ABID.REFERRED_BY:
                        _answer = doc.ReferredBy;
                        return ABStatus.OK;

                    case ABID.REFERRED_BY_PHONE:
                        // Referred-by phone uses GetPhoneFormat, unlike the ALE phones, which are
                        // fixed to North America.
                        _answer = PhoneFormatting.FormatPhone(doc.ReferredByPhone, doc.ReferredByPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, GetPhoneFormat(),
                                                              _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.ACV:
                        return GetValueFromAmounts(doc.ACV, child);

                    case ABID.ACV_CLAIM:
                        return GetValueFromAmounts(doc.ACVClaim, child);

                    case ABID.ADVANCES:
                        return GetValueFromAmounts(doc.Advances, child);

                    case ABID.DEPREC:
                        return GetValueFromAmounts(doc.Depreciation, child);

                    case ABID.EST_REPL_COST:
                        return GetValueFromAmounts(doc.EstimatedReplacementCost, child);

                    case ABID.EXCESS:
                        return GetValueFromAmounts(doc.Excess, child);

                    case ABID.LOSS:
                        return GetValueFromAmounts(doc.Loss, child);

                    case ABID.RCV_CLAIM:
                        return GetValueFromAmounts(doc.RCVClaim, child);

                    case ABID.RECOVERABLE:
                        return GetValueFromAmounts(doc.RecoverableDepreciation, child);

                    case ABID.REMOVAL:
                        return GetValueFromAmounts(doc.Removal, child);

                    case ABID.SALVAGE:
                        return GetValueFromAmounts(doc.Salvage, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Narrative report. Leaf questions read header text and totals over the items; ENCLOSURE,
        /// ITEM and SECTIONS pairs select one entry by integer index.
        /// </summary>
        private ABStatus GetValueFromNarrative(INarrativeRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ADJUSTER:
                        _answer = doc.AdjusterName;
                        return ABStatus.OK;

                    case ABID.CC:
                        _answer = doc.CC;
                        return ABStatus.OK;

                    case ABID.DATE:
                        _answer = doc.ReportDate;
                        return ABStatus.OK;

                    case ABID.HEADING:
                        _answer = doc.ReportHeading;
                        return ABStatus.OK;

                    case ABID.NOTES:
                        _answer = doc.Notes;
                        return ABStatus.OK;

                    case ABID.OPN_STAT:
                        _answer = doc.OpeningStatement;
                        return ABStatus.OK;

                    case ABID.TITLE:
                        _answer = doc.Title;
                        return ABStatus.OK;

                    case ABID.INSURANCE:
                        // The insurance, estimated loss and amount totals are sums kept by the
                        // item list.
                        _answer = doc.Items.GetTotalInsurance();
                        return ABStatus.OK;

                    case ABID.EST_LOSS:
                        _answer = doc.Items.GetTotalEstimatedLoss();
                        return ABStatus.OK;

                    case ABID.AMOUNT:
                        _answer = doc.Items.GetTotalAmountPaid();
                        return ABStatus.OK;

                    case ABID.ATTENTION:
                        _answer = doc.Attention;
                        return ABStatus.OK;

                    case ABID.HAS_DATA:
                        // HAS_DATA is true when there are notes or at least one item; enclosures
                        // and sections do not count.
                        if (doc.Notes.Length > 0 || doc.Items.Items.Count > 0)
                        {
                            _answer = true;
                        }
                        else
                        {
                            _answer = false;
                        }

                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.ENCLOSURE:
                        if (child.Answer.Answer is int)
                        {
                            return GetValueFromEnclosure(doc.Enclosures.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        return ABStatus.InvalidAnswerType;

                    case ABID.ITEM:
                        if (child.Answer.Answer is int)
                        {
                            return GetValueFromNarrativeItem(doc.Items.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        return ABStatus.InvalidAnswerType;

                    case ABID.SECTIONS:
                        if (child.Answer.Answer is int)
                        {
                            return GetValueFromNarrativeSections(doc.Sections.Items.ElementAtOrDefault(child.Answer.GetInt()), child);
                        }
                        return ABStatus.InvalidAnswerType;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Narrative item chosen by index; null means out of range.
        /// </summary>
        private ABStatus GetValueFromNarrativeItem(INarrItemDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.AMOUNT:
                    _answer = doc.AmountPaid;
                    return ABStatus.OK;

                case ABID.DESC:
                    _answer = doc.Description;
                    return ABStatus.OK;

                case ABID.EST_LOSS:
                    _answer = doc.EstimatedLoss;
                    return ABStatus.OK;

                case ABID.INSURANCE:
                    _answer = doc.Insurance;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Narrative section chosen by index; null means out of range.
        /// </summary>
        private ABStatus GetValueFromNarrativeSections(INarrSectionDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (doc == null)
                return ABStatus.NotFound;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.NAME:
                    _answer = doc.Name;
                    return ABStatus.OK;

                case ABID.TEXT:
                    _answer = doc.Text;
                    return ABStatus.OK;

                case ABID.INSTRUCTIONS:
                    _answer = doc.Instructions;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Signature for the preliminary report. If a custom form exists that is not JSON and has
        /// the PRELIMINARY_REPORT database code, its first signature question's first answer is
        /// used; otherwise the general signature doc is used, and only when its UseByDefault flag
        /// is set.
        /// </summary>
        public static byte[] GetPreliminaryRptSignature(EstDataBase estData, IFormsDataFactory formsDataFactory)
        {
            byte[] generalSignature;
            var prelimRptForm = ProjAB.GetCustomForms(estData, formsDataFactory).FirstOrDefault(form => !form.IsJson && form.XmlForm.DbCode == "PRELIMINARY_REPORT");
            if (prelimRptForm?.XmlForm != null)
            {
                try
                {
                    var question = prelimRptForm.XmlForm.FindAllQuestionsOfType(QuestionType.Signature).FirstOrDefault();
                    // A NullReferenceException anywhere along question, answers and value is
                    // caught and treated as no signature.
                    generalSignature = question?.Answers.FirstOrDefault().Value.Signature;
                }
                catch (NullReferenceException)
                {
                    generalSignature = null;
                }
            }
            else
            {
                ISignatureDoc signatureDoc = ProjAB.GetSignatureDoc(estData.GetGeneralDataProvider());
                // When the default flag is off, null is returned even if a signature is stored.
                generalSignature = signatureDoc.UseByDefault ? signatureDoc.Signature : null;
            }
            return generalSignature;
        }
        
        /// <summary>
        /// Static pass-through to PreliminaryRptAB.
        /// </summary>
        public static FormEnum GetPreliminaryRptDocFormEnumType(EstDataBase estData, IPreliminaryRptDoc doc)
        {
            return PreliminaryRptAB.GetPreliminaryRptDocFormEnumType(estData, doc);
        }

        /// <summary>
        /// Service history. The RESERVE pair reads the reserve amounts through GetValueFromAmounts.
        /// </summary>
        private ABStatus GetValueFromServiceHistory(IServiceHistoryDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ACV:
                        _answer = doc.ACVLoss;
                        return ABStatus.OK;

                    case ABID.DT_REPORTED:
                        _answer = doc.DateReported;
                        return ABStatus.OK;

                    case ABID.RCV:
                        _answer = doc.RCVLoss;
                        return ABStatus.OK;

                    case ABID.STATUS:
                        _answer = doc.Status;
                        return ABStatus.OK;

                    case ABID.SUPP_CLAIM:
                        _answer = doc.SupplementalClaim;
                        return ABStatus.OK;

                    case ABID.TAX_ID:
                        _answer = doc.TaxID;
                        return ABStatus.OK;
                }
            }
            else
            {
                if ((ABID)child.Question.QuestionID == ABID.RESERVE)
                {
                    return GetValueFromAmounts(doc.Reserve, child);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Statement of loss: three leaf fields, or a COVERAGE pair whose answer names the
        /// coverage.
        /// </summary>
        private ABStatus GetValueFromStatementOfLossRpt(IStatementOfLossRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.AMOUNT:
                        _answer = doc.Amount;
                        return ABStatus.OK;

                    case ABID.DESC:
                        _answer = doc.Description;
                        return ABStatus.OK;

                    case ABID.DUE:
                        _answer = doc.DueInsured;
                        return ABStatus.OK;
                }
            }
            else
            {
                if ((ABID)child.Question.QuestionID == ABID.COVERAGE)
                {
                    // The coverage letter comes from the child's answer, and the child is passed
                    // down. Anything that is not a string is InvalidAnswerType, and an unknown
                    // letter is InvalidAnswer.
                    var coverage = child.Answer.Answer as string;
                    if (coverage == null)
                        return ABStatus.InvalidAnswerType;

                    switch (coverage)
                    {
                        case "A":
                            return GetValueFromStatementOfLossRptCoverage(doc.A, child);

                        case "B":
                            return GetValueFromStatementOfLossRptCoverage(doc.B, child);

                        case "C":
                            return GetValueFromStatementOfLossRptCoverage(doc.C, child);

                        case "D":
                            // Coverage D has its own doc type with only a prior payment field.
                            return GetValueFromStatementOfLossRptCoverageD(doc.D, child);

                        case "Other":
                            return GetValueFromStatementOfLossRptCoverage(doc.Other, child);

                        default:
                            return ABStatus.InvalidAnswer;
                    }
                }
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromStatementOfLossRptCoverage(ISOLCoverageDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.ACV:
                    _answer = doc.ACV;
                    return ABStatus.OK;

                case ABID.APPLY_ACV:
                    _answer = doc.ApplyToACV;
                    return ABStatus.OK;

                case ABID.APPLY_RCV:
                    _answer = doc.ApplyToRCV;
                    return ABStatus.OK;

                case ABID.COINSURANCE:
                    _answer = doc.Coinsurance;
                    return ABStatus.OK;

                case ABID.PRIOR_PMT:
                    _answer = doc.PriorPayment;
                    return ABStatus.OK;

                case ABID.RCV:
                    _answer = doc.RCV;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only PRIOR_PMT is answered for coverage D.
        /// </summary>
        private ABStatus GetValueFromStatementOfLossRptCoverageD(ISOLCoverageDDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if ((ABID)_question.QuestionID == ABID.PRIOR_PMT)
            {
                _answer = doc.PriorPayment;
                return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Tag report layout fields; no deeper chain is checked.
        /// </summary>
        private ABStatus GetValueFromTagRpt(ITagRptDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.DATE:
                    _answer = doc.ReportDate;
                    return ABStatus.OK;

                case ABID.END_NUM:
                    _answer = doc.EndNumber;
                    return ABStatus.OK;

                case ABID.START_COL:
                    _answer = doc.StartColumn;
                    return ABStatus.OK;

                case ABID.START_NUM:
                    _answer = doc.StartNumber;
                    return ABStatus.OK;

                case ABID.START_ROW:
                    _answer = doc.StartRow;
                    return ABStatus.OK;

                case ABID.TOP_MARGIN:
                    _answer = doc.TopMargin;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Additional living expenses. Leaf questions read family info and circumstances; NORMAL
        /// and INCURRED pairs answer category fields for that column, and HOUSE to TRANS pairs
        /// answer one numbered "other" entry in a category.
        /// </summary>
        private ABStatus GetValueFromALERpt(IAddlLivingExpDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.STREET:
                        _answer = doc.FamilyInfo.TempAddr1;
                        return ABStatus.OK;

                    case ABID.CSZ:
                        _answer = doc.FamilyInfo.TempAddr2;
                        return ABStatus.OK;

                    case ABID.STREET_CSZ:
                        // The two temp address lines are joined by a single space; an empty second
                        // line leaves a trailing space.
                        _answer = doc.FamilyInfo.TempAddr1 + " " + doc.FamilyInfo.TempAddr2;
                        return ABStatus.OK;

                    case ABID.INSURED_OCCUPATION:
                        _answer = doc.FamilyInfo.InsuredOccupation;
                        return ABStatus.OK;

                    case ABID.SPOUSE_OCCUPATION:
                        _answer = doc.FamilyInfo.SpouseOccupation;
                        return ABStatus.OK;

                    case ABID.FAMILY_INCOME:
                        _answer = doc.FamilyInfo.FamilyIncome;
                        return ABStatus.OK;

                    case ABID.TEMP_PHONE:
                        // ALE phones always use the North American format, not GetPhoneFormat.
                        _answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.TempPhone, doc.FamilyInfo.TempPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.NorthAmerica,
                                                              _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;

                    case ABID.INSURED_BUSINESS_PHONE:
                        _answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.InsuredBusPhone, doc.FamilyInfo.InsuredBusPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.NorthAmerica,
                                                              _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;

                    case ABID.SPOUSE_BUSINESS_PHONE:
                        _answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.SpouseBusPhone, doc.FamilyInfo.SpouseBusPhoneExt, RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.NorthAmerica,
                                                              _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports));
                        return ABStatus.OK;

                    case ABID.RESIDENCE_TYPE:
                        _answer = doc.Circumstances.ResidenceTypeAsString;
                        return ABStatus.OK;

                    case ABID.RCV:
                        _answer = doc.Circumstances.RCV;
                        return ABStatus.OK;

                    case ABID.ACV:
                        _answer = doc.Circumstances.ACV;
                        return ABStatus.OK;

                    case ABID.INSURANCE:
                        _answer = doc.Circumstances.InsCarried;
                        return ABStatus.OK;

                    case ABID.ROOMS:
                        _answer = doc.Circumstances.NumRooms;
                        return ABStatus.OK;

                    case ABID.RENTAL_VAL:
                        _answer = doc.Circumstances.RentalValue;
                        return ABStatus.OK;

                    case ABID.OCCUPANCY:
                        _answer = doc.Circumstances.NumOccupants;
                        return ABStatus.OK;

                    case ABID.CONTENTS:
                        _answer = doc.Circumstances.Contents;
                        return ABStatus.OK;

                    case ABID.EST_LOSS:
                        _answer = doc.Circumstances.EstimatedLoss;
                        return ABStatus.OK;

                    case ABID.RESTORE_TIME:
                        _answer = doc.Circumstances.TimeToRestore;
                        return ABStatus.OK;

                    case ABID.INSURED:
                        _answer = doc.Circumstances.InsuredAgreed;
                        return ABStatus.OK;

                    case ABID.CONTRACTOR:
                        _answer = doc.Circumstances.ContAgreed;
                        return ABStatus.OK;

                    case ABID.LOSS:
                        // The loss figure is computed by the ALE doc, not stored.
                        _answer = doc.GetLoss();
                        return ABStatus.OK;

                    case ABID.START_DATE:
                        _answer = doc.StartDate;
                        return ABStatus.OK;

                    case ABID.END_DATE:
                        _answer = doc.EndDate;
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.NORMAL:
                        // The normal and incurred helpers ignore the pair itself and answer from
                        // the question ID alone.
                        return GetValueFromALERptNormal(doc);

                    case ABID.INCURRED:
                        return GetValueFromALERptIncurred(doc);

                    case ABID.HOUSE:
                    case ABID.UTIL:
                    case ABID.FOOD:
                    case ABID.SVC:
                    case ABID.TRANS:
                        // The pair's AnswerID is the entry index: 0 means the category's own Other
                        // fields, and n means AdditionalOther entry n-1.
                        return GetValueFromALERptOther((ABID)child.Question.QuestionID, child.AnswerID, doc);
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Incurred column. The question ID names both category and field: FOOD_MOTEL reads
        /// Food.MotelIncurred, and TOTAL calls GetIncurredTotal. The three additional mileage
        /// questions exist only in this column.
        /// </summary>
        private ABStatus GetValueFromALERptIncurred(IAddlLivingExpDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.HOUSE:
                    _answer = doc.Housing.Incurred;
                    return ABStatus.OK;

                case ABID.TMP_HOUSE_RECPT:
                    _answer = doc.Housing.TempIncurred;
                    return ABStatus.OK;

                case ABID.HOUSE_OTHER:
                    _answer = doc.Housing.OtherIncurred;
                    return ABStatus.OK;

                case ABID.HOUSE_OTHER_DESC:
                    _answer = doc.Housing.OtherDesc;
                    return ABStatus.OK;

                case ABID.UTIL:
                    _answer = doc.Utilities.Incurred;
                    return ABStatus.OK;

                case ABID.UTIL_HEAT:
                    _answer = doc.Utilities.HeatIncurred;
                    return ABStatus.OK;

                case ABID.UTIL_ELEC:
                    _answer = doc.Utilities.GasIncurred;
                    return ABStatus.OK;

                case ABID.UTIL_WATER:
                    _answer = doc.Utilities.WaterIncurred;
                    return ABStatus.OK;

                case ABID.UTIL_TEL:
                    _answer = doc.Utilities.PhoneIncurred;
                    return ABStatus.OK;

                case ABID.UTIL_OTHER:
                    _answer = doc.Utilities.OtherIncurred;
                    return ABStatus.OK;

                case ABID.UTIL_OTHER_DESC:
                    _answer = doc.Utilities.OtherDesc;
                    return ABStatus.OK;

                case ABID.FOOD:
                    _answer = doc.Food.Incurred;
                    return ABStatus.OK;

                case ABID.FOOD_RES:
                    _answer = doc.Food.CostIncurred;
                    return ABStatus.OK;

                case ABID.FOOD_MOTEL:
                    _answer = doc.Food.MotelIncurred;
                    return ABStatus.OK;

                case ABID.FOOD_OTHER:
                    _answer = doc.Food.OtherIncurred;
                    return ABStatus.OK;

                case ABID.FOOD_OTHER_DESC:
                    _answer = doc.Food.OtherDesc;
                    return ABStatus.OK;

                case ABID.SVC:
                    _answer = doc.Services.Incurred;
                    return ABStatus.OK;

                case ABID.SVC_LAUNDRY:
                    _answer = doc.Services.LaundryIncurred;
                    return ABStatus.OK;

                case ABID.SVC_CLEAN:
                    _answer = doc.Services.DryCleanIncurred;
                    return ABStatus.OK;

                case ABID.SVC_OTHER:
                    _answer = doc.Services.OtherIncurred;
                    return ABStatus.OK;

                case ABID.SVC_OTHER_DESC:
                    _answer = doc.Services.OtherDesc;
                    return ABStatus.OK;

                case ABID.TRANS:
                    _answer = doc.Transportation.Incurred;
                    return ABStatus.OK;

                case ABID.TRANS_AUTO:
                    _answer = doc.Transportation.AutoIncurred;
                    return ABStatus.OK;

                case ABID.TRANS_TAXI:
                    _answer = doc.Transportation.TaxiIncurred;
                    return ABStatus.OK;

                case ABID.TRANS_OTHER:
                    _answer = doc.Transportation.OtherIncurred;
                    return ABStatus.OK;

                case ABID.TRANS_OTHER_DESC:
                    _answer = doc.Transportation.OtherDesc;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.GetIncurredTotal();
                    return ABStatus.OK;

                case ABID.ADDITIONAL_MILEAGE_MILES:
                    _answer = doc.Transportation.AdditionalMileageMiles;
                    return ABStatus.OK;

                case ABID.ADDITIONAL_MILEAGE_INCURRED:
                    _answer = doc.Transportation.AdditionalMileageIncurred;
                    return ABStatus.OK;

                case ABID.ADDITIONAL_MILEAGE_RATE_PER_MILE:
                    _answer = doc.Transportation.AdditionalMileageRatePerMile;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Normal column. Same question-to-category mapping as the incurred column, reading the
        /// Normal properties and GetNormalTotal.
        /// </summary>
        private ABStatus GetValueFromALERptNormal(IAddlLivingExpDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.HOUSE:
                    _answer = doc.Housing.Normal;
                    return ABStatus.OK;

                case ABID.TMP_HOUSE_RECPT:
                    _answer = doc.Housing.TempNormal;
                    return ABStatus.OK;

                case ABID.HOUSE_OTHER:
                    _answer = doc.Housing.OtherNormal;
                    return ABStatus.OK;

                case ABID.HOUSE_OTHER_DESC:
                    _answer = doc.Housing.OtherDesc;
                    return ABStatus.OK;

                case ABID.UTIL:
                    _answer = doc.Utilities.Normal;
                    return ABStatus.OK;

                case ABID.UTIL_HEAT:
                    _answer = doc.Utilities.HeatNormal;
                    return ABStatus.OK;

                case ABID.UTIL_ELEC:
                    _answer = doc.Utilities.GasNormal;
                    return ABStatus.OK;

                case ABID.UTIL_WATER:
                    _answer = doc.Utilities.WaterNormal;
                    return ABStatus.OK;

                case ABID.UTIL_TEL:
                    _answer = doc.Utilities.PhoneNormal;
                    return ABStatus.OK;

                case ABID.UTIL_OTHER:
                    _answer = doc.Utilities.OtherNormal;
                    return ABStatus.OK;

                case ABID.UTIL_OTHER_DESC:
                    _answer = doc.Utilities.OtherDesc;
                    return ABStatus.OK;

                case ABID.FOOD:
                    _answer = doc.Food.Normal;
                    return ABStatus.OK;

                case ABID.FOOD_RES:
                    _answer = doc.Food.CostNormal;
                    return ABStatus.OK;

                case ABID.FOOD_MOTEL:
                    _answer = doc.Food.MotelNormal;
                    return ABStatus.OK;

                case ABID.FOOD_OTHER:
                    _answer = doc.Food.OtherNormal;
                    return ABStatus.OK;

                case ABID.FOOD_OTHER_DESC:
                    _answer = doc.Food.OtherDesc;
                    return ABStatus.OK;

                case ABID.SVC:
                    _answer = doc.Services.Normal;
                    return ABStatus.OK;

                case ABID.SVC_LAUNDRY:
                    _answer = doc.Services.LaundryNormal;
                    return ABStatus.OK;

                case ABID.SVC_CLEAN:
                    _answer = doc.Services.DryCleanNormal;
                    return ABStatus.OK;

                case ABID.SVC_OTHER:
                    _answer = doc.Services.OtherNormal;
                    return ABStatus.OK;

                case ABID.SVC_OTHER_DESC:
                    _answer = doc.Services.OtherDesc;
                    return ABStatus.OK;

                case ABID.TRANS:
                    _answer = doc.Transportation.Normal;
                    return ABStatus.OK;

                case ABID.TRANS_AUTO:
                    _answer = doc.Transportation.AutoNormal;
                    return ABStatus.OK;

                case ABID.TRANS_TAXI:
                    _answer = doc.Transportation.TaxiNormal;
                    return ABStatus.OK;

                case ABID.TRANS_OTHER:
                    _answer = doc.Transportation.OtherNormal;
                    return ABStatus.OK;

                case ABID.TRANS_OTHER_DESC:
                    _answer = doc.Transportation.OtherDesc;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.GetNormalTotal();
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads one "other" entry of a category. Index 0 uses the category's own OtherDesc,
        /// OtherNormal and OtherIncurred; index n reads AdditionalOther[n-1], so index 2 is the
        /// second additional entry. A missing entry is NotFound and an unknown category is
        /// NotHandled.
        /// </summary>
        private ABStatus GetValueFromALERptOther(ABID category, int index, IAddlLivingExpDoc doc)
        {
            IALExpenseDoc alExpDoc = GetALExpenseDocByType(category, doc);
            if (alExpDoc == null)
            {
                return ABStatus.NotHandled;
            }

            if (index == 0)
            {
                switch ((ABID)_question.QuestionID)
                {
                    // Any of the five description IDs is accepted for any category, since the
                    // category comes from the pair, not the question.
                    case ABID.HOUSE_OTHER_DESC:
                    case ABID.UTIL_OTHER_DESC:
                    case ABID.FOOD_OTHER_DESC:
                    case ABID.SVC_OTHER_DESC:
                    case ABID.TRANS_OTHER_DESC:
                        _answer = alExpDoc.OtherDesc;
                        break;

                    case ABID.NORMAL:
                        _answer = alExpDoc.OtherNormal;
                        break;

                    case ABID.INCURRED:
                        _answer = alExpDoc.OtherIncurred;
                        break;

                    default:
                        return ABStatus.NotHandled;
                }
            }
            else
            {
                // ElementAtOrDefault gives null for an index past the end, which becomes NotFound.
                var aoDoc = alExpDoc.AdditionalOther.Items.ElementAtOrDefault(index - 1);
                if (aoDoc == null)
                    return ABStatus.NotFound;

                switch ((ABID)_question.QuestionID)
                {
                    case ABID.HOUSE_OTHER_DESC:
                    case ABID.UTIL_OTHER_DESC:
                    case ABID.FOOD_OTHER_DESC:
                    case ABID.SVC_OTHER_DESC:
                    case ABID.TRANS_OTHER_DESC:
                        _answer = aoDoc.OtherDesc;
                        break;

                    case ABID.NORMAL:
                        _answer = aoDoc.OtherNormal;
                        break;

                    case ABID.INCURRED:
                        _answer = aoDoc.OtherIncurred;
                        break;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Appraisal plus report, leaf only. The recap step runs first, and question IDs not listed
        /// fall to the shared appraisal loss recap fields.
        /// </summary>
        private ABStatus GetValueFromAppraisalPlusRpt(EstDataBase estData, ABPair filter)
        {
            EnsureLossRecapUpdated();
            
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next == null)
            {
                var type = (ABID)_question.QuestionID;

                switch (type)
                {
                    case ABID.CONSTRUCTION:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.Construction;
                        return ABStatus.OK;

                    case ABID.OCCUPANCY:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.Occupancy;
                        return ABStatus.OK;

                    case ABID.ACV:
                        double valueACV, valueRCV, subValue;
                        // GetAdjustersReportValues fills three values at once; ACV and RCV each
                        // keep one and discard the rest.
                        Calculations.GetAdjustersReportValues(estData.Estimate, out valueACV, out valueRCV, out subValue);
                        _answer = valueACV;
                        return ABStatus.OK;

                    case ABID.RCV:
                        double valueACV1, valueRCV1, subValueACV1;
                        Calculations.GetAdjustersReportValues(estData.Estimate, out valueACV1, out valueRCV1,
                                                              out subValueACV1);
                        _answer = valueRCV1;
                        return ABStatus.OK;

                    case ABID.CAUSE_LOSS:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.CauseOfLoss;
                        return ABStatus.OK;

                    case ABID.OTHER_INS:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.OtherInsurance;
                        return ABStatus.OK;

                    case ABID.SALVAGE:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.Salvage;
                        return ABStatus.OK;

                    case ABID.INSURANCE:
                        // Insurance required is computed from the estimate by Calculations, not
                        // stored on the report.
                        _answer = Calculations.GetInsuranceRequired(estData.Estimate);
                        return ABStatus.OK;

                    case ABID.DEDUCT:
                        double deductible = 0.00;
                        // Uses the first coverage, in list order, whose deductible is above zero;
                        // 0 when none has one.
                        foreach (var cov in estData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
                        {
                            if (cov.Deductible > 0)
                            {
                                deductible = cov.Deductible;
                                break;
                            }
                        }
                        _answer = deductible;
                        return ABStatus.OK;

                    case ABID.VALUE:
                        double valueACV2, valueRCV2, subValueACV;
                        // VALUE keeps only the third out value.
                        Calculations.GetAdjustersReportValues(estData.Estimate, out valueRCV2, out valueACV2,
                                                              out subValueACV);
                        _answer = subValueACV;
                        return ABStatus.OK;

                    case ABID.EXCLUDED:
                        _answer = estData.Estimate.ClaimInfo.AppraisalPlus.Exclusions;
                        return ABStatus.OK;

                    default:
                        // Any other leaf ID goes to the loss recap helper, which returns
                        // NotHandled for IDs it does not know.
                        return GetValueFromAppraisalLossRecap(estData.Estimate.ClaimInfo.AppraisalPlus.LossRecap);
                }
            }
            
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Appraisal recap report, leaf only. It mirrors the plus report but reads its own doc, and
        /// its deductible is stored rather than taken from coverages.
        /// </summary>
        private ABStatus GetValueFromAppraisalRecapRpt(EstDataBase estData, ABPair filter)
        {
            EnsureLossRecapUpdated();

            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next == null)
            {
                var type = (ABID)_question.QuestionID;
             
                switch (type)
                {
                    case ABID.VALUE:
                        double valueACV2, valueRCV2, subValueACV;
                        Calculations.GetAdjustersReportValues(estData.Estimate, out valueRCV2, out valueACV2,
                                                              out subValueACV);
                        _answer = subValueACV;
                        return ABStatus.OK;

                    case ABID.CAUSE_LOSS:
                        _answer = estData.Estimate.ClaimInfo.AppraisalRecap.CauseOfLoss;
                        return ABStatus.OK;

                    case ABID.SALVAGE:
                        _answer = estData.Estimate.ClaimInfo.AppraisalRecap.Salvage;
                        return ABStatus.OK;

                    case ABID.EXCLUDED:
                        _answer = estData.Estimate.ClaimInfo.AppraisalRecap.Exclusions;
                        return ABStatus.OK;

                    case ABID.DEDUCT:
                        _answer = estData.Estimate.ClaimInfo.AppraisalRecap.Deductible;
                        return ABStatus.OK;

                    default:
                        return GetValueFromAppraisalLossRecap(estData.Estimate.ClaimInfo.AppraisalRecap.LossRecap);
                }
            }
            
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Loss recap attachment fields shared by both appraisal reports; the callers have already
        /// checked AllAnswers and the leaf.
        /// </summary>
        private ABStatus GetValueFromAppraisalLossRecap(IAppraisalLossRecap doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.ADJUSTER:
                    _answer = doc.AdjustersEstimate;
                    return ABStatus.OK;

                case ABID.PHOTO:
                    _answer = doc.Photos;
                    return ABStatus.OK;

                case ABID.LOSS:
                    _answer = doc.LossOfUseWksheet;
                    return ABStatus.OK;

                case ABID.ADDL_ESTIMATES:
                    _answer = doc.AdditionalEstimates;
                    return ABStatus.OK;

                case ABID.VAL_WKS:
                    _answer = doc.ValuationWksheet;
                    return ABStatus.OK;

                case ABID.SERVICES:
                    _answer = doc.ServiceInvoice;
                    return ABStatus.OK;

                case ABID.INVENTORY:
                    _answer = doc.Inventory;
                    return ABStatus.OK;

                case ABID.STATEMENTOFLOSS:
                    _answer = doc.SOL;
                    return ABStatus.OK;

                case ABID.ISOCS:
                    _answer = doc.ISOCS;
                    return ABStatus.OK;

                case ABID.DIAGRAM:
                    _answer = doc.Diagram;
                    return ABStatus.OK;

                case ABID.OTHER:
                    _answer = doc.Other;
                    return ABStatus.OK;

                case ABID.INITIAL:
                    _answer = doc.Initial;
                    return ABStatus.OK;

                case ABID.CONSIDERING_DEDUCT:
                    _answer = doc.ConsideringDeduct;
                    return ABStatus.OK;

                case ABID.INSURED_PARTICIPATION:
                    _answer = doc.InsuredParticipation;
                    return ABStatus.OK;

                case ABID.UPON_COMPLETION:
                    _answer = doc.UponCompletion;
                    return ABStatus.OK;

                case ABID.TO:
                    _answer = doc.To;
                    return ABStatus.OK;

                case ABID.NARRATIVE:
                    _answer = doc.Narrative;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Billing sheet. The recap step runs first so the billing amounts and the NFIP fee
        /// schedule are loaded. Leaf questions read dates, fees and totals; sub-pairs select a fee
        /// or expense line.
        /// </summary>
        private ABStatus GetValueFromBSRpt(IBillingSheetDoc doc, ABPair filter)
        {
            EnsureLossRecapUpdated();
            
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            var child = filter.Next;
            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.FROM_DATE:
                        _answer = doc.InvoiceDateFrom;
                        return ABStatus.OK;

                    case ABID.TO_DATE:
                        _answer = doc.InvoiceDateTo;
                        return ABStatus.OK;

                    case ABID.DUE:
                        // Due date is 30 days after the invoice end date.
                        _answer = doc.InvoiceDateTo.AddDays(30);
                        return ABStatus.OK;

                    case ABID.PROPERTY_APPRAISAL:
                        // Fee method precedence: time and expense first, then flat rate, then the
                        // NFIP schedule, and the percent-of-loss total when none of those is
                        // checked.
                        if (doc.TAndE.IsChecked)
                        {
                            _answer = doc.TAndE.GetTotalAmount();
                        }
                        else if (doc.FlatRate.IsChecked)
                        {
                            _answer = doc.FlatRate.Fee;
                        }
                        else if (doc.NfipFeeSchedule.IsChecked)
                        {
                            // The NFIP fee is computed from the estimate and BSAmounts.
                            _answer = FloodFormUtils.GetNfipFee(_estData, BSAmounts);
                        }
                        else
                        {
                            _answer = doc.PctOfLoss.GetTotal();
                        }
                        return ABStatus.OK;

                    case ABID.FLAT_RATE_CHECKED:
                        _answer = doc.FlatRate.IsChecked;
                        return ABStatus.OK;

                    case ABID.FLAT_RATE:
                        _answer = doc.FlatRate.Fee;
                        return ABStatus.OK;

                    case ABID.FLAT_RATE_TAXABLE:
                        _answer = doc.FlatRate.IsTaxable;
                        return ABStatus.OK;

                    case ABID.PHONE:
                        _answer = doc.Phone.IsChecked;
                        return ABStatus.OK;

                    case ABID.PHONE_CHARGE:
                        _answer = doc.Phone.Total;
                        return ABStatus.OK;

                    case ABID.PHONE_TAXABLE:
                        _answer = doc.Phone.IsTaxable;
                        return ABStatus.OK;

                    case ABID.TAXES:
                        _answer = doc.TaxesChecked;
                        return ABStatus.OK;

                    case ABID.TAX_PERCENT:
                        _answer = doc.TaxesPercent;
                        return ABStatus.OK;

                    case ABID.TAX_ON_EXPENSES:
                        _answer = doc.GetTaxOnExpenses();
                        return ABStatus.OK;

                    case ABID.TAX_ON_SERVICES:
                        _answer = doc.GetTaxOnServices();
                        return ABStatus.OK;

                    case ABID.TAX_AMOUNT:
                        _answer = doc.GetTaxAmount();
                        return ABStatus.OK;

                    case ABID.SERVICES:
                        _answer = doc.GetServicesSubtotal();
                        return ABStatus.OK;

                    case ABID.SERVICES_TOTAL:
                        _answer = doc.GetServicesTotal();
                        return ABStatus.OK;

                    case ABID.EXPENSES:
                        _answer = doc.GetExpensesSubtotal();
                        return ABStatus.OK;

                    case ABID.EXPENSES_TOTAL:
                        _answer = doc.GetExpensesTotal();
                        return ABStatus.OK;

                    case ABID.TOTAL:
                        _answer = doc.GetTotal();
                        return ABStatus.OK;

                    case ABID.INVOICE_NUM:
                        _answer = doc.InvoiceNum;
                        return ABStatus.OK;

                    case ABID.ATTENTION:
                        _answer = doc.Attention;
                        return ABStatus.OK;

                    case ABID.EXPLANATION_OF_CHARGES:
                        _answer = doc.ExplanationOfCharges;
                        return ABStatus.OK;
                }
            }
            else
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.TE:
                        return GetValueFromBSRptServicesAndTE(doc.TAndE);

                    case ABID.PERCENT:
                        // The percent line receives the whole billing sheet because FloodFormUtils
                        // decides its checked state from the sheet.
                        return GetValueFromBSRptFees(doc);

                    case ABID.NFIP:
                        return GetValueFromBSRptServicesAndNfip(doc.NfipFeeSchedule);

                    case ABID.DRIVING_TIME:
                        return GetValueFromBSRptServicesAndTE(doc.DrivingTime);

                    case ABID.ADDL_SERVICES:
                        return GetValueFromBSRptServicesAndTE(doc.AddlServices);

                    case ABID.MILES:
                        return GetValueFromBSRptExpenses(doc.Miles);

                    case ABID.PHOTO:
                        return GetValueFromBSRptExpenses(doc.Photos);

                    case ABID.OTHER:
                        return GetValueFromBSRptOther(doc.OtherExpenses);
                    case ABID.ADMIN_FEE:
                        // The admin fee helper is the only billing sub-helper here that receives
                        // the pair, and it checks AllAnswers and depth.
                        return GetValueFromBSAdminFee(doc.AdminFeeWithFlatFee, child);

                }
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromBSAdminFee(IBSNewAdminFeeDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.TOTAL:
                        // Percent-based total when PercentChecked is set, otherwise the flat fee.
                        _answer = doc.PercentChecked ? doc.PercentFee.GetTotal() : doc.FlatRate.Fee;
                        return ABStatus.OK;

                    case ABID.IS_CHECKED:
                        _answer = doc.IsChecked;
                        return ABStatus.OK;
                }

                return ABStatus.NotHandled;
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromBSRptFees(IBillingSheetDoc billingSheet)
        {

            var doc = billingSheet.PctOfLoss;
            switch ((ABID)_question.QuestionID)
            {
                case ABID.IS_CHECKED:
                    // The checked state comes from FloodFormUtils rather than the percent doc's
                    // own flag.
                    _answer = FloodFormUtils.IsBillingSheetPctOfLossChecked(billingSheet);
                    return ABStatus.OK;

                case ABID.PERCENT:
                    _answer = doc.Percent;
                    return ABStatus.OK;

                case ABID.IS_TAXABLE:
                    _answer = doc.IsTaxable;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.GetTotal();
                    return ABStatus.OK;

                case ABID.LOSS:
                    _answer = doc.Loss;
                    return ABStatus.OK;

            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Common service line fields are tried first; clerical and combined totals are answered
        /// only for lines that implement IBSTAndEDoc, and others fall through to NotHandled.
        /// </summary>
        private ABStatus GetValueFromBSRptServicesAndTE(IBSServicesDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.IS_CHECKED:
                    _answer = doc.IsChecked;
                    return ABStatus.OK;

                case ABID.RATE:
                    _answer = doc.Rate;
                    return ABStatus.OK;

                case ABID.HOURS:
                    _answer = doc.Hours;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.GetTotal();
                    return ABStatus.OK;

                case ABID.IS_TAXABLE:
                    _answer = doc.IsTaxable;
                    return ABStatus.OK;
            }

            if (doc is IBSTAndEDoc bsTAndEDoc)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.CLERICAL_RATE:
                        _answer = bsTAndEDoc.ClericalRate;
                        return ABStatus.OK;

                    case ABID.CLERICAL_HOURS:
                        _answer = bsTAndEDoc.ClericalHours;
                        return ABStatus.OK;

                    case ABID.CLERICAL_TOTAL:
                        _answer = bsTAndEDoc.GetClericalTotal();
                        return ABStatus.OK;

                    case ABID.COMBINED_TOTAL:
                        _answer = bsTAndEDoc.GetTotalAmount();
                        return ABStatus.OK;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// NFIP fee schedule line. TOTAL and the amount questions read BSAmounts, which the recap
        /// step run by GetValueFromBSRpt has filled.
        /// </summary>
        private ABStatus GetValueFromBSRptServicesAndNfip(IBSNfipFeeScheduleDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.IS_CHECKED:
                    _answer = doc.IsChecked;
                    return ABStatus.OK;

                case ABID.IS_TAXABLE:
                    _answer = doc.IsTaxable;
                    return ABStatus.OK;

                case ABID.DESC:
                    // Maps the three known fee types to resource text; any other type gives an
                    // empty string.
                    _answer = doc.FeeType == NfipFeeType.ClosedWithoutPayment ? RS.NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT :
                              doc.FeeType == NfipFeeType.ErroneousAssignment ? RS.NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT :
                              doc.FeeType == NfipFeeType.AmountOfEstimate ? RS.NFIP_FEE_TYPE_AMOUNT_OF_ESTIMATE : "";
                    return ABStatus.OK;

                case ABID.ADJ_FEE_TYPE:
                    _answer = doc.FeeType;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = FloodFormUtils.GetNfipFee(_estData, BSAmounts);
                    return ABStatus.OK;

                case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = BSAmounts.TotalRCV;
                    return ABStatus.OK;

                case ABID.OVERAGE:
                    _answer = BSAmounts.TotalOverage;
                    return ABStatus.OK;

                case ABID.B_AMOUNT:
                    _answer = BSAmounts.TotalBillableAmount;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Expense line such as miles or photos; NET and AMOUNT are computed by the doc.
        /// </summary>
        private ABStatus GetValueFromBSRptExpenses(IBSExpensesDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.IS_CHECKED:
                    _answer = doc.IsChecked;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.Total;
                    return ABStatus.OK;

                case ABID.FREE:
                    _answer = doc.Free;
                    return ABStatus.OK;

                case ABID.NET:
                    _answer = doc.GetNetTotal();
                    return ABStatus.OK;

                case ABID.UNIT_PRICE:
                    _answer = doc.Price;
                    return ABStatus.OK;

                case ABID.AMOUNT:
                    _answer = doc.GetTotalExpense();
                    return ABStatus.OK;

                case ABID.IS_TAXABLE:
                    _answer = doc.IsTaxable;
                    return ABStatus.OK;

                case ABID.CALC:
                    // Formats total and free counts with no decimals in the current culture, so
                    // 1234 and 50 become "1,234" and "50" under en-US, and puts them into the
                    // resource template.
                    _answer = RS.TOTAL_0_MINUS_INCLUDED_1(doc.Total.ToString("n0"), doc.Free.ToString("n0"));
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Other expenses line.
        /// </summary>
        private ABStatus GetValueFromBSRptOther(IBSOtherExpDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.IS_CHECKED:
                    _answer = doc.IsChecked;
                    return ABStatus.OK;

                case ABID.IS_TAXABLE:
                    _answer = doc.IsTaxable;
                    return ABStatus.OK;

                case ABID.DESC:
                    _answer = doc.Desc;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    _answer = doc.Total;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Progress report checkboxes and totals; no chain depth is checked.
        /// </summary>
        private ABStatus GetValueFromProgressRpt(IProgressRptDoc doc, IAmountsExDoc reserves, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.BUILDING:
                    _answer = doc.BuildingChecked;
                    return ABStatus.OK;

                case ABID.OTHER_STRUCT:
                    _answer = doc.OtherStructChecked;
                    return ABStatus.OK;

                case ABID.UPP:
                    _answer = doc.UPPChecked;
                    return ABStatus.OK;

                case ABID.LOSS_OF_USE:
                    _answer = doc.LossOfUseChecked;
                    return ABStatus.OK;

                case ABID.FRV:
                    _answer = doc.FRVChecked;
                    return ABStatus.OK;

                case ABID.OTHER:
                    _answer = doc.OtherChecked;
                    return ABStatus.OK;

                case ABID.CONTACT:
                    _answer = doc.ContactInspection;
                    return ABStatus.OK;

                case ABID.DAYS:
                    _answer = doc.NumDays;
                    return ABStatus.OK;

                case ABID.TOTAL:
                    // With auto update on, the total is the checked values total from coverage
                    // loss info; otherwise the report computes it from the service history
                    // reserves passed in.
                    if (_estData.Estimate.ClaimInfo.AutoUpdateCM)
                    {
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetProgressReportCheckedValuesTotal();
                    }
                    else
                    {
                         _answer = doc.GetTotalEstimatedLoss(reserves);
                    }
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Property adjustment transmittal; attachment checkboxes and text read straight from the
        /// doc.
        /// </summary>
        private ABStatus GetValueFromPropertyAdjTrans(IPropertyAdjTransDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.DATE:
                    _answer = doc.Date;
                    return ABStatus.OK;

                case ABID.INFO:
                    _answer = doc.Information;
                    return ABStatus.OK;

                case ABID.APPRAISAL:
                    _answer = doc.Appraisal;
                    return ABStatus.OK;

                case ABID.FILE_NO:
                    _answer = doc.OurFile;
                    return ABStatus.OK;

                case ABID.CORRESPONDENCE:
                    _answer = doc.Correspondence;
                    return ABStatus.OK;

                case ABID.ESTIMATE:
                    _answer = doc.Estimate;
                    return ABStatus.OK;

                case ABID.INVENTORY:
                    _answer = doc.Inventory;
                    return ABStatus.OK;

                case ABID.FIRE:
                    _answer = doc.FireReport;
                    return ABStatus.OK;

                case ABID.ISOCS:
                    _answer = doc.ISOCS;
                    return ABStatus.OK;

                case ABID.OTHER1:
                    _answer = doc.OtherAtt1Checked;
                    return ABStatus.OK;

                case ABID.OTHER_DESC1:
                    _answer = doc.OtherAtt1Text;
                    return ABStatus.OK;

                case ABID.VAL_WKS:
                    _answer = doc.ValuationWks;
                    return ABStatus.OK;

                case ABID.PHOTO:
                    _answer = doc.Photos;
                    return ABStatus.OK;

                case ABID.REPORT:
                    _answer = doc.ExpertsReport;
                    return ABStatus.OK;

                case ABID.INSURABLE:
                    _answer = doc.Insurable;
                    return ABStatus.OK;

                case ABID.SERVICES:
                    _answer = doc.ServiceInvoice;
                    return ABStatus.OK;

                case ABID.OTHER2:
                    _answer = doc.OtherAtt2Checked;
                    return ABStatus.OK;

                case ABID.OTHER_DESC2:
                    _answer = doc.OtherAtt2Text;
                    return ABStatus.OK;

                case ABID.COMMENTS:
                    _answer = doc.Comments;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reinspection. Empty explanation texts become two spaces, and yes/no/unset fields become
        /// display strings. Question IDs not listed return NotFound, unlike most helpers here,
        /// which return NotHandled.
        /// </summary>
        private ABStatus GetValueFromReinspection(IReinspectionPlusDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.CONTRACTOR_NAME:
                    // Two spaces replace empty text, so the field is never empty.
                    _answer = doc.ContractorName.Length > 0 ? doc.ContractorName : "  ";
                    return ABStatus.OK;

                case ABID.WHO_SELECTED_CONTRATOR:
                    _answer = doc.WhoSelectedContractor;
                    return ABStatus.OK;

                case ABID.REPAIRS_COMPLETED:
                    _answer = GetStringForYesNoUnsetEnum(doc.RepairsCompleted);
                    return ABStatus.OK;

                case ABID.REPAIRS_COMPLETED_EXPL:
                    _answer = doc.RepairsCompletedExpl.Length > 0 ? doc.RepairsCompletedExpl : "  ";
                    return ABStatus.OK;

                case ABID.INSURED_REPAIRS:
                    _answer = GetStringForYesNoUnsetEnum(doc.InsuredRepairs);
                    return ABStatus.OK;

                case ABID.INSURED_REPAIRS_EXPL:
                    _answer = doc.InsuredRepairsExpl.Length > 0 ? doc.InsuredRepairsExpl : "  ";
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    _answer = doc.Deductible;
                    return ABStatus.OK;

                case ABID.PERCENT_COMPLETED:
                    _answer = doc.PercentCompleted;
                    return ABStatus.OK;

                case ABID.PERCENT_COMPLETED_EXPL:
                    _answer = doc.PercentCompletedExpl.Length > 0 ? doc.PercentCompletedExpl : "  ";
                    return ABStatus.OK;

                case ABID.SCOPE_REPAIRS:
                    _answer = GetStringForYesNoUnsetEnum(doc.ScopeRepairs);
                    return ABStatus.OK;

                case ABID.SCOPE_REPAIRS_EXPL:
                    _answer = doc.ScopeRepairsExpl.Length > 0 ? doc.ScopeRepairsExpl : "  ";
                    return ABStatus.OK;

                case ABID.REPAIRS_NECESSARY:
                    _answer = GetStringForYesNoUnsetEnum(doc.RepairsNecessary);
                    return ABStatus.OK;

                case ABID.REPAIRS_NECESSARY_EXPL:
                    _answer = doc.RepairsNecessaryExpl.Length > 0 ? doc.RepairsNecessaryExpl : "  ";
                    return ABStatus.OK;

                case ABID.ROOM_DIMENSIONS:
                    _answer = GetStringForYesNoUnsetEnum(doc.RoomDimensions);
                    return ABStatus.OK;

                case ABID.ROOM_DIMENSIONS_EXPL:
                    _answer = doc.RoomDimensionsExpl.Length > 0 ? doc.RoomDimensionsExpl : "  ";
                    return ABStatus.OK;

                case ABID.MATERIAL_QUALITY:
                    _answer = GetStringForYesNoUnsetEnum(doc.MaterialQuality);
                    return ABStatus.OK;

                case ABID.MATERIAL_QUALITY_EXPL:
                    _answer = doc.MaterialQualityExpl.Length > 0 ? doc.MaterialQualityExpl : "  ";
                    return ABStatus.OK;

                case ABID.PROPER_PRICES:
                    _answer = GetStringForYesNoUnsetEnum(doc.ProperPrices);
                    return ABStatus.OK;

                case ABID.PROPER_PRICES_EXPL:
                    _answer = doc.ProperPricesExpl.Length > 0 ? doc.ProperPricesExpl : "  ";
                    return ABStatus.OK;

                case ABID.INSURED_SATISFACTION:
                    _answer = GetStringForYesNoUnsetEnum(doc.InsuredSatisfaction);
                    return ABStatus.OK;

                case ABID.INSURED_SATISFACTION_EXPL:
                    _answer = doc.InsuredSatisfactionExpl.Length > 0 ? doc.InsuredSatisfactionExpl : "  ";
                    return ABStatus.OK;

                case ABID.SALVAGE_SUBROGATION:
                    _answer = doc.SalvageSubrogation.Length > 0 ? doc.SalvageSubrogation : "  ";
                    return ABStatus.OK;

                case ABID.VALUE_AT_RISK:
                    _answer = GetStringForYesNoUnsetEnum(doc.ValueAtRisk);
                    return ABStatus.OK;

                case ABID.CALCULATION_ACCURATE:
                    _answer = GetStringForYesNoUnsetEnum(doc.CalculationAccurate);
                    return ABStatus.OK;

                case ABID.CALCULATION_ACCURATE_EXPL:
                    _answer = doc.CalculationAccurateExpl.Length > 0 ? doc.CalculationAccurateExpl : "  ";
                    return ABStatus.OK;

                case ABID.ENCLOSED_PHOTOS:
                    _answer = doc.EnclosedPhotos;
                    return ABStatus.OK;

                case ABID.ENCLOSED_CONT_SUPPLEMENTS:
                    _answer = doc.EnclosedContSupplements;
                    return ABStatus.OK;

                case ABID.ENCLOSED_SERVICE_INVOICE:
                    _answer = doc.EnclosedServiceInvoice;
                    return ABStatus.OK;

                case ABID.ENCLOSED_VALUATION:
                    _answer = doc.EnclosedValuation;
                    return ABStatus.OK;

                case ABID.CONTRACTOR_TOTAL_INVOICE:
                    _answer = doc.ContractorsInvoiceTotal;
                    return ABStatus.OK;

                case ABID.PROPERTY_DAMAGED:
                    _answer = doc.PropertyDamaged;
                    return ABStatus.OK;

                case ABID.INVOICE_ADJUSTMENTS:
                    _answer = doc.InvoiceAdjustments;
                    return ABStatus.OK;

                case ABID.RECOMMENDED_CLAIM:
                    _answer = doc.GetRecommendedClaim();
                    return ABStatus.OK;

                case ABID.INSPECTION_COMPLETED:
                    _answer = doc.InspectionCompleted;
                    return ABStatus.OK;
            }

            // The fallback status for this section is NotFound.
            return ABStatus.NotFound;
        }

        /// <summary>
        /// Property report, leaf only; the dispatcher has already run the recap step with
        /// resetReportTotals false.
        /// </summary>
        private ABStatus GetValueFromPropertyReport(IPropertyReportDoc doc, ABPair filter)
        {
            if (filter.Answer.AllAnswers || filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.PROOF_LOSS:
                    _answer = doc.EnclosedProofOfLoss;
                    return ABStatus.OK;

                case ABID.REPORT:
                    _answer = doc.ReportNumber;
                    return ABStatus.OK;

                case ABID.STATEMENT:
                    _answer = doc.EnclosedStatementOfInsured;
                    return ABStatus.OK;

                case ABID.CONTENTS:
                    _answer = doc.EnclosedContentsInventory;
                    return ABStatus.OK;

                case ABID.ESTIMATE:
                    _answer = doc.EnclosedDetailedEstimate;
                    return ABStatus.OK;

                case ABID.DIAGRAM:
                    _answer = doc.EnclosedDiagrams;
                    return ABStatus.OK;

                case ABID.REPLACEMENT_COST:
                    _answer = doc.EnclosedRepCostForm;
                    return ABStatus.OK;

                case ABID.ENCLOSED_VALUATION:
                    _answer = doc.EnclosedValuation;
                    return ABStatus.OK;

                case ABID.ISOCS:
                    _answer = doc.EnclosedISOCS;
                    return ABStatus.OK;

                case ABID.RECORDS:
                    _answer = doc.EnclosedPublicRecords;
                    return ABStatus.OK;

                case ABID.OTHER_DESC1:
                    _answer = doc.EnclosedOther1Desc;
                    return ABStatus.OK;

                case ABID.OTHER1:
                    _answer = doc.EnclosedOther1;
                    return ABStatus.OK;

                case ABID.OTHER_DESC2:
                    _answer = doc.EnclosedOther2Desc;
                    return ABStatus.OK;

                case ABID.OTHER2:
                    _answer = doc.EnclosedOther2;
                    return ABStatus.OK;

                case ABID.PHOTO_COUNT:
                    _answer = doc.NumPhotos;
                    return ABStatus.OK;

                case ABID.POLICY:
                    _answer = doc.CoverageVerifiedInsuredPolicy;
                    return ABStatus.OK;

                case ABID.AGENT:
                    _answer = doc.CoverageVerifiedAgentAdvice;
                    return ABStatus.OK;

                case ABID.COMPANY:
                    _answer = doc.CoverageVerfiedCompanyAdvice;
                    return ABStatus.OK;

                case ABID.COVERAGE:
                    _answer = doc.CovAnalysis;
                    return ABStatus.OK;

                case ABID.RESERVE:
                    _answer = doc.TotalReserve;
                    return ABStatus.OK;

                case ABID.RISK:
                    _answer = doc.DescRisk;
                    return ABStatus.OK;

                case ABID.CAUSE:
                    _answer = doc.CauseDesc;
                    return ABStatus.OK;

                case ABID.WORKSHEET:
                    _answer = doc.AdjustmentWorksheetAttached;
                    return ABStatus.OK;

                case ABID.ADJ_PER_ESTIMATE:
                    _answer = doc.AdjustmentPerAdjuster;
                    return ABStatus.OK;

                case ABID.INVENTORY:
                    _answer = doc.AdjustmentPerInv;
                    return ABStatus.OK;

                case ABID.ADJUSTMENT:
                    _answer = doc.AdjustmentDesc;
                    return ABStatus.OK;

                case ABID.SUBROGATION:
                    _answer = doc.Subrogation;
                    return ABStatus.OK;

                case ABID.SUBROGATION_DETAILS:
                    _answer = doc.SubrogationDesc;
                    return ABStatus.OK;

                case ABID.SALVAGE:
                    _answer = doc.Salvage;
                    return ABStatus.OK;

                case ABID.SALVAGE_DETAILS:
                    _answer = doc.SalvageDesc;
                    return ABStatus.OK;

                case ABID.AGENT_CONTACTED:
                    _answer = doc.AgentContacted;
                    return ABStatus.OK;

                case ABID.AGENT_DETAILS:
                    _answer = doc.AgentContactedDesc;
                    return ABStatus.OK;

                case ABID.TO_BE_DONE:
                    _answer = doc.ToBeDone;
                    return ABStatus.OK;

                case ABID.COMMENTS:
                    _answer = doc.AdditionalComments;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Agreed appraisal report, leaf only; its doc is read from the estimate data passed in.
        /// </summary>
        private ABStatus GetValueFromAgreedAppraisal(EstDataBase eData, ABPair filter)
        {
            IAgreedAppReportDoc doc = eData.Estimate.ClaimInfo.AgreedAppReport;
            if (filter.Answer.AllAnswers || filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.REPORT:
                    _answer = doc.ReportNumber;
                    return ABStatus.OK;
                case ABID.ESTIMATE:
                    _answer = doc.EnclosedEstimate;
                    return ABStatus.OK;
                case ABID.ENCLOSED_PHOTOS:
                    _answer = doc.EnclosedPhoto;
                    return ABStatus.OK;
                case ABID.OTHER1:
                    _answer = doc.EnclosedOther1;
                    return ABStatus.OK;
                case ABID.OTHER_DESC1:
                    _answer = doc.EnclosedOther1Desc;
                    return ABStatus.OK;
                case ABID.OTHER2:
                    _answer = doc.EnclosedOther2;
                    return ABStatus.OK;
                case ABID.OTHER_DESC2:
                    _answer = doc.EnclosedOther2Desc;
                    return ABStatus.OK;
                case ABID.OTHER3:
                    _answer = doc.EnclosedOther3;
                    return ABStatus.OK;
                case ABID.OTHER_DESC3:
                    _answer = doc.EnclosedOther3Desc;
                    return ABStatus.OK;
                case ABID.CAUSE_LOSS:
                    _answer = doc.CauseOfLoss;
                    return ABStatus.OK;
                case ABID.APPRAISAL:
                    _answer = doc.AppraisalNote;
                    return ABStatus.OK;
                case ABID.WORKSHEET:
                    _answer = doc.AppraisalPerWkshtAttached;
                    return ABStatus.OK;
                case ABID.TO_BE_DONE:
                    _answer = doc.ToBeDone;
                    return ABStatus.OK;
                case ABID.DUE:
                    _answer = doc.NextReportDue;
                    return ABStatus.OK;
                case ABID.COMMENTS:
                    _answer = doc.AdditionalComments;
                    return ABStatus.OK;
                case ABID.BUILDING:
                    // The building limit sums the structural and other-structures policy limits;
                    // contents uses contents limits only.
                    _answer = eData.GetSummedPolicyLimit(CovBaseType.Structural) +
                              eData.GetSummedPolicyLimit(CovBaseType.OtherStructures);
                    return ABStatus.OK;
                case ABID.CONTENTS:
                    _answer = eData.GetSummedPolicyLimit(CovBaseType.Contents);
                    return ABStatus.OK;
                case ABID.COV_OTHER1:
                    // The other coverage value is the loss-of-use limit from the coverage list.
                    _answer = eData.Estimate.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit;
                    return ABStatus.OK;
                case ABID.PHOTO:
                    _answer = doc.NoPhotos;
                    return ABStatus.OK;
                case ABID.APPRAISAL_OTHER:
                    _answer = doc.AppraisalOther;
                    return ABStatus.OK;                
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Correspondence letter text, or the claimant name supplied by the dispatcher; leaf only.
        /// </summary>
        private ABStatus GetValueFromInsuredCorrespondence(IInsuredCorrespondenceDoc doc, string claimantName, ABPair filter)
        {
            if (filter.Answer.AllAnswers || filter.Next != null)
                return ABStatus.NotHandled;

            switch ((ABID)_question.QuestionID)
            {
                case ABID.CORRESPONDENCE:
                    _answer = doc.LetterText;
                    return ABStatus.OK;
                case ABID.CLAIMANT:
                    _answer = claimantName;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumeration counterpart of GetValueFromClaimInfo. For a section with repeated entries it
        /// confirms that the entry at abEnum.ItemNum exists and answers that index. Eight sections
        /// are listed; all others stay NotHandled. The answer is copied from the shared field, as
        /// in GetValueFromClaimInfo.
        /// </summary>
        public ABStatus GetNextValueFromClaimInfo(ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            var claimInfo = _estData.Estimate.ClaimInfo;
            var status = ABStatus.NotHandled;

            // Set before dispatch because the enumeration helpers read the question ID from this
            // field.
            _question = question;

            var child = filter.Next;

            if (child != null)
            {
                switch ((ABID)child.Question.QuestionID)
                {
                    case ABID.BUILDING_WKS:
                        status = GetNextValueFromBuildingWks(claimInfo.BuildingWks, child, abEnum);
                        break;

                    case ABID.CONTENTS_WKS:
                        status = GetNextValueFromContentsWks(claimInfo.ContentsWks, child, abEnum);
                        break;

                    case ABID.FINAL:
                        status = GetNextValueFromFinalRpt(claimInfo.FinalRpt, child, abEnum);
                        break;

                    case ABID.NARRATIVE:
                        status = GetNextValueFromNarrativeRpt(claimInfo.NarrativeRpt, child, abEnum);
                        break;

                    case ABID.ACTIVITY:
                        status = GetNextValueFromActivity(claimInfo.Activities, child, abEnum);
                        break;

                    case ABID.DAYCARD:
                        status = GetNextValueFromDayCard(claimInfo.Daycard, child, abEnum);
                        break;

                    case ABID.GENERAL_LOSS:
                        status = GetNextValueFromGeneralLossNotes(claimInfo.GeneralLossRpt, child, abEnum);
                        break;
                    case ABID.ALE:
                        status = GetNextValueFromALE(claimInfo.AddlLivingExpenses, child, abEnum);
                        break;
                }
            }

            answer = _answer;
            return status;
        }

        /// <summary>
        /// A missing item gives NotFound here, while the final report and narrative enumerators
        /// leave NotHandled in the same case.
        /// </summary>
        private ABStatus GetNextValueFromBuildingWks(IBuildingWksDoc doc, ABPair filter, ABEnum abEnum)
        {
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ITEM:
                        if (doc.Items.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetNextValueFromContentsWks(IContentsWksDoc doc, ABPair filter, ABEnum abEnum)
        {
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ITEM:
                        if (doc.Items.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            return ABStatus.OK;
                        }
                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Prior losses and alterations are enumerated by index; a missing index leaves NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromFinalRpt(IFinalRptDoc doc, ABPair filter, ABEnum abEnum)
        {
            var status = ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.LOSS:
                        if (doc.PriorLosses.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;

                    case ABID.ALTERATION:
                        if (doc.Alterations.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// Enclosures, items and sections are enumerated by index; a missing index leaves
        /// NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromNarrativeRpt(INarrativeRptDoc doc, ABPair filter, ABEnum abEnum)
        {
            var status = ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ENCLOSURE:
                        if (doc.Enclosures.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;

                    case ABID.ITEM:
                        if (doc.Items.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;

                    case ABID.SECTIONS:
                        if (doc.Sections.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// Activity enumeration. At the leaf it checks the index against the activity list; with a
        /// deeper pair it enumerates the expenses of the activity named by that pair.
        /// </summary>
        private ABStatus GetNextValueFromActivity(IActivitiesDoc doc, ABPair filter, ABEnum abEnum)
        {
            var status = ABStatus.NotHandled;
            var child = filter.Next;

            if (child == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.ACTIVITY:
                        // The Count test keeps the indexer in range, and a null entry at a valid
                        // index also fails.
                        if ((doc.Items.Count > abEnum.ItemNum ? doc.Items[abEnum.ItemNum] : null) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }
            else
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.EXPENSES:
                        // The parent activity is picked by the child's answer index. An index past
                        // the end reports NotFound.
                        if (doc.Items.Count <= child.AnswerID)
                        {
                            status = ABStatus.NotFound;
                            break;
                        }
                        var data = doc.Items[child.AnswerID].Expenses;
                        if ((data.Items.Count > abEnum.ItemNum ? data.Items[abEnum.ItemNum] : null) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// Day card expenses are enumerated with ElementAtOrDefault, so an index past the end is
        /// null.
        /// </summary>
        private ABStatus GetNextValueFromDayCard(IEvvezoDayCardDoc doc, ABPair filter, ABEnum abEnum)
        {
            var status = ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.DAYCARD_EXPENSE:
                        if (doc.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// General loss notes are enumerated by index.
        /// </summary>
        private ABStatus GetNextValueFromGeneralLossNotes(IGeneralLossRptDoc doc, ABPair filter, ABEnum abEnum)
        {
            var status = ABStatus.NotHandled;

            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.NOTE:
                        if (doc.Notes.Items.ElementAtOrDefault(abEnum.ItemNum) != null)
                        {
                            _answer = abEnum.ItemNum;
                            status = ABStatus.OK;
                        }
                        break;
                }
            }

            return status;
        }
        
        /// <summary>
        /// Enumerates a category's "other" entries in the numbering used by
        /// GetValueFromALERptOther. The first step (ItemNum 0) answers 0; each later step reads the
        /// previous answer from abEnum.LastAnswer and adds one, succeeding while AdditionalOther
        /// has that entry. With two additional entries the sequence is 0, 1, 2, then NotFound.
        /// </summary>
        private ABStatus GetNextValueFromALE(IAddlLivingExpDoc doc, ABPair filter, ABEnum abEnum)
        {
            if (filter.Next == null)
            {
                IALExpenseDoc alExpDoc = GetALExpenseDocByType((ABID)_question.QuestionID, doc);


                if (alExpDoc == null)
                {
                    return ABStatus.NotHandled;
                }

                int ret;
                // The base entry 0 is always answered once a category is known, even if its Other
                // fields are empty.
                if (abEnum.ItemNum == 0)
                {
                    ret = 0;
                }
                else
                {
                    int valLast;
                    var lastID = abEnum.LastAnswer.ToString();

                    // If the previous answer is not an integer the sequence cannot continue, and
                    // CantFindPrevious is returned.
                    if (!int.TryParse(lastID, out valLast))
                    {
                        return ABStatus.CantFindPrevious;
                    }

                    var curValue = valLast + 1;
                    // Next value n maps to AdditionalOther[n-1]: after 0, value 1 checks
                    // AdditionalOther[0].
                    var alOtherDoc = alExpDoc.AdditionalOther.Items.ElementAtOrDefault(curValue - 1);
                    if (alOtherDoc == null)
                    {
                        return ABStatus.NotFound;
                    }
                    ret = curValue;
                }

                _answer = ret;
                // Saved back so the next step can continue from this value.
                abEnum.LastAnswer = _answer;
                return ABStatus.OK;

            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Maps a category ID to its expense doc; any other ID gives null, which callers turn into
        /// NotHandled.
        /// </summary>
        private static IALExpenseDoc GetALExpenseDocByType(ABID category, IAddlLivingExpDoc doc)
        {
            switch (category)
            {
                case ABID.HOUSE:
                    return doc.Housing;
                case ABID.UTIL:
                    return doc.Utilities;
                case ABID.FOOD:
                    return doc.Food;
                case ABID.SVC:
                    return doc.Services;
                case ABID.TRANS:
                    return doc.Transportation;
                default:
                    return null;
            }
        }

        /// <summary>
        /// FreeForm only when the provider reports that feature available, NorthAmerica otherwise.
        /// </summary>
        private PhoneFormats GetPhoneFormat()
        {
            if (!_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.FreeFormPhoneFormat))
                return PhoneFormats.NorthAmerica;

            return PhoneFormats.FreeForm;
        }

        /// <summary>
        /// Builds and accumulates the final report amounts once per instance. The recap step always
        /// runs before the accumulation.
        /// </summary>
        private void EnsureFinalRptAmountsConfigured()
        {
            if (_finalRptAmts == null)
            {
                EnsureLossRecapUpdated();
                _finalRptAmts = new FinalReportAmounts(_estData, _estData.GetGeneralDataProvider());
                // Accumulate is called with false and the provider's company type.
                _finalRptAmts.Accumulate(false, _estData.GetGeneralDataProvider().GetCompanyType());
            }
        }

        /// <summary>
        /// One-time amount setup. It gets project amounts if none were supplied, accumulates them
        /// and updates the loss recap only when the object's own flags say those steps have not
        /// run, loads the NFIP fee schedule, and computes billing sheet taxes and totals into
        /// _bsAmounts. Later calls do nothing, whatever resetReportTotals is.
        /// </summary>
        private void EnsureLossRecapUpdated(bool resetReportTotals = true)
        {
            if (!_lossRecapUpdated)
            {
                if (_projAmounts == null)
                {
                    // Runs only when the constructor supplied no project amounts; cat time and
                    // material is ignored, as in the ProjAmounts property fallback.
                    ProjAccumUtils.CalculateProjAmounts(_estData, _estData.GetGeneralDataProvider(), _estData.GetGeneralDataProvider().GetCompanyType(), ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out _projAmounts);
                }

                // Supplied project amounts may already be accumulated; the flag avoids
                // accumulating twice.
                if (!_projAmounts.AccumulateRan)
                {
                    _projAmounts.Accumulate();
                }

                if (!_projAmounts.LossRecapHasBeenUpdated)
                {                    
                    // resetReportTotals reaches UpdateLossRecap only here, and only on the first
                    // completed run.
                    _projAmounts.UpdateLossRecap(resetReportTotals);
                }

                // The fee schedule is loaded just before the billing sheet taxes and totals are
                // computed.
                FloodFormUtils.LoadNfipFeeSchedule(_estData);
                // Fills _bsAmounts from the project amounts computed above.
                FloodFormUtils.CalculateBSTaxesAndTotals(_estData, _projAmounts, out _bsAmounts);

                // Set last: if a step above throws, the flag stays false and the next call tries
                // again.
                _lossRecapUpdated = true;
            }
        }
    }
    #endregion
}
