/*
 * Answers report-field queries for a claim by reading values from billing sheet, progress report,
 * property adjuster transmittal, RCV proof of loss and ICC adjuster report documents. Each method
 * switches on the current question's ID cast to ABID, stores the value in the shared _answer field
 * and returns ABStatus.OK, or returns NotHandled when it does not know the ID. A filter that asks
 * for all answers is rejected with WildcardNotSupported. The billing sheet entry point walks one
 * step down the ABPair chain: the next pair's question picks a sub-section, and a section helper
 * then reads the field picked by _question.
 */
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ClaimAB
    {
        /// <summary>
        /// Entry point for billing sheet queries. When the filter is the last pair, _question names
        /// a field on the sheet itself. Otherwise the next pair's question names a section, such as
        /// T&amp;E or miles, and a helper reads the field from that section.
        /// </summary>
        private ABStatus GetValueFromBSRpt([NotNull] BillingSheetDoc doc, [NotNull] ABPair filter)
        {
            // Runs before every other branch, including the wildcard rejection, so any billing
            // sheet query, even a rejected one, calls it before amounts such as BSAmounts are read
            // below.
            EnsureLossRecapUpdated();

            // Only single answers are supported here; a wildcard request returns at once without
            // touching _answer.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            ABPair next = filter.Next;
            // No further pair in the chain, so the question is about a field held directly on the
            // billing sheet.
            if (next == null)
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
                        // The due date is not stored; it is always derived as 30 days after the
                        // end of the invoice period.
                        _answer = doc.InvoiceDateTo.AddDays(30);
                        return ABStatus.OK;
                    case ABID.BillingSheet__BS_TOTAL:
                        // The sheet total follows the first checked fee method in a fixed order:
                        // T&E, then flat rate, then NFIP fee schedule. If T&E and flat rate are
                        // both checked, the T&E total amount wins. If none of the three is
                        // checked, the percent-of-loss total is used, whether or not that option
                        // is checked.
                        if (doc.TAndE.IsChecked)
                            _answer = doc.TAndE.TotalAmount;
                        else if (doc.FlatRate.IsChecked)
                            _answer = doc.FlatRate.Fee;
                        else if (doc.NfipFeeSchedule.IsChecked)
                        {
                            // The NFIP fee is computed from the estimate data and the project and
                            // billing sheet amounts rather than read from the document, so it
                            // matches the TOTAL answer in GetValueFromBSRptServicesAndNfip.
                            _answer = FloodFormUtils.GetNfipFee(_estData, ProjAmounts, BSAmounts);
                        }
                        else
                            _answer = doc.PctOfLoss.Total;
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
                    case ABID.PHONE_TAXABLE:
                        _answer = doc.Phone.IsTaxable;
                        return ABStatus.OK;
                    case ABID.TAXES:
                        _answer = doc.TaxesChecked;
                        return ABStatus.OK;
                    case ABID.TAX_PERCENT:
                        _answer = doc.TaxesPercent;
                        return ABStatus.OK;
                    case ABID.BillingSheet__TAX_ON_EXPENSES:
                        _answer = doc.TaxOnExpenses;
                        return ABStatus.OK;
                    case ABID.BillingSheet__TAX_ON_SERVICES:
                        _answer = doc.TaxOnServices;
                        return ABStatus.OK;
                    case ABID.BillingSheet__TAX_AMOUNT:
                        _answer = doc.TaxAmount;
                        return ABStatus.OK;
                    case ABID.SERVICES:
                        _answer = doc.ServicesSubtotal;
                        return ABStatus.OK;
                    case ABID.BillingSheet__II_SERVICES_TOTAL:
                        _answer = doc.ServicesTotal;
                        return ABStatus.OK;
                    case ABID.BillingSheet__EXPENSES_SUBTOTAL:
                        _answer = doc.ExpensesSubtotal;
                        return ABStatus.OK;
                    case ABID.BillingSheet__BS_EXPENSES_TOTAL:
                        _answer = doc.ExpensesTotal;
                        return ABStatus.OK;
                    case ABID.TOTAL:
                        _answer = doc.Total;
                        return ABStatus.OK;
                    case ABID.ATTENTION:
                        _answer = doc.Attention;
                        return ABStatus.OK;
                    case ABID.PHONE_CHARGE:
                        _answer = doc.Phone.Total;
                        return ABStatus.OK;
                    case ABID.INVOICE_NUM:
                        _answer = doc.InvoiceNum;
                        return ABStatus.OK;
                    case ABID.BillingSheet__EXPLANATION_OF_CHARGES:
                        _answer = doc.ExplanationOfCharges;
                        return ABStatus.OK;
                    // Unknown IDs are reported as NotHandled so the caller can try another source;
                    // _answer is left unchanged.
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // The section is chosen by the next pair's question, while the helpers below switch on
            // _question to pick the field inside that section.
            switch ((ABID)next.Question.QuestionID)
            {
                // T&E, driving time and additional services share one helper because all three are
                // passed in as BSServicesDoc; clerical fields are only answered when the runtime
                // object is a BSTAndEDoc.
                case ABID.TE:
                    return GetValueFromBSRptServicesAndTE(doc.TAndE);
                // PERCENT at this level selects the percent-of-loss section; inside
                // GetValueFromBSRptFees the same ID then returns the percentage itself.
                case ABID.PERCENT:
                    return GetValueFromBSRptFees(doc);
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
                case ABID.NFIP:
                    return GetValueFromBSRptServicesAndNfip(doc.NfipFeeSchedule);
                case ABID.ADMIN_FEE:
                    // The next pair is passed as the filter, so the admin fee helper checks its
                    // own position in the chain and its own wildcard flag.
                    return GetValueFromBSAdminFee(doc.AdminFeeWithFlatFee, next);
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads admin fee fields, but only when the admin fee pair is the last in the chain; any
        /// deeper pair gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromBSAdminFee([NotNull] BSNewAdminFeeDoc doc, [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            ABPair next = filter.Next;
            if (next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.TOTAL:
                        // The admin fee total depends on which mode is active: with PercentChecked
                        // the percent fee total is used, otherwise the flat rate fee.
                        _answer = doc.PercentChecked ? doc.PercentFee.Total : doc.FlatRate.Fee;
                        return ABStatus.OK;
                    case ABID.IS_CHECKED:
                        _answer = doc.IsChecked;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // A chain that continues past the admin fee pair has no handler here.
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads fields of the percent-of-loss section. There is no wildcard check here because the
        /// caller has already rejected wildcards.
        /// </summary>
        private ABStatus GetValueFromBSRptFees([NotNull] BillingSheetDoc billingSheet)
        {
            BSPctOfLossDoc pctOfLoss = billingSheet.PctOfLoss;
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.IS_TAXABLE:
                    this._answer = (object)pctOfLoss.IsTaxable;
                    return ABStatus.OK;
                case ABID.TOTAL:
                    this._answer = (object)pctOfLoss.Total;
                    return ABStatus.OK;
                case ABID.PERCENT:
                    this._answer = (object)pctOfLoss.Percent;
                    return ABStatus.OK;
                case ABID.IS_CHECKED:
                    // The checked state comes from a utility that is given the whole billing
                    // sheet, not from a flag on the percent-of-loss section alone.
                    this._answer = (object)FloodFormUtils.IsBillingSheetPctOfLossChecked(billingSheet);
                    return ABStatus.OK;
                // The proof-of-loss ACV loss ID is reused here to expose the loss amount that the
                // percentage is applied to.
                case ABID.RcvProofOfLoss__ACV_LOSS:
                    this._answer = (object)pctOfLoss.Loss;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Shared handler for service sections. The common IDs are matched first, so for a T&amp;E
        /// section TOTAL gives doc.Total; its TotalAmount is only returned for TAndE__TOTAL_AMOUNT.
        /// </summary>
        private ABStatus GetValueFromBSRptServicesAndTE([NotNull] BSServicesDoc doc)
        {
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.IS_TAXABLE:
                    this._answer = (object)doc.IsTaxable;
                    return ABStatus.OK;
                case ABID.RATE:
                    this._answer = (object)doc.Rate;
                    return ABStatus.OK;
                case ABID.HOURS:
                    this._answer = (object)doc.Hours;
                    return ABStatus.OK;
                case ABID.TOTAL:
                    this._answer = (object)doc.Total;
                    return ABStatus.OK;
                case ABID.IS_CHECKED:
                    this._answer = (object)doc.IsChecked;
                    return ABStatus.OK;
                default:
                    // Clerical rate, hours and total and the T&E total amount exist only on
                    // BSTAndEDoc, so they are looked up only after a type test; other service
                    // sections fall through to NotHandled.
                    if (doc is BSTAndEDoc tAndEDoc)
                    {
                        switch ((ABID)this._question.QuestionID)
                        {
                            case ABID.CLERICAL_RATE:
                                this._answer = (object)tAndEDoc.ClericalRate;
                                return ABStatus.OK;
                            case ABID.CLERICAL_HOURS:
                                this._answer = (object)tAndEDoc.ClericalHours;
                                return ABStatus.OK;
                            case ABID.TAndE__CLERICAL_TOTAL:
                                this._answer = (object)tAndEDoc.ClericalTotal;
                                return ABStatus.OK;
                            case ABID.TAndE__TOTAL_AMOUNT:
                                this._answer = (object)tAndEDoc.TotalAmount;
                                return ABStatus.OK;
                        }
                    }
                    // Reached both for IDs outside the inner switch and for sections that are not
                    // BSTAndEDoc.
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads the NFIP fee schedule section. Only the checked, taxable and fee type answers come
        /// from the section itself; the fee and amount answers are computed or taken from
        /// BSAmounts.
        /// </summary>
        private ABStatus GetValueFromBSRptServicesAndNfip([NotNull] BSNfipFeeScheduleDoc doc)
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
                    // Only two fee types have a description resource string; every other fee type
                    // gives an empty string, not null.
                    _answer = doc.FeeType ==
                              NfipFeeType.ClosedWithoutPayment ? RS.NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT :
                              doc.FeeType ==
                              NfipFeeType.ErroneousAssignment ? RS.NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT : "";
                    return ABStatus.OK;
                case ABID.ADJ_FEE_TYPE:
                    _answer = doc.FeeType;
                    return ABStatus.OK;
                // Computed the same way as the NFIP branch of the sheet total, so the two answers
                // agree.
                case ABID.TOTAL:
                    _answer = FloodFormUtils.GetNfipFee(_estData, ProjAmounts, BSAmounts);
                    return ABStatus.OK;
                // These amounts come from BSAmounts, which is shared across the billing sheet
                // queries and not stored on the fee schedule section.
                case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = BSAmounts.TotalRCV;
                    return ABStatus.OK;
                case ABID.OVERAGE:
                    _answer = BSAmounts.TotalOverage;
                    return ABStatus.OK;
                case ABID.BillingSheet__BS_BILLABLE_AMOUNT:
                    _answer = BSAmounts.TotalBillableAmount;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads fields of a quantity-times-price expense section such as miles or photos.
        /// </summary>
        private ABStatus GetValueFromBSRptExpenses([NotNull] BSExpensesDoc doc)
        {
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.TOTAL:
                    this._answer = (object)doc.Total;
                    return ABStatus.OK;
                case ABID.IS_CHECKED:
                    this._answer = (object)doc.IsChecked;
                    return ABStatus.OK;
                // The quantity is returned as its calculation string, not as a number, so
                // consumers receive text.
                case ABID.BillingSheet__ITEM_QUANTITY:
                    this._answer = (object)doc.QtyCalcString;
                    return ABStatus.OK;
                case ABID.FREE:
                    this._answer = (object)doc.Free;
                    return ABStatus.OK;
                case ABID.UNIT_PRICE:
                    this._answer = (object)doc.Price;
                    return ABStatus.OK;
                // The other-expenses total ID is reused here to expose the section's TotalExpense,
                // kept apart from Total and NetTotal.
                case ABID.OtherExpensesSection__TOTAL_OF_OTHER_EXPENSES:
                    this._answer = (object)doc.TotalExpense;
                    return ABStatus.OK;
                case ABID.IS_TAXABLE:
                    this._answer = (object)doc.IsTaxable;
                    return ABStatus.OK;
                case ABID.BillingSheet__NET_TOTAL:
                    this._answer = (object)doc.NetTotal;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads the description, total, taxable and checked fields of the other-expenses section.
        /// </summary>
        private ABStatus GetValueFromBSRptOther([NotNull] BSOtherExpDoc doc)
        {
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.DESC:
                    this._answer = (object)doc.Desc;
                    return ABStatus.OK;
                case ABID.TOTAL:
                    this._answer = (object)doc.Total;
                    return ABStatus.OK;
                case ABID.IS_TAXABLE:
                    this._answer = (object)doc.IsTaxable;
                    return ABStatus.OK;
                case ABID.IS_CHECKED:
                    this._answer = (object)doc.IsChecked;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads progress report fields. The filter is only checked for a wildcard; any further
        /// pairs in the chain are ignored. The reserves argument is used only for the total.
        /// </summary>
        private ABStatus GetValueFromProgressRpt(
          [NotNull] ProgressRptDoc doc,
          AmountsExDoc reserves,
          [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.BUILDING:
                    this._answer = (object)doc.BuildingChecked;
                    return ABStatus.OK;
                case ABID.FRV:
                    this._answer = (object)doc.FRVChecked;
                    return ABStatus.OK;
                case ABID.OTHER:
                    this._answer = (object)doc.OtherChecked;
                    return ABStatus.OK;
                case ABID.OTHER_STRUCT:
                    this._answer = (object)doc.OtherStructChecked;
                    return ABStatus.OK;
                case ABID.TOTAL:
                    // When the claim info has AutoUpdateCM set, the total is summed from the
                    // coverage loss info entries checked for the progress report; otherwise the
                    // document computes the estimated loss from the reserves passed in.
                    this._answer = this._estData.ClaimInfo.AutoUpdateCM ? (object)this._estData.Adm.CoverageLossInfo.Total_ProgressReportCheckedValues() : (object)doc.GetTotalEstimatedLoss(reserves);
                    return ABStatus.OK;
                case ABID.CONTACT:
                    this._answer = (object)doc.ContactInspection;
                    return ABStatus.OK;
                case ABID.DAYS:
                    this._answer = (object)doc.NumDays;
                    return ABStatus.OK;
                case ABID.UPP:
                    this._answer = (object)doc.UPPChecked;
                    return ABStatus.OK;
                case ABID.LOSS_OF_USE:
                    this._answer = (object)doc.LossOfUseChecked;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads property adjuster transmittal fields directly from the document. As with the
        /// progress report, only the wildcard flag of the filter is checked and any further pairs
        /// are ignored.
        /// </summary>
        private ABStatus GetValueFromPropertyAdjTrans(
          [NotNull] PropertyAdjTransDoc doc,
          [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.DATE:
                    this._answer = (object)doc.Date;
                    return ABStatus.OK;
                case ABID.FILE_NO:
                    this._answer = (object)doc.OurFile;
                    return ABStatus.OK;
                case ABID.CorresAttSect__Estimate:
                    this._answer = (object)doc.Estimate;
                    return ABStatus.OK;
                case ABID.PHOTO:
                    this._answer = (object)doc.Photos;
                    return ABStatus.OK;
                case ABID.REPORT:
                    this._answer = (object)doc.ExpertsReport;
                    return ABStatus.OK;
                case ABID.INFO:
                    this._answer = (object)doc.Information;
                    return ABStatus.OK;
                case ABID.APPRAISAL:
                    this._answer = (object)doc.Appraisal;
                    return ABStatus.OK;
                case ABID.INVENTORY:
                    this._answer = (object)doc.Inventory;
                    return ABStatus.OK;
                case ABID.VAL_WKS:
                    this._answer = (object)doc.ValuationWks;
                    return ABStatus.OK;
                case ABID.FIRE:
                    this._answer = (object)doc.FireReport;
                    return ABStatus.OK;
                case ABID.SERVICES:
                    this._answer = (object)doc.ServiceInvoice;
                    return ABStatus.OK;
                case ABID.ISOCS:
                    this._answer = (object)doc.ISOCS;
                    return ABStatus.OK;
                case ABID.OTHER1:
                    this._answer = (object)doc.OtherAtt1Checked;
                    return ABStatus.OK;
                case ABID.OTHER2:
                    this._answer = (object)doc.OtherAtt2Checked;
                    return ABStatus.OK;
                case ABID.CORRESPONDENCE:
                    this._answer = (object)doc.Correspondence;
                    return ABStatus.OK;
                case ABID.OTHER_DESC1:
                    this._answer = (object)doc.OtherAtt1Text;
                    return ABStatus.OK;
                case ABID.INSURABLE:
                    this._answer = (object)doc.Insurable;
                    return ABStatus.OK;
                case ABID.OTHER_DESC2:
                    this._answer = (object)doc.OtherAtt2Text;
                    return ABStatus.OK;
                case ABID.ProgressReport__GENERAL_COMMENTS:
                    this._answer = (object)doc.Comments;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads RCV proof of loss fields, but only when the filter is the last pair in the chain;
        /// any deeper chain gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromRCVProofOfLossRpt(
                    [NotNull] EstData estData,
                    [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            if (filter.Next == null)
            {
                // The proof of loss is taken from the claim info reached through a cast of the
                // estimate data to ProjectDoc, not from a document argument.
                RCVProofOfLossDoc rcvProofOfLoss = ((ProjectDoc)estData).ClaimInfo.RCVProofOfLoss;
                switch ((ABID)this._question.QuestionID)
                {
                    case ABID.SUB_FORM__KEY_DEDUCTIBLE:
                        this._answer = rcvProofOfLoss.Deductibles;
                        return ABStatus.OK;
                    case ABID.OTHER:
                        this._answer = rcvProofOfLoss.OtherPerson;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__FULL_REPLAC_COST:
                        this._answer = rcvProofOfLoss.FullReplacementCost;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__DEPRECIATION:
                        this._answer = rcvProofOfLoss.Depreciation;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__REPAIR_COST:
                        this._answer = rcvProofOfLoss.RepairCost;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__ACV_LOSS:
                        this._answer = rcvProofOfLoss.ACVLoss;
                        return ABStatus.OK;
                    case ABID.RCVProofOfLoss__ACV:
                        this._answer = rcvProofOfLoss.ACVClaim;
                        return ABStatus.OK;
                    case ABID.DAYS:
                        this._answer = rcvProofOfLoss.NumberOfDays;
                        return ABStatus.OK;
                    case ABID.RCVProofOfLoss__LOSS_COUNTY:
                        this._answer = rcvProofOfLoss.County;
                        return ABStatus.OK;
                    case ABID.RCVProofOfLoss__LOSS_STATE:
                        this._answer = rcvProofOfLoss.State;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__PORLS:
                        this._answer = rcvProofOfLoss.Changes;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__SUPPLEMENTAL_CLAIM:
                        this._answer = rcvProofOfLoss.SupplementalClaim;
                        return ABStatus.OK;
                    case ABID.RcvProofOfLoss__LOSS_TYPE:
                        this._answer = rcvProofOfLoss.LossType;
                        return ABStatus.OK;
                }
                // IDs not matched above fall back to the general proof-of-loss handler with the
                // same filter, which can answer fields the RCV form shares with it.
                ABStatus valueFromProofOfLoss = this.GetValueFromProofOfLoss(rcvProofOfLoss, filter);
                if (valueFromProofOfLoss != ABStatus.NotHandled)
                    return valueFromProofOfLoss;
            }
            // Reached when the chain continues past this pair or when neither switch knows the ID.
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads ICC adjuster report fields. Most come straight from the document; occupancy and
        /// the NFIP form type are taken from the claim info on _estData.
        /// </summary>
        private ABStatus GetValueFromICCAdjusterReport(
          [NotNull] ICCAdjusterReportDoc doc,
          [NotNull] ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;
            switch ((ABID)this._question.QuestionID)
            {
                case ABID.ICCAdjusterReport__ACV_DAMAGES:
                    this._answer = (object)doc.ACVDamages;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__AMOUNT_PAID_UNDER_ICC:
                    this._answer = (object)doc.AmountPaidUnderICC;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__BLDG_PAYMENT:
                    this._answer = (object)doc.BldgPayment;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__COMMUNITY_NAME:
                    this._answer = (object)doc.CommunityName;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__CURRENT_VAL_BY_OFFICIAL:
                    this._answer = (object)doc.CurrentValByOfficial;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__DATE_OF_DECLARATION:
                    this._answer = (object)doc.DateOfDeclaration;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__DATE_OF_VAL:
                    this._answer = (object)doc.DateOfVal;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__DATE_PRIOR_VALUATION:
                    this._answer = (object)doc.DatePriorValuation;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__DATE_PRIOR_CLAIM:
                    this._answer = (object)doc.DatePriorClaim;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__FLOOD_ZONE:
                    this._answer = doc.FloodZone;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__FULL_COST_NOT_LIMITED:
                    this._answer = (object)doc.FullCostNotLimited;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__INSURER:
                    this._answer = (object)doc.Insurer;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__LOCAL_OFFICIAL:
                    this._answer = (object)doc.LocalOfficial;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__LOCAL_OFFICIAL_PHONE:
                    this._answer = (object)doc.LocalOfficialPhone;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_DEMO_ELEV_FFP:
                    this._answer = (object)doc.MitDemoElevFP;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_DEMOLITION:
                    this._answer = (object)doc.MitDemolition;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_ELEVATION:
                    this._answer = (object)doc.MitElevation;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_FLOOD_PROOFING:
                    this._answer = (object)doc.MitFloodProofing;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_RELOC_ELEV_FP:
                    this._answer = (object)doc.MitRelocElevFP;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__MIT_RELOCATION:
                    this._answer = (object)doc.MitRelocation;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__NFIP_ACC_REQUIREMENT:
                    this._answer = (object)doc.NFIPACCRequirement;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__NEW_ADDR:
                    this._answer = (object)doc.NewAddr;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__NEW_FLOOD_RISK_ZONE:
                    this._answer = (object)doc.NewFloodRiskZone;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__OCCUPANCY:
                    // Occupancy is not read from doc; the helper picks its source from the claim
                    // info depending on which flood form UI is in use.
                    this._answer = (object)this.GetOccupancyValueFromICCAdjusterRpt();
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__POLICY_NUMBER:
                    this._answer = (object)doc.PolicyNumber;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__PRIOR_VAL_BASIS:
                    this._answer = (object)doc.PriorValBasis;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__PROVISION:
                    this._answer = (object)doc.Provision;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__RCV_DAMAGES:
                    this._answer = (object)doc.RCVDamages;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__TOLD_BY_OFFICIAL:
                    this._answer = (object)doc.ToldByOfficial;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__VAL_BASIS:
                    this._answer = (object)doc.ValBasis;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__VAL_OF_STRUCT_PRIOR:
                    this._answer = (object)doc.ValOfStructPrior;
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__PROV_A:
                    // PROV_A and PROV_B give one boolean per provision value, while PROVISION
                    // returns the enum value itself.
                    this._answer = (object)(doc.Provision == ICCAdjusterProvisionEnum.A);
                    return ABStatus.OK;
                case ABID.ICCAdjusterReport__PROV_B:
                    this._answer = (object)(doc.Provision == ICCAdjusterProvisionEnum.B);
                    return ABStatus.OK;
                case ABID.USER_DATA__NFIP_FORM_TYPE:
                    // The NFIP header text depends on whether the estimate is marked as a FEMA
                    // flood estimate.
                    this._answer = (object)this._estData.ClaimInfo.GetPrintNFIPHeader(this._estData.Info.IsFemaFlood);
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Returns the occupancy text for the ICC adjuster report. It always reads _estData's claim
        /// info, never the document given to the caller.
        /// </summary>
        private string GetOccupancyValueFromICCAdjusterRpt()
        {
            ClaimInfoDoc claimInfo = this._estData.ClaimInfo;
            // With the older flood form UI the occupancy is already stored as text on the ICC
            // adjuster report.
            if (!claimInfo.UseNewFloodFormUI)
                return claimInfo.ICCAdjusterReport.OccupancyType;
            // With the new UI the occupancy is an enum on the preliminary report's building
            // section and is converted to text through an out parameter.
            FloodFormUtils.OccupancyEnumToString(claimInfo.PreliminaryRpt.Building.Occupancy, out string occupancy);
            return occupancy;
        }
    }
}
