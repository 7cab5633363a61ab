/*
 * Builds an XML rough-draft report of an estimate and saves it to a file. Run drives a fixed
 * sequence: it calls InitAB, creates a fresh SFRoughDraftDoc, fills the header, coversheet,
 * optional warranty, line item detail, images and payment tracker sections, and then saves.
 * Coverage figures come from _rt lookups keyed by coverage ID and are mostly rounded to two
 * places. Line items are gathered by a recursive walk over the grouping tree. The document, the
 * output folder and a sketch thumbnail counter are shared by every step, so the Add methods rely
 * on Run having set the document and folder first.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Sketch.Interface;

using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Rpt.ProjAB;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;

#pragma warning disable 1591

namespace Ixrerio.Rpt.DataReports {

    /// <summary>
    /// Fills an SFRoughDraftDoc from the estimate data in _estData. Calling Run twice on one
    /// instance continues thumbnail numbering from the earlier run, because Run replaces the
    /// document and folder but leaves the counter as it is.
    /// </summary>
    public class SFRoughDraftXml : BaseRoughDraftXML {

        /// <summary>
        /// Output document. Each Run replaces it, and every Add method writes into it, so those
        /// methods depend on Run having created it.
        /// </summary>
        private SFRoughDraftDoc _doc;
        /// <summary>
        /// Next sketch thumbnail number. It serves as the thumbnail ID and is also part of the
        /// thumbnail file name. It only advances when an image is actually written.
        /// </summary>
        private int _skRoomImgCount;
        /// <summary>
        /// Folder part of the output file name, ending in a backslash or empty. Sketch thumbnails
        /// are saved under it.
        /// </summary>
        private string _filepath;

        public SFRoughDraftXml([NotNull] EstData estData)
            : base(estData) {
        }

        /// <summary>
        /// Returns the result of saving the document. The order of steps matters: line item images
        /// and sketch thumbnails are collected during the line item pass, so AddImagesElement,
        /// which orders all image lists, has to run after it.
        /// </summary>
        public bool Run(string fileName) {
            string filepath = fileName.Substring(0, fileName.LastIndexOf('\\') + 1);
            _filepath = filepath;

            // InitAB runs first, ahead of every step that reads _projAB.
            InitAB();
            _doc = new SFRoughDraftDoc(); // initial data objects

            AddHeaderElement();
            AddCoversheetElement();
            // The warranty section is only written when the DevelopmentDefinedOne feature is
            // available.
            if (_estData.Xm8State.IsAvailable(AvailableEnum.DevelopmentDefinedOne)) {
                AddPSPWarrantyElement();
            }
            AddLineItemDetailElement();
            AddImagesElement();
            AddPaymentTrackerData(_doc.PayTrackTotals);
            bool retVal = _doc.Save(fileName, false);

            return retVal;
        }

        /// <summary>
        /// Strips dashes, parentheses and spaces, then inserts dashes counting from the right: one
        /// before the last four characters, and a second one before the last eight once the first
        /// is in. Example: (123) 456-7890 becomes 1234567890, then 123456-7890, then 123-456-7890.
        /// Example: 4567890 becomes 456-7890 only, because its length after the first dash is 8.
        /// Null comes back as null, and four or fewer characters come back without dashes.
        /// </summary>
        public static String FormatSFPSP2Phone(string phoneNum) {
            if (phoneNum == null) {
                return phoneNum;
            }

            phoneNum = phoneNum.Replace("-", "");
            phoneNum = phoneNum.Replace("(", "");
            phoneNum = phoneNum.Replace(")", "");
            phoneNum = phoneNum.Replace(" ", "");
            phoneNum = phoneNum.Trim();

            if (phoneNum.Length > 4) {
                phoneNum = phoneNum.Insert(phoneNum.Length - 4, "-");

                if (phoneNum.Length > 8) {
                    phoneNum = phoneNum.Insert(phoneNum.Length - 8, "-");
                }
            }

            return phoneNum;
        }

        /// <summary>
        /// Fills the report header with the company name and info from the estimate parameters,
        /// plus a creation timestamp built by XWDateTime.
        /// </summary>
        private void AddHeaderElement() {
            RDHeaderDoc headerEle = null;

            headerEle = _doc.Header;
            headerEle.CompanyName = _estData.Prm.CompanyHeader.Name;
            headerEle.DateCreated = new XWDateTime(true);
            headerEle.CompanyInfo = _estData.Prm.CompanyHeader.Info;
        }
// End of AddHeaderElement
        private void AddCoversheetElement() {

            // Fills the coversheet: estimate identity, client addresses and phones, loss dates,
            // per-coverage totals, claim rep signature, disclaimer and opening statement. Each
            // part is reached through a property of the coversheet element. The address and phone
            // lists are only filled when the client has entries.
            var coversheetEle = _doc.Coversheet;

            #region SetEstimateInformation
            RDSFEstimateInfoDoc estimateInfoEle = coversheetEle.EstimateInfo;
            estimateInfoEle.EstimateName = _estData.Info.ProjCode;
            estimateInfoEle.InsuredName = _estData.Client.Name;
            estimateInfoEle.PriceList = _estData.Prm.PriceList;
            estimateInfoEle.LaborCostModel = _estData.Prm.LaborCostModel;
            estimateInfoEle.LaborEfficiency = LaborEfficienciesParam.GetLabelText(_estData.Prm.LaborEfficienciesTypeValue, false, _estData.Xm8State);

            // The carrier ID goes to one of two fields depending on the client's carrier contact
            // type. For any other type, neither field is set.
            ClientDoc client = _estData.Client;
            if (client.CarrierContactType == ContactDoc.CONTACT_TYPE_INSURED) {
                estimateInfoEle.ParticipantPNIID = client.CarrierID;
            }
            else if (client.CarrierContactType == ContactDoc.CONTACT_TYPE_CLAIMANT) {
                estimateInfoEle.ClaimantParticipantID = client.CarrierID;
            }
            estimateInfoEle.WaterLossCatType = _estData.Adm.CoverageLossInfo.WaterLossCatType;
            estimateInfoEle.WaterLossClassType = _estData.Adm.CoverageLossInfo.WaterLossClassType;
            CovLossInfoDoc covLossInfoDoc = _estData.Adm.CoverageLossInfo;
            estimateInfoEle.ClaimNumber = covLossInfoDoc.Claim;
            estimateInfoEle.PolicyNumber = covLossInfoDoc.Policy;
            estimateInfoEle.TypeOfLossDesc = covLossInfoDoc.TOLDesc;
            // An empty type-of-loss description falls back to the type-of-loss code.
            if (estimateInfoEle.TypeOfLossDesc.Length == 0) {
                estimateInfoEle.TypeOfLossDesc = covLossInfoDoc.TOLCode;
            }
            #endregion
            #region AddressesInfo

            AddressesDoc addressesDoc = _estData.Client.Addresses;
            if (addressesDoc.Count > 0) { // only add element if there are any addresses
                RDAddressesDoc addressesEle = coversheetEle.Addresses;

                AddressDoc addr;
                // The primary address is written first. When its type is not Property, the
                // Property address is added as a second entry, so a primary address that is
                // already Property is not written twice.
                if (addressesDoc.GetPrimary(out addr)) {
                    var rdAddressDoc = new RDAddressDoc();
                    rdAddressDoc.CopyFrom(addr);
                    addressesEle.Add(rdAddressDoc);
                }

                if (addr.Type != "Property") {
                    if (addressesDoc.Get("Property", out addr)) {
                        var rdAddressDoc = new RDAddressDoc();
                        rdAddressDoc.CopyFrom(addr);
                        addressesEle.Add(rdAddressDoc);
                    }
                }
            }
            #endregion
            #region PhonesInfo
            ContactMethodsDoc cm = _estData.Client.ContactMethods;
            if (cm.PhoneCount > 0) {
                RDPhonesDoc phonesEle = coversheetEle.Phones;
                PhoneDoc pDoc;
                // Copies every client phone in the order GetFirstPhone and GetNextPhone return
                // them. Only the number is normalized by FormatSFPSP2Phone; type, primary flag and
                // extension are copied unchanged.
                if (cm.GetFirstPhone(out pDoc)) {
                    do {

                        var rdPhoneDoc = new RDPhoneDoc();
                        rdPhoneDoc.Type = pDoc.Type;
                        rdPhoneDoc.Primary = pDoc.Primary;
                        rdPhoneDoc.Phone = FormatSFPSP2Phone(pDoc.Phone);
                        rdPhoneDoc.Extension = pDoc.Extension;
                        phonesEle.AddPhone(rdPhoneDoc);

                    } while (cm.GetNextPhone(ref pDoc));
                }
            }
            #endregion

            #region DatesInfo
            RDSFDatesDoc datesEle = coversheetEle.Dates;
            datesEle.DateOfLoss = _estData.Adm.DateOfLoss;
            datesEle.DateInspected = _estData.Adm.DateInspected;
            #endregion
            #region CoveragesInfo
            RDSFCoveragesDoc coveragesEle = coversheetEle.Coverages;
            AddCoverages(coveragesEle);
            #endregion
            #region SignatureInfo
            RDSFSignatureDoc signatureEle = coversheetEle.Signature;
            signatureEle.ClaimRep = _estData.Contacts.ClaimRep.Name;

            PhoneDoc phnDoc;
            // Only the claim rep's primary phone is used. Without one, the signature phone fields
            // stay unset.
            if (_estData.Contacts.ClaimRep.ContactMethods.GetPrimaryPhone(out  phnDoc)) {
                signatureEle.PhoneNumber = FormatSFPSP2Phone(phnDoc.Phone);
                signatureEle.PhoneExtension = phnDoc.Extension;
            }
            #endregion

            coversheetEle.Disclaimer = RS.SF_ROUGH_DRAFT_XML_DISCLAIMER;
            // Tokens in the RTF opening statement are replaced first, and then the RTF markup is
            // stripped to plain text.
            coversheetEle.OpeningStatement = RtfParser.PlainTextFromRtf(_projAB.TokenSerializer.ConvertRtfwTokensToString(_estData.Prm.OpeningStatement, null));
        }

        /// <summary>
        /// Adds one coverage element per main coverage, each followed at once by that coverage's
        /// additional coverages. This gives an order such as main A, A's additions, main B, B's
        /// additions.
        /// </summary>
        private void AddCoverages(RDSFCoveragesDoc covsEle) {
            CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;

            CoverageDoc curCov, addlCov = null;
            if (covs.GetFirst(false, out curCov)) {
                do {
                    covsEle.Add((RDSFCoverageDoc) null, GenerateCoverageElement(curCov));
                    int curCovID = curCov.ID;
                    if (covs.GetFirstAdditionalCoverage(curCovID, out addlCov)) {
                        do {
                            covsEle.Add((RDSFCoverageDoc) null, GenerateCoverageElement(addlCov));
                        } while (covs.GetNextAdditionalCoverage(curCovID, ref addlCov));
                    }
                } while (covs.GetNext(false, ref curCov)); // get the next main cov
            }
        }

        /// <summary>
        /// Builds one coverage element whose summary totals come from _rt lookups keyed by the
        /// coverage ID, mostly rounded to two places. A Canadian client address changes two things:
        /// depreciation uses the WithAddonsOnTaxTaxes lookup, and the tax on overhead and profit on
        /// depreciation is left out. The max additional amounts block is only added when _rt
        /// reports a positive additional amount for the coverage. The sublimit recap is filled
        /// last.
        /// </summary>
        [NotNull]
        private RDSFCoverageDoc GenerateCoverageElement([NotNull] CoverageDoc coverage) {
            int covID = coverage.ID;
            var covEle = new RDSFCoverageDoc();
            covEle.CoverageName = _estData.GetCovDisplayName(coverage);
            covEle.Deductible = SysMath.Round(_rt.GetDeductByCov(covID), 2);

            // Coverage code, cause of loss, comment code, reason code and site are only written
            // when the ULFloodOne feature is available.
            if (_estData.Xm8State.IsAvailable(AvailableEnum.ULFloodOne)) {
                // An additional coverage takes these codes from its main coverage, found by
                // AssociatedCoverageID. If that lookup fails, only its own name is written. An
                // additional upgrade coverage gets a fixed reason text instead of the main
                // coverage's reason code.
                if (coverage.IsAdditionalCoverage) {
                    covEle.AdditionalCoverage = coverage.Name;
                    CoverageDoc mainCoverage;
                    if (_estData.Get(coverage.AssociatedCoverageID, out mainCoverage)) {
                        covEle.CoverageCode = mainCoverage.CoverageCode;
                        covEle.CauseOfLoss = mainCoverage.CauseOfLoss;
                        covEle.CommentCode = mainCoverage.CommentCode;
                        covEle.ReasonCode = coverage.IsAdditionalUpgradeCoverage ? "BC Building Ordinance or Law" : mainCoverage.ReasonCode;
                        covEle.CoverageSite = mainCoverage.Site;
                    }
                } else {
                    covEle.CoverageCode = coverage.CoverageCode;
                    covEle.CauseOfLoss = coverage.CauseOfLoss;
                    covEle.CommentCode = coverage.CommentCode;
                    covEle.ReasonCode = coverage.ReasonCode;
                    covEle.CoverageSite = coverage.Site;
                }
            }

            covEle.CoverageType = coverage.Type;
            covEle.CoverageID = covID;
            var summaryEle = covEle.Summary;
            RDSFSummaryTotalsDoc summaryTotalsEle = summaryEle.Totals;
            // LineItemTotal is stored unrounded, unlike the neighbouring totals.
            summaryTotalsEle.LineItemTotal = _rt.GetSubtotalNoPWIByCov(covID);
            summaryTotalsEle.Subtotal = SysMath.Round(_rt.GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(covID), 2);
            AddPriceListFees(summaryTotalsEle, covID);
            AddCoveragesSummaryTotalsTaxes(summaryTotalsEle.SalesTaxes, covID);
            var overheadEle = summaryTotalsEle.Overhead;
            overheadEle.Amount = SysMath.Round(_rt.GetAddons1NoPWIAmountByCov(covID), 2);
            var profitEle = summaryTotalsEle.Profit;
            profitEle.Amount = SysMath.Round(_rt.GetAddons2NoPWIAmountByCov(covID), 2);
            summaryTotalsEle.RCV = SysMath.Round(_rt.GetRCVWithAddonsAndPriceListFeesNoPWIByCov(covID), 2);
            bool isCanada = _estData.Client.Addresses.IsCanada();
            summaryTotalsEle.Depreciation = (isCanada ? SysMath.Round(_rt.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID), 2) : SysMath.Round(_rt.GetTotalDeprecByCov(covID), 2));
            summaryTotalsEle.OPOnDepreciation = SysMath.Round(_rt.GetAddons1OnDeprecAmountByCov(covID) + _rt.GetAddons2OnDeprecAmountByCov(covID), 2);
            if (!isCanada) {
                summaryTotalsEle.TaxOnOPOnDepr = SysMath.Round(_rt.GetSalesTaxAddonsDeprAmountByCov(covID), 2);
            }

            // Insurance to value is written here only when the coverage applies to something other
            // than None. The None case is written by AddCoveragesMaxAddl instead, and only when
            // that block is built.
            if (_rt.GetCoverageApplyTo(covID) != CovApplyTo.None)
            {
                summaryTotalsEle.InsuranceToValue = SysMath.Round(_rt.GetCoinsuranceByCov(covID), 2);
            }
            summaryTotalsEle.Deductible = SysMath.Round(_rt.GetDeductByCov(covID), 2);
            summaryTotalsEle.AmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsByCov(covID), 2);
            summaryTotalsEle.SalvageRetention = SysMath.Round(_rt.GetSalvageInsuredByCov(covID), 2);
            summaryTotalsEle.DirectReplacement = SysMath.Round(_rt.GetRCVReplServByCov(covID), 2);
            // DirectReplacementOwed is assigned unrounded.
            summaryTotalsEle.DirectReplacementOwed = _rt.GetRCVReplServOwedByInsuredByCov(covID);
            summaryTotalsEle.PriorPayments = SysMath.Round(_rt.GetAdvancePaymentsByCov(covID), 2);
            double acvTNoPWIWithAddons = _rt.GetACVTNoPWIWithAddonsByCov(covID);
            // Only a negative ACV total is kept, rounded to two places. Zero or positive totals
            // are reported as 0. Example: -12.34 stays -12.34, while 40 becomes 0.
            summaryTotalsEle.ACVTotal = (SysMath.IsNegative(acvTNoPWIWithAddons) ? SysMath.Round(acvTNoPWIWithAddons, 2) : 0);
            summaryTotalsEle.NetACVPayment = SysMath.Round(_rt.GetNACVPNoPWIWithAddonsByCov(covID), 2);

            if (_rt.GetAddlAmtByCov(covID) > 0) {
                RDSFMaxAddlAmountsDoc maxAdditionalAmountsEle = covEle.MaxAdditionalAmounts;
                AddCoveragesMaxAddl(maxAdditionalAmountsEle, covID);
            }
            PopulateSublimitRecap(coverage, summaryTotalsEle);
            return covEle;
        }

        /// <summary>
        /// Writes one tax element per sales tax in two passes: first all taxes whose TaxOP is
        /// Neither, then the rest, labelled TaxOnOP or OPOnTax. In both passes the index i counts
        /// every tax in the container, so it always matches the tax's position in the _rt calls.
        /// Example: with taxes [Neither, TaxOnOP, Neither], the first pass uses indexes 0 and 2,
        /// the second uses 1, and the output order is 0, 2, 1.
        /// </summary>
        private void AddCoveragesSummaryTotalsTaxes(RDSalesTaxesDoc taxesEle, int covID) {
            bool isCanada = _estData.Client.Addresses.IsCanada();
            SalesTaxesDoc salesTaxContainer = _estData.SalesTaxes;

            int i = 0;
            foreach (SalesTaxDoc salesTax in salesTaxContainer) {
                if (salesTax.TaxOP == SalesTaxDoc.TaxOPType.Neither) {
                    var newElement = new RDSalesTaxDoc();
                    newElement.Description = _projAB.Translator.SalesTaxDescToDisplay(salesTax.Type);
                    newElement.Amount = SysMath.Round(_rt.GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(covID, i), 2);
                    newElement.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.Neither;
                    taxesEle.Add(newElement);
                }
                i++;
            }

            i = 0;
            foreach (SalesTaxDoc salesTax in salesTaxContainer) {
                if (salesTax.TaxOP != SalesTaxDoc.TaxOPType.Neither) {
                    var newElement = new RDSalesTaxDoc();
                    newElement.Description = _projAB.Translator.SalesTaxDescToDisplay(salesTax.Type);
                    if (salesTax.TaxOP == SalesTaxDoc.TaxOPType.TaxOnOP) {
                        newElement.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.TaxOnOP;
                    } else {
                        newElement.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.OPOnTax;
                    }
                    newElement.Amount = SysMath.Round(_rt.GetSalesTaxAmountNoPwiNoAddlChargesByCovByTax(covID, i), 2);
                    // Tax on depreciation per tax is only filled for Canadian addresses.
                    if (isCanada) {
                        newElement.TaxOnDepreciation = SysMath.Round(_rt.GetSalesTaxOnDeprAmountByCovByTax(covID, i), 2);
                    }
                    taxesEle.Add(newElement);
                }
                i++;
            }
        }

        /// <summary>
        /// The fee list is attached to the summary only when at least one price list fee has a
        /// nonzero amount for the coverage.
        /// </summary>
        private void AddPriceListFees([NotNull] RDSFSummaryTotalsDoc summary, int covID) {
            var priceListFeesDoc = new RDSFPriceListFeesDoc();
            BuildPriceListFees(priceListFeesDoc, covID);
            if (priceListFeesDoc.Count > 0) {
                summary.PLFees = priceListFeesDoc;
            }
        }

        /// <summary>
        /// Walks the permit and fee list and keeps entries flagged as price list fees that have a
        /// nonzero extended amount for the coverage. Null entries are skipped. BuildPermitsAndFees
        /// walks the same list with the opposite flag, so each entry lands in at most one of the
        /// two lists.
        /// </summary>
        private void BuildPriceListFees([NotNull] RDSFPriceListFeesDoc priceListFeesDoc, int covID) {
            // Temporary solution until PAL exists and we can enumerate through the PriceListFees.  We
            // are currently using the same hack that we use to get the description.
            PermitAndFeeList plfList = _projAB.ProjAmounts.PermitAndFeeList;
            foreach (KeyValuePair<int, PermitOrFeeInfo> pair in plfList) {
                int pfID = pair.Key;
                PermitOrFeeInfo pi = pair.Value;
                if (pi != null && pi.IsPriceListFee) {
                    double extAmt = pi.GetExtendedAmountByCoverage(covID);
                    if (!SysMath.IsZero(extAmt)) {
                        var pfEle = new RDSFPriceListFeeDoc();
                        pfEle.Description = GetDescFromPriceListFee(pfID);
                        pfEle.Amount = extAmt;
                        priceListFeesDoc.Add(pfEle);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a permit and fee list key to a price list fee description by subtracting 1000
        /// before the lookup, so key 1003 is looked up as 3. When nothing is found, the description
        /// is empty.
        /// </summary>
        [NotNull]
        private string GetDescFromPriceListFee(int id) {
            // The IDs in transfer attribute and project amounts are in a different number space.  This
            // is just a temporary solution until PAL exists and allows us to look in one place for the
            // description
            int plID = id - 1000;

            PLFeeDoc pf;
            return _estData.Get(plID, out pf) ? pf.Description : String.Empty;
        }

        /// <summary>
        /// Attaches the permits element only when at least one fee that is not a price list fee has
        /// a nonzero amount for the coverage. AddCoveragesMaxAddl calls it only when the permit
        /// total is positive.
        /// </summary>
        private void AddAdditionalCharges([NotNull] RDSFMaxAddlAmountsDoc maxAddlAmts, int covID) {
            var permitsAndFeesDoc = new RDSFPermitsFeesDoc();
            BuildPermitsAndFees(permitsAndFeesDoc, covID);
            if (permitsAndFeesDoc.Count > 0) {
                maxAddlAmts.Permits = permitsAndFeesDoc;
            }
        }

        private void BuildPermitsAndFees([NotNull] RDSFPermitsFeesDoc permitsAndFeesDoc, int covID) {
            // Temporary solution until PAL exists and we can enumerate through the Permits & Fees.  We
            // are currently using the same hack that we use to get the description.
            PermitAndFeeList plfList = _projAB.ProjAmounts.PermitAndFeeList;
            foreach (KeyValuePair<int, PermitOrFeeInfo> pair in plfList) {
                int pfID = pair.Key;
                PermitOrFeeInfo pi = pair.Value;
                if (pi != null && !pi.IsPriceListFee) {
                    double extAmt = pi.GetExtendedAmountByCoverage(covID);
                    if (!SysMath.IsZero(extAmt)) {
                        var pfEle = new RDSFPermitFeeDoc();
                        pfEle.Description = GetDescFromPermitAndFee(pfID);
                        pfEle.Amount = extAmt;
                        permitsAndFeesDoc.Add(pfEle);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the price list variant, the key is used unchanged for the lookup. A miss yields
        /// an empty description.
        /// </summary>
        [NotNull]
        private string GetDescFromPermitAndFee(int id) {
            PermitFeeDoc pf;
            return _estData.Get(id, out pf) ? pf.Description : String.Empty;
        }


        /// <summary>
        /// Fills the max additional amounts block for one coverage; it is reached only when _rt
        /// reports a positive additional amount. Canadian addresses switch several lookups to their
        /// Canadian or tax-inclusive variants and add per-tax detail lists; other addresses get
        /// aggregate tax figures. Overhead, profit and permit parts are filled only when positive,
        /// and Total is set only when negative.
        /// </summary>
        private void AddCoveragesMaxAddl(RDSFMaxAddlAmountsDoc maxAmtsEle, int covID) {
            bool isCanada = _estData.Client.Addresses.IsCanada();

            maxAmtsEle.DeprIncludingTaxes = SysMath.Round(isCanada ? _rt.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID) : _rt.GetTotalDeprecByCov(covID), 2);
            maxAmtsEle.NonRecoverableDeprIncludingTaxes = SysMath.Round(isCanada ? _rt.GetNonRecDeprecWithAddonsOnTaxTaxesByCov(covID) : _rt.GetNonRecoverableDeprecByCov(covID), 2);
            // Here ACVTotal is rounded before the sign check and set only when negative. Otherwise
            // it stays unset, rather than becoming 0 as in the summary totals.
            double acvtAmt = SysMath.Round(_rt.GetACVTNoPWIWithAddonsByCov(covID), 2);
            if (SysMath.IsNegative(acvtAmt)) {
                maxAmtsEle.ACVTotal = acvtAmt;
            }
            maxAmtsEle.Subtotal = SysMath.Round(isCanada ? _rt.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID) : _rt.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID), 2);
            maxAmtsEle.OPOnDepr = SysMath.Round(_rt.GetAddons1RecoverableAmountByCov(covID) + _rt.GetAddons2RecoverableAmountByCov(covID), 2);
            maxAmtsEle.RcBenefits = SysMath.Round(_rt.GetSolveLioSummaryRecDeprByCov(covID), 2);

            if (isCanada) {
                SalesTaxesDoc salesTaxContainer = _estData.SalesTaxes;
                RDSalesTaxesDoc salesTaxesEle = maxAmtsEle.SalesTaxes;
                RDSalesTaxesDoc salesTaxesPWIEle = maxAmtsEle.SalesTaxesPWI;

                // idx counts every tax in the container in both passes, so it stays equal to the
                // tax's position for the _rt calls, as in AddCoveragesSummaryTotalsTaxes.
                int idx = 0;
                foreach (SalesTaxDoc salesTax in salesTaxContainer) {
                    if (salesTax.TaxOP == SalesTaxDoc.TaxOPType.Neither) {
                        double salesTaxPWIAmount = SysMath.Round(_rt.GetSalesTaxSubtotalPWIAmountByCovByTax(covID, idx), 2);
                        // A Neither-type tax only contributes its PWI subtotal amount, and only
                        // when that rounds to a positive value.
                        if (salesTaxPWIAmount > 0) {
                            var salesTaxEle = new RDSalesTaxDoc();
                            salesTaxEle.Description = _projAB.Translator.SalesTaxDescToDisplay(salesTax.Type);
                            salesTaxEle.Amount = salesTaxPWIAmount;
                            salesTaxEle.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.Neither;
                            salesTaxesPWIEle.Add(salesTaxEle);
                        }
                    }
                    idx++;
                }

                idx = 0;
                // Second pass over taxes other than Neither. A positive PWI amount goes to the PWI
                // list, and a nonzero tax on depreciation goes into a separate element in
                // SalesTaxes, so one tax can yield two elements.
                foreach (SalesTaxDoc salesTax in salesTaxContainer) {
                    if (salesTax.TaxOP != SalesTaxDoc.TaxOPType.Neither) {
                        double salesTaxPWIAmount = SysMath.Round(_rt.GetSalesTaxPWIAmountByCovByTax(covID, idx), 2);
                        if (salesTaxPWIAmount > 0) {
                            var salesTaxEle = new RDSalesTaxDoc();
                            salesTaxEle.Description = _projAB.Translator.SalesTaxDescToDisplay(salesTax.Type);
                            salesTaxEle.Amount = salesTaxPWIAmount;
                            if (salesTax.TaxOP == SalesTaxDoc.TaxOPType.TaxOnOP) {
                                salesTaxEle.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.TaxOnOP;
                            } else {
                                salesTaxEle.TaxOPType = RDSalesTaxDoc.TaxOPTypeEnum.OPOnTax;
                            }
                            salesTaxesPWIEle.Add(salesTaxEle);
                        }

                        double salesTaxDeprAmount = SysMath.Round(_rt.GetSalesTaxOnDeprAmountByCovByTax(covID, idx), 2);
                        if (!SysMath.IsZero(salesTaxDeprAmount)) {
                            var salesTaxEle = new RDSalesTaxDoc();
                            salesTaxEle.Description = _projAB.Translator.SalesTaxDescToDisplay(salesTax.Type);
                            salesTaxEle.TaxOnDepreciation = salesTaxDeprAmount;
                            double salesTaxNonRecAmount = SysMath.Round(_rt.GetSalesTaxOnNonRecDeprAmountByCovByTax(covID, idx), 2);
                            // Tax on recoverable depreciation is only filled when the tax on
                            // nonrecoverable depreciation is nonzero. The value itself comes from
                            // the recoverable lookup.
                            if (!SysMath.IsZero(salesTaxNonRecAmount)) {
                                salesTaxEle.TaxOnRecoverableDepreciation = SysMath.Round(_rt.GetSalesTaxOnRecDeprAmountByCovByTax(covID, idx), 2);
                            }
                            salesTaxesEle.Add(salesTaxEle);
                        }
                    }
                    idx++;
                }

                // Canadian and other addresses use different lookups for the PWI line items total.
                maxAmtsEle.TotalLineItemsPWI = SysMath.Round(_rt.GetSubtotalPWIByCov(covID), 2);
            } else {
                // Non-Canadian addresses get the tax on overhead and profit as a single figure
                // filtered by the code T, plus tax on addons on PWI, instead of per-tax lists.
                maxAmtsEle.TaxOnOP = SysMath.Round(_rt.GetSalesTaxAddonsRecDeprAmountByCovByFilter(covID, "T"), 2);
                maxAmtsEle.TotalLineItemsPWI = SysMath.Round(_rt.GetRCVPWIByCov(covID), 2);
                maxAmtsEle.TaxOnOPOnPWI = SysMath.Round(_rt.GetSalesTaxOnAddonsOnPWIAmountByCov(covID), 2);
            }

            double overheadOnPWI = SysMath.Round(_rt.GetAddons1PWIAmountByCov(covID), 2);
            if (overheadOnPWI > 0) {
                RDAddonDoc overheadOnPWIEle = maxAmtsEle.OverheadOnPWI;
                overheadOnPWIEle.Amount = overheadOnPWI;
            }
            double profitOnPWI = SysMath.Round(_rt.GetAddons2PWIAmountByCov(covID), 2);
            if (profitOnPWI > 0) {
                RDAddonDoc profitOnPWIEle = maxAmtsEle.ProfitOnPWI;
                profitOnPWIEle.Amount = profitOnPWI;
            }
            // The permit total is stored even when it is zero. The permit detail list and the
            // overhead and profit on permits are only added when it is positive.
            maxAmtsEle.Permit = SysMath.Round(_rt.GetAdditionalChargesByCov(covID), 2);
            if (maxAmtsEle.Permit > 0) {
                AddAdditionalCharges(maxAmtsEle, covID);
                double overheadOnPermit = SysMath.Round(_rt.GetAddons1AdditionalChargesAmountByCov(covID), 2);
                if (overheadOnPermit > 0) {
                    RDAddonDoc overheadOnPermitEle = maxAmtsEle.OverheadOnPermit;
                    overheadOnPermitEle.Amount = overheadOnPermit;
                }
                double profitOnPermit = SysMath.Round(_rt.GetAddons2AdditionalChargesAmountByCov(covID), 2);
                if (profitOnPermit > 0) {
                    RDAddonDoc profitOnPermitEle = maxAmtsEle.ProfitOnPermit;
                    profitOnPermitEle.Amount = profitOnPermit;
                }
            }
            // This is the complement of the check in GenerateCoverageElement: insurance to value
            // is written here only when the coverage applies to None.
            if (_rt.GetCoverageApplyTo(covID) == CovApplyTo.None) {
                maxAmtsEle.InsuranceToValue = SysMath.Round(_rt.GetCoinsuranceByCov(covID), 2);
            }
            maxAmtsEle.AmountOverLimits = SysMath.Round(_rt.GetAmountOverLimitsRCDifferenceByCov(covID), 2);

            // Canadian addresses use the Canadian lookups for the final amounts. In both branches,
            // Total is set only when the negative-claim figure is below zero.
            if (isCanada) {
                maxAmtsEle.MaxAdditionalAmount = SysMath.Round(_rt.GetTMAAAIIPWIWithAddonsCanadianByCov(covID), 2);
                maxAmtsEle.TotalClaim = SysMath.Round(_rt.GetTAOCIIPWICanadianByCov(covID), 2);
                double totalClaimNeg = _rt.GetTAOCIIPWINegCanadianByCov(covID);
                if (SysMath.IsNegative(totalClaimNeg)) {
                    maxAmtsEle.Total = SysMath.Round(totalClaimNeg, 2);
                }
            } else {
                maxAmtsEle.MaxAdditionalAmount = SysMath.Round(_rt.GetTMAAAIIPWIWithAddonsByCov(covID), 2);
                maxAmtsEle.TotalClaim = SysMath.Round(_rt.GetTAOCIIPWIByCov(covID), 2);
                double totalClaimNeg = _rt.GetTAOCIIPWINegByCov(covID);
                if (SysMath.IsNegative(totalClaimNeg)) {
                    maxAmtsEle.Total = SysMath.Round(totalClaimNeg, 2);
                }
            }
        }

        /// <summary>
        /// Writes the warranty title and text. Run calls it only when the DevelopmentDefinedOne
        /// feature is available.
        /// </summary>
        private void AddPSPWarrantyElement() {
            RDPSPWarrantyDoc pspWarrantyEle = null;
            pspWarrantyEle = _doc.PSPWarranty;
            pspWarrantyEle.Title = RS.SF_ROUGH_DRAFT_XML_WARRANTY_TITLE;
            pspWarrantyEle.Warranty = RS.SF_ROUGH_DRAFT_XML_WARRANTY_TEXT;
        }

        /// <summary>
        /// Builds the line item detail in three parts. First comes the grouping tree from the root.
        /// When _rt.BSCTotal is positive, one entry per qualifying component follows. With more
        /// than one coverage, a per-coverage breakdown of item and grand totals is added last.
        /// </summary>
        private void AddLineItemDetailElement() {
            RDLIDDoc lineItemDetailEle = _doc.LineItemDetail;

            GroupingDoc grp = _estData.RootGroup;
            AddGroupElement(grp, lineItemDetailEle);

            int numOfCoverages = _estData.NumberOfCoverages;
            if (_rt.BSCTotal > 0) {
                LIBSCItemsDoc bscItemsEle = lineItemDetailEle.BSCItems;

                ComponentList cl = _projAB.ProjAmounts.ComponentList;
                int cmpCount = cl.Count;
                ComponentDoc cmp = null;
                // Components come from the project amounts list. A component the estimate lookup
                // cannot find is skipped.
                for (int i = 0; i < cmpCount; i++) {
                    ComponentInfo cmpInfo = cl.Values[i];
                    if (_estData.Get(cmpInfo.CmpID, out cmp)) {
                        double amt = cmpInfo.GetBscAmt(_projAB.ProjAmounts.Settings);
                        // A component is listed when its amount is positive or its quantity was
                        // modified, so a modified component with a zero amount still appears.
                        if (amt > 0 || cmp.BscQtyModified) {
                            var itemEle = new LIBSCItemDoc();
                            itemEle.TradeCode = cmp.Code;
                            itemEle.Description = cmp.Desc;
                            itemEle.Amount = SysMath.Round(amt, 2);
                            itemEle.QtyChanged = cmp.BscQtyModified;

                            // Per-coverage shares are only written when the estimate has more than
                            // one coverage. Coverages are walked here with the flag set to true,
                            // unlike the walk in AddCoverages.
                            if (numOfCoverages > 1) {
                                RDCovInfoDoc coverageBSCInfo = itemEle.CoverageInfo;
                                CoverageDoc cov;
                                CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
                                if (covs.GetFirst(true, out cov)) {
                                    do {
                                        int covID = cov.ID;
                                        double amount = cmpInfo.GetBscAmt(covID, _projAB.ProjAmounts.Settings);
                                        if (amount > 0) {
                                            // Share of the component amount as a percentage,
                                            // rounded to two places. Example: amt 200 and a
                                            // coverage amount of 50 give 25. A zero amt yields 0,
                                            // which the next check then drops.
                                            double percentage = !SysMath.IsZero(amt) ? SysMath.Round(amount / amt * 100, 2) : 0;
                                            if (percentage > 0) {
                                                var covAmtEle = new RDCovAmtDoc();
                                                covAmtEle.Name = _estData.GetCovDisplayName(cov);
                                                covAmtEle.Rate = percentage;
                                                covAmtEle.Amount = SysMath.Round(amount, 2);
                                                coverageBSCInfo.Add((RDCovAmtDoc) null, covAmtEle);
                                            }
                                        }
                                    } while (covs.GetNext(true, ref cov));
                                }
                            }
                            bscItemsEle.Append(itemEle);
                        }
                    }
                }
                // These totals are set after the component loop, and only inside the positive
                // BSCTotal branch.
                bscItemsEle.BSCTotal = SysMath.Round(_rt.BSCTotal, 2);
                bscItemsEle.Total = SysMath.Round(_rt.SubtotalTotal, 2);
            }

            // The breakdown uses the same order as AddCoverages: each main coverage, then its
            // additional coverages.
            if (numOfCoverages > 1) {
                LICovBrkDownDoc covBreakdownEle = lineItemDetailEle.BreakDown;

                double itemsTotal = SysMath.Round(_rt.ItemTotal, 2);
                covBreakdownEle.Total = itemsTotal;

                double acvTotal = SysMath.Round(_rt.ACVWithPFAndAddonsTotal, 2);
                covBreakdownEle.GrandTotal = acvTotal;

                CoveragesDoc covs = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc cov, subCoverage = null;
                if (covs.GetFirst(false, out cov)) {
                    do {
                        AddCovBreakdownEle(covBreakdownEle, cov, itemsTotal, acvTotal);
                        int mainCoverageID = cov.ID;
                        if (covs.GetFirstAdditionalCoverage(mainCoverageID, out subCoverage)) {
                            do {
                                AddCovBreakdownEle(covBreakdownEle, subCoverage, itemsTotal, acvTotal);
                            } while (covs.GetNextAdditionalCoverage(mainCoverageID, ref subCoverage));
                        }
                    } while (covs.GetNext(false, ref cov));
                }
            }
        }

        /// <summary>
        /// Adds one breakdown row. Percentages are taken from the already rounded row values
        /// against the passed totals. Example: a total of 1000 and a coverage item total of 250
        /// give TotalPCT 25. A zero total gives 0 instead of dividing.
        /// </summary>
        private void AddCovBreakdownEle(LICovBrkDownDoc covBrkDwnEle, CoverageDoc coverage, double total, double grandTotal) {
            int covID = coverage.ID;
            var element = new RDCovAmountsDoc();
            element.Description = _estData.GetCovDisplayName(coverage);
            element.Total = SysMath.Round(_rt.GetItemTotalByCov(covID), 2);
            element.TotalPCT = (!SysMath.IsZero(total) ? SysMath.Round(element.Total / total * 100, 2) : 0);
            element.GrandTotal = SysMath.Round(_rt.GetACVWithPFAndAddonsByCov(covID), 2);
            element.GrandTotalPCT = (!SysMath.IsZero(grandTotal) ? SysMath.Round(element.GrandTotal / grandTotal * 100, 2) : 0);

            covBrkDwnEle.Add((RDCovAmountsDoc) null, element);
        }

        /// <summary>
        /// Recursively walks a grouping and its following siblings, adding an element only for
        /// groups where WasAccumed returns true. A group under a non-group parent is built with the
        /// parent constructor; nested groups are appended to their parent group. Leaf groups, which
        /// have no first child, get subrooms and items, with the item total as the group total.
        /// Other groups get a description, items, children and area variables. Their total is first
        /// set from ITEM_TOTAL and then overwritten, after the children, with the "*" subtotal.
        /// </summary>
        private void AddGroupElement(GroupingDoc grp, Core.Sys.XactDoc parent) {
            GroupingDoc childGroup = null;
            do {
                if (WasAccumed(grp.ID)) {
                    LIGroupDoc grpEle;
                    if (!(parent is LIGroupDoc)) {
                        grpEle = new LIGroupDoc(parent);
                    } else {
                        grpEle = new LIGroupDoc();
                        ((LIGroupDoc) parent).Append(grpEle);
                    }

                    if (!_projAB.LaborMinimumVirtualizor.GetFirstChild(grp, out childGroup)) { // leaf node found
                        int count = grp.Dim.Count;
                        int i = 0;
                        do {
                            // The do-while runs AddSubroom at least once, even when the group has
                            // no dimension subrooms. Example: count 3 gives calls for 0, 1 and 2,
                            // with last index 2. Count 0 gives one call for 0 with last index 0,
                            // so the room variables are still written.
                            AddSubroom(grpEle, grp, i, count != 0 ? count - 1 : count);
                            i++;
                        } while (i < count);
                        AddItems(grpEle, grp.ID, grp.Items, true);
                    } else {
                        grpEle.Description = GetGroupingDescription(grp);
                        AddItems(grpEle, grp.ID, grp.Items, false);
                        // This total is replaced at the end of this branch, so only the later
                        // value survives.
                        grpEle.Total = GetGroupingRcvSubtotal(grp.ID, ABID.ITEM_TOTAL, -1, false);
                        AddGroupElement(childGroup, grpEle);
                        AddAreaDimVars(grp, grpEle);
                        grpEle.Total = GetGroupingRcvSubtotal(grp.ID, "*", -1, false);
                    }
                }
            } while (_projAB.LaborMinimumVirtualizor.GetNextSibling(grp, out grp));
        }

        /// <summary>
        /// Writes one subroom of a leaf group. The room dimension variables are added only on the
        /// call whose index equals lastSrNum, so once per group.
        /// </summary>
        private void AddSubroom(LIGroupDoc grpEle, GroupingDoc grp, int srNum, int lastSrNum) {
            DimSubroomDoc subroom = grp.Dim[srNum];
            // Subroom 0 takes its description from the virtualizor. Other subrooms use their name,
            // or an empty string when the slot is null.
            string subroomDescr = srNum == 0 ? _projAB.LaborMinimumVirtualizor.GetSubroom0Desc(grp.ID) : (subroom == null ? "" : subroom.Name);
            if (subroomDescr == DEFAULT_ROOM_NAME) { // default grouping name for first subroom
                subroomDescr = "";
            }

            bool isSketch = grp.Source == GroupingSource.Sketch;

            // For sketch groups, each call sets the group description and adds a sketch thumbnail.
            // Every subroom index therefore produces its own thumbnail, and the last description
            // is the one kept.
            if (isSketch) {
                grpEle.Description = subroomDescr;
                LIRoomInfoDoc roomInfoDoc = grpEle.RoomInfo;
                AddSketchThumbnail(roomInfoDoc, grp.ID);
            } else {
                SubroomTypeEnum shape = subroom == null ? SubroomTypeEnum.Box : subroom.Type;
                string roomDims = subroom == null ? "" : subroom.PrintableDimensions;

                // For other groups, subroom 0 fills the group's own room info, and later subrooms
                // are appended with their number. A null subroom is shown as a Box with empty
                // dimensions and no missing walls.
                if (srNum == 0) {
                    grpEle.Description = subroomDescr;
                    LIRoomInfoDoc roomInfoEle = grpEle.RoomInfo;
                    roomInfoEle.Shape = shape;
                    roomInfoEle.DimensionString = roomDims;
                    AddMissingWalls(grpEle, subroom);
                } else {
                    LISubroomsDoc subroomsEle = grpEle.Subrooms;

                    var subroomEle = new LISubroomDoc();
                    subroomEle.SubroomNumber = srNum;
                    subroomEle.Description = subroomDescr;
                    subroomEle.Shape = shape;
                    subroomEle.DimensionString = roomDims;
                    AddMissingWalls(subroomEle, subroom);
                    subroomsEle.Append(subroomEle);
                }
            }

            if (srNum == lastSrNum) {
                LIRoomDimVarsDoc roomdimVariablesEle = grpEle.RoomDimVariables;
                // Dimension variables are read from the accumulated room totals for this group ID
                // and rounded to two places.
                GroupInfo gi = _projAB.ProjAmounts.GroupList[grp.ID];
                Ixrerio.Busi.ProjAccum.DimVars dvs = gi.RoomTotals.DimVars;

                roomdimVariablesEle.SFWalls = SysMath.Round(dvs.W, 2);
                roomdimVariablesEle.SFCeiling = SysMath.Round(dvs.C, 2);
                roomdimVariablesEle.SFWallsCeiling = SysMath.Round(dvs.WC, 2);
                roomdimVariablesEle.SFFloor = SysMath.Round(dvs.F, 2);
                roomdimVariablesEle.SYFloor = SysMath.Round(dvs.SY, 2);
                roomdimVariablesEle.LFFloorPermimeter = SysMath.Round(dvs.PF, 2);
                roomdimVariablesEle.LFLongWall = SysMath.Round(dvs.LW, 2);
                roomdimVariablesEle.LFShortWall = SysMath.Round(dvs.SW, 2);
                roomdimVariablesEle.LFCeilingPerim = SysMath.Round(dvs.PC, 2);

                // Add roof dims from sketch
                if (isSketch) {
                    // Roof figures come from the sketch variables named by the codes passed, and
                    // only for sketch groups.
                    roomdimVariablesEle.SFSketchRoof = SysMath.Round(_estData.GetSketchVariableForGroup(gi.ID, "SF", false, true), 2);
                    roomdimVariablesEle.SketchRoofSquares = SysMath.Round(_estData.GetSketchVariableForGroup(gi.ID, "SQ", false, true), 2);
                    roomdimVariablesEle.LFSketchRoofPerimeter = SysMath.Round(_estData.GetSketchVariableForGroup(gi.ID, "P", false, true), 2);
                    roomdimVariablesEle.LFSketchRoofRidge = SysMath.Round(_estData.GetSketchVariableForGroup(gi.ID, "R", false, true), 2);
                    roomdimVariablesEle.LFSketchRoofHip = SysMath.Round(_estData.GetSketchVariableForGroup(gi.ID, "HIP", false, true), 2);
                }
            }
        }

        /// <summary>
        /// Copies each missing wall of a subroom. Nothing is added for a null subroom, and the
        /// missing walls element is only touched when there is at least one wall.
        /// </summary>
        private static void AddMissingWalls([NotNull] IMissWallsParentDoc parentDoc, DimSubroomDoc subroom) {
            if (subroom == null) return;
            DimMissingWallsDoc missWalls = subroom.MissingWalls;
            DimMissingWallDoc mw;
            if (missWalls.GetFirst(out mw)) {
                LIMissWallsDoc missWallsEle = parentDoc.MissingWalls;
                do {
                    var missWallEle = new LIMissWallDoc();
                    missWallEle.Quantity = mw.Qty;
                    // The dimension text is length X height, each converted by FeetToString.
                    missWallEle.DimensionString = SysConvert.FeetToString(mw.GetLengthConvert(false)) + " X " + SysConvert.FeetToString(mw.GetHeightConvert(false));
                    // OpensInto is E for a wall that opens to the exterior; otherwise it is the
                    // OpensInto value as text.
                    missWallEle.OpensInto = mw.OpensIntoExterior ? "E" : Convert.ToString(mw.OpensInto);
                    missWallEle.Type = mw.OpensToText;
                    missWallsEle.Append(missWallEle);
                } while (missWalls.GetNext(ref mw));
            }
        }

        /// <summary>
        /// Adds the line items, notes and images of one group. Only when the group has at least one
        /// item is the items total set, and it is copied to the group total when printTotal is
        /// true. Images go into the document's line item image list rather than under the group.
        /// </summary>
        private void AddItems(LIGroupDoc grpEle, int grpID, ItemsDoc items, bool printTotal) {
            TransferItemDoc trItem = null;
// ReSharper disable once PossibleNullReferenceException
            if (items.GetFirst(out ItemDoc i)) {
                LIItemsDoc itemsEle = grpEle.Items;

                do {
                    // Items are read through the virtualizor with a fixed flag mask. An item for
                    // which no transfer item comes back is skipped, and transfer item types other
                    // than the three handled add nothing.
                    if (_projAB.LaborMinimumVirtualizor.GetTransferItem(i, (ItemFlags) 5119, out trItem)) {
                        switch (trItem.Type) {
                            case Jalterel.Core.Project.TransferItemType.Item: {
                                    var itemEle = new LISFItemDoc();

                                    itemEle.Type = "I";
                                    AddItemAttributes(itemEle, trItem, grpID);
                                    itemsEle.Append(itemEle);

                                    break;
                                }
                            case Jalterel.Core.Project.TransferItemType.Note: {
                                    // do not add addon notes since they will appear in a later section of the coversheet
                                    if (i.ItemAutoCreated == ItemAutoCreatedType.AddonNote)
                                        break;
                                    // Notes are written as plain text: tokens are replaced, RTF is
                                    // stripped, and the result is then expanded against the item.
                                    var itemEle = new LISFItemDoc();
                                    itemEle.Type = "N";
                                    string plainText = RtfParser.PlainTextFromRtf(_projAB.TokenSerializer.ConvertRtfwTokensToString(trItem.ItemNote.Text, null));
                                    itemEle.Note = _estData.ExpandNote(plainText, i);
                                    itemsEle.Append(itemEle);

                                    break;
                                }
                            case Jalterel.Core.Project.TransferItemType.Image: {
                                    var rdImageDoc = new RDImage();
                                    ImageDoc img = trItem.ItemImage;
                                    rdImageDoc.Type = img.Type;
                                    rdImageDoc.DateTaken = img.DateTaken;
                                    string filename = img.ExtImageName;
                                    // An image with no external name gets no file name. Otherwise
                                    // the prefix is stripped and JPG_EXT is appended.
                                    if (filename.Length > 0) {
                                        rdImageDoc.FileName = XactDoc.GetExtFilenameWithoutPrefix(filename) + JPG_EXT;
                                    }
                                    rdImageDoc.Description = img.Desc;
                                    _doc.Images.LineItemImages.Add((RDImage) null, rdImageDoc);

                                    break;
                                }
                        }
                    }
                } while (items.GetNext(ref i));

                // The subtotal is only computed when the group has items.
                double itemSubtotal = GetGroupingRcvSubtotal(grpID, ABID.ITEM_TOTAL, -1, false);
                itemsEle.LineItemsTotal = itemSubtotal;
                if (printTotal) {
                    grpEle.Total = itemSubtotal;
                }
            }
        }


        /// <summary>
        /// Copies item fields into the line item element. When GetUnitPrice returns price text,
        /// that text becomes the price note and the method returns early. For such an item, the
        /// unit prices, Total, PriceChanged and the computed depreciation are not filled.
        /// </summary>
        private void AddItemAttributes([NotNull] LISFItemDoc itemEle, [NotNull] TransferItemDoc trItem, int grpID) {
            itemEle.LineItemNumber = trItem.LineNumber;
            itemEle.Category = trItem.Cat;
            itemEle.Selector = trItem.Sel;
            itemEle.Activity = trItem.Act;

            string desc;
            _estData.ExpandDesc(grpID, trItem.Desc, trItem.Calc, trItem.Age, trItem.DeprecUse, trItem.Tags, out desc);
            itemEle.Description = PrefixString(trItem.Act, desc);
            itemEle.DescriptionChanged = trItem.DescModified;
            itemEle.Calculation = trItem.Calc;
            itemEle.Quantity = SysMath.Round(trItem.Qty, 2);
            itemEle.Unit = trItem.Unit;
            itemEle.UnitChanged = trItem.UnitModified;
            itemEle.IsExempt = !trItem.Taxable;
            itemEle.IsNonOP = !trItem.OPable;
            itemEle.DeprecType = trItem.DeprecType;
            // A stored depreciation value is used only when the type is Unknown (not defined). Other types get the
            // computed depreciation at the end of this method.
            if (itemEle.DeprecType == DeprecType.Unknown) {
                itemEle.Depreciation = trItem.Deprec;
            }
            itemEle.DeprecUse = trItem.DeprecUse;
            // Life expectancy and age are rounded to whole numbers; quantity is rounded to two
            // places.
            itemEle.LifeExpectancy = SysMath.Round(trItem.LifeExpectancy, 0);
            itemEle.SalvageType = trItem.SalvageType;
            itemEle.SalvageAmount = SysMath.AtLeastZero(trItem.SalvageAmount);
            itemEle.MarkedForReplacement = trItem.MarkedForReplacement;
            // Strikeout comes from ItemUsesStrikeoutFont, based on settlement accumulation and
            // replacement state.
            itemEle.Strikeout = ItemUsesStrikeoutFont(trItem);
            itemEle.Age = SysMath.Round(trItem.Age, 0);
            // With DontApplyBSC set, only HasBSCDontApply is set to true and HasBSCFactorIn is not
            // filled. Otherwise both come from the item's contents.
            if (trItem.DontApplyBSC) {
                itemEle.HasBSCDontApply = true;
            } else {
                itemEle.HasBSCFactorIn = trItem.ContainsBSCFactoredIn();
                itemEle.HasBSCDontApply = trItem.ContainsBSCDontApply();
            }

            // The per-item coverage name is only written when the estimate has more than one
            // coverage.
            if (_estData.NumberOfCoverages > 1) {
                _estData.ResolveCoverageIDs(trItem, false, out int covID, out int covActID);
                itemEle.CoverageName = _estData.GetCovDisplayName(covID);
            }

            int decimalPlaces = _estData.QuickLookup.UnitPriceDecPlaces;
            string priceText;
            double unitPrice = trItem.GetUnitPrice(trItem.Act, out priceText, decimalPlaces);

            if (priceText.Length > 0) {
                itemEle.PriceNote = priceText;
                return;
            }

            string act = trItem.Act;
            if (act == "R") {
                itemEle.DetachAndResetUnitPrice = unitPrice;
                itemEle.DetachAndResetChanged = trItem.UnitPriceModified;
            } else {
                string actKey = "-";
                TransferItemActivityDoc tr;
                if (trItem.ItemActivities.Get(actKey, out tr)) {
                    itemEle.Remove = tr.GetUnitPrice(true, trItem.Homeowner, trItem.CreditItem, decimalPlaces);
                    itemEle.RemoveChanged = tr.UnitPriceModified;
                }
                actKey = (act == "M" || act == "I") ? act : "+";
                if (trItem.ItemActivities.Get(actKey, out tr)) {
                    itemEle.Replace = tr.GetUnitPrice(true, trItem.Homeowner, trItem.CreditItem, decimalPlaces);
                    itemEle.ReplaceChanged = tr.UnitPriceModified;
                }
            }
            itemEle.Total = GetItemAmount(trItem, null, ValueType.RCV, _estData.LIN_DoesItemAccumulateInInitialSettlement(trItem.RefItemID));
            // PriceChanged is true only when the unit price was modified and none of the
            // detach-and-reset, remove or replace prices is flagged as modified.
            itemEle.PriceChanged = trItem.UnitPriceModified &&
                                      !itemEle.DetachAndResetChanged &&
                                      !itemEle.RemoveChanged &&
                                      !itemEle.ReplaceChanged;
            // Depreciation types other than Unknown get the computed depreciation amount here,
            // complementing the stored value used for Unknown above.
            if (itemEle.DeprecType != DeprecType.Unknown) {
                itemEle.Depreciation = GetItemAmount(trItem, null, ValueType.Deprec);
            }
        }

        /// <summary>
        /// An item is struck out only when it does not accumulate in the initial settlement and is
        /// replaced by another item. Any other replacement type, or no replacement, leaves it
        /// unmarked.
        /// </summary>
        private bool ItemUsesStrikeoutFont([NotNull] TransferItemDoc trItem) {
            bool isAccumItem = _estData.LIN_DoesItemAccumulateInInitialSettlement(trItem.RefItemID);

            IDRefList replacedByKey = null;
            ItemReplacedByType replacedByType = default(ItemReplacedByType);
            bool replaced = _estData.QuickLookup.GetReplacedBy(trItem.RefItemID, out replacedByKey, out replacedByType) &&
                            replacedByType == ItemReplacedByType.ItemReplacedByAnother;

            return !isAccumItem && replaced;
        }

        /// <summary>
        /// Renders the sketch image of a grouping into a fixed rectangle and saves it to the output
        /// folder. The file name is built from THUMBNAIL, the counter and JPG_EXT, and the image is
        /// recorded among the sketch room thumbnails. The room info gets the current counter as its
        /// ID before rendering. The counter advances only when image bytes come back, so written
        /// thumbnails are numbered 0, 1, 2 without gaps.
        /// </summary>
        private void AddSketchThumbnail(LIRoomInfoDoc roomInfoEle, int grpID) { // Add thumbnail location and file name
            roomInfoEle.SketchThumbnailID = _skRoomImgCount;

            string thumbnailFilename = THUMBNAIL + _skRoomImgCount + JPG_EXT;
            string thumbnail = _filepath + thumbnailFilename;
            SketchRect sr = new SketchRect(0.0, 0.0, 119.0, 100.0);

            // The filter mask is built by setting six fixed flag bits and is passed, with the
            // rectangle and group ID, to the sketch renderer.
            uint grSelectionFilterFlags = 0;
            SysMath.SetFlag(ref grSelectionFilterFlags, 1u);
            SysMath.SetFlag(ref grSelectionFilterFlags, 4u);
            SysMath.SetFlag(ref grSelectionFilterFlags, 16u);
            SysMath.SetFlag(ref grSelectionFilterFlags, 128u);
            SysMath.SetFlag(ref grSelectionFilterFlags, 1024u);
            SysMath.SetFlag(ref grSelectionFilterFlags, 4096u);

            byte[] imgBytes = _estData.SketchDocument.GetSketchGroupingImage(sr, grpID, -1, grSelectionFilterFlags);

            if (imgBytes != null) {
                var myStream = new System.IO.MemoryStream(imgBytes);
                using (System.Drawing.Image objImage = System.Drawing.Image.FromStream(myStream)) {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    objImage.Save(thumbnail, System.Drawing.Imaging.ImageFormat.Png);

                    RDImage rdImageDoc = new RDImage();
                    rdImageDoc.ThumbNailID = _skRoomImgCount;
                    rdImageDoc.FileName = thumbnailFilename;
                    _doc.Images.SketchRoomThumbNails.Add((RDImage) null, rdImageDoc);

                    ms.Close();
                    myStream.Close();
                }
                _skRoomImgCount++;
            }
        }

        /// <summary>
        /// Adds every project image when item images exist or the project has images, then orders
        /// all image lists. Ordering runs in every case. Because Run calls this after the line item
        /// pass, the ordering also covers the line item images and sketch thumbnails added there.
        /// </summary>
        private void AddImagesElement() {
            ProjImagesDoc images = _estData.Images;
            if (_estData.ItemImagesExist() || images.Count > 0) {
                RDImageContainer imagesEle = _doc.Images.EstimateImages;
                foreach (ProjImageDoc img in images) { // all these are jpg
                    RDImage imgEle = new RDImage();
                    imgEle.Type = img.Type;
                    imgEle.DateTaken = img.DateTaken;
                    // The prefix is stripped from the external name and JPG_EXT is appended.
                    imgEle.FileName = (XactDoc.GetExtFilenameWithoutPrefix(img.ExtImageName) + JPG_EXT);
                    imgEle.Description = img.Desc;
                    imagesEle.Add((RDImage) null, imgEle);
                }
            }
            _doc.Images.OrderElements();
        }

        /// <summary>
        /// Fills a recap of tax, overhead and profit. Overhead, profit and tax totals come first,
        /// followed by the line items, PWI-only line items, additional charges and base service
        /// charges sections.
        /// </summary>
        private void AddRecapTaxOP([NotNull] RDSFRecapTaxOPDoc recapTaxOP) {
            PopulateRecapOverheadTotal(recapTaxOP.Overhead, true);
            PopulateRecapProfitTotal(recapTaxOP.Profit, true);
            PopulateRecapTaxTotals(recapTaxOP.TaxesDetails, true);
            AddRecapLineItems(recapTaxOP.LineItems);
            AddRecapPWIOnlyLineItems(recapTaxOP.PWIOnlyLineItems);
            AddRecapAdditionalCharges(recapTaxOP.AdditionalCharges);
            AddRecapBaseServiceCharges(recapTaxOP.BaseServiceCharges);
        }

        /// <summary>
        /// Overhead and profit are set through the RDRecapInfoDoc type of the element. The helpers
        /// receive true here and for additional charges, while base service charges pass false.
        /// </summary>
        private void AddRecapPWIOnlyLineItems([NotNull] RDSFRecapPWIOnlyLineItems pwiOnlyLineItems) {
            ((RDRecapInfoDoc) pwiOnlyLineItems).Overhead = GetLineItemOverheadAmt(true);
            ((RDRecapInfoDoc) pwiOnlyLineItems).Profit = GetLineItemProfitAmt(true);
            PopulateRecapLineItemTaxes(((RDRecapInfoDoc) pwiOnlyLineItems).Taxes, true);
        }

        private void AddRecapAdditionalCharges([NotNull] RDRecapAdditionalCharges addlCharges) {
            ((RDRecapInfoDoc) addlCharges).Overhead = GetAddlChargesOverheadAmt(true);
            ((RDRecapInfoDoc) addlCharges).Profit = GetAddlChargesProfitAmt(true);
            PopulateRecapAddlChargesTaxes(((RDRecapInfoDoc) addlCharges).Taxes, true);
        }

        private void AddRecapBaseServiceCharges([NotNull] RDRecapBaseServiceCharges bsc) {
            ((RDRecapInfoDoc) bsc).Overhead = GetBSCOverheadAmt(false);
            ((RDRecapInfoDoc) bsc).Profit = GetBSCProfitAmt(false);
            PopulateRecapBSCTaxes(((RDRecapInfoDoc) bsc).Taxes, false);
        }
    } // End of SFRoughDraftXml
}// End of namespace
