using System;
using System.Diagnostics;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Core.Interface.ITables;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi.PaymentTracker;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;


namespace Ixrerio.Rpt.DataReports{
    /// <summary>
    /// Builds the rough draft XML export of an estimate. Each section can be left out when the
    /// restriction flag is set and either the system setting or the license for that section is
    /// off. Without the restriction flag every section is written and the system settings document
    /// is never read.
    /// </summary>
    public class GenRoughDraftXml: BaseRoughDraftXML
    {
        #region Private_Variables
        private GenericRoughDraftDoc _doc = null;
        private int _covDwellCount = 0, _covContCount = 0, _covOtherCount = 0;
        private bool _itemBDUsageCountIncremented = false;
        private readonly bool _collectUsageCounts;
        private readonly bool _restrictBasedOnSysSettings;
        private readonly SystemSettingsDoc _sysDoc;
        #endregion private_variables

        #region GenRoughDraftXml Public Methods
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="estData"></param>
        public GenRoughDraftXml([NotNull] EstData estData, bool collectUsageCounts, bool restrictBasedOnSysSettings, SystemSettingsDoc sysDoc)
            : base(estData)
        {
            // The system settings document is only used when restrictBasedOnSysSettings is true.
            // With the flag off, a null sysDoc is never read.
            _collectUsageCounts = collectUsageCounts;
            _restrictBasedOnSysSettings = restrictBasedOnSysSettings;
            _sysDoc = sysDoc;
        }//ctor


        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="projAB"></param>
        public GenRoughDraftXml([NotNull] EstData estData, ProjAB.ProjAB projAB, bool collectUsageCounts, bool restrictBasedOnSysSettings, SystemSettingsDoc sysDoc)
            : base(estData, projAB)
        {
            _collectUsageCounts = collectUsageCounts;
           _restrictBasedOnSysSettings = restrictBasedOnSysSettings;
            _sysDoc = sysDoc;
        }//ctor

        /// <summary>
        /// Builds the document and writes it to the file. The return value is the result of the
        /// save, not of the build.
        /// </summary>
        public bool Run (string fileName, bool splitRandRItems)
        {
            Run(splitRandRItems);
            return _doc.Save(fileName, false);
        }//Run

        /// <summary>
        /// Builds the whole export document. The sketch document and the accumulated amounts are
        /// loaded first, because the group, subroom and total lookups below read from them.
        /// </summary>
        public GenericRoughDraftDoc Run(bool splitRandRItems)
        {
            _estData.LoadSketchDocumentIfExists();
            InitAB();

            // A new document is made on every run, so nothing from an earlier run carries over
            // into this export.
            _doc = new GenericRoughDraftDoc();
            _doc.MajorVersion = BuildNo.MAJOR_VERSION;
            _doc.MinorVersion = BuildNo.MINOR_VERSION;
            _doc.TransactionID = _estData.XNetInfo.TransactionID;
            // The counters are fields that AddItems and SetCoverageCounts only ever increase. They
            // are reset here so that calling Run a second time on the same instance does not add
            // the new counts to the old ones.
            _covDwellCount = 0;
            _covContCount = 0;
            _covOtherCount = 0;
            
            // The sections are added in this order. The coverage and line item steps fill the
            // coverage counters that the estimate type check below depends on. The recap steps
            // only read the accumulated totals.
            AddHeaderElement();
            AddCoversheetElement();
            AddCoveragesElement();
            AddRecapTaxOP();
            AddLineItemDetailElement(splitRandRItems);
            AddRecapByRoom();
            AddRecapByCategory();
            AddPaymentTrackerData(_doc.PayTrackTotals);

            // The estimate type is worked out from coverage counts that AddItems gathers while the
            // line item detail is built, so this block must stay after AddLineItemDetailElement.
            // It is skipped along with the coversheet, because the type is written into the
            // coversheet's EstimateInfo.
            if (!_restrictBasedOnSysSettings || (_sysDoc.ProjectXMLExportCoversheet &&
                _estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportCoversheet)))
            {
                // Now set EstimateInfo's EstType
                //But first, if either one doesn't exist, check the other one
                if (_restrictBasedOnSysSettings)
                {
                    // When the line item section was left out by the restriction, AddItems never
                    // ran and the counts are still zero. SetCoverageCounts fills them from the
                    // filtered line items instead, so the type reflects the estimate and does not
                    // fall through to the default. Without the restriction the line item section
                    // is always built, so no recount is needed.
                    if (!_sysDoc.ProjectXMLExportLineItems || !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportLineItems))
                    {
                        SetCoverageCounts();
                    }
                }
                // Any item on a coverage that is neither dwelling nor contents, or items on both
                // dwelling and contents, make the estimate a consolidation. For example, 3
                // dwelling items and 1 contents item give Consolidation; 5 contents items and
                // nothing else give Contents.
                if (_covOtherCount > 0 || (_covContCount > 0 && _covDwellCount > 0))
                {
                    //BSI - "Consolidation"
                    _doc.Coversheet.EstimateInfo.EstType = RDGenEstimateInfoDoc.EstTypeEnum.Mixed;
                }
                else if (_covContCount > 0)
                {
                    //BSI - "Contents"
                    _doc.Coversheet.EstimateInfo.EstType = RDGenEstimateInfoDoc.EstTypeEnum.Contents;
                }
                else if (_covDwellCount > 0)
                {
                    //BSI - "Dwelling"
                    _doc.Coversheet.EstimateInfo.EstType = RDGenEstimateInfoDoc.EstTypeEnum.Structural;
                }
                else
                {
                    // No counted line items at all, such as an empty estimate or one where every
                    // item is filtered out, also gives Consolidation.
                    _doc.Coversheet.EstimateInfo.EstType = RDGenEstimateInfoDoc.EstTypeEnum.Mixed;
                }
            }
            // The closing statement is copied only when the feature is licensed and the text is
            // non-empty, so an unlicensed or blank statement leaves the element unset.
            if (_estData.Xm8State.IsAvailable(AvailableEnum.ClosingStatement) && _estData.Prm.ClosingStatement.Length > 0)
            {
                _doc.ClosingStatement = _estData.Prm.ClosingStatement;
            }
            // This runs last, so any section that was skipped or left unfilled above has its empty
            // children removed before the document is returned or saved.
            _doc.CleanupEmptyChildren();

            return _doc;
        }//Run

        #endregion GenRoughDraftXml Public Methods



        #region AddHeaderElement
        /// <summary>
        /// Add header info
        /// </summary>
        private void AddHeaderElement()
        {
            // The header is skipped only under the restriction, when either the setting or the
            // license is off.
            if (_restrictBasedOnSysSettings && (!_sysDoc.ProjectXMLExportHeader ||
                !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportHeader)))
            {
                return;
            }
            RDHeaderDoc rdHdr = _doc.Header;
            rdHdr.CompanyName = _estData.Prm.CompanyHeader.Name;
            // The creation date is the moment of the export, not a stored estimate date.
            rdHdr.DateCreated = new XWDateTime(true);
            rdHdr.CompanyInfo = _estData.Prm.CompanyHeader.Info;

            if (_collectUsageCounts) 
            { 
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportHeader, _estData.Xm8State.ProfileCode); 
            }
        }//AddHeaderElement

        #endregion AddHeaderElement

        #region AddCoversheetElement

        /// <summary>
        /// The coversheet element has the claim header info and info from the others coversheet pages
        /// </summary>
        private void AddCoversheetElement()
        {
            if (_restrictBasedOnSysSettings && (!_sysDoc.ProjectXMLExportCoversheet ||
                !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportCoversheet)))
            {
                return;
            }

            AdmDoc adm = _estData.Adm;
            CovLossInfoDoc lossInfo = adm.CoverageLossInfo;
            RDGenCoversheetDoc rdCoversheet = _doc.Coversheet;
            PrmDoc prm = _estData.Prm;
            ClientDoc client = _estData.Client;

            // Populate Coversheet > EstimateInfo
            RDGenEstimateInfoDoc rdEstInfo = rdCoversheet.EstimateInfo;

            rdEstInfo.EstimateName = _estData.Info.ProjCode;
            rdEstInfo.InsuredName = client.Name;
            rdEstInfo.PriceList = prm.PriceList;

            rdEstInfo.LaborEfficiency = LaborEfficienciesParam.GetLabelText(prm.LaborEfficienciesTypeValue, false, _estData.Xm8State);// LEI158574
            rdEstInfo.ClaimNumber = lossInfo.Claim;
            rdEstInfo.PolicyNumber = lossInfo.Policy;
            rdEstInfo.TypeOfLossDesc = lossInfo.TOLDesc;
            rdEstInfo.CauseOfLoss = lossInfo.CauseOfLoss;
            rdEstInfo.OtherCause = lossInfo.OtherCause;
            rdEstInfo.RoofDamageType = lossInfo.RoofDamageType;
            // An empty type of loss description falls back to the type of loss code.
            if (rdEstInfo.TypeOfLossDesc.Length == 0)
            {
                rdEstInfo.TypeOfLossDesc = lossInfo.TOLCode;
            }

            rdEstInfo.DepreciateMaterial = prm.IsDepreciateMaterial;
            rdEstInfo.DepreciateNonMaterial = prm.IsDepreciateNonMaterial;
            rdEstInfo.DepreciateRemoval = prm.IsDepreciateRemoval;
            rdEstInfo.DepreciateOandP = prm.IsDepreciateAddOns;
            rdEstInfo.DepreciateTaxes = prm.IsDepreciateTaxes;

            rdEstInfo.InspectionNotPerformed = adm.InspectionNotPerformed;
            rdEstInfo.EstimateCount = _estData.XNetInfo.EstimateCount;
            rdEstInfo.IsOnsite = adm.IsOnsite;
            rdEstInfo.IsPrintedOnsite = adm.IsPrintedOnsite;
            rdEstInfo.IsOnsitePayment = adm.IsOnsitePayment;
            rdEstInfo.EstimatedOnsite = adm.EstimatedOnsite;
            rdEstInfo.IsTotalLoss = lossInfo.IsTotalLoss;
            rdEstInfo.AdjustingFieldOffice = lossInfo.AdjustingFieldOffice;
            rdEstInfo.AltaBexImported = _estData.AuditEntries.Contains(AuditType.AltaBexImport);
            rdEstInfo.RecipientXactNetAddress = _estData.XNetInfo.RecipientAddress;
            rdEstInfo.RotationTrade = _estData.XNetInfo.RotationTrade;
            rdEstInfo.ProfileCompanyCode = _estData.XNetInfo.ProfileCompanyCode;
            rdEstInfo.OriginalTransactionID = _estData.XNetInfo.OriginalTransactionID;
            rdEstInfo.WaterLossCatType = _estData.Adm.CoverageLossInfo.WaterLossCatType;
            rdEstInfo.WaterLossClassType = _estData.Adm.CoverageLossInfo.WaterLossClassType;  

            //Back In Progress?
            if(ContainsFilledPaymentTracker())
            {
                //Yes - is next and estimate a correction?
                if (_estData.PaymentTracker.NextIsCorrection)
                {
                    rdEstInfo.BackInProgress = RDGenEstimateInfoDoc.BackInProgressEnum.Correction;
                }
                //No - set to Supplement
                else
                {
                    rdEstInfo.BackInProgress = RDGenEstimateInfoDoc.BackInProgressEnum.Supplement;
                }
            }
            //No - set to N/A
            else
            {
                rdEstInfo.BackInProgress = RDGenEstimateInfoDoc.BackInProgressEnum.NotApplicable;
            }
            //Add estimate changes
            foreach (EstChangeDoc esc in _estData.EstChanges)
            {
                RDGenEstChangesDoc escArray = rdEstInfo.EstChanges;
                RDGenEstChangeDoc newEscEle = new RDGenEstChangeDoc();
                newEscEle.Reason = esc.Reason;
                newEscEle.IsOnsite = esc.IsOnsite;
                escArray.Add(newEscEle);
            }
            rdEstInfo.UsedAerialSketch = _estData.SketchDocument.UsedAerialSketch;
            // Populate Coversheet > ContactInfo

            // Client
            foreach (AddressDoc add in client.Addresses)
            {
                RDAddressDoc address = new RDAddressDoc();
                address.CopyFrom(add);
                rdCoversheet.Addresses.Add(address);
            }
            // Phones
            ContactMethodsDoc cms = client.ContactMethods;
            // The phones are walked with a first/next cursor. The count check keeps the Phones
            // element from being created when there are no phones.
            if (cms.PhoneCount > 0)
            {
                RDPhonesDoc phones = rdCoversheet.Phones;
                PhoneDoc ph;
                if(cms.GetFirstPhone(out ph)){
                    do
                    {
                        RDPhoneDoc rdPh = new RDPhoneDoc();
                        rdPh.Type = ph.Type;
                        rdPh.Primary = ph.Primary;
                        rdPh.Phone = ph.Phone;
                        rdPh.Extension = ph.Extension;
                        phones.AddPhone(rdPh);
                    } while (cms.GetNextPhone(ref ph));
                }
            }

            // Project Contacts
            ContactsDoc contacts = _estData.Contacts;
            RDGenContactDoc contactEle = null;
            // The contacts are added under fixed role names in this order. contactEle is only an
            // out slot that each call reuses.
            rdCoversheet.Contacts.Add("ClaimRep", contacts.ClaimRep, out contactEle);
            rdCoversheet.Contacts.Add("Estimator", contacts.Estimator, out contactEle);
            rdCoversheet.Contacts.Add("Reference", contacts.Reference, out contactEle);
            rdCoversheet.Contacts.Add("Contractor", contacts.Contractor, out contactEle);

            // Populate Coversheet > Dates
            RDGenDatesDoc rdDates = rdCoversheet.Dates;

            rdDates.ZipUTCDiff = adm.ZipUTCDiff;
            rdDates.DateOfLoss = adm.DateOfLoss;
            rdDates.DateInspected = adm.DateInspected;
            rdDates.DateCompleted = adm.DateProjectCompleted;
            rdDates.DateReceived = adm.DateReceived;
            rdDates.DateEntered = adm.DateEntered;
            rdDates.DateContacted = adm.DateContacted;

            // Populate Coversheet > OpeningStatement
            rdCoversheet.OpeningStatement = RtfParser.PlainTextFromRtf(_projAB.TokenSerializer.ConvertRtfwTokensToString(prm.OpeningStatement, null));
            
            if (_collectUsageCounts) 
            { 
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportCovrSheet, _estData.Xm8State.ProfileCode); 
            }
        }//AddCoversheetElement

        private bool ContainsFilledPaymentTracker()
        {
            // A payment tracker that was never generated counts as not filled, without checking
            // for payments.
            if (!_estData.PaymentTracker.Generated)
            {
                return false;
            }
            return _estData.PaymentTracker.ACVPaymentMade();
        }

        #endregion AddCoversheetElement

        #region AddCoveragesElement

        /// <summary>
        /// Coverages are written in the order the document returns them: each coverage is followed
        /// directly by its additional coverages. The usage count runs once, and only when at least
        /// one coverage exists.
        /// </summary>
        private void AddCoveragesElement()
        {
            if (!_restrictBasedOnSysSettings || (_sysDoc.ProjectXMLExportCoverages &&
                _estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportCoverages)))
            {
                // Populate the Coverages element
                RDGenCoveragesDoc rdCoverages = _doc.Coverages;
                CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov;
                CoverageDoc addlCov = null;
                if (coverages.GetFirst(false, out cov))
                {
                    // The same walk (coverage, then its additional coverages) is repeated in the
                    // breakdowns and recaps below. This keeps coverage order the same across all
                    // sections.
                    do
                    {
                        //Populate cov header and summary totals and coinsurance
                        RDGenCoverageDoc rdCov = PopulateCovSummaryTotals(cov);

                        // Add to our list
                        rdCoverages.Add(null, rdCov);
                        int covID = cov.ID;
                        if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                        {
                            do
                            {
                                //Populate addl cov header and summary totals and coinsurance
                                RDGenCoverageDoc rdAddlCov = PopulateCovSummaryTotals(addlCov);

                                // Add to our list
                                rdCoverages.Add(null, rdAddlCov);
                            }
                            while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                        }
                    }
                    while (coverages.GetNext(false, ref cov));
                    if (_collectUsageCounts) 
                    { 
                        UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportCoverages, _estData.Xm8State.ProfileCode); 
                    }
                }//for each cov
            }
        }//AddCoveragesElement

        /// <summary>
        /// Builds one coverage entry with its header fields. When the coverage's item total rounds
        /// to 0.00, only the header is returned, with no summary, signature or maximum additional
        /// amounts.
        /// </summary>
        private RDGenCoverageDoc PopulateCovSummaryTotals([NotNull] CoverageDoc cov)
        {
            int covID = cov.ID;
            // Populate Coverage Header fields
            RDGenCoverageDoc rdCov = new RDGenCoverageDoc();
            rdCov.Deductible = cov.Deductible;
            rdCov.CoverageName = _estData.GetCovDisplayName(cov);
            rdCov.CoverageType = cov.Type;
            rdCov.CoverageID = covID;

            //Check if there are any amounts to populate
            if (SysMath.IsZero( SysMath.Round(_rt.GetItemTotalByCov(covID),2)))
            {
                return rdCov;
            }
            // Populate Coverage > Summary > Totals
            RDGenSummaryDoc rdCovSum = rdCov.Summary;
            RDGenSummaryTotalsDoc rdCovTots = rdCovSum.Totals;

            // subtotal (Net) from RT
            rdCovTots.LineItemTotal = _rt.GetItemTotalNoPWIByCov(covID);

            //We want to include this info only if labor costs are enabled and we are bsc detail mode
            LaborEfficienciesType lei = _estData.Prm.LaborEfficienciesTypeValue;
            double bscTotal = _rt.GetBSCNoPWIByCov(covID);
            // The base service charge total is written only when the labor cost model is on, the
            // labor efficiency is BaseServiceCharge, and the amount is nonzero.
            if (_estData.Prm.LaborCostModel == LCMChoice.BSC && lei == LaborEfficienciesType.BaseServiceCharge &&
                !SysMath.IsZero(bscTotal))
            {
                rdCovTots.BSCTotal = bscTotal;
            }

            // permit and fees total
            double totalPermitAndFees = _rt.GetPermitAndFeesByCov(covID);
            // The permits and fees for the coverage, and the fees note, are written only when the
            // coverage has a nonzero permits and fees amount.
            if (!SysMath.IsZero(totalPermitAndFees))
            {
                // We need to pass this so that the "for this coverage" amt will display correctly.
                rdCovTots.PermitAndFeesTotal = totalPermitAndFees;
                PopulatePermitsAndFeesInfo(rdCovTots.PermitsAndFees, covID);
                rdCovTots.FeesNote = _estData.Prm.FeesNote;
            }

            // Taxes
            PopulateSalesTaxes(rdCovTots.SalesTaxes, covID, false);
            // Subtotal
            rdCovTots.Subtotal = SysMath.Round(_rt.GetRCVWithPermitAndFeesNoPwiByCov(covID));
            // Overhead
            double totalOverhead = SysMath.Round(_rt.GetAddons1WithPermitAndFeesNoPwiAmountByCov(covID));
            if (!SysMath.IsZero(totalOverhead))
            {
                RDAddonDoc rdOver = rdCovTots.Overhead;
                rdOver.Amount = totalOverhead;
            }
            // Profit
            double totalProfit = SysMath.Round(_rt.GetAddons2WithPermitAndFeesNoPwiAmountByCov(covID));
            if (!SysMath.IsZero(totalProfit))
            {
                RDAddonDoc rdProfit = rdCovTots.Profit;
                rdProfit.Amount = totalProfit;
            }

            // Recoverable Depreciation
            rdCovTots.RCV = _rt.GetRCVWithPFAndAddonsNoPwiByCov(covID);
            // The recoverable depreciation is kept unrounded beyond two places. It also serves as
            // the test below for whether the residual amounts are written.
            double recoverableDepr = SysMath.Round(_rt.GetRecoverableDeprecWithAddonsByCov(covID), 2);

            //Bug 5358 - No longer included NonRecoverable in Recoverable
            rdCovTots.RecDepreciation = recoverableDepr;

            // - Nonrecoverable Depreciation
            rdCovTots.NonRecDepreciation = SysMath.Round(_rt.GetNonRecoverableDeprecWithAddonsByCov(covID));

            // ACV
            rdCovTots.Depreciation = SysMath.Round(_rt.GetTotalDeprecWithAddonsByCov(covID));
            rdCovTots.ACV = SysMath.Round(_rt.GetACVWithPFAndAddonsNoPwiByCov(covID));
            rdCovTots.SettlementFactor = SysMath.Round(_rt.GetFactorDeductionByCov(covID));
            // How the coverage applies decides which coinsurance and residual amounts exist. ACV
            // adds the ACV coinsurance amounts. UpTo, with nonzero recoverable depreciation, adds
            // the residual amounts.
            CovApplyTo applyTo = _rt.GetCoverageApplyTo(covID);
            //Coinsurance amounts for ACV are only included when "Apply To" is set to ACV
            if (applyTo == CovApplyTo.ACV)
            {
               //bug 4338
               rdCovTots.FullACVCoinsurance = SysMath.Round(_rt.GetCoinsuranceACVByCov(covID));
               rdCovTots.ACVCoinsurance = SysMath.Round(_rt.GetCoinsuranceACVAdjustedByCov(covID));
            }

            rdCovTots.Deductible = SysMath.Round(_rt.GetDeductAdjustedByCov(covID));
            rdCovTots.FullDeductible = SysMath.Round(_rt.GetDeductByCov(covID));
            
            rdCovTots.FullAmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsByCov(covID));
            rdCovTots.AmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsAdjByCov(covID));

            rdCovTots.FullSalvageRetention = SysMath.Round(_rt.GetSalvageInsuredByCov(covID));
            rdCovTots.SalvageRetention = SysMath.Round(_rt.GetSalvRetAdjustedByCov(covID));

            // Direct Replacement
            rdCovTots.DirectReplacement = SysMath.Round(_rt.GetRCVReplServByCov(covID));

            // Unlike the amounts around it, this amount is written without rounding.
            rdCovTots.DirectReplacementOwed = _rt.GetRCVReplServOwedByInsuredByCov(covID);

            // Adv Pmnts
            rdCovTots.PriorPayments = SysMath.Round(_rt.GetAdvancePaymentsByCov(covID));
            rdCovTots.PriorPaymentsAdjusted = SysMath.Round(_rt.GetAdvancePaymentsAdjustedByCov(covID));
            rdCovTots.NetClaim = SysMath.Round(_rt.GetNetClaimByCov(covID));

            // if cov is "up to limits", add: Residual Benefits = RCD, Full ACV Coinsurance, Full ACV Coinsurance Adjusted, 
            // Full Deductible, Full Amt over Limits, Full Salvage/Ret, Adv Pmts Residual, Net Res Claim, 
            // Actual Recoverable Depr (if recov depr exists), Net Claim if recov depreciation (or residual) was paid.
            if (applyTo == CovApplyTo.UpTo && SysMath.CompareDoubles(recoverableDepr, 0) != 0)
            {
                // Bug 28866 Allow negatives.
                rdCovTots.PriorPaymentsResidual = SysMath.Round(_rt.GetAdvancePaymentsResidualByCov(covID));
                rdCovTots.PriorPaymentsResidualAdjusted = SysMath.Round(_rt.GetAdvancePaymentsResidualAdjustedByCov(covID));
                rdCovTots.FullReplCostCoinsurance = SysMath.Round(_rt.GetCoinsuranceRCByCov(covID));
                rdCovTots.ReplCostCoinsurance = SysMath.Round(_rt.GetCoinsuranceRCAdjustedByCov(covID));
                rdCovTots.FullResidualDeductible = SysMath.Round(_rt.GetDeductFullResidualByCov(covID));
                rdCovTots.ResidualDeductible = SysMath.Round(_rt.GetDeductResidualByCov(covID));
                rdCovTots.FullResidualAmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsResidualByCov(covID));
                rdCovTots.ResidualAmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsResidualAdjByCov(covID));
                rdCovTots.ResidualSalvageRetention = SysMath.Round(_rt.GetSRResidualByCov(covID));
                rdCovTots.FullResidualSalvageRet = SysMath.Round(_rt.GetSRFullResidualByCov(covID));
                rdCovTots.ActualRecDepreciation = SysMath.Round(_rt.GetActualRecDeprecWithAddonsByCov(covID));
                rdCovTots.NetClaimIfRecovered = SysMath.Round(_rt.GetNetClaimWithRecoverableByCov(covID));
            }

            //Param used to get actuals of projected amounts in Payment Tracker
            if (_ptInfo != null)
            {
                CoverageIDList covIDs = new CoverageIDList() { covID };
                RDPayTrackCovAmounts rdCovAmts = rdCovTots.PayTrackCovAmounts;
                WorksheetAmounts wsAmounts = _ptInfo.Amounts.WSAmounts;
                rdCovAmts.EstimatedRemaining = wsAmounts.GetRCBEstRem(covIDs);
                // The estimated value is the worksheet estimate amount plus the coverage's permits
                // and fees.
                rdCovAmts.EstimatedValue = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDs) + wsAmounts.GetPermitsAndFees(covID);
                rdCovAmts.NonRecoverableDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDs);
                rdCovAmts.RecoverableDeprec = wsAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, covIDs);
                rdCovAmts.NumItemActs = wsAmounts.GetNumItemActs(covID);
                rdCovAmts.ItemsWithRemaining = wsAmounts.GetNumActsWithRemaining(covID);
                rdCovAmts.NumItemOverrides = wsAmounts.GetNumOverrideActs(covID);
                rdCovAmts.ItemOverrideAmt = wsAmounts.GetActOverrideAmt(covID);
                rdCovAmts.TotalPaid = wsAmounts.GetTotNonLOUPaid(covID);
            }
            //Bug 6018 populate cov sublimits for per cov totals
            PopulateSublimitRecap(cov, rdCovTots);

            // Signature
            RDGenSignatureDoc rdSig = rdCovTots.Signature;
            ContactDoc estimator = _estData.Contacts.Estimator;
            rdSig.Estimator = estimator.Name;
            rdSig.EstimatorTitle = estimator.Position;

            // Populate Coverage > Summary > MaxAdditionalAmounts
            PopulateMaxAddlAmounts(rdCovSum, cov);
            return rdCov;
        }//PopulateCovSummaryTotals

        /// <summary>
        /// Populates the Permits and Fees info for a summary page
        /// </summary>
        /// <param name="covID">if includes only ones for specific coverage, otherwise -1</param>
        private void PopulatePermitsAndFeesInfo([NotNull] RDGenPermitsFeesDoc rdFees, int covID)
        {
            PermitAndFeeList pfList = _projAB.ProjAmounts.PermitAndFeeList;
            PermitsFeesDoc permFees = _estData.Prm.PermitsAndFees;
            PermitFeeDoc permFee;
            if (permFees.GetFirst(out permFee))
            {
                do
                {
                    PermitOrFeeInfo pfInfo = pfList[permFee.ID];
                    if (pfInfo != null)
                    {
                        double extAmt = pfInfo.GetExtendedAmountByCoverage(covID);
                        if (!SysMath.IsZero(extAmt))
                        {
                            RDGenPermitFeeDoc rdPermFee = new RDGenPermitFeeDoc();
                            rdPermFee.Description = permFee.Description;
                            rdPermFee.Amount = extAmt;
                            rdFees.Add(rdPermFee);
                        }
                    }//if pfInfo exists
                } while (permFees.GetNext(ref permFee));
            }//if there are permits and fees defined
        }//PopulatePermitsAndFeesInfo


        /// <summary>
        /// The maximum additional amounts are written only for an additional upgrade coverage whose
        /// RCV with PWI and add-ons is nonzero. Otherwise the whole element stays empty and is
        /// removed at cleanup.
        /// </summary>
        private void PopulateMaxAddlAmounts(RDGenSummaryDoc summaryEle, CoverageDoc cov)
        {
            int covID = cov.ID;
            // If is additional upgrade cov and RCV (no pwi) == 0, don't populate summary > maxadditional (i.e. hide the whole element)
            if (!cov.IsAdditionalUpgradeCoverage || SysMath.IsZero(_rt.GetRCVWithAddonsPWIByCov(covID)))
            {
                return;
            }
            // The lineitem hits before bsc hit
            RDGenMaxAddlAmountsDoc rdMAA = summaryEle.MaxAdditionalAmounts;
            rdMAA.LineItemTotal = _rt.GetItemTotalPWIByCov(covID);
            rdMAA.BSCAdjustment = _rt.GetBSCByCov(covID);
            rdMAA.Subtotal = _rt.GetSubtotalWithAddonsOnTaxTaxesPWIByCov(covID);
            rdMAA.Overhead = _rt.GetAddons1PWIAmountByCov(covID);
            rdMAA.Profit = _rt.GetAddons2PWIAmountByCov(covID);
            rdMAA.RCV = _rt.GetRCVWithAddonsPWIByCov(covID);
            rdMAA.AmountOverLimit = _rt.GetAmountOverLimitsRCDifferenceByCov(covID);
            rdMAA.MaxAddlAmount = _rt.GetTMAAAIIPWIWithAddonsByCov(covID);

            // taxes are in this element (NOT like the normal summaries).
            // Populate the PWI sales taxes
            PopulateSalesTaxes(summaryEle.MaxAdditionalAmounts.SalesTaxes, covID, true);
        }//PopulateMaxAddlAmounts

        /// <summary>
        /// Populates the Sales Taxes for a summary page
        /// </summary>
        /// <param name="rdSalesTaxes"></param>
        /// <param name="covID"></param>
        /// <param name="pwiOnly"></param>
        private void PopulateSalesTaxes([NotNull] RDSalesTaxesDoc rdSalesTaxes, int covID, bool pwiOnly)
        {
            // Tax index x is passed as the tax ID. The rate table's per-tax amounts must therefore
            // be indexed in the same order as SalesTaxes.
            SalesTaxesDoc taxesDoc = _estData.SalesTaxes;
            int taxesCount = taxesDoc.Count;

            //the op/subtotal taxes are added first, the op and non op taxes after them
            List<RDSalesTaxDoc> orderedOPSalesTaxes = new List<RDSalesTaxDoc>();

            for (int x = 0; x < taxesCount; x++)
            {
                SalesTaxDoc taxEle = taxesDoc[x];
                string description = _estData.Translator.SalesTaxDescToDisplay(taxEle.Type);
                //Bug2489 Round so floating point noise (e.g. -0.0100000000000000401) isn't exported

                double amount = SysMath.Round(GetSalesTaxAmount(taxEle.TaxOP, covID, x, pwiOnly),2);

                // A tax is left out when it has no display description or when its amount rounds
                // to 0.00. Rounding first keeps tiny floating point leftovers from being exported
                // as entries.
                if (!string.IsNullOrEmpty(description) && !SysMath.IsZero(amount))
                {
                    //now let's assign to the proper taxtype
                    RDSalesTaxDoc sTaxDocItem = new RDSalesTaxDoc {  Description = description, Amount = amount };
                    switch (taxEle.TaxOP)
                    {
                        case SalesTaxDoc.TaxOPType.OPOnTax:
                            sTaxDocItem.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.OPOnTax;
                            rdSalesTaxes.Add(sTaxDocItem); // add OP/subtotal to XML doc here
                            break;
                        case SalesTaxDoc.TaxOPType.TaxOnOP:
                            sTaxDocItem.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.TaxOnOP;
                            orderedOPSalesTaxes.Add(sTaxDocItem); // hold the op taxes add last
                            break;
                        case SalesTaxDoc.TaxOPType.Neither:
                            sTaxDocItem.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.Neither;
                            orderedOPSalesTaxes.Add(sTaxDocItem); // hold the non op taxes add last
                            break;
                    }
                }//description or amount
            }//for

            foreach (RDSalesTaxDoc t in orderedOPSalesTaxes)
            {
                rdSalesTaxes.Add(t);
            }
        }//PopulateSalesTaxes

        /// <summary>
        /// Gets the Sales tax amount based on the options needed
        /// </summary>
        /// <param name="taxType"></param>
        /// <param name="covID"></param>
        /// <param name="taxID"></param>
        /// <param name="pwiOnly"></param>
        /// <returns></returns>
        private double GetSalesTaxAmount(SalesTaxDoc.TaxOPType taxType, int covID, int taxID, bool pwiOnly)
        {
            double amount;
            // The PWI amounts are not rounded here, while the no-PWI amount is rounded to two
            // places. The caller rounds both to two places afterwards.
            if (pwiOnly)
            {
                // for subtotal needs special case
                if (taxType == SalesTaxDoc.TaxOPType.OPOnTax)
                {
                    amount = _rt.GetSalesTaxSubtotalPWIAmountByCovByTax(covID, taxID);
                }
                else
                {
                    amount = _rt.GetSalesTaxPWIAmountByCovByTax(covID, taxID);
                }
            }
            else
            {
                amount = SysMath.Round(_rt.GetSalesTaxNoPwiAmountByCovByTax(covID, taxID),2);
            }
            return amount;
        }//GetSalesTaxAmount

        #endregion AddCoveragesElement

        #region AddLineItemDetailElement

        /// <summary>
        /// LineItemDetail
        /// </summary>
        private void AddLineItemDetailElement(bool splitRandRItems)
        {
            if (_restrictBasedOnSysSettings && (!_sysDoc.ProjectXMLExportLineItems || 
                !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportLineItems)))
            {
                return;
            }
            
            // Reset for each run so that the breakdown usage can be counted once per export.
            _itemBDUsageCountIncremented = false;
            RDGenLIDDoc rdLID = _doc.LineItemDetail;

            // Add LineItemDetail > Group (called "virtual root" in the GDRSPEC.txt file)
            GroupingDoc rootGroup = _estData.RootGroup;
            LIGenGroupDoc rdRootGroup = rdLID.Group;
            // The root group's element already exists in the document, so a null parent stops it
            // from being appended a second time.
            AddGroupElement(rootGroup, rdRootGroup, null, splitRandRItems);

            if (_collectUsageCounts)
            {
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportLineItems, _estData.Xm8State.ProfileCode);
            }

            // Bug 3059 Include the area/dimension variables
            AddAreaDimVars(rootGroup, rdRootGroup);


            // Show labor costs onlyd if labor costs are enabled
            if (_estData.Prm.LaborCostModel == LCMChoice.BSC)
            {
                AddBscItemsElement(rdLID);
            }//if bsc

            // The total excludes taxes, add-ons and PWI, and is rounded to two places.
            rdLID.Total = SysMath.Round(_rt.RCVNoTaxesNoAddonsNoPwiTotal, 2);

            rdLID.PermitAndFeesTotal = _rt.PermitAndFeesTotal;
            if (!SysMath.IsZero(rdLID.PermitAndFeesTotal))
            {
                // The line item detail lists permits and fees across all coverages (covID -1).
                PopulatePermitsAndFeesInfo(rdLID.PermitsAndFees, -1);
            }

            // CoverageBreakdown (removed lic for task 12289)
            if ((!_restrictBasedOnSysSettings || (_sysDoc.ProjectXMLExportCoverages && 
                _estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportCoverages))) && _estData.NumberOfCoverages > 1)
            {
                LICovBrkDownDoc covBrkDwnEle = rdLID.BreakDown;
                // Both grand totals are stored already rounded. The per-coverage percentages are
                // then worked out from the same rounded values that are exported.
                covBrkDwnEle.Total = SysMath.Round(_rt.ItemTotal, 2);
                covBrkDwnEle.GrandTotal = SysMath.Round(_rt.ACVWithPFAndAddonsTotal, 2);

                CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov;
                CoverageDoc addlCov = null;

                if (coverages.GetFirst(false, out cov))
                {
                    do
                    {
                        AddLineItemCovEle(covBrkDwnEle, cov);
                        int covID = cov.ID;
                        if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                        {
                            do
                            {
                                AddLineItemCovEle(covBrkDwnEle, addlCov);
                            }
                            while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                        }
                    }
                    while (coverages.GetNext(false, ref cov));
                }//for each cov
            }//multiple covs
        }//AddLineItemDetailElement

        /// <summary>
        /// Add Line item detail for BSC items
        /// </summary>
        /// <param name="lidEle"></param>
        private void AddBscItemsElement(RDGenLIDDoc lidEle)
        {
            // Only labor division components ("L") are listed. Every such component is appended,
            // but only those with a positive amount or a changed quantity get amounts, hours and a
            // coverage split.
            int numCoverages = _estData.NumberOfCoverages;
            LIBSCItemsDoc bscEle = lidEle.BSCItems;
            ComponentList components = _projAB.ProjAmounts.ComponentList;
            int count = components.Count;
            ComponentDoc comp = null;
            CoverageDoc addlCov = null;
            for (int i = 0; i < count; i++)
            {
                ComponentInfo compInfo = components.Values[i];
                if(_estData.Get(compInfo.CmpID, out comp) && comp.Div == "L")
                {
                    double amt = compInfo.GetBscAmt(_projAB.ProjAmounts.Settings);
                    GenLIBSCItemDoc bscItem = new GenLIBSCItemDoc();
                    bscItem.TradeCode = comp.Code;
                    bscItem.Description = comp.Desc;
                    bool bscApplies = comp.BscApplies;
                    // Normal labor efficiency on the component means the base service charge is
                    // factored into its items.
                    bool factoredIn = comp.LaborEfficiency == LaborEfficienciesType.Normal;
                    //Takeoff isn't supported, obviously
                    if (_estData.Prm.LaborEfficienciesTypeValue != LaborEfficienciesType.Takeoff)
                    {
                        if (bscApplies)
                        {
                            if (factoredIn)
                            {
                                bscItem.AppliesType = GenLIBSCItemDoc.BSCAppliesType.FactoredIn;
                            }
                            else
                            {
                                bscItem.AppliesType = GenLIBSCItemDoc.BSCAppliesType.Yes;
                            }
                        }//if bsc applies
                        else
                        {
                            bscItem.AppliesType = GenLIBSCItemDoc.BSCAppliesType.No;
                        }//else bsc does NOT apply
                    }
                    else
                    {
                        bscItem.AppliesType = GenLIBSCItemDoc.BSCAppliesType.NotApplicable;
                    }//else bsc not supported

                    // Only populate entries with an amount
                    if (amt > 0 || comp.BscQtyModified)
                    {
                        bscItem.Amount = SysMath.Round(amt, 2);
                        bscItem.LaborHours = comp.BscQty;
                        bscItem.QtyChanged = comp.BscQtyModified;

                        //Bug 4930
                        //If the component isOP, but at least one of the line items that it is bsc factored in isn't taxable, 
                        //we don't want to check is non op only, we want to check the line items instead
                        bscItem.IsNonOP = !compInfo.BscIsOP;
                        // A component counts as exempt only when none of the items it is factored
                        // into are taxable.
                        bscItem.IsExempt = !compInfo.AtLeastOneItemTaxable;

                        // If only 1 coverage, no need for coveragebreakdown
                        if (numCoverages > 1)
                        {
                            RDCovInfoDoc covBreakDwn = bscItem.CoverageInfo;
                            CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
                            CoverageDoc cov;
                            if (coverages.GetFirst(false, out cov))
                            {
                                do
                                {
                                    AddBscCovEle(compInfo, amt, cov, covBreakDwn);
                                    int covID = cov.ID;
                                    if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                                    {
                                        do
                                        {
                                            AddBscCovEle(compInfo, amt, addlCov, covBreakDwn);
                                        }
                                        while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                                    }
                                }
                                while (coverages.GetNext(false, ref cov));
                            }
                        } //if more than 1 cov
                    } //amt > 0
                    bscEle.Append(bscItem);
                }
            }//for each comp


            // The base service charge total comes from the rate table, not from the amounts listed
            // above.
            bscEle.BSCTotal = SysMath.Round(_rt.BSCTotal, 2);
        }//AddBscItemsElement

        /// <summary>
        /// Add the line item detail coverage breakdown info
        /// </summary>
        /// <param name="covBrkDwnEle"></param>
        /// <param name="coverage"></param>
        private void AddLineItemCovEle(LICovBrkDownDoc covBrkDwnEle, CoverageDoc coverage)
        {
            int covID = coverage.ID;
            RDCovAmountsDoc rdCov = new RDCovAmountsDoc();
            rdCov.Description = _estData.GetCovDisplayName(coverage);
            rdCov.Total = SysMath.Round(_rt.GetItemTotalByCov(covID), 2);
            // A zero total leaves the percentage unset instead of dividing by zero. For example,
            // 250 of 1000 gives 25.00.
            if (SysMath.CompareDoubles(covBrkDwnEle.Total, 0) != 0)
            {
                rdCov.TotalPCT = SysMath.Round(rdCov.Total / covBrkDwnEle.Total * 100, 2);
            }
            rdCov.GrandTotal = SysMath.Round(_rt.GetACVWithPFAndAddonsByCov(covID), 2);
            if (SysMath.CompareDoubles(covBrkDwnEle.GrandTotal, 0) != 0)
            {
                rdCov.GrandTotalPCT = SysMath.Round(rdCov.GrandTotal / covBrkDwnEle.GrandTotal * 100, 2);
            }
            covBrkDwnEle.Add(null, rdCov);
        }//AddLineItemCovEle
        /// <summary>
        /// Add to the BSC element each coverage and the amount....
        /// </summary>
        /// <param name="compInfo">used to get the amt</param>
        /// <param name="amt">the main amt</param>
        /// <param name="coverage">the cov to add als this is how to get the amt of the cov</param>
        /// <param name="covInfoEle">witch is the element to add the child to</param>
        private void AddBscCovEle(ComponentInfo compInfo, double amt, CoverageDoc coverage, RDCovInfoDoc covInfoEle)
        {
            int covID = coverage.ID;
            double covAmt = compInfo.GetBscAmt(covID, _projAB.ProjAmounts.Settings);
            // Only populate positive covered pmts
            if (covAmt > 0)
            {
                // The rate is this coverage's share of the component amount, as a percentage. For
                // example, 30 of 120 gives 25. Only positive coverage amounts and rates are
                // written.
                double rate = SysMath.Round(covAmt / amt * 100);
                if (rate > 0)
                {
                    RDCovAmtDoc rdBscCov = new RDCovAmtDoc();
                    rdBscCov.Name = _estData.GetCovDisplayName(coverage);
                    rdBscCov.Rate = rate;
                    rdBscCov.Amount = SysMath.Round(covAmt, 2);
                    covInfoEle.Add(null, rdBscCov);
                }//rate > 0
            }//covAmt > 0
        }//AddBscCovEle


        /// <summary>
        /// Walks one level of sibling groups and recurses into their children. An element is
        /// appended to its parent before it is filled in, so children appear in sibling order. The
        /// root call passes a null parent because the root element already belongs to the document.
        /// </summary>
        private void AddGroupElement(GroupingDoc grp, LIGenGroupDoc grpToAdd, LIGenGroupDoc parent, bool splitRandRItems)
        {
            GroupingDoc firstChild = null;
            do
            {
                // A group with nothing accumulated gets a fresh element that is never appended,
                // and its children are not visited. Inside a do-while loop, continue still moves
                // on to the next sibling through the loop condition.
                if (!WasAccumed(grp.ID))
                {
                    grpToAdd = new LIGenGroupDoc();
                    continue;
                }
                if (parent != null)
                {
                    parent.Append(grpToAdd);
                }
                // A group with no children is a room. It gets its subrooms and its items, and its
                // total is set from its own items. A group with children gets a description, its
                // own items without a total, its children, and then totals over the whole subtree
                // ("*").
                if (!_projAB.LaborMinimumVirtualizor.GetFirstChild(grp, out firstChild))
                {
                    AddSubrooms(grpToAdd, grp);
                    AddItems(grpToAdd, grp.ID, grp.Items, true, splitRandRItems);
                }
                else
                {
                    grpToAdd.Description = GetGroupingDescription(grp);

                    AddItems(grpToAdd, grp.ID, grp.Items, false, splitRandRItems);

                    LIGenGroupDoc childEle = new LIGenGroupDoc();
                    // The totals below are read after the recursion, but they come from the
                    // accumulated amounts, not from the child elements. Moving this line would
                    // therefore change only the element order, not the totals.
                    AddGroupElement(firstChild, childEle, grpToAdd, splitRandRItems);
                    grpToAdd.Total = GetGroupingRcvSubtotal(grp.ID, "*", -1, false);
                    grpToAdd.AcvTotal = GetGroupingAcvTotal(grp.ID, "*", -1, false);
                    grpToAdd.RcvTotal = GetGroupingRcvTotal(grp.ID, "*", -1, false);
                    grpToAdd.DeprTotal = GetGroupingDeprTotal(grp.ID, "*", -1, false);
                    grpToAdd.Addons = GetGroupingAddons(grp.ID, "*", -1, ABID.Item_s_PRICE, false);
                    grpToAdd.Tax = GetGroupingTaxes(grp.ID, "*", -1, ABID.Item_s_PRICE, false);
                }
                // The current element has now been appended or written into, so every sibling
                // needs a new element of its own.
                grpToAdd = new LIGenGroupDoc();
            } while (_projAB.LaborMinimumVirtualizor.GetNextSibling(grp, out grp));
        }//AddGroupElement


        /// <summary>
        /// Sketch-sourced rooms take their subrooms from the sketch when the dimensions can be
        /// read. If not, or for estimate-sourced rooms, they fall back to the estimate's own
        /// subroom dimensions.
        /// </summary>
        private void AddSubrooms(LIGenGroupDoc grpEle, GroupingDoc grp)
        {

            // Add subroom(s).
            //We want the Sketch subrooms to match the sketch, but the estimate subrooms to be updated correctly per Bug 15058
            if (grp.Source == GroupingSource.Sketch)
            {
                GroupingElement gEle = new GroupingElement();

                _estData.SketchHost.ExtractElement(grp.ID, ref gEle);
                if (_estData.SketchDocument.GetDimensions(gEle))
                {
                    int srCount = gEle.Dimensions.Subrooms.Count;
                    for (int i = 0; i < srCount; i++)
                    {
                        AddSketchSubroom(grpEle, grp, gEle.Dimensions.Subrooms[i], i);
                    }//for each sr
                    // The return stops the estimate subrooms from also being added for a sketch
                    // room.
                    return;
                }//if extract went ok
            }//if source is sketch
            int estSRCount = grp.Dim.Count;
            for (int i = 0; i < estSRCount; i++)
            {
                AddEstSubroom(grpEle, grp, i, estSRCount - 1);
            }//for each est sr
        }//AddSubrooms

        /// <summary>
        /// Sketch subrooms have names like "a1" 'a' is prefix and "1" is num
        /// </summary>
        /// <param name="grpEle"></param>
        /// <param name="grp"></param>
        /// <param name="sketchSubroom"></param>
        /// <param name="srNum"></param>
        private void AddSketchSubroom(LIGenGroupDoc grpEle, GroupingDoc grp, GroupingElement sketchSubroom, int srNum)
        {

            // Subroom 0 is the room itself and takes the room description, while other subrooms
            // use their sketch code. The default room name is exported as an empty description.
            string subroomDesc = srNum == 0 ? _estData.GetSubroom0Desc(grp.ID) : sketchSubroom.Code;
            if (subroomDesc == DEFAULT_ROOM_NAME)
            {
                subroomDesc = "";
            }

            // Subroom 0 fills in the room element itself. Only later subrooms become entries in
            // the Subrooms list, numbered by their sketch index.
            if (srNum == 0)
            {
                grpEle.Description = subroomDesc;
                LIGenRoomInfoDoc roomInfo = grpEle.RoomInfo;
                string pCeilHeight = sketchSubroom.Dimensions.PrintableCeilingHeight;
                if (pCeilHeight != null) 
                { 
                    roomInfo.SketchCeiling = pCeilHeight; 
                }
                AddSketchMissingWalls(grpEle, sketchSubroom.Dimensions, _estData.Info.IsMetric);
                LIRoomDimVarsDoc roomDimVars = grpEle.RoomDimVariables;
                // Each sketch subroom gets its own dimension variables read from the sketch,
                // unlike estimate subrooms, where the room totals are written once.
                AddSketchDimVars(roomDimVars, sketchSubroom.Dimensions);
            }//first subroom
            else
            {
                LISubroomsDoc subrooms = grpEle.Subrooms;
                LIGenSubroomDoc subroom = new LIGenSubroomDoc();
                subroom.SubroomNumber = srNum;
                subroom.Description = subroomDesc;
                string pCeilHeight = sketchSubroom.Dimensions.PrintableCeilingHeight;
                if (pCeilHeight != null) 
                { 
                    subroom.SketchCeiling = pCeilHeight; 
                }
                AddSketchMissingWalls(subroom, sketchSubroom.Dimensions, _estData.Info.IsMetric);

                LIRoomDimVarsDoc roomDimVars = subroom.RoomDimVariables;
                AddSketchDimVars(roomDimVars, sketchSubroom.Dimensions);

                subrooms.Append(subroom);
            }//other subrooms
        }//AddSketchSubroom
        /// <summary>
        /// _Common Properties matching:_ "Roof sketch area", "Roof area in squares", "Roof perimeter", "Roof ridge", "Roof hip" SKU Checker: "SF", "SQ", "P", "R", "HIP"
        /// properties SETS
        /// </summary>
        /// <param name="dvEle"></param>
        /// <param name="skDimEle"></param>
        private static void AddSketchDimVars(LIRoomDimVarsDoc dvEle, DimensionsElement skDimEle)
        {
            // The values are read from the sketch variables by code. Each is rounded to two
            // places.
            SketchVars skVars = skDimEle.Variables;
            //set area sq ft of walls
            dvEle.SFWalls = SysMath.Round(skVars["W"], 2);
            //set area sq ft of ceiling
            dvEle.SFCeiling = SysMath.Round(skVars["C"], 2);
            //set area sq ft of walls and ceilings
            dvEle.SFWallsCeiling = SysMath.Round(skVars["WC"], 2);
            //set area sq ft of floor
            dvEle.SFFloor = SysMath.Round(skVars["F"], 2);
            //set area of floor in sq yds
            dvEle.SYFloor = SysMath.Round(skVars["SY"], 2);
            //set linear ft of floor perimeter
            dvEle.LFFloorPermimeter = SysMath.Round(skVars["PF"], 2);
            //set linear ft of long wall
            dvEle.LFLongWall = SysMath.Round(skVars["LW"], 2);
            //set linear ft of short wall
            dvEle.LFShortWall = SysMath.Round(skVars["SW"], 2);
            //set linear ft of ceiling perimeter
            dvEle.LFCeilingPerim = SysMath.Round(skVars["PC"], 2);
            // sketch Roof area (sq ft)
            dvEle.SFSketchRoof = SysMath.Round(skVars["SF"], 2);
            // sketch Roof Squares (100s sq ft)
            dvEle.SketchRoofSquares = SysMath.Round(skVars["SQ"], 2);
            // sketch roof Perimeter 
            dvEle.LFSketchRoofPerimeter = SysMath.Round(skVars["P"], 2);
            // sketch roof Ridge
            dvEle.LFSketchRoofRidge = SysMath.Round(skVars["R"], 2);
            // sketch roof Hip
            dvEle.LFSketchRoofHip = SysMath.Round(skVars["HIP"], 2);

        }//AddSketchDimVars

        /// <summary>
        /// _Common Properties matching:_ "Area of Walls" , "Area of Ceiling" , "Area of Walls & Ceiling" , "Area of floor" , "Area of Flooring" , "Linear Ft of Floor Perimeter", 
        /// "Linear Ft of Long Wall" , "Linear Ft of Short Wall" , "Linear Ft of Ceiling Perimeter" SKU Checker: "W", "C", "WC", "F", "SYF", "PF", "LW", "SW", "PC"
        /// </summary>
        /// <param name="dvEle"></param>
        /// <param name="grpInfo"></param>
        /// <param name="isSketch"></param>
        private void AddEstDimVars(LIRoomDimVarsDoc dvEle, GroupInfo grpInfo, bool isSketch)
        {
            // The values come from the accumulated room totals, not from a single subroom.
            Ixrerio.Busi.ProjAccum.DimVars dimVars = grpInfo.RoomTotals.DimVars;
            //set area sq ft of walls
            dvEle.SFWalls = SysMath.Round(dimVars.W, 2);
            //set area sq ft of ceiling
            dvEle.SFCeiling = SysMath.Round(dimVars.C, 2);
            //set area sq ft of walls and ceilings
            dvEle.SFWallsCeiling = SysMath.Round(dimVars.WC, 2);
            //set area sq ft of floor
            dvEle.SFFloor = SysMath.Round(dimVars.F, 2);
            //set area of floor in sq yds
            dvEle.SYFloor = SysMath.Round(dimVars.SY, 2);
            //set linear ft of floor perimeter
            dvEle.LFFloorPermimeter = SysMath.Round(dimVars.PF, 2);
            //set linear ft of long wall
            dvEle.LFLongWall = SysMath.Round(dimVars.LW, 2);
            //set linear ft of short wall
            dvEle.LFShortWall = SysMath.Round(dimVars.SW, 2);
            //set linear ft of ceiling perimeter
            dvEle.LFCeilingPerim = SysMath.Round(dimVars.PC, 2);
            //if sketch group get extra sketchvars
            if (isSketch)
            {
                // sketch Roof area (sq ft)
                dvEle.SFSketchRoof = SysMath.Round(_estData.GetSketchVariableForGroup(grpInfo.ID, "SF", false, true), 2);
                // sketch Roof Squares (100s sq ft)
                dvEle.SketchRoofSquares = SysMath.Round(_estData.GetSketchVariableForGroup(grpInfo.ID, "SQ", false, true), 2);
                // sketch roof Perimeter 
                dvEle.LFSketchRoofPerimeter = SysMath.Round(_estData.GetSketchVariableForGroup(grpInfo.ID, "P", false, true), 2);
                // sketch roof Ridge
                dvEle.LFSketchRoofRidge = SysMath.Round(_estData.GetSketchVariableForGroup(grpInfo.ID, "R", false, true), 2);
                // sketch roof Hip
                dvEle.LFSketchRoofHip = SysMath.Round(_estData.GetSketchVariableForGroup(grpInfo.ID, "HIP", false, true), 2);
            }
        }//AddEstDimVars

        private void AddEstSubroom(LIGenGroupDoc grpEle, GroupingDoc grp, int srNum, int lastSrNum)
        {

            // subroom may be null. In that case the shape defaults to CustomW, the dimension
            // string is empty, and no missing walls are added.
            DimSubroomDoc subroom = grp.Dim[srNum];
            // Subroom 0 takes the room description through the virtualizor, while other subrooms
            // use their own name. The default room name becomes empty.
            string subroomName = srNum == 0 ? _projAB.LaborMinimumVirtualizor.GetSubroom0Desc(grp.ID) : (subroom == null ? "" : subroom.Name);



            if (subroomName == DEFAULT_ROOM_NAME)
            {
                subroomName = "";
            }
            SubroomTypeEnum subroomTypeEnum = subroom == null ? SubroomTypeEnum.CustomW : subroom.Type;
            string pSubroomDimension = subroom == null ? "" : subroom.PrintableDimensions;
            if (srNum == 0)
            {
                grpEle.Description = subroomName;
                LIGenRoomInfoDoc roomInfo = grpEle.RoomInfo;
                roomInfo.Shape = subroomTypeEnum;
                roomInfo.DimensionString = pSubroomDimension;
                AddMissingWalls(grpEle, subroom, _estData.Info.IsMetric);
            }
            else
            {
                LISubroomsDoc subrooms = grpEle.Subrooms;
                LISubroomDoc srEle = new LISubroomDoc();
                srEle.SubroomNumber = srNum;
                srEle.Description = subroomName;
                srEle.Shape = subroomTypeEnum;
                srEle.DimensionString = pSubroomDimension;

                AddMissingWalls(srEle, subroom, _estData.Info.IsMetric);
                subrooms.Append(srEle);
            }

            // Bug 7780 - we need to do this if statement after adding the subrooms to make sure that the order of the room is kept
            if (srNum == lastSrNum)
            {
                //set roomdims variables
                LIRoomDimVarsDoc roomDimVars = grpEle.RoomDimVariables;
                GroupInfo meInfo = _projAB.ProjAmounts.GroupList[grp.ID];
                AddEstDimVars(roomDimVars, meInfo, (grp.Source == GroupingSource.Sketch));
            }
        }//AddEstSubroom

        private static void AddMissingWalls(IMissWallsParentDoc parentDoc, DimSubroomDoc subroom,
            bool isMetric)
        {
            if (subroom == null)
            {
                return;
            }
            DimMissingWallsDoc missWalls = subroom.MissingWalls;
            DimMissingWallDoc missWall;
            if (missWalls.GetFirst(out missWall))
            {
                LIMissWallsDoc newMissArray = parentDoc.MissingWalls;
                do
                {
                    LIMissWallDoc newMissWall = new LIMissWallDoc();
                    newMissWall.Quantity = missWall.Qty;
                    newMissWall.DimensionString = missWall.GetDimensionString(isMetric);
                    // Exterior openings are written as "E". Otherwise the number of the space the
                    // wall opens into is written as text.
                    newMissWall.OpensInto = missWall.OpensIntoExterior ? "E" : Convert.ToString(missWall.OpensInto);
                    newMissWall.Type = missWall.OpensToText;
                    newMissArray.Append(newMissWall);
                } while (missWalls.GetNext(ref missWall));
            }
        }//AddMissingWalls

        private static void AddSketchMissingWalls(IMissWallsParentDoc parentDoc, DimensionsElement skDimEle, bool isMetric)
        {
            // A null sketch dimension, or one with no missing walls, adds nothing.
            if (skDimEle == null || skDimEle.MissingWallCount == 0)
            {
                return;
            }

            LIMissWallsDoc newMissArray = parentDoc.MissingWalls;
            for (int i = 0; i < skDimEle.MissingWallCount; i++)
            {
                MissingWallElement skMissWall = skDimEle.GetMissingWall(i);
                LIMissWallDoc newMissWall = new LIMissWallDoc();
                // Each sketch missing wall is exported as a separate entry with quantity 1.
                newMissWall.Quantity = 1;

                // Metric dimensions are joined with "X" and no spaces, while imperial ones use " X
                // ". A consumer parsing the string must accept both forms.
                if (isMetric)
                {
                    newMissWall.DimensionString = SysConvert.MetersToMetricString(DimUtil.FromSKU(skMissWall.Length,true)) 
                        + "X" + SysConvert.MetersToMetricString(DimUtil.FromSKU(skMissWall.Height,true));
                }
                else
                {
                    newMissWall.DimensionString = SysConvert.FeetToString(DimUtil.FromSKU(skMissWall.Length,false)) 
                        + " X " + SysConvert.FeetToString(DimUtil.FromSKU(skMissWall.Height,false));
                }
                newMissWall.OpensInto = skMissWall.OpensIntoExterior ? "E" : Convert.ToString(skMissWall.OpensInto);
                string type;
                // Both flags give "Goes to Floor/Ceiling", and neither flag gives "Goes to neither
                // Floor/Ceiling".
                if (skMissWall.OpensToCeil && skMissWall.OpensToFloor)
                {
                    type = "Goes to Floor/Ceiling";
                }
                else if (skMissWall.OpensToFloor)
                {
                    type = "Goes to Floor";
                }
                else if (skMissWall.OpensToCeil)
                {
                    type = "Goes to Ceiling";
                }
                else
                {
                    type = "Goes to neither Floor/Ceiling";
                }
                newMissWall.Type = type;
                newMissArray.Append(newMissWall);
            }//for each missing wall
        }//AddSketchMissingWalls

        /// <summary>
        /// This will add the items to the LineItemDetail
        /// </summary>
        /// <param name="grpEle">the LineItemDetail element to have new element added to it</param>
        /// <param name="grpID"></param>
        /// <param name="items">the items need </param>
        /// <param name="printTotal"></param>
        /// <param name="splitRandRItems"></param>
        private void AddItems(LIGroupDoc grpEle, int grpID, ItemsDoc items, bool printTotal, bool splitRandRItems)
        {
            //added first item as a test to make sure there was at least 1 item
            ItemDoc firstItem;
            // A group with no items adds no Items element and sets none of the item-based totals.
            if (!items.GetFirst(out firstItem))
            {
                return; // nothing to do
            }
            LIItemsDoc lidItems = grpEle.Items;


            //Loop var
            ItemDoc item = firstItem;
            TransferItemDoc trItem = null;
            bool randItem = false;
            // determines if item is in filter at all
            bool minus = false;
            bool plus = false;
            bool calcField = false;
            // Each item is reloaded as a transfer item with its notes and sketch-driven
            // description changes. Items that fail to load are skipped without notice.
            do
            {//for each item,... file AddItemElements
                if (_projAB.LaborMinimumVirtualizor.GetTransferItem(item, ItemFlags.LinFill, out trItem))
                {
                    switch (trItem.Type)
                    {
                        // Line items
                        case Jalterel.Core.Project.TransferItemType.Item:
                            // IsItemInFilter also sets minus and plus. For a remove-and-replace
                            // item ("&"), these say which half or halves pass the filter, and the
                            // two blocks below depend on them.
                            if (!_projAB.ProjAmounts.IsItemInFilter(trItem, out minus, out plus, out calcField))
                            {
                                break;
                            }
                            // An item is counted once per coverage type before any split, so a
                            // remove-and-replace item adds one count and not two.
                            IncrementCoverageTypeCount(trItem.CoverageBaseType);
                            randItem = false;
                            bool isRorI = trItem.Act == "&";
                            if (isRorI)
                            {
                                // The remove half is written when the filter passes it. When
                                // splitting, it is also written unless only the replace half
                                // passed. Split halves get the line number suffixes "a" (remove)
                                // and "b" (replace). Without splitting, each written half keeps
                                // the plain line number.
                                if (minus || (splitRandRItems && !plus))
                                // if not splitting the item should be included if plus is false, if splitting only the ones that return true should exit
                                {
                                    // randItem is set before the reload. If the reload of a half
                                    // fails, that half is missing, and the unsplit item is not
                                    // written in its place either.
                                    randItem = true;
                                    trItem = TransferItemDoc.Create();
                                    if (trItem.GetFromLinObj(_estData, item.ID, "-") == ErrorStatus.Success)
                                    {
                                        string suffix =splitRandRItems ?  "a" : "";
                                        AddItem(lidItems, trItem, grpID, suffix);
                                    }
                                }
                            }
                            if (isRorI)
                            {
                                if (plus || (splitRandRItems && !minus))
                                {
                                    randItem = true;
                                    trItem = TransferItemDoc.Create();
                                    if (trItem.GetFromLinObj(_estData, item.ID, "+") == ErrorStatus.Success)
                                    {
                                        string suffix = splitRandRItems ? "b" : "";
                                        AddItem(lidItems, trItem, grpID, suffix);
                                    }
                                }
                            }
                            // This branch writes ordinary items. It also writes a
                            // remove-and-replace item when neither half was selected above.
                            if (!randItem)
                            {
                                AddItem(lidItems, trItem, grpID, "");
                            }

                            break;
                        // Text Items.
                        //Bug 5837 Bug 15515 - we don't want to include pad item notes in any exports
                        // Bug 20580: We do want pad item notes UNLESS this export is being used in order to create
                        // a payment tracker.  So, when is the ItemAutoCreated flag set to "PAD_ITME"?  It looks like this is NEVER
                        // set in normal core code.  It's only ever set for our notes that we add to the mix if the Restrict flag is set to
                        // false (i.e. if this is being done for a PT).  If the Restrict Flag is set to true, this will never be set (it would
                        // have to be deliberately set, which we don't do).
                        case Jalterel.Core.Project.TransferItemType.Note:
                            // Notes auto-created as pad items are left out of the export. All
                            // other notes go through token expansion, then RTF-to-plain-text
                            // conversion, then expansion of the percentage expressions against the
                            // owning item.
                            if (item.ItemAutoCreated != ItemAutoCreatedType.PadItem)
                            {
                                
                                //Bug 26544: We want this Bold/italicized/underlined stylistic info, so serialize it to an Rtf BUT THEN remove all those paragraph, etc. 
                                LIItemDoc newItemText = new LIItemDoc { Type = "N" };
                                string noteStr = RtfParser.PlainTextFromRtf(_projAB.TokenSerializer.ConvertRtfwTokensToString(trItem.ItemNote.Text, null));
                                //Handle (QL(PCT) and V(PCT) expressions
                                newItemText.Note = _estData.ExpandNote(noteStr, item);
                                lidItems.Append(newItemText);
                            }
                            break;
                    }
                }//if CreateAndLoadTransferItem
            } while (items.GetNext(ref item));

            // The group totals come from the accumulated amounts for the group (ABID.ITEM_TOTAL),
            // not from summing the elements written above. Filtered-out items therefore still
            // count wherever the accumulation included them.
            double itemSubtotal = GetGroupingRcvSubtotal(grpID, ABID.ITEM_TOTAL, -1, false);
            lidItems.LineItemsTotal = itemSubtotal;
            if (printTotal)
            {
                grpEle.Total = itemSubtotal;
            }
            // Only full group elements carry the ACV, RCV, depreciation, add-on and tax totals.
            // Subroom-level groups get only the items total.
            LIGenGroupDoc origGrpEle = grpEle as LIGenGroupDoc;
            if (origGrpEle != null)
            {
                origGrpEle.AcvTotal = GetGroupingAcvTotal(grpID, ABID.ITEM_TOTAL, -1, false);
                origGrpEle.RcvTotal = GetGroupingRcvTotal(grpID, ABID.ITEM_TOTAL, -1, false);
                origGrpEle.DeprTotal = GetGroupingDeprTotal(grpID, ABID.ITEM_TOTAL, -1, false);
                origGrpEle.Addons = GetGroupingAddons(grpID, ABID.ITEM_TOTAL, -1, ABID.Item_s_PRICE, false);
                //taxes are unique because they need to account for calcfield ones as well
                origGrpEle.Tax = GetGroupingTaxes(grpID, ABID.ITEM_TOTAL, -1, ABID.Item_s_PRICE, false);
            }
        }//AddItems


        
        private void AddItem(LIItemsDoc itemsEle, TransferItemDoc trItem, int grpID, string lineNumSuffix)
        {
            LIGenItemDoc itemEle = new LIGenItemDoc {Type = "I"};
            AddItemAttributes(itemEle, trItem, grpID, lineNumSuffix);
            itemsEle.Append(itemEle);
        }//AddItem

        /// <summary>
        /// Populates the attributes of a line item element. If the item has a price note, only the
        /// descriptive attributes and the note are set. The line item breakdown (labor, material,
        /// equipment and the per activity amounts) is only included when it is enabled.
        /// </summary>
        /// <param name="itemEle"></param>
        /// <param name="trItem"></param>
        /// <param name="grpID"></param>
        /// <param name="lineNumSuffix"></param>
        private void AddItemAttributes([NotNull] LIGenItemDoc itemEle, [NotNull] TransferItemDoc trItem, int grpID, string lineNumSuffix)
        {
            // Set to true when the breakdown may be written: either there is no restriction, or
            // both the setting and the license allow it. Despite its name, it does not mean that a
            // restriction applies.
            bool restrictBasedOnSysSettingsAndLineItemBreakdownIsRequired = 
                !_restrictBasedOnSysSettings || (_sysDoc.ProjectXMLExportLineItemBreakdown &&
                _estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportLineItemBreakdown));
                //only include LIBDown if syssettings enabled AND available
            string act = trItem.Act;
            // The "n0" format inserts the current culture's group separators. For example, line
            // 1234 becomes "1,234" in an English culture, and with a split suffix "1,234a".
            itemEle.LineItemNumber = trItem.LineNumber.ToString("n0") + lineNumSuffix;
            itemEle.Category = trItem.Cat;
            itemEle.Selector = trItem.Sel;
            itemEle.Activity = trItem.Act;
            itemEle.ActivityPrefix = base.PrefixString(act, "");
            string finalDesc;
            _estData.ExpandDesc(grpID, trItem.Desc, trItem.Calc, trItem.Age, trItem.DeprecUse, trItem.Tags, out finalDesc);
            itemEle.Description = finalDesc;
            //bug 17987
            itemEle.DescriptionChanged = trItem.DescModified;
            itemEle.Calculation = trItem.Calc;
            itemEle.Quantity = SysMath.Round(trItem.Qty, 2);
            itemEle.Unit = trItem.Unit;
            //bug 17986
            itemEle.UnitChanged = trItem.UnitModified;
            itemEle.CoverageName = _estData.GetCovDisplayName(trItem.KnownCoverageID);
            itemEle.SublimitName = trItem.SubLimitCoverageName;
            int pricePrec = _estData.QuickLookup.UnitPriceDecPlaces;
            string note;
            trItem.GetUnitPrice(act, out note, pricePrec);
            // An item with a price note stops here. It has no remove or replace prices, no totals,
            // no depreciation, no breakdown, and does not trigger the breakdown usage count.
            if (note.Length > 0)
            {
                itemEle.PriceNote = note;
                return;
            }
            else
            {
                itemEle.PriceChanged = trItem.UnitPriceModified;
                itemEle.Remove = trItem.GetUnitPrice("-", pricePrec);
                // The replace price is read for activity "+" unless the activity is "M" or "I". A
                // remove-and-replace item ("&") therefore reports its replace half's unit price
                // here.
                string actForReplace = act == "M" || act == "I" ? act : "+";
                itemEle.Replace = trItem.GetUnitPrice(actForReplace, pricePrec);
            }//else note.Length == 0
            itemEle.Total = GetItemAmount(trItem, null, ValueType.RCV);
            itemEle.ACV = GetItemAmount(trItem, null, ValueType.ACV);
                //bug 10485
            itemEle.DeprecType = trItem.DeprecType;
            itemEle.Recoverable = trItem.Recoverable;
            itemEle.Age = trItem.Age;
            itemEle.DeprecUse = trItem.DeprecUse;
            //Per the GDR Spec, only include LifeExpenctancy if type is set to User
            if (trItem.DeprecType == DeprecType.Age)
            {
                itemEle.LifeExpectancy = trItem.LifeExpectancy;
            }
            itemEle.Depreciation = GetItemAmount(trItem, null, ValueType.Deprec);
            //Line Item Breakdown element
            ActivityBreakdown itemAB = GetActivityBreakdown(trItem);
            itemEle.Addons = base.GetItemAmount(itemAB,null,ValueType.RCV,ExtPriceType.Addons);
            itemEle.Tax = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.TaxTotal);
            itemEle.AcvTotal = base.GetItemAmount(itemAB, null, ValueType.ACV, ExtPriceType.Total);
            itemEle.DeprTotal = base.GetItemAmount(itemAB, null, ValueType.Deprec, ExtPriceType.Total);
            itemEle.RcvTotal = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.Total);

            int refID = trItem.RefItemID;
            ItemDoc referenceItem;
            // An item counts as part of the initial settlement only when its reference item exists
            // and is marked as accumulating there. A missing reference item gives false.
            itemEle.IsPartOfInitialSettlement = _estData.Get(refID, out referenceItem) && referenceItem != null &&
                                         _estData.LIN_DoesItemAccumulateInInitialSettlement(referenceItem);

            if (restrictBasedOnSysSettingsAndLineItemBreakdownIsRequired)
            {
                itemEle.LaborTotal = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.Labor);
                itemEle.LaborBase = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.LabBase);
                itemEle.LaborBurden = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.LabBurden);
                itemEle.LaborMarkup = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.LabMarkup);
                itemEle.LaborHours = GetItemLaborHours(itemAB);
                itemEle.Material = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.Material);
                itemEle.Equipment = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.Equipment);
                itemEle.MarketCond = base.GetItemAmount(itemAB, null, ValueType.RCV, ExtPriceType.MarketConditions);

                itemEle.IsExempt = !trItem.Taxable;
                itemEle.IsNonOP = !trItem.OPable;
                itemEle.IsHomeowner = trItem.Homeowner;
                itemEle.IsCredit = trItem.CreditItem;
                itemEle.ContainsBSCFactoredIn = trItem.ContainsBSCFactoredIn();
                itemEle.ContainsBSCDontApply = trItem.ContainsBSCDontApply();
                // The job tax type is written only when the estimate mixes tax job types. Only
                // values 0 and 1 map to a code, and any other value leaves it unset.
                if (_estData.SalesTaxes.ContainsMultTaxJobTypes)
                {
                    if (trItem.TaxJobType == 0)
                    {
                        itemEle.JobTaxType = _estData.SalesTaxes.TaxCode1;
                    }
                    else if (trItem.TaxJobType == 1)
                    {
                        itemEle.JobTaxType = _estData.SalesTaxes.TaxCode2;
                    }
                }

                AddItemActAttributes(itemEle, trItem);

                // The breakdown usage is counted once per export, not once per item. The flag is
                // reset in AddLineItemDetailElement before the groups are walked.
                if (_collectUsageCounts && !_itemBDUsageCountIncremented)
                {
                    _itemBDUsageCountIncremented = true;
                    UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportLineItemBD, _estData.Xm8State.ProfileCode); 
                }
            }
        } //AddItemAttributes

        /// <summary>
        /// Add attributes for the item act (only needed for LIBreakdown type of XML exports)
        /// </summary>
        /// <param name="itemEle"></param>
        /// <param name="trItem"></param>
        private void AddItemActAttributes([NotNull] LIGenItemDoc itemEle, [NotNull] TransferItemDoc trItem)
        {
            // A remove-and-replace item gets two activity entries, "-" then "+", each carrying its
            // own add-ons, tax and totals. Any other item gets one entry for its own activity,
            // without those totals.
            LIGenItemActsDoc itemActs = itemEle.ItemActs;
            if (trItem.Act == "&")
            {
                AddItemActAttributes(itemActs, "-", trItem, true);
                AddItemActAttributes(itemActs, "+", trItem, true);
            }
            else
            {
                AddItemActAttributes(itemActs, trItem.Act, trItem, false);
            }
        }//AddItemActAttributes

        private void AddItemActAttributes([NotNull] LIGenItemActsDoc itemActs, string act, [NotNull] TransferItemDoc trItem,
            bool multipleActivities)
        {
            // A clone is changed here, so the item already written keeps its activity and
            // quantity. A quantity of 1 makes the breakdown amounts per-unit figures.
            TransferItemDoc newTrItem = trItem.Clone();
            newTrItem.Act = act;
            newTrItem.SetActList();
            RemoveUnecessaryActs(newTrItem);
            newTrItem.Qty = 1;

            LIGenItemActDoc itemAct = new LIGenItemActDoc { Act = act };

            ActivityBreakdown newItemAB = GetActivityBreakdown(newTrItem);

            itemAct.LaborUnit = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.Labor);
            itemAct.MaterialUnit = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.Material);
            itemAct.EquipmentUnit = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.Equipment);
            itemAct.MarketCondUnit = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.MarketConditions);

            if (multipleActivities)
            {
                itemAct.Addons = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.Addons);
                itemAct.Tax = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.TaxTotal);
                itemAct.AcvTotal = GetItemAmount(newItemAB, act, ValueType.ACV, ExtPriceType.Total);
                itemAct.DeprTotal = GetItemAmount(newItemAB, act, ValueType.Deprec, ExtPriceType.Total);
                itemAct.RcvTotal = GetItemAmount(newItemAB, act, ValueType.RCV, ExtPriceType.Total);
            }

            TransferItemActivityDoc ia;
            // The trade code comes from the activity entry that matches act. If there is none,
            // Trade stays unset.
            if (newTrItem.ItemActivities.Get(act, out ia))
            {
                string labCode;
                ia.GetLabCodeForAct(out labCode);
                itemAct.Trade = labCode;
            }
            itemActs.Add(itemAct);
        }//AddItemActAttributes

        /// <summary>
        /// For qty=1, acts like act1+2act2, only need to keep act1
        /// for qty=2, acts like 2act1+4act2, break this up into 2 TrItems of act1 and act2
        /// </summary>
        /// <param name="trItem"></param>
        private static void RemoveUnecessaryActs([NotNull] TransferItemDoc trItem)
        {
            // Only the first activity that differs from the item's activity is removed, and then
            // the method returns. Any further differing activities are left in place.
            TransferItemActivityDoc ia;

            TransferItemActivitiesDoc trIaDoc = trItem.ItemActivities;

            if (trIaDoc.GetFirst(out ia))
            {
                do
                {
                    if (ia.Act != trItem.Act)
                    {
                        trIaDoc.Remove(ia);
                        return;
                    }
                } while (trIaDoc.GetNext(ref ia));
            }
        }//RemoveUnecessaryActs

        #endregion AddLineItemDetailElement

        #region RecapByRoom
        /// <summary>
        /// This will add the recap by room to current XML doc.
        /// </summary>
        private void AddRecapByRoom()
        {
            if (_restrictBasedOnSysSettings && (!_sysDoc.ProjectXMLExportRecapByRoom || 
                !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportRecapByRoom)))
            {
                return;
            }
            RDGRecapByRoom rBR = _doc.RecapByRoom;
            //get net RCV total for prcnt purposes
            double netRCV = _rt.SubtotalNoPWITotal;
            // All room percentages use the project's no-PWI subtotal. When it is zero, no
            // percentages are written at all, rather than dividing by zero.
            bool totalIsNonZero = (SysMath.CompareDoubles(netRCV, 0) != 0);//must not be 0 for math

            //populate virtual root
            GroupingDoc grpDoc = _estData.RootGroup;

            RDGRecapGroupDoc rbrVRoot = rBR.RootGroup;

            //Bug6360 - need to use code as LIN/GDR Spec
            rbrVRoot.Desc = _estData.Info.ProjCode;

            //following will loop all rooms:
            //Bug 1988 Restore One View of Labor and Material activities (for now anyway)
            double items = GetGroupingRcvSubtotal(grpDoc.ID, ABID.ITEM_TOTAL, -1, false);
            rbrVRoot.Items = items;
            if (totalIsNonZero)
            {
                rbrVRoot.ItemsPercentage = SysMath.Round(items / netRCV * 100);
            }
            AddRecapGroupCoverages(rbrVRoot, grpDoc.ID, false, items);//updated for multiple coverages

            //BSC
            double totalBSC = _rt.BSCTotal;
            if (SysMath.CompareDoubles(totalBSC, 0) != 0)
            {
                rBR.BSC.RCV = totalBSC;
                if (SysMath.CompareDoubles(netRCV, 0) != 0)
                {
                    rBR.BSC.Percentage = SysMath.Round(totalBSC / netRCV * 100);
                }
                // The total passed to the coverage split is the raw total, which the helper rounds
                // before working out percentages.
                AddRecapCoverageInfo(rBR.BSC.CoverageInfo, _rt.GetBSCByCov, _rt.BSCTotal);//updated for multiple coverages
            }

            // Subtotal = netRCV
            rBR.Total = netRCV;
            GroupingDoc childGrp = null;
            // The root subtotal (all descendants, "*") and the room entries exist only when the
            // root has child groups.
            if (_projAB.LaborMinimumVirtualizor.GetFirstChild(grpDoc, out childGrp))
            {
                //bug 28969
                double subtotalPlusOH = GetGroupingRcvSubtotal(grpDoc.ID, "*", -1, false);

                //Subtotal
                rbrVRoot.Subtotal = subtotalPlusOH;
                if (totalIsNonZero)
                {
                    rbrVRoot.SubtotalPercentage = SysMath.Round(subtotalPlusOH / netRCV * 100);
                }

                // The same overall total is passed down, so every room percentage is a share of
                // the whole estimate, not of its parent. For example, a room of 200 in an estimate
                // of 1000 shows 20 at any depth.
                AddRecapGroup(childGrp, rbrVRoot, netRCV);
                AddRecapGroupCoverages(rbrVRoot, grpDoc.ID, true, subtotalPlusOH);//updated for multiple coverages
            }

            if (_collectUsageCounts)
            {
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportRecapRoom, _estData.Xm8State.ProfileCode);
            }
        } //AddRecapByRoom

        /// <summary>
        /// AddRecapByRoom Helper
        /// </summary>
        /// <param name="grp"></param>
        /// <param name="parent"></param>
        /// <param name="totalForPrcntCalc">total used to calc the percentage for items part</param>
        private void AddRecapGroup(GroupingDoc grp, RDGRecapGroupDoc parent, double totalForPrcntCalc)
        {
            GroupingDoc firstKid = null;
            do
            {
                // A group with nothing accumulated is skipped along with its whole subtree,
                // because recursion happens only inside this branch.
                if (WasAccumed(grp.ID))
                {
                    RDGRecapGroupDoc grpEle = new RDGRecapGroupDoc();
                    parent.Groups.AddRecapRoom(grpEle);

                    string description = grp.Desc;
                    // A group without a description is listed under its code.
                    if (string.IsNullOrEmpty(description))
                    {
                        description = grp.Code;
                    }
                    grpEle.Desc = description;

                    double groupItemTotal = GetGroupingRcvSubtotal(grp.ID, ABID.ITEM_TOTAL, -1, false);
                    grpEle.Items = groupItemTotal;
                    if (SysMath.CompareDoubles(totalForPrcntCalc, 0) != 0)
                    {
                        grpEle.ItemsPercentage = SysMath.Round(groupItemTotal / totalForPrcntCalc * 100);
                    }
                    AddRecapGroupCoverages(grpEle, grp.ID, false, groupItemTotal);//updated for multiple coverages

                    // The subtotal and coverage split over the subtree are written only for groups
                    // that have children.
                    if (_projAB.LaborMinimumVirtualizor.GetFirstChild(grp, out firstKid))
                    {

                        double groupSubtotal = GetGroupingRcvSubtotal(grp.ID, "*", -1, false);

                        grpEle.Subtotal = groupSubtotal;
                        if (SysMath.CompareDoubles(totalForPrcntCalc, 0) != 0)
                        {
                            grpEle.SubtotalPercentage = SysMath.Round(groupSubtotal / totalForPrcntCalc * 100);
                        }

                        AddRecapGroupCoverages(grpEle, grp.ID, true, groupSubtotal);//updated for multiple coverages

                        AddRecapGroup(firstKid, grpEle, totalForPrcntCalc);

                    }
                }
            } while (_projAB.LaborMinimumVirtualizor.GetNextSibling(grp, out grp));
        } //AddRecapGroup

        /// <summary>
        /// adds all the coverages and their amounts
        /// </summary>
        /// <param name="recapGrpDoc">The normal or sub recap group element to be populated</param>
        /// <param name="grpID">The ID of the grp to be used to get other attributes</param>
        /// <param name="subtotal">true if item totals are subtotal otherwise false</param>
        /// <param name="totalForPrcntCalc">toal to be used in calculating the percent</param>
        private void AddRecapGroupCoverages(RDGRecapGroupDoc recapGrpDoc, int grpID, bool subtotal, double totalForPrcntCalc)
        {
            int numCoverages = _estData.NumberOfCoverages;
            // The per-coverage amounts are written only when the estimate has more than one
            // coverage.
            if (numCoverages > 1)
            {
                CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov;
                CoverageDoc addlCov = null;
                if (coverages.GetFirst(false, out cov))
                {
                    do
                    {
                        AddRecapGroupCoverage(cov, grpID, subtotal, totalForPrcntCalc, recapGrpDoc);
                        int covID = cov.ID;
                        if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                        {
                            do
                            {
                                AddRecapGroupCoverage(addlCov, grpID, subtotal, totalForPrcntCalc, recapGrpDoc);
                            }
                            while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                        }
                    }
                    while (coverages.GetNext(false, ref cov));
                }
            }//if more than 1 cov
        }//AddRecapGroupCoverages

        private void AddRecapGroupCoverage(CoverageDoc coverage, int grpID, bool subtotal, double totalForPrcntCalc, RDGRecapGroupDoc recapGrpDoc)
        {
            int covID = coverage.ID;
            // The cast to object gives both branches of the conditional one type. "*" covers the
            // whole subtree, and ABID.ITEM_TOTAL covers only the group's own items.
            double covGroupItemTotal = GetGroupingRcvSubtotal(grpID, subtotal ? "*" : (object)ABID.ITEM_TOTAL, covID, false);
            // Coverages with a zero amount for this group are left out. A zero base total leaves
            // the rate unset while the amount is still written.
            if (!SysMath.IsZero(covGroupItemTotal))
            {
                RDCovAmtDoc covTotal = new RDCovAmtDoc();
                covTotal.Name = _estData.GetCovDisplayName(coverage);
                if (SysMath.CompareDoubles(totalForPrcntCalc, 0) != 0)
                {
                    covTotal.Rate = SysMath.Round((covGroupItemTotal / totalForPrcntCalc) * 100);
                }
                covTotal.Amount = SysMath.Round(covGroupItemTotal, 2);
                if (subtotal)
                {
                    recapGrpDoc.SubtotalCovDoc.Add(null, covTotal);
                }
                else
                {
                    recapGrpDoc.ItemsCovDoc.Add(null, covTotal);
                }
            }//item exists for this cov
        }//AddRecapGroupCoverage

        /// <summary>
        /// Adds the coverage info to the Recap element.
        /// </summary>
        /// <param name="covInfo">This is a one level array of RecapCovInfo elements -- one per legit coverage in this claim</param>
        /// <param name="getCoverageRCV">    Using this allows a generic function to hold "safe" logic for multiple recap amounts.
        ///                                  This way the same code can be used for RCV, Deprec, ACV, etc. without lots of duplicated logic</param>
        /// <param name="total">     </param>
        private void AddRecapCoverageInfo([NotNull] RDCovInfoDoc covInfo, [NotNull] GetCoverageAmtDelegate getCoverageRCV, double total)
        {
            // This check uses the number of coverages actually used, while the room coverage split
            // uses the number of coverages defined. An estimate with several coverages but items
            // on one only gets the room split here but not this one.
            if (_projAB.NumCoveragesUsed <= 1)
            {
                return; //only add one if multiple coverages
            }
             CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
             CoverageDoc cov;
             CoverageDoc addlCov = null;
             if (coverages.GetFirst(false, out cov))
             {
                 do
                 {
                     AddRecapSingleCoverageInfo(getCoverageRCV, cov, total, covInfo);
                     int covID = cov.ID;
                     if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                     {
                         do
                         {
                             AddRecapSingleCoverageInfo(getCoverageRCV, addlCov, total, covInfo);
                         }
                         while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                     }
                 }
                 while (coverages.GetNext(false, ref cov));
             } //for each cov
        }//AddRecapCoverageInfo
        /// <summary>
        /// split from AddRecapCoverageInfo for the CoveragesDoc
        /// </summary>
        /// <param name="getCoverageRCV"></param>
        /// <param name="coverage"></param>
        /// <param name="total"></param>
        /// <param name="covInfo"></param>
        private void AddRecapSingleCoverageInfo(GetCoverageAmtDelegate getCoverageRCV, CoverageDoc coverage, double total, RDCovInfoDoc covInfo)
        {
            // The coverage amount is rounded before the zero test and the rate. For example, 0.004
            // rounds to 0.00 and the coverage is left out.
            double coverageRCV = SysMath.Round(getCoverageRCV(coverage.ID),2);
            if (SysMath.CompareDoubles(coverageRCV, 0) != 0)
            {
                //if subtotal == 0, then prcnt col should be "--" per HelpRecapRoom
                RDCovAmtDoc covRcv = new RDCovAmtDoc();
                covRcv.Name = _estData.GetCovDisplayName(coverage);
                //Round total
                double roundedTotal = SysMath.Round(total, 2);
                // Rounding the total first keeps a total of, for example, 0.001 from producing a
                // large percentage.
                if (SysMath.CompareDoubles(roundedTotal, 0) != 0)
                {
                    covRcv.Rate = SysMath.Round(coverageRCV / roundedTotal * 100);
                }
                covRcv.Amount = coverageRCV;
                covInfo.Add(null, covRcv);
            }//cov has amount
        }//AddRecapSingleCoverageInfo

        /// <summary>
        /// Lets one routine build the coverage split for any per-coverage amount, such as base
        /// service charges, overhead, profit or permits.
        /// </summary>
        private delegate double GetCoverageAmtDelegate(int coverageID);

        #endregion RecapByRoom

        #region RecapByCategory

        /// <summary>
        /// Recap By Category
        /// </summary>
        private void AddRecapByCategory()
        {
            if (_restrictBasedOnSysSettings && (!_sysDoc.ProjectXMLExportRecapByCategory ||
                !_estData.Xm8State.IsAvailable(AvailableEnum.ProjectXmlExportRecapByCategory)))
            {
                return;
            }
            RDGRecapByCat rBC = _doc.RecapByCategory;
            // See if we need the Deprec/ACV or (1) RCV based on runtime depreciation
            bool showDeprec = SysMath.CompareDoubles(_rt.TradeSummary.SubTotal.Deprec, 0) != 0;
            //bug 3110 need to compare to 0 doubles
            double totalTaxableNonTaxableAddonOPsRCV = showDeprec ? 0 : _rt.TradeSummary.SubTotal.RCVMinusPWI;
            // Passed as the "total is nonzero" flag to the helpers, which divide by the base only
            // when it is set.
            bool addonOPFlag = SysMath.CompareDoubles(totalTaxableNonTaxableAddonOPsRCV, 0) != 0;// true when is not 0

            //by RCV amts & % or Depr & ACV amts based on showDeprec
            //General Demolition category comes here.
            AddRecapByCategoryItems(rBC.OPItems, _rt.TradeSummary.OP, showDeprec, totalTaxableNonTaxableAddonOPsRCV);
            AddRecapByCategoryItems(rBC.NonOPItems, _rt.TradeSummary.NonOP, showDeprec, totalTaxableNonTaxableAddonOPsRCV);

            //BSC
            AddRecapByCatBSCs(totalTaxableNonTaxableAddonOPsRCV, rBC.BSCs, addonOPFlag);

            // Permits and Fees
            AddRecapByCatPermit(totalTaxableNonTaxableAddonOPsRCV, rBC.Permit, addonOPFlag);

            // Overhead, Profit, SubTax
            AddRecapByCatAddon(rBC.Overhead, _rt.TradeSummary.OP.Addon1, _estData.Prm.Overhead, showDeprec, addonOPFlag, totalTaxableNonTaxableAddonOPsRCV);
            // The overhead and profit coverage splits use the rate table totals, including permits
            // and fees and excluding PWI, not the trade summary row.
            AddRecapCoverageInfo(rBC.Overhead.CoverageInfo, _rt.GetAddons1WithPermitAndFeesNoPwiAmountByCov, _rt.Addons1WithPermitAndFeesNoPwiAmountTotal); //overhead
            AddRecapByCatAddon(rBC.Profit, _rt.TradeSummary.OP.Addon2, _estData.Prm.Profit, showDeprec, addonOPFlag, totalTaxableNonTaxableAddonOPsRCV);
            AddRecapCoverageInfo(rBC.Profit.CoverageInfo, _rt.GetAddons2WithPermitAndFeesNoPwiAmountByCov, _rt.Addons2WithPermitAndFeesNoPwiAmountTotal);// profit

            //taxes
            AddRecapByCategoryTaxes(rBC.SalesTaxes, showDeprec, addonOPFlag, totalTaxableNonTaxableAddonOPsRCV);

            // The subtotal RCV is always written. The depreciation and ACV subtotals are written
            // only when depreciation is shown.
            rBC.SubtotalRCV = SysMath.Round(_rt.TradeSummary.SubTotal.RCVMinusPWI,2);

            if (showDeprec)
            {
                rBC.SubtotalDeprec = SysMath.Round(_rt.TradeSummary.SubTotal.Deprec,2);
                rBC.SubtotalACV = SysMath.Round(_rt.TradeSummary.SubTotal.ACVMinusPWI,2);
            }

            if (_collectUsageCounts) { UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjXmlExportRecapCat, _estData.Xm8State.ProfileCode); }
        }//AddRecapByCategory

        private void AddRecapByCategoryItems(RDGRecapCatItems itemsDoc, TradeSummaryByOP tradeSummaryOPorNonOPDoc, bool showDeprec, double prcntCalcTotal)
        {
            // General demolition always comes first under a fixed label. It is skipped in the
            // category loop below, so it is never listed twice.
            AddRecapCat(tradeSummaryOPorNonOPDoc.GetCatInfo("DMO"), "GENERAL DEMOLITION", itemsDoc, prcntCalcTotal, showDeprec);
            CategoryDoc cat;
            if (_projAB.LaborMinimumVirtualizor.GetFirstCategory(out cat))
            {
                do
                {
                    // Null categories and "DMO" are skipped. Every other category goes through
                    // AddRecapCat, which drops it when it has no positive RCV.
                    if (cat != null && cat.Code != "DMO")
                    {
                        //with our new delegate function pointer system we can now use a single TS object for Op,NonOp, and  PWI - bug 22324,bug 22322 (13.2)
                        TradeSummaryRowWithCovInfo catInfo = tradeSummaryOPorNonOPDoc.GetCatInfo(cat.Code);
                        AddRecapCat(catInfo, cat.Desc, itemsDoc, prcntCalcTotal, showDeprec);
                    }
                }//if cat not null
                while (_projAB.LaborMinimumVirtualizor.GetNextCategory(ref cat));
            }//for each cat
            // The subtotal comes from the trade summary, not from the categories listed, so it
            // includes categories that were left out.
            itemsDoc.SubtotalRCV = tradeSummaryOPorNonOPDoc.CatSubtotal.RCVMinusPWI;
            if (showDeprec)
            {
                itemsDoc.SubtotalDeprec = tradeSummaryOPorNonOPDoc.CatSubtotal.Deprec;
                itemsDoc.SubtotalACV = tradeSummaryOPorNonOPDoc.CatSubtotal.ACVMinusPWI;
            }
            else
            {
                if (SysMath.CompareDoubles(prcntCalcTotal, 0) != 0)
                {
                    itemsDoc.SubtotalPercentage = SysMath.Round(itemsDoc.SubtotalRCV / prcntCalcTotal * 100);
                }
            }
        }

        #region Recap By Category Helper functions

        /// <summary>
        /// Recap By Category Helper
        /// </summary>
        /// <param name="catInfo">Info from LMV</param>
        /// <param name="catDesc">Desc for the cat</param>
        /// <param name="items">items collection</param>
        /// <param name="prcntCalcTotal">- used for calculating % - used when we don't have depr</param>
        /// <param name="showDeprec">should we show depreciation</param>
        private void AddRecapCat(TradeSummaryRowWithCovInfo catInfo, string catDesc, RDGRecapCatItems items, double prcntCalcTotal, bool showDeprec)
        {
            // Only categories with a positive RCV after PWI are listed. Zero and negative rows are
            // left out.
            if (catInfo != null && catInfo.RowInfo.RCVMinusPWI > 0)
            {
                RDGRecapCat recapCatEle = new RDGRecapCat { Desc = catDesc };
                items.AddCategory(recapCatEle);
                //Bug 996 (subtract PWI amount from net RCV, per Project Management)
                recapCatEle.RCV = catInfo.RowInfo.RCVMinusPWI;
                if (showDeprec)
                {
                    recapCatEle.Deprec = catInfo.RowInfo.Deprec;
                    recapCatEle.ACV = catInfo.RowInfo.ACVMinusPWI;
                }
                else if (SysMath.CompareDoubles(prcntCalcTotal, 0) != 0)
                {
                    recapCatEle.Percentage = SysMath.Round(recapCatEle.RCV / prcntCalcTotal * 100);
                }
                AddRecapByCategoryCoverageInfo(recapCatEle.Coverages, catInfo);
            }
        }//AddRecapCat

        /// <summary>
        /// Recap By Category Helper
        /// </summary>
        /// <param name="covInfoDoc">has attributes of RDPerCoverageDoc, is a "CovAmts" node</param>
        /// <param name="row">retrieved amounts by category; has coverage info</param>
        private void AddRecapByCategoryCoverageInfo(RDCovInfoDoc covInfoDoc, TradeSummaryRowWithCovInfo row)
        {
            // The per-coverage amounts are written only when more than one coverage is actually
            // used.
            if (_projAB.NumCoveragesUsed <= 1)
            {
                return;
            }
            CoveragesDoc coverages = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc cov;
            CoverageDoc addlCov = null;
            if(coverages.GetFirst(false,out cov)){
                do
                {
                    AddRecapByCategorySingleCovInfo(row, cov, covInfoDoc);
                    int covID = cov.ID;
                    if (coverages.GetFirstAdditionalCoverage(covID, out addlCov))
                    {
                        do
                        {
                            AddRecapByCategorySingleCovInfo(row, addlCov, covInfoDoc);
                        }
                        while (coverages.GetNextAdditionalCoverage(covID, ref addlCov));
                    }
                }
                while (coverages.GetNext(false, ref cov));
            }
        }//AddRecapByCategoryCoverageInfo
        /// <summary>
        /// splitting off the CoveragesDoc for each cov
        /// </summary>
        /// <param name="row"></param>
        /// <param name="coverage"></param>
        /// <param name="covInfoDoc"></param>
        private void AddRecapByCategorySingleCovInfo(TradeSummaryRowWithCovInfo row, CoverageDoc coverage, RDCovInfoDoc covInfoDoc)
        {
            TradeSummaryCoverageInfo covInfo = row.GetCoverageInfo(coverage.ID);
            // Coverages with no amount for this row are left out. The rate is the trade summary's
            // own percentage, rounded to two places.
            if (SysMath.CompareDoubles(covInfo.RcvMinusPwi, 0) != 0)
            {
                //'Requires to contain values for all coverages.
                //•	'For total loss ( + add'l).
                //•	'For each open cov.
                //•	'For each add'l
                RDCovAmtDoc rdCov = new RDCovAmtDoc();
                rdCov.Name = _estData.GetCovDisplayName(coverage);
                rdCov.Rate = SysMath.Round(covInfo.MinusPwiPercent, 2);
                rdCov.Amount = SysMath.Round(covInfo.RcvMinusPwi, 2);
                covInfoDoc.Add(null, rdCov);
            }
        }//AddRecapByCategorySingleCovInfo

        /// <summary>
        /// Recap By Category Helper
        /// </summary>
        /// <param name="prcntCalcTotal"></param>
        /// <param name="bscDoc"></param>
        /// <param name="totalIsNonZero"></param>
        private void AddRecapByCatBSCs(double prcntCalcTotal, RDGRecapBSCDoc bscDoc, bool totalIsNonZero)
        {
            // The base service charge RCV is written even when it is zero. The percentage is added
            // only when the percentage base is nonzero.
            bscDoc.RCV = _rt.BSCNoPWITotal;
            AddRecapCoverageInfo(bscDoc.CoverageInfo, _rt.GetBSCNoPWIByCov, _rt.BSCNoPWITotal);
            if (totalIsNonZero)
            {
                bscDoc.Percentage = SysMath.Round((bscDoc.RCV / prcntCalcTotal) * 100);
            }
        }//AddRecapByCatBSCs

        /// <summary>
        /// Recap By Category Helper
        /// </summary>
        /// <param name="prcntCalcTotal"></param>
        /// <param name="permitDoc"></param>
        /// <param name="totalIsNonZero"></param>
        private void AddRecapByCatPermit(double prcntCalcTotal, RDGRecapPermitDoc permitDoc, bool totalIsNonZero)
        {
            // The permits and fees are written even when zero. The coverage split is relative to
            // this total.
            permitDoc.RCV = _rt.PermitAndFeesTotal;
            AddRecapCoverageInfo(permitDoc.CoverageInfo, _rt.GetPermitAndFeesByCov, permitDoc.RCV);
            if (totalIsNonZero)
            {
                permitDoc.Percentage = SysMath.Round((permitDoc.RCV / prcntCalcTotal) * 100);
            }
        } //AddRecapByCatPermit

        /// <summary>
        /// The rate parameter is not used by this method.
        /// </summary>
        private static void AddRecapByCatAddon(RDGRecapOverheadOrProfitDoc addonDoc, TradeSummaryRowInfo addonInfo, double rate, bool showDeprec, bool totalIsNonZero, double prcntCalcTotal)
        {
            addonDoc.RCV = addonInfo.RCVMinusPWI;
            if (showDeprec)
            {
                addonDoc.Deprec = addonInfo.Deprec;
                addonDoc.ACV = addonInfo.ACVMinusPWI;
            }
            else
            {
                if (totalIsNonZero)
                {
                    addonDoc.Percentage = SysMath.Round((addonDoc.RCV / prcntCalcTotal) * 100);
                }
            }
        }//AddRecapByCatAddon

        /// <summary>
        /// Recap By Category Helper
        /// </summary>
        /// <param name="addToDoc"></param>
        /// <param name="showDeprec"></param>
        /// <param name="totalIsNonZero"></param>
        /// <param name="prcntCalcTotal"></param>
        private void AddRecapByCategoryTaxes(RDGRecapSalesTaxesDoc addToDoc, bool showDeprec, bool totalIsNonZero, double prcntCalcTotal)
        {
            SysSortedList<int, TradeSummaryRowWithCovInfo> trOPAndNonOPTaxesList = _rt.TradeSummary.OPAndNonOP.Taxes;
            SalesTaxesDoc estTaxesDoc = _estData.SalesTaxes;

            foreach (KeyValuePair<int, TradeSummaryRowWithCovInfo> kvp in trOPAndNonOPTaxesList)
            {
                TradeSummaryRowInfo info = kvp.Value.RowInfo;
                // Only taxes with a positive RCV are listed. The key is the tax's index in the
                // estimate's sales taxes, which gives its type.
                if (SysMath.CompareDoubles(info.RCVMinusPWI, 0) > 0)
                {
                    SalesTaxDoc estSalTaxDoc = estTaxesDoc[kvp.Key];
                    double deprecAmt = showDeprec ? info.Deprec : 0;
                    double acvAmt = showDeprec ? info.ACVMinusPWI : 0;
                    // With depreciation shown, the percentage is written as 0. Without it,
                    // depreciation and ACV are written as 0.
                    double prcntAmt = (!showDeprec && totalIsNonZero) ?
                        SysMath.Round((info.RCVMinusPWI / prcntCalcTotal) * 100) : 0;
                    RDGRecapTaxDoc recapSalTaxDoc = addToDoc.Add(estSalTaxDoc.Type, info.RCVMinusPWI, deprecAmt, acvAmt, prcntAmt);
                    AddRecapByCategoryCoverageInfo(recapSalTaxDoc.CoverageInfo, kvp.Value);
                }
            }//for each taxes
        }//AddRecapByCategoryTaxes

        #endregion

        #endregion RecapByCategory

        #region RecapTaxOP

        /// <summary>
        /// Adds the Taxes & OP lvl 1 recap to RDGXMLDoc
        /// </summary>
        private void AddRecapTaxOP()
        {
            // This section is not gated by any setting or license, so it is part of every export.
            RDRecapTaxOPDoc recapEle = _doc.RecapTaxOP;
            PopulateRecapOverheadTotal(recapEle.Overhead, false);
            PopulateRecapProfitTotal(recapEle.Profit, false);
            PopulateRecapTaxTotals(recapEle.TaxesDetails, false);
            AddRecapLineItems(recapEle.LineItems);//requires the overhead, profit and tax totals be populated first
            AddRecapAdditionalCharges(recapEle.AdditionalCharges);
            AddRecapBaseServiceCharges(recapEle.BaseServiceCharges);
        }//AddRecapTaxOP


        #region Line Item Helper functions 
        /// <summary>
        /// Recap Tax OP Helper
        /// </summary>
        /// <param name="addlChargesEle"></param>
        private void AddRecapAdditionalCharges([NotNull] RDRecapAdditionalCharges addlChargesEle)
        {
            addlChargesEle.Overhead = GetAddlChargesOverheadAmt(false);
            addlChargesEle.Profit = GetAddlChargesProfitAmt(false);
            PopulateRecapAddlChargesTaxes(addlChargesEle.Taxes, false);
        }//AddRecapAdditionalCharges

        /// <summary>
        /// Recap Tax OP Helper
        /// </summary>
        /// <param name="bscEle"></param>
        private void AddRecapBaseServiceCharges([NotNull] RDRecapBaseServiceCharges bscEle)
        {
            bscEle.Overhead = GetBSCOverheadAmt(false);
            bscEle.Profit = GetBSCProfitAmt(false);
            PopulateRecapBSCTaxes(bscEle.Taxes, false);
        }//AddRecapBaseServiceCharges
        #endregion Line Item Helper functions 

        #endregion AddRecapTaxOP

        #region  Helper functions 

        /// <summary>
        /// Counts the coverage types of every filtered line item across all sums. It is used only
        /// when the line item section was not built, because AddItems already counts during that
        /// walk.
        /// </summary>
        private void SetCoverageCounts()
        {
            SumItemDoc sumItem;
            if (_projAB.LaborMinimumVirtualizor.GetFirstSum(null, null, null, null, SumType.All, out sumItem))
            {
                if (sumItem != null)
                {
                    TransferItemDoc trItem;
                    bool minus = false;
                    bool plus = false;
                    bool calcField = false;
                    do
                    {
                        //do the full look up for items only and see if they are in filter
                        if (_projAB.LaborMinimumVirtualizor.GetTransferItemFromSum(sumItem, null, out trItem))
                        {
                            if (trItem.Type == Jalterel.Core.Project.TransferItemType.Item)
                            {
                                if (_projAB.ProjAmounts.IsItemInFilter(trItem, out minus, out plus, out calcField))
                                {
                                    IncrementCoverageTypeCount(trItem.CoverageBaseType);
                                }
                            }
                        }
                    } while (_projAB.LaborMinimumVirtualizor.GetNextSum(null, null, null, null, SumType.All, sumItem, out sumItem) && sumItem != null);
                }//if sumItem exists
            }//if first sum exists
        }//SetCoverageCounts

        /// <summary>
        /// Dwelling and contents have their own counts. Every other coverage base type counts as
        /// other, which makes the estimate a consolidation.
        /// </summary>
        private void IncrementCoverageTypeCount(CovBaseType covBaseType){
            switch (covBaseType)
            {
                case CovBaseType.Structural:
                    _covDwellCount++;
                    break;
                case CovBaseType.Contents:
                    _covContCount++;
                    break;
                default:
                    _covOtherCount++;
                    break;
            }
        }//IncrementCoverageType

        #endregion helper functions
    } //GenRoughDraftXml
}//namespace
