/*
 * Answers report questions about an estimate's coverages, loss recap, statement of loss, contacts,
 * restored materials, burden and sales taxes, and images. Each GetValueFrom method reads the
 * current question ID and a filter pair, whose Answer selects an item by ID, index or name and
 * whose Next holds any deeper filter level. The method writes the result into the shared _answer
 * field and returns an ABStatus. NotHandled means the question or filter shape is not covered
 * here, and NotFound means the selected item does not exist. Contact answer objects are built on
 * first access and cached in backing fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using IBurdenTaxDoc = Jalterel.Core.Project.ProjDoc.IBurdenTaxDoc;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.ResourceStrings.Data;
using Math = System.Math;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Looks up the coverage's limit info first and then the sublimit inside it. When the
        /// coverage has no limit info, it sets the out value to null and returns false so the
        /// caller never sees a stale value.
        /// </summary>
        private bool GetSublimitInfo(int covID, int sublimitID, out SingleAndAggLimitInfo sublimitInfo)
        {
            if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out LimitInfo limitInfo))
            {
                return limitInfo.GetSublimitInfoByID(sublimitID, out sublimitInfo);
            }
            sublimitInfo = null;
            return false;
        }

        /// <summary>
        /// Answers questions about one additional coverage whose ID is the filter's integer answer.
        /// Wildcards and deeper filter levels are left to other handlers, and a coverage that is
        /// missing or not additional gives NotFound.
        /// </summary>
        private ABStatus GetValueFromAdditionalCov(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers || filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            // The coverage must both exist and be flagged as additional; an ordinary coverage with
            // a matching ID is treated as not found.
            if (!_estData.Estimate.Get(filter.Answer.GetInt(), out ICoverageDoc cDoc) || !cDoc.IsAdditionalCoverage())
            {
                return ABStatus.NotFound;
            }
            switch (QuestionID)
            {
                case ABID.NAME:
                case ABID.ADDL_COV_NAME:
                    _answer = _estData.GetCovDisplayName(cDoc);
                    break;
                case ABID.ADDL_UPGRADE_COV:
                    _answer = cDoc.IsAdditionalUpgradeCoverage();
                    break;
                case ABID.ADDL_COV_TYPE:
                    _answer = (int)cDoc.AdditionalCoverageType;
                    break;
                case ABID.ADDL_COV_TYPE_DESC:
                    _answer = Coverage.GetDescriptionFromType(cDoc.AdditionalCoverageType);
                    break;
                case ABID.SINGLE:
                    _answer = cDoc.AdditionalCoverageSingleItemLimit;
                    break;
                case ABID.AGGREGATE:
                    _answer = _estData.Estimate.GetPolicyLimitAmount(cDoc);
                    break;
                case ABID.ADDL_COV_NOT_ADDL:
                    _answer = cDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit;
                    break;
                // When the coverage has no policy-limit info, RCV and the raw excess amount both
                // fall back to 0 instead of failing.
                case ABID.RCV:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cDoc.ID, out LimitInfo rcvLimitInfo) ? rcvLimitInfo.GetRCAmount(false) : 0;
                    break;
                case ABID.EXCEEDING_LIMITS_RAW:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cDoc.ID, out LimitInfo excLimitInfo) ? excLimitInfo.GetOverageAmount(true, false, null) : 0;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers loss recap figures for one coverage, using rounded values from its
        /// LossRecapData. Only a single, final-level filter is handled.
        /// </summary>
        private ABStatus GetValueFromLossRecapLossDoc(ICoverageDoc cDoc, ICoveragesDoc covsDoc, ABSymbolTree3Doc.ABPair filter)
        {
            var lossData = cDoc.LossRecapData;
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }
            // Brings the loss recap up to date before any value below is read, so answers never
            // come from a recap that has not yet been updated.
            if (!_projAmounts.LossRecapHasBeenUpdated)
            {
                _projAmounts.UpdateLossRecap(true);
            }
            if (filter.Next == null)
            {
                switch ((ABID)_question.QuestionID)
                {
                    case ABID.REPLACEMENT_COST:
                        _answer = lossData.GetRounded_RCL();
                        break;
                    case ABID.DEPREC:
                        _answer = lossData.GetRounded_BettermentDepr();
                        break;
                    case ABID.REC_DEPREC:
                        _answer = lossData.GetRounded_BettermentDepr() - lossData.GetRounded_NonRecDeprec();
                        break;
                    case ABID.NON_RECOVERABLE:
                    case ABID.NON_REC_DEPREC:
                        _answer = lossData.GetRounded_NonRecDeprec();
                        break;
                    case ABID.ACV_LOSS:
                        _answer = lossData.GetRounded_ACVLoss();
                        break;
                    case ABID.DEDUCT_APPLIED:
                        _answer = lossData.GetRounded_DeductApplied();
                        break;
                    // Computes the coinsurance rate required against both the RCV and ACV
                    // valuations and stores each, as a percentage, back into the loss data as the
                    // carried rate. This write is a side effect of answering the question.
                    case ABID.INSURANCE_REQUIRED:
                        var coInsPct = cDoc.CoInsurancePercent;
                        double rcvInsRate = Calculate.InsRateRequired(coInsPct, lossData.GetRounded_ValRCV(), cDoc.PolicyLimit) * 100;
                        lossData.SetRounded_RCVInsCarried(rcvInsRate);

                        double acvInsRate = Calculate.InsRateRequired(coInsPct, lossData.GetRounded_ValACV(), cDoc.PolicyLimit) * 100;
                        lossData.SetRounded_ACVInsCarried(acvInsRate);

                        // Math.Round with no mode rounds halves to even, so 79.6 becomes 80 and
                        // 82.5 becomes 82.
                        double rndedRCVInsRate = Math.Round(rcvInsRate, 0);
                        double rndedACVInsRate = Math.Round(acvInsRate, 0);

                        // Coverages applying to ACV or RCV report a single rate. Any other
                        // apply-to value reports both, for example "80 | 65" for an RCV rate of 80
                        // and an ACV rate of 65.
                        var covType = covsDoc.GetApplyTo(cDoc);
                        if (covType == CovApplyTo.ACV)
                        {
                            _answer = rndedACVInsRate.ToString();
                        }
                        else if (covType == CovApplyTo.RCV)
                        {
                            _answer = rndedRCVInsRate.ToString();
                        }
                        else
                        {
                            _answer = rndedRCVInsRate + " | " + rndedACVInsRate;
                        }
                        break;
                    case ABID.RCV_INS_REQ:
                        _answer = Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, cDoc.LossRecapData.GetRounded_ValRCV());
                        break;
                    case ABID.ACV_INS_REQ:
                        _answer = Calculate.InsRequiredAmt(cDoc.CoInsurancePercent, cDoc.LossRecapData.GetRounded_ValACV());
                        break;
                    case ABID.ADJ_LOSS_AMT:
                        _answer = lossData.GetRounded_AdjLossAmt();
                        break;
                    case ABID.POTENTIAL_SUPP_CLAIM:
                        _answer = lossData.GetRounded_PotentialSupp();
                        break;
                    case ABID.RCV_CLAIM:
                        _answer = lossData.GetRounded_RCVClaim();
                        break;
                    case ABID.ACV_CLAIM:
                        _answer = lossData.GetRounded_ACVClaim();
                        break;
                    // The total follows the coverage's apply-to setting. When it applies to BOTH,
                    // the larger claim wins: an ACV claim of 4000 and an RCV claim of 5200 give
                    // 5200, and equal claims give the RCV value.
                    case ABID.TOTAL:
                        var applyTo = covsDoc.GetApplyTo(cDoc);
                        if (applyTo == CovApplyTo.RCV)
                        {
                            _answer = lossData.GetRounded_RCVClaim();
                        }
                        else if (applyTo == CovApplyTo.ACV)
                        {
                            _answer = lossData.GetRounded_ACVClaim();
                        }
                        else if (applyTo == CovApplyTo.BOTH)
                        {
                            _answer = lossData.GetRounded_ACVClaim() > lossData.GetRounded_RCVClaim() ? lossData.GetRounded_ACVClaim() : lossData.GetRounded_RCVClaim();
                        }
                        break;
                    case ABID.VALUATION_RCV:
                        _answer = lossData.GetRounded_ValRCV();
                        break;
                    case ABID.VALUATION_ACV:
                        _answer = lossData.GetRounded_ValACV();
                        break;
                    case ABID.VALUATION_DEPR:
                        _answer = Calculate.ValuationDepreciation(lossData.GetRounded_ValRCV(), lossData.GetRounded_ValACV());
                        break;
                    case ABID.APP_Total:
                        {
                            _answer = lossData.APP_Total();
                        }
                        break;

                    case ABID.LIMIT:
                        {
                            // The call needs a set passed by reference to collect the coverages
                            // sharing this limit. Only the limit is used here, so a fresh set is
                            // built for each call and then dropped.
                            HashSet<int> covsSharingSameLimit = new HashSet<int>();
                            var limit = _estData.GetGeneralLossPolicyLimit(cDoc, ref covsSharingSameLimit);
                            _answer = limit;
                            break;
                        }

                    case ABID.LIMIT_STRING:
                        {
                            var limit = _estData.GetGeneralLossPolicyLimitString(cDoc, _estData.GetCovsSharingPolicyLimitWith(cDoc));
                            _answer = limit;
                            break;
                        }

                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Maps one statement-of-loss line item to the requested field. Unknown questions return
        /// NotHandled and leave _answer untouched.
        /// </summary>
        private ABStatus GetValueFromSOLItem(ISOLItemDoc doc)
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.DESC:
                    _answer = doc.Description;
                    break;
                case ABID.RC_DETAIL:
                    _answer = doc.RCDetail;
                    break;
                case ABID.ACV_DETAIL:
                    _answer = doc.ACVDetail;
                    break;
                case ABID.VALUE:
                    _answer = doc.Value;
                    break;
                case ABID.CLAIM:
                    _answer = doc.Claim;
                    break;
                case ABID.IS_BOLD:
                    _answer = doc.Bold;
                    break;
                case ABID.LOSS:
                    _answer = doc.Loss;
                    break;
                case ABID.LIMIT:
                    _answer = doc.PolicyLimit;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Each contact property below builds its answer object from the matching contact on first
        /// access and caches it in its backing field. Later reads return that same instance.
        /// </summary>
        public ClientAB Client
        {
            get { return _client ?? (_client = new ClientAB(_estData)); }
        }

        public ClaimRepAB ClaimRep
        {
            get
            {
                return _claimRep ??
                       (_claimRep = new ClaimRepAB(_estData.Estimate.Contacts.ClaimRep, _estData.GetGeneralDataProvider()));
            }
        }

        public ContactDocAB Claimant
        {
            get
            {
                return _claimant ??
                       (_claimant = new ContactDocAB(_estData.Estimate.Contacts.Claimant, _estData.GetGeneralDataProvider()));
            }
        }

        public EstimatorAB SalesRep
        {
            get
            {
                return _salesRep ??
                       (_salesRep = new EstimatorAB(_estData.Estimate.Contacts.SalesRep, _estData.GetGeneralDataProvider()));
            }
        }

        public EstimatorAB Estimator
        {
            get
            {
                return _estimator ??
                       (_estimator = new EstimatorAB(_estData.Estimate.Contacts.Estimator, _estData.GetGeneralDataProvider()));
            }
        }

        public CompanyAB Reference
        {
            get
            {
                return _reference ??
                       (_reference = new CompanyAB(_estData.Estimate.Contacts.Reference, _estData.GetGeneralDataProvider()));
            }
        }

        public CompanyAB Contractor
        {
            get
            {
                return _contractor ??
                       (_contractor = new CompanyAB(_estData.Estimate.Contacts.Contractor, _estData.GetGeneralDataProvider()));
            }
        }

        public PropertyContactAB Property
        {
            get
            {
                return _property ??
                       (_property = new PropertyContactAB(_estData.Estimate.Contacts.PropertyContact, _estData.GetGeneralDataProvider()));
            }
        }

        public CompanyAB Agency
        {
            get
            {
                return _agency ??
                       (_agency = new CompanyAB(_estData.Estimate.Contacts.Agency, _estData.GetGeneralDataProvider()));
            }
        }

        #region GetValueFromContacts

        /// <summary>
        /// Each method in this region passes the matching contact from the estimate, the filter and
        /// the current question to a Contact helper, which fills _answer through its out parameter
        /// and supplies the status.
        /// </summary>
        private ABStatus GetValueFromClaimRep(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromClaimRep(_estData.Estimate.Contacts.ClaimRep, filter, _question, out _answer);
        }

        private ABStatus GetValueFromClaimant(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromContact(_estData.Estimate.Contacts.Claimant, filter, _question, out _answer);
        }

        private ABStatus GetValueFromSalesRep(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromSalesRep(_estData.Estimate.Contacts.SalesRep, filter, _question, out _answer);
        }

        private ABStatus GetValueFromEstimator(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromEstimator(_estData.Estimate.Contacts.Estimator, filter, _question, out _answer);
        }

        private ABStatus GetValueFromReference(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromReference(_estData.Estimate.Contacts.Reference, filter, _question, out _answer);
        }

        private ABStatus GetValueFromContractor(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromContractor(_estData.Estimate.Contacts.Contractor, filter, _question, out _answer);
        }

        private ABStatus GetValueFromPropertyContact(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromPropertyContact(_estData.Estimate.Contacts.PropertyContact, filter, _question, out _answer);
        }

        private ABStatus GetValueFromAgency(ABSymbolTree3Doc.ABPair filter)
        {
            return Contact.GetValueFromCompany(_estData.Estimate.Contacts.Agency, filter, _question, out _answer);
        }

        #endregion

        /// <summary>
        /// Answers the prior-payment flag for the statement of loss as a whole. It is true when any
        /// coverage in the list has rounded prior payments greater than zero.
        /// </summary>
        private ABStatus GetValueFromStatementOfLoss(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next == null) //General Loss
            {
                if (QuestionID == ABID.PRIOR_PMT)
                {
                    var covsDoc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
                    // SysMath.CompareDoubles decides whether a payment counts as positive, instead
                    // of a plain > 0 test on the double.
                    _answer = covsDoc.GetList(true).FirstOrDefault(x => (SysMath.CompareDoubles(x.LossRecapData.GetRounded_PriorPayments(), 0.0) > 0)) != null;
                    return ABStatus.OK;
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Handles questions about one coverage's statement of loss. PRIOR_PMT is answered for the
        /// coverage itself, and any other question treats the filter answer as an index into the
        /// coverage's statement items.
        /// </summary>
        private ABStatus GetValueFromStatementOfLoss(ICoverageDoc cov, ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next == null) //individual item
            {
                if (QuestionID == ABID.PRIOR_PMT)
                {
                    _answer = SysMath.CompareDoubles(cov.LossRecapData.GetRounded_PriorPayments(), 0.0) > 0;
                    return ABStatus.OK;
                }
                //items with indices
                var index = filter.Answer.GetInt();
                // Only indexes from 0 to Count - 1 are looked up. With 3 items an index of 3 falls
                // through to NotHandled rather than NotFound.
                if (index > -1 && index < cov.SOLData.Items.Count) //valid index
                {
                    var item = cov.SOLData.Items.ElementAtOrDefault(index);
                    if (item == null)
                    {
                        return ABStatus.NotFound;
                    }
                    return GetValueFromSOLItem(item);
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Restored-material totals for the report come from the estimate's root group. A root
        /// group missing from the project amounts, or stored as null, gives NotFound.
        /// </summary>
        private ABStatus GetValueFromReportTotalsRestoredMaterial(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            if (!_projAmounts.GroupList.TryGetValue(_estData.Estimate.RootGroup.ID, out GroupInfo grpInfo) || grpInfo == null)
            {
                return ABStatus.NotFound;
            }
            return GetValueFromCombinedRestoredMaterial(filter, grpInfo);
        }

        /// <summary>
        /// Selects a restored-material row by position, using the filter answer as the index into
        /// the list's values. An index at or past Count gives NotFound.
        /// </summary>
        private ABStatus GetValueFromRestoredMaterial(ABSymbolTree3Doc.ABPair filter, RestoredMaterialList materials)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            int index = filter.Answer.GetInt();
            if (index >= materials.Count)
            {
                return ABStatus.NotFound;
            }
            RestoredMaterialInfo rmInfo = materials.Values[index];
            switch (QuestionID)
            {
                case ABID.DESC:
                    _answer = Translations.GetDescriptionsFromType(rmInfo.MaterialType);
                    break;
                case ABID.EXTRACTED:
                    _answer = rmInfo.QtyExtracted;
                    break;
                case ABID.RESTORED:
                    _answer = rmInfo.QtyRestored;
                    break;
                case ABID.PERCENT:
                    _answer = rmInfo.GetPercentRestored();
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Combines a restored-material row from the group's room totals with the same row from its
        /// group totals. The order matters because each lookup overwrites _answer.
        /// </summary>
        private ABStatus GetValueFromCombinedRestoredMaterial(ABSymbolTree3Doc.ABPair filter, GroupInfo grpInfo)
        {
            // When the room totals lack the row, the answer and status come from the group totals
            // alone.
            if ((GetValueFromRestoredMaterial(filter, grpInfo.RoomTotals.RestoredMaterials) != ABStatus.OK))
            {   //Not in the room totals, so use the one from the group total
                return GetValueFromRestoredMaterial(filter, grpInfo.GroupTotals.RestoredMaterials);
            }
            // The room value is saved here because the group lookup below replaces _answer.
            object roomAmnt = _answer; //Store the previous rooms total answer
            if (GetValueFromRestoredMaterial(filter, grpInfo.GroupTotals.RestoredMaterials) != ABStatus.OK)
            {   //group member was not found, just return the room total member now
                _answer = roomAmnt;
                return ABStatus.OK;
            }
            // Only numeric answers are merged. For non-numeric answers such as a description, the
            // group's value from the second lookup is kept.
            if (roomAmnt is double) //member in group was found, so add values together
            {
                // The percentage is recomputed from the summed quantities, not by adding the two
                // percentages. Room 5 of 10 restored plus group 6 of 30 restored gives 11 / 40 *
                // 100 = 27.5, and a combined extracted quantity of zero gives 0.
                if (QuestionID == ABID.PERCENT)
                {
                    int index = filter.Answer.GetInt();
                    var rowInfo = grpInfo.RoomTotals.RestoredMaterials.Values[index];
                    double totalExtracted = rowInfo.QtyExtracted;
                    double totalRestored = rowInfo.QtyRestored;
                    rowInfo = grpInfo.GroupTotals.RestoredMaterials.Values[index];
                    totalExtracted = totalExtracted + rowInfo.QtyExtracted;
                    totalRestored = totalRestored + rowInfo.QtyRestored;
                    _answer = SysMath.CompareDoubles(totalExtracted, 0.0) == 0 ? 0.0 : totalRestored / totalExtracted * 100.0;
                }
                else
                {
                    _answer = (double)_answer + (double)roomAmnt;
                }
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Answers labor burden tax questions for the component whose ID is cmpID. The filter
        /// answer names a tax, and only a final-level filter is accepted.
        /// </summary>
        private ABStatus GetValueFromLabBrdTax(int cmpID, ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            if (!_estData.Estimate.Get(cmpID, out IComponentDoc cDoc))
            {
                return ABStatus.NotFound;
            }
            var burTaxes = cDoc.BurdenTaxes;
            // With a wildcard only the rate can be answered, and it is the accumulated rate of all
            // burden taxes scaled by 100. Any other question gives WildcardNotSupported.
            if (filter.Answer.AllAnswers)
            {
                if (QuestionID == ABID.RATE)
                {
                    _answer = burTaxes.GetAccumulatedRate() * 100;
                    return ABStatus.OK;
                }
                return ABStatus.WildcardNotSupported;
            }
            if (!(filter.Answer.Answer is string))
            {
                return ABStatus.InvalidAnswerType;
            }
            string taxName = (string)filter.Answer.Answer;
            switch (QuestionID)
            {
                // The name is echoed back from the filter without checking that such a tax exists
                // on the component. Only the rate lookup can give NotFound.
                case ABID.NAME:
                    _answer = taxName;
                    break;
                case ABID.RATE:
                    if (!burTaxes.Get(taxName, out IBurdenTaxDoc burTax))
                    {
                        return ABStatus.NotFound;
                    }
                    // The single tax's Percent is returned as stored, without the scaling by 100
                    // applied to the accumulated rate above.
                    _answer = burTax.Percent;
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Answers questions about the sales tax at the position given by the filter answer. An
        /// out-of-range index gives null from ElementAtOrDefault and so NotFound.
        /// </summary>
        private ABStatus GetValueFromSalesTax(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }
            int index = Convert.ToInt32(filter.Answer.Answer);
            var salesTax = _estData.Estimate.Prm.SalesTaxes.Items.ElementAtOrDefault(index);
            if (salesTax == null)
            {
                return ABStatus.NotFound;
            }
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.NAME:
                        {
                            // Display names are translated using the embedded price list's
                            // NonEnglishBased flag, and the same translation is used by the
                            // combined name forms below.
                            var desc = Translator.SalesTaxDescToDisplay(salesTax.Type, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = desc;
                        }
                        break;
                    case ABID.BASE:
                        var type = Translator.SalesTaxBaseToDisplay(salesTax.Base, _estData.Estimate.EmbeddedPL.NonEnglishBased);
                        _answer = type;
                        break;
                    case ABID.IS_MATERIAL_ONLY:
                        _answer = salesTax.IsMaterialOnlyTax();
                        break;
                    case ABID.RATE:
                        _answer = salesTax.Rate;
                        break;
                    case ABID.TAX_ON_OP:
                        _answer = salesTax.TaxOP == TaxOPType.TaxOnOP;
                        break;
                    case ABID.OP_ON_TAX:
                        _answer = salesTax.TaxOP == TaxOPType.OPOnTax;
                        break;
                    // The label depends on both the tax/overhead order and whether margin-markup
                    // wording is in use. Taxes with neither order get the neutral label.
                    case ABID.TYPE:
                        if (salesTax.TaxOP == TaxOPType.TaxOnOP)
                        {
                            _answer = UseMarginMarkup ? RS.PLD_TAX_MM : RS.PLD_TAX_OP;
                        }
                        else if (salesTax.TaxOP == TaxOPType.OPOnTax)
                        {
                            _answer = UseMarginMarkup ? RS.PLD_MM_ON_TAX : RS.PLD_OP_TAX;
                        }
                        else
                        {
                            _answer = RS.PLD_NEITHER;
                        }
                        break;
                    // Numeric form of the tax/overhead order: 1 for tax on overhead, 2 for
                    // overhead on tax, and 0 otherwise.
                    case ABID.TAX_OP_TYPE:
                        if (salesTax.TaxOP == TaxOPType.TaxOnOP)
                        {
                            _answer = 1;
                        }
                        else if (salesTax.TaxOP == TaxOPType.OPOnTax)
                        {
                            _answer = 2;
                        }
                        else
                        {
                            _answer = 0;
                        }
                        break;
                    case ABID.RESULT:
                        _answer = salesTax.Result;
                        break;
                    case ABID.CMB_NAME_PCT:
                        _answer = RS.CMB_TAX_DESC_AND_PCT(Translator.SalesTaxDescToDisplay(salesTax.Type, _estData.Estimate.EmbeddedPL.NonEnglishBased), salesTax.Rate);
                        break;
                    case ABID.NAME_W_PERCENT:
                        // "F" formats with the current culture's default number of decimals, for
                        // example "(8.25%)" for a rate of 8.25.
                        var descR = Translator.SalesTaxDescToDisplay(salesTax.Type, _estData.Estimate.EmbeddedPL.NonEnglishBased) + " (" + salesTax.Rate.ToString("F") + "%)";
                        _answer = descR;
                        break;
                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }
            // A deeper filter level is accepted only for question ID 2310, which selects an
            // exception of this sales tax. Other deeper levels give NotHandled.
            if (next.Question.QuestionID == 2310)
            {
                return GetValueFromTaxException(next, salesTax);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers questions about one exception of a sales tax, selected by index from the filter
        /// answer. An out-of-range index gives NotFound.
        /// </summary>
        private ABStatus GetValueFromTaxException(ABSymbolTree3Doc.ABPair filter, ISalesTaxDoc tax)
        {
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            int index = filter.Answer.GetInt();
            var exception = tax.Exceptions.Items.ElementAtOrDefault(index);
            if (exception == null)
            {
                return ABStatus.NotFound;
            }
            switch (QuestionID)
            {
                case ABID.NAME:
                    _answer = exception.ExceptionName;
                    break;
                // The taxable setting and the taxable portion are returned as the integer values
                // of their enums.
                case ABID.IS_TAXABLE:
                    _answer = (int)exception.Taxable;
                    break;
                case ABID.AMOUNT:
                    _answer = exception.Amount;
                    break;
                case ABID.PORTION:
                    _answer = (int)exception.PortionTaxable;
                    break;
                case ABID.FORMATTED_DESC:
                    // Builds a readable description from the taxable setting. The conditional case
                    // adds the threshold amount and the portion that is taxed.
                    switch (exception.Taxable)
                    {
                        case TaxableType.NotTaxable:
                            _answer = RS.NOT_TAXABLE;
                            break;
                        case TaxableType.Taxable:
                            _answer = RS.PLD_TAXABLE;
                            break;
                        case TaxableType.TaxableOnlyIf:
                            _answer = GetFormattedTaxableOnlyIfAttributes(exception);
                            break;
                    }
                    break;
                default:
                    return ABStatus.NotHandled;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Formats the threshold amount as currency in the current culture. It chooses the
        /// excess-only wording when only the amount above the threshold is taxed, and the
        /// full-amount wording otherwise.
        /// </summary>
        internal static string GetFormattedTaxableOnlyIfAttributes(IExceptionDoc exception)
        {
            return RS.TAXABLE_ONLY_IF_GREATER_THAN(exception.Amount.ToString("C"), exception.PortionTaxable == PortionTaxableType.OnlyAmountInExcess ? RS.ST_EXCESS : RS.ST_FULL);
        }

        /// <summary>
        /// Answers questions about a report image chosen by its project image ID. The image must be
        /// present in the report's ID-indexed images or the result is NotFound.
        /// </summary>
        private ABStatus GetValueFromEstImage(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }
            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            int projImageID = filter.Answer.GetInt();
            //Make sure we know about this image
            if (!_reportImages.GetIDIndexedImages().TryGetValue(projImageID, out IProjImageDoc image))
            {
                return ABStatus.NotFound;
            }
            // The position is the image's zero-based index in the report's project image list.
            // Every other question is passed to the overload that takes the image itself.
            if (QuestionID == ABID.POSITION)
            {
                var info = _reportImages.ProjImages;
                _answer = info.Items.IndexOf(image);
            }
            else
            {
                return GetValueFromImage(image);
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Routes image questions by the filter's own question ID rather than the current question.
        /// IMAGE and ROOF each go to their own handler, and any other ID gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromImage(ABSymbolTree3Doc.ABPair filter)
        {
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            if (filter.Next != null)
            {
                return ABStatus.NotHandled;
            }
            switch ((ABID)filter.Question.QuestionID)
            {
                case ABID.IMAGE:
                    return GetValueFromAllImage(filter);
                case ABID.ROOF:
                    return GetValueFromRoofImage(filter);
                default:
                    return ABStatus.NotHandled;
            }
        }
    }
}
