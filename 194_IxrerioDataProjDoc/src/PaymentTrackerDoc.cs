using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Data.ProjDoc
{
    // **************************************************
    // ***** PaymentTrackerDoc **************************
    // **************************************************

    /// <summary>
    /// Document defining a PaymentTracker, which is where an
    /// amount owed to the customer is tracked, and eventually paid.
    /// The document itself can serve as a generator for "acts"
    /// shown to a customer, and gets updated dynamically as changes
    /// occur in the underlying worksheet.
    /// </summary>
    [SchemaElement(RecursiveDefinition = true)]
    [ClassCertified(NoMonetaryCalculations = false)]
    public partial class PaymentTrackerDoc : XactDoc
    {
        // **************************************************
        // ***** PUBLIC MEMBERS *****************************
        // **************************************************
        // ***** construction *******************************
        public PaymentTrackerDoc()
            : base(TAG_NAME)
        { }

        public PaymentTrackerDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        public PaymentTrackerDoc([NotNull] PaymentTrackerDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Value used for XML element tag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign([NotNull] PaymentTrackerDoc peer)
        {
            // assign the base class portion
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // sub element set to null will remove old
            _worksheet = null;
            _payments = null;
            _additionalChargesAmts = null;
            _deducts = null;
            _groupReceipts = null;
            _salesTaxes = null;
            _priceAdjustments = null;
            _receiptImages = null;
        }

        /// <summary>
        /// Sets flags marking this PaymentTrackerDoc as new
        /// </summary>
        public void SetFlagsForNew()
        {
            // set new flag 
            base.Write(ATTR_NEW_QTY_CALC, true);
        }

        /// <summary>
        /// Copies the flags from another PaymentTrackerDoc to this one
        /// </summary>
        /// <param name="ptDoc"></param>
        public void SetFlagsFromExisting([NotNull] PaymentTrackerDoc ptDoc)
        {
            // copy flags
            base.Write(ATTR_NEW_QTY_CALC, ptDoc.NewQtyCalc);
        }

        /// <summary>
        /// Returns the text display name of the loss of use coverage type provided
        /// </summary>
        /// <returns></returns>
        public static string GetLossOfUseCoverageTypeName(LossOfUseCoverageType louCovType)
        {
            // Any value not listed gives an empty name.
            switch (louCovType)
            {
                case LossOfUseCoverageType.ALE:
                    return "ALE";
                case LossOfUseCoverageType.CivilAuthority:
                    return "Civil Authority";
                case LossOfUseCoverageType.FairRental:
                    return "Fair Rental";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the text display name of the loss of use expense type provided
        /// </summary>
        /// <returns></returns>
        public static string GetLossOfUseExpenseTypeName(LossOfUseExpenseType louExpType)
        {
            // Any value not listed gives an empty name.
            switch (louExpType)
            {
                case LossOfUseExpenseType.Rent:
                    return "Rent/Mortgage";
                case LossOfUseExpenseType.Motel:
                    return "Motel Rental";
                case LossOfUseExpenseType.Gas:
                    return "Gas/Oil";
                case LossOfUseExpenseType.Electric:
                    return "Electric";
                case LossOfUseExpenseType.Phone:
                    return "Telephone";
                case LossOfUseExpenseType.Cable:
                    return "Cable TV/Internet";
                case LossOfUseExpenseType.Laundry:
                    return "Laundry";
                case LossOfUseExpenseType.Kennel:
                    return "Kennel/Boarding";
                case LossOfUseExpenseType.Parking:
                    return "Parking";
                case LossOfUseExpenseType.PublicTransportation:
                    return "Public Transportation";
                case LossOfUseExpenseType.Food:
                    return "Food";
                case LossOfUseExpenseType.Other:
                    return "Other";
                default:
                    return "";
            }
        }

        // ***** data ***************************************
        /// <summary>
        /// Gets the worksheet sub element
        /// </summary>
        [NotNull]
        public PTWorksheetDoc Worksheet
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_worksheet == null)
                {
                    _worksheet = new PTWorksheetDoc(this);
                }
                return _worksheet;
            }
            set
            {
                // The setter copies into the existing (or newly created) child through Assign
                // rather than swapping the reference, so the child stays parented to this
                // document.
                Worksheet.Assign(value);
            }
        }

        /// <summary>
        /// Gets the salesTaxes sub element
        /// </summary>
        [NotNull]
        public SalesTaxesDoc SalesTaxes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_salesTaxes == null)
                {
                    _salesTaxes = new SalesTaxesDoc(this);
                }
                return _salesTaxes;
            }
            set
            {
                SalesTaxes.Assign(value);
            }
        }

        /// <summary>
        /// Gets the priceAdjustments sub element
        /// </summary>
        [NotNull]
        public PriceAdjustmentsDoc PriceAdjustments
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_priceAdjustments == null)
                {
                    _priceAdjustments = new PriceAdjustmentsDoc(this);
                }
                return _priceAdjustments;
            }
            set
            {
                PriceAdjustments.Assign(value);
            }
        }

        /// <summary>
        /// Gets the receiptImages sub element
        /// </summary>
        [NotNull]
        public ProjImagesDoc ReceiptImages
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // The child is created lazily on first read and kept for later reads.
                return _receiptImages ?? (_receiptImages = new ProjImagesDoc(this));
            }
            set
            {
                ReceiptImages.Assign(value);
            }
        }

        /// <summary>
        /// Gets the groupReceipts sub element
        /// </summary>
        [NotNull]
        public PTGroupReceiptsDoc GroupReceipts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_groupReceipts == null)
                {
                    _groupReceipts = new PTGroupReceiptsDoc(this);
                }
                return _groupReceipts;
            }
            set
            {
                GroupReceipts.Assign(value);
            }
        }

        /// <summary>
        /// Returns true if there are payments with the voided attribute false
        /// </summary>
        /// <returns></returns>
        public bool HasNonVoidedPayments()
        {
            PTPaymentDoc ptPay;

            Payments.GetFirst(out ptPay);
            while (ptPay != null)
            {
                if (!ptPay.Voided)
                {
                    return true;
                }
                Payments.GetNext(ref ptPay);
            }

            return false;
        }

        /// <summary>
        /// Determines whether any item with an act of non-zero replacement cost with receipts exists
        /// that is in one of the coverages in the list provided
        /// </summary>
        public bool HasAnyReceipts([NotNull] CoverageIDList covIDList)
        {
            PTWorksheetDoc worksheet = Worksheet;
            PTHeaderDoc ptHead;
            PTItemDoc ptItem;
            PTItemActDoc ptAct;

            // loop the records
            if (worksheet.GetFirst(out ptHead))
            {
                do
                {
                    if (ptHead.GetFirst(out ptItem))
                    {
                        do
                        {
                            // check for receipts 
                            if (covIDList.Contains(ptItem.CoverageID) && !ptItem.Deleted && !ptItem.IsDirectReplacement)
                            {
                                if (ptItem.GetFirst(out ptAct))
                                {
                                    do
                                    {
                                        // The comparison uses CompareDoubles, so an RC within its
                                        // tolerance of zero counts as zero and its receipts are
                                        // ignored.
                                        if (SysMath.CompareDoubles(ptAct.ReplacementCost, 0) != 0 && ptAct.HasReceipts())
                                        {
                                            return true;
                                        }
                                    }
                                    while (ptItem.GetNext(ref ptAct));
                                }
                            }
                        }
                        while (ptHead.GetNext(ref ptItem));
                    }
                }
                while (worksheet.GetNext(ref ptHead));
            }

            return false;
        }

        /// <summary>
        /// Gets the payments sub element
        /// </summary>
        [NotNull]
        public PTPaymentsDoc Payments
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_payments == null)
                {
                    _payments = new PTPaymentsDoc(this);
                }
                return _payments;
            }
            set
            {
                Payments.Assign(value);
            }
        }

        /// <summary>
        /// Gets the additionalChargesAmts sub element
        /// </summary>
        [NotNull]
        public PTAdditionalChargesAmtsDoc AdditionalChargesAmts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_additionalChargesAmts == null)
                {
                    _additionalChargesAmts = new PTAdditionalChargesAmtsDoc(this);
                }
                return _additionalChargesAmts;
            }
            set
            {
                AdditionalChargesAmts.Assign(value);
            }
        }

        /// <summary>
        /// Gets the deducts sub element
        /// </summary>
        [NotNull]
        public PTDeductsDoc Deducts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_deducts == null)
                {
                    _deducts = new PTDeductsDoc(this);
                }
                return _deducts;
            }
            set
            {
                Deducts.Assign(value);
            }
        }

        /// <summary>
        /// Returns whether this PaymentTracker contains an entry with the ID given
        /// </summary>
        /// <param name="id">An ID for a worksheet act, e.g., PTI3</param>
        /// <param name="doc">If success, will contain the act info</param>
        /// <returns>Whether successful</returns>
        public bool Get(int id, out PTItemActDoc doc)
        {
            // The lookup key is the act prefix followed by the number. For example, 3 becomes the
            // prefix plus "3".
            string tagValue = PTItemActDoc.IDPrefix + id;

            // A new act is passed in for GetDocFromID to fill. On failure it stays unfilled, but
            // the out value is still not null.
            doc = new PTItemActDoc();

            return GetDocFromID(tagValue, doc);
        }

        /// <summary>
        /// Returns the sum of the replacement costs (pretax) in this PaymentTracker for acts
        /// that are in the coverage in the list and all categories if a category list is not
        /// provided or categories that are in the list
        /// </summary>
        /// <param name="covIDList"></param>
        /// <param name="catList"></param>
        /// <returns></returns>
        public double GetReplacementCost([NotNull] CoverageIDList covIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, covIDList, catList);
        }

        /// <summary>
        /// For the coverage types supplied, finds overall totals of the replacement/credit values
        /// for the covID and subCovIDList provided for each available category
        /// </summary>
        public double GetReplacementCost([NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Determines if the coverage list provided is the permits coverage
        /// </summary>
        /// <param name="proj"></param>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public static bool IsPermitCoverage([NotNull] ProjectDoc proj, [NotNull] CoverageIDList covIDList)
        {
            CoveragesDoc covDoc = proj.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDocPermit;

            // find the permit coverage
            if (!covDoc.GetFirst(CovBaseType.Permits, false, out covDocPermit) &&
                !covDoc.GetFirst(false, out covDocPermit))
            {
                return false;
            }

            return covIDList.Contains(covDocPermit.ID);
        }

        /// <summary>
        /// Gets the sum of the permits and fees for the coverage given and its subs
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 27.5)</param>
        /// <param name="covIDList">The coverage list to check</param>
        public double GetPermitsAndFees([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            // Under this flag, permits and fees come from the additional charges of the listed
            // coverages, whether or not they include the permit coverage.
            if (projDoc.IsDefect27_5ResetRepriceFlagSet())
            {
                return GetAdditionalChargesAmt(covIDList);
            }

            if (!IsPermitCoverage(projDoc, covIDList))
            {
                return 0;
            }

            // notice this is not effected by holdbacks
            return PermitsAndFees;
        }

        /// <summary>
        /// Gets the overpayment that is attributed to the coverage ids given
        /// Income +
        /// RC -
        /// LOU -
        /// Advanced -
        /// ACV -
        /// Salvage -
        /// Policy -
        /// Deductible -
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 27.5 and 50982)</param>
        private double GetOverpayment([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            // *** INCOME ***
            double total = 0;
            foreach (int covID in covIDList)
            {
                // total up ACV (could be negative for credit schedules)
                total += Math.Max(0, GetAdjustedACVSettlement(projDoc, covID));
            }

            // *** DIRECT REPLACEMENT ***
            double repl = GetDirectReplacement(covIDList);

            // *** FLOREN RCB ***
            // take out the RCB Paid for the floren.  the floren acts remain as direct replacement, but the paid amount is moved into the advanced payment so that we don't get double counting.
            // if the floren has been released or deleted, we don't want to move it over because it isn't part of the total
            // Cannot use GetDataPiece for this, that is for new acts only

            //ticket 23874 - The need to released met concern that RC from deleted items should be taking
            // into consideration the depreciation (i.e. RCBPaid). This is applied only to deleted items.
            double deletedItemsSum = 0;
            // Under this flag, deleted-item RCB is reduced by partial payments
            // (GetReducedRCBPaidOfDeletedItems). Otherwise the gross RCBPaid is used. The two
            // paths can give different overpayments for the same data.
            if (projDoc.IsDefect50982FlagSet())
            {
                deletedItemsSum = GetReducedRCBPaidOfDeletedItems(covIDList, -1);
            }
            else
            {
                deletedItemsSum = GetTotalRCBPaidOfDeletedItems(covIDList, -1);
            }

            // *** ADVANCED ***
            double advance = GetAdvancedPayments(covIDList);

            // *** ACV ***
            double acv = GetACVPayments(covIDList);

            // calculate overpayment
            double tempOverPayment = SysMath.Round(total - repl - advance - acv - deletedItemsSum, 2);
            // The overpayment is returned as a positive number and only when income falls short of
            // what was paid. Example: income 1000, direct replacement 200, advanced 300, ACV 600,
            // deleted RCB 0. That gives -100, so 100 is returned. A surplus returns 0.
            if (SysMath.IsNegative(tempOverPayment))
            {
                return -tempOverPayment;
            }
            return 0;
        }

        /// <summary>
        /// Gets the overpayment that is attributed to the coverage/subcoverage ids given
        /// Income +
        /// RC -
        /// LOU -
        /// Advanced -
        /// ACV -
        /// Salvage -
        /// Policy -
        /// Deductible -
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 27.5 and 50982)</param>
        private double GetOverpayment([NotNull] ProjectDoc projDoc, int covID, int subCovID)
        {
            // *** INCOME ***

            // total up ACV (could be negative for credit schedules)
            double total = Math.Max(0, GetAdjustedACVSettlement(projDoc, covID, subCovID));

            // *** DIRECT REPLACEMENT ***
            double repl = GetDirectReplacement(covID, subCovID);

            // *** FLOREN RCB ***
            // take out the RCB Paid for the floren.  the floren acts remain as direct replacement, but the paid amount is moved into the advanced payment so that we don't get double counting.
            // if the floren has been released or deleted, we don't want to move it over because it isn't part of the total
            // Cannot use GetDataPiece for this, that is for new acts only

            //ticket 23874 - The need to released met concern that RC from deleted items should be taking
            // into consideration the depreciation (i.e. RCBPaid). This is applied only to deleted items.

            double deletedItemsSum = 0;
            if (projDoc.IsDefect50982FlagSet())
                deletedItemsSum = GetReducedRCBPaidOfDeletedItems(projDoc, covID, subCovID);
            else
                deletedItemsSum = GetTotalRCBPaidOfDeletedItems(covID, subCovID);

            // *** ADVANCED ***
            double advance = Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID);

            // *** ACV ***
            double acv = Payments.GetACVPaymentsTotal(projDoc, covID, subCovID);

            // calculate overpayment
            double tempOverPayment = SysMath.Round(total - repl - advance - acv - deletedItemsSum, 2);
            // This is the same sign rule as the coverage-list overload: a shortfall is returned as
            // a positive overpayment, and a surplus returns 0.
            if (SysMath.IsNegative(tempOverPayment))
            {
                return -tempOverPayment;
            }
            return 0;
        }

        /// <summary>
        /// Gets the total of the recoverable depreciation for all categories in the coverage ids provided filtered
        /// by the mandatory category list (which could be null)
        /// </summary>
        /// <param name="covIDList"></param>
        /// <param name="catList"></param>
        /// <returns></returns>
        public double GetRecoverableDepreciation([NotNull] CoverageIDList covIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, catList);
        }

        /// <summary>
        /// For the coverage types supplied, finds overall totals of the replacement/credit values
        /// for the covID and subCovIDList provided and category lists provided
        /// </summary>
        public double GetRecoverableDepreciation([NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Gets the total of the non recoverable depreciation for all categories in the coverage ids provided filtered
        /// by the mandatory category list (which could be null)
        /// </summary>
        /// <param name="covIDList"></param>
        /// <param name="catList"></param>
        /// <returns></returns>
        public double GetNonRecoverableDepreciation([NotNull] CoverageIDList covIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, catList);
        }

        /// <summary>
        /// For the coverage types supplied, finds overall totals of the replacement/credit values
        /// for the covID and subCovIDList provided and category lists provided
        /// </summary>
        public double GetNonRecoverableDepreciation([NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Gets the total depreciation for all categories in the coverage ids provided filtered
        /// by the mandatory category list (which could be null).  Includes both the recoverable and non recoverable amounts
        /// </summary>
        /// <param name="covIDList"></param>
        /// <param name="catList"></param>
        /// <returns></returns>
        public double GetDepreciation([NotNull] CoverageIDList covIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.Depreciation, covIDList, catList);
        }

        /// <summary>
        /// For the coverage types supplied, finds overall totals of the replacement/credit
        /// values for the covID and subCovIDList provided and category lists provided
        /// Includes both the recoverable and non recoverable amounts
        /// </summary>
        public double GetDepreciation([NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.Depreciation, covIDList, subIDList, catList);
        }

        /// <summary>
        /// Gets the ACV (does not include any line item deductibles, salvage,pf, disb, mortgage, tax, or other charges)
        /// This method returns total ACV = total rc - total depreciation
        /// </summary>
        /// <param name="covIDList"></param>
        /// <param name="catList"></param>
        public double GetACV([NotNull] CoverageIDList covIDList, KeyList catList)
        {
            // This is RC minus all depreciation, recoverable and non-recoverable.
            return GetReplacementCost(covIDList, catList) - GetDepreciation(covIDList, catList);
        }

        /// <summary>
        /// For the coverage types supplied, finds overall totals of the replacement/credit  values for the covID and subCovIDList provided and category lists provided
        /// Includes both the recoverable and non recoverable depreciation amounts
        /// </summary>
        public double GetACV([NotNull] CoverageIDList covIDList, SubLimitIDList subIDList, KeyList catList)
        {
            return GetReplacementCost(covIDList, subIDList, catList) - GetDepreciation(covIDList, subIDList, catList);
        }

        /// <summary>
        /// Returns the total acv (including permits), for the coverage supplied (all subcoverages and all categories).  Included in this total is the permits and all sub coverages and categories
        /// ACV (EXCLUDING DEDUCTIBLES AND ADDONS) = RC + PF + Mortgage + Associated Tax - Depreciation
        /// </summary>
        public double GetACVTotal([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            // A null category list means all categories.
            return GetReplacementCost(covIDList, null) + GetPermitsAndFees(projDoc, covIDList) - GetDepreciation(covIDList, null);
        }

        /// <summary>
        /// Returns the total acv (including permits), for the coverage/subcoverage specified. 
        /// ACV (EXCLUDING DEDUCTIBLES) = RC + PF + Mortgage + Associated Tax - Depreciation
        /// </summary>
        public double GetACVTotal([NotNull] ProjectDoc projDoc, int covID, int subCovID)
        {
            CoverageIDList covIDList = new CoverageIDList();
            covIDList.Add(covID);
            // the permit is under the overall coverage, thus the only time we show it on these pages, is for the
            // main coverage, thus covers the hard-coded "0"
            return Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, covID, subCovID) +
                (subCovID == 0 ? GetPermitsAndFees(projDoc, covIDList) : 0) -
                Worksheet.GetDataPiece(PTDataPiece.Depreciation, covID, subCovID);
        }

        /// <summary>
        /// Returns the salvage total (that was insured)
        /// </summary>
        public double GetSalvageInsured([NotNull] ProjectDoc proj, [NotNull] CoverageIDList covIDList)
        {
            // A positive lump salvage replaces the worksheet salvage entirely and is credited only
            // to the salvage coverage. Other coverages then get 0.
            if (SysMath.CompareDoubles(LumpSalvage, 0) > 0)
            {
                if (covIDList.Contains(proj.Prm.SalvageCoverageID))
                {
                    return LumpSalvage;
                }
                return 0;
            }

            return Worksheet.GetDataPiece(PTDataPiece.SalvageInsured, covIDList);
        }

        /// <summary>
        /// Returns the salvage total (that was insured for the given coverage/subcoverage
        /// </summary>
        public double GetSalvageInsured([NotNull] ProjectDoc proj, int covID, int subCovID)
        {
            if (SysMath.CompareDoubles(LumpSalvage, 0) > 0)
            {
                // The lump salvage goes only to the salvage coverage's main part (sub 0).
                if (covID == proj.Prm.SalvageCoverageID && subCovID == 0)
                {
                    return LumpSalvage;
                }
                return 0;
            }
            return Worksheet.GetDataPiece(PTDataPiece.SalvageInsured, covID, subCovID);
        }

        /// <summary>
        /// Returns the salvage total (that was insured)
        /// </summary>
        public double GetSalvageTotal([NotNull] ProjectDoc proj, [NotNull] CoverageIDList covIDList)
        {
            if (SysMath.CompareDoubles(LumpSalvage, 0) > 0)
            {
                if (covIDList.Contains(proj.Prm.SalvageCoverageID))
                {
                    return LumpSalvage;
                }
                return 0;
            }

            return Worksheet.GetDataPiece(PTDataPiece.SalvageTotal, covIDList);
        }

        /// <summary>
        /// Gets the "adjusted acv settlement" for the coverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510)</param>
        /// <param name="covID">The coverage</param>
        /// <returns>The adjusted ACV settlement</returns>
        public double GetAdjustedACVSettlement([NotNull] ProjectDoc projDoc, int covID)
        {
            CoverageIDList covIDList = new CoverageIDList { covID };
            // Coverage-level settlement: ACV total (with permits) minus deductible, insured
            // salvage and settlement factor, rounded to cents. It can be negative for credit
            // schedules.
            return SysMath.Round(GetACVTotal(projDoc, covIDList) - GetDeduct(covID) - GetSalvageInsured(projDoc, covIDList) -
                                  GetSettlementFactor(covIDList), 2);
        }

        /// <summary>
        /// Gets the "adjusted acv settlement" for the coverage/subcoverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510/50982)</param>
        /// <param name="covID">The coverage</param>
        /// <param name="subCovID">The sub coverage</param>
        /// <returns>The adjusted ACV settlement</returns>
        public double GetAdjustedACVSettlement([NotNull] ProjectDoc projDoc, int covID, int subCovID)
        {
            if (projDoc.IsDefect50982FlagSet())
            {
                // Under this flag, the deductible and settlement factor come off only the main
                // coverage (sub 0). Without it, no deductible is taken at sub level.
                double amt = SysMath.Round(GetACVTotal(projDoc, covID, subCovID) - (subCovID == 0 ? GetDeduct(covID) + GetSettlementFactor(covID) : 0) -
                    GetSalvageInsured(projDoc, covID, subCovID), 2);
                return amt;
            }
            else
            {
                return SysMath.Round(GetACVTotal(projDoc, covID, subCovID) - GetSalvageInsured(projDoc, covID, subCovID) -
                                      (subCovID == 0 ? GetSettlementFactor(covID) : 0), 2);
            }
        }

        /// <summary>
        /// Finds the total direct replacement for all items with the coverage id provided or all coverages if no
        /// coverage list is provided.  Direct replacement is for items that we deem that the loss is so small
        /// the customer can make the repairs themselves without additional support.  
        ///
        /// Direct replacement items are excluded from the following methods:
        /// GetReplacementCost & GetRecoverableDepreciation & GetNonRecoverableDepreciation & GetDepreciation
        /// & GetACVTotal
        /// 
        /// Direct replacement acts are taken into account in the following:
        /// Overpayment (added into total if any RCB Paid amounts or ACV payments or outstandings ACV AND
        /// GetOutstandingACVSettlement
        /// also, in the floren page which is not tied into the values.
        /// </summary>
        public double GetDirectReplacement([NotNull] CoverageIDList covIDList)
        {
            double repl = 0;
            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    if (covIDList.Contains(ptItem.CoverageID))
                    {
                        foreach (PTItemActDoc act in ptItem)
                        {
                            // Deleted items and acts are not excluded. Every direct-replacement
                            // act of a matching item is counted.
                            if (act.IsDirectReplacement)
                            {
                                repl += act.ReplacementCost;
                            }
                        }
                    }
                }
            }

            return repl;
        }

        /// <summary>
        /// Finds the total direct replacement for all items with the coverage id/subcoverage id provided.
        /// Direct replacement is for items that we deem that the loss is so small
        /// the customer can make the repairs themselves without additional support.  
        /// Direct replacement items are excluded from the following methods:
        /// GetReplacementCost & GetRecoverableDepreciation & GetNonRecoverableDepreciation & GetDepreciation
        /// & GetACVTotal
        /// 
        /// Direct replacement acts are taken into account in the following:
        /// Overpayment (added into total if any RCB Paid amounts or ACV payments or outstandings ACV AND
        /// GetOutstandingACVSettlement
        /// also, in the floren page which is not tied into the values.
        /// </summary>
        public double GetDirectReplacement(int covID, int subCovID)
        {
            double repl = 0;
            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    if (ptItem.CoverageID == covID)
                    {
                        // A negative subCovID matches every sub coverage.
                        if (ptItem.SubCoverage == subCovID || subCovID < 0)
                        {
                            foreach (PTItemActDoc act in ptItem)
                            {
                                if (act.IsDirectReplacement)
                                {
                                    repl += act.ReplacementCost;
                                }
                            }
                        }
                    }
                }
            }

            return repl;
        }

        /// <summary>
        /// Finds the total advanced payments to date for the coverage ids provided
        /// </summary>
        public double GetAdvancedPayments([NotNull] CoverageIDList covIDList)
        {
            return Payments.GetAdvancedPaymentsTotal(covIDList);
        }

        /// <summary>
        /// Finds the total ACV payments made to the the coverage ids provided
        /// </summary>
        public double GetACVPayments([NotNull] CoverageIDList covIDList)
        {
            return Payments.GetACVPaymentsTotal(covIDList);
        }

        /// <summary>
        /// Finds the total ACV payments made to the the coverage ids provided, for AFFD (does not include previous supplements)
        /// </summary>
        public double GetACVPaymentsAFFD([NotNull] CoverageIDList covIDList)
        {
            return Payments.GetACVPaymentsTotalAFFD(covIDList, SupplementNum);
        }

        /// <summary>
        /// Finds the total ACV payments made to the the coverage ids provided, for any  previous supplement provided.
        /// </summary>
        public double GetACVPayments([NotNull] CoverageIDList covIDList, int supplementNum)
        {
            return Payments.GetACVPaymentsTotal(covIDList, supplementNum);
        }

        /// <summary>
        /// Finds the total ACV payments for ALL supplements up to and including the current one
        /// </summary>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetACVPaymentsForSupplements([NotNull] CoverageIDList covIDList)
        {
            int supNum = SupplementNum;
            double payments = 0;
            // Supplements run from 1 through SupplementNum. With SupplementNum 0 or less, the loop
            // does nothing and the result is 0.
            for (int i=1; i<=supNum; i++)
            {
                payments += GetACVPayments(covIDList, i);
            }

            return SysMath.Round(payments,2);
        }

        /// <summary>
        /// Determines if an ACV payment exists on this PaymentTracker.  This means that a "deferred replacement cost payment
        /// has not been made yet.
        /// </summary>
        public bool ACVPaymentMade()
        {
            PTPaymentsDoc payments = Payments;
            PTPaymentDoc ptPayment;

            if (payments.GetFirst(out ptPayment))
            {
                do
                {
                    // continue inside do-while still evaluates the GetNext condition, so a voided
                    // payment is skipped without ending the loop.
                    if (ptPayment.Voided)
                    {
                        continue;
                    }

                    // look for acv
                    if (ptPayment.PaymentType == PTPaymentType.ACV_RCDeferred)
                    {
                        // if the ACV is a deferred payement, return true
                        return true;
                    }
                } while (payments.GetNext(ref ptPayment));
            }

            return false;
        }

        /// <summary>
        /// Determines if any supplement payment exists on the payment tracker for the coverage ids
        /// provided.  This means a deferred acv payment has been made on a supplement.
        /// </summary>
        public bool SupplementPaymentMade([NotNull] CoverageIDList covIDList)
        {
            PTPaymentsDoc payments = Payments;
            PTPaymentDoc ptPayment;

            if (payments.GetFirst(out ptPayment))
            {
                do
                {
                    if (ptPayment.Voided)
                    {
                        continue;
                    }

                    // look for acv
                    if (ptPayment.PaymentType == PTPaymentType.ACV_RCDeferred && ptPayment.SupplementNum > 0)
                    {
                        PTPaymentDistsDoc pDists = ptPayment.PTPaymentDists;
                        PTPaymentDistDoc ptDist;
                        if (pDists.GetFirst(out ptDist))
                        {
                            do
                            {
                                if (covIDList.Contains(ptDist.CoverageID))
                                {
                                    // if the ACV is a deferred payment, return true
                                    return true;
                                }
                            }
                            while (pDists.GetNext(ref ptDist));
                        }
                    }
                } while (payments.GetNext(ref ptPayment));
            }

            return false;
        }

        /// <summary>
        /// Finds the overall ACV of the items that ahvae been paid for so far
        /// </summary>
        public double GetSummedACVOfItemsPaid([NotNull] CoverageIDList covIDList)
        {
            double amt = 0;

            PTWorksheetDoc worksheetDoc = Worksheet;
            PTHeaderDoc ptHead;

            // Only non-empty headers for the listed coverages are visited. The meaning of the two
            // boolean flags is up to the worksheet.
            if (worksheetDoc.GetFirstNonEmpty(out ptHead, covIDList, null, false, true))
            {
                do
                {
                    amt += ptHead.GetACVPaid(covIDList, null);
                }
                while (worksheetDoc.GetNextNonEmpty(ref ptHead, covIDList, null, false, true));
            }
            
            return amt;
        }

        /// <summary>
        /// Gets the "total acv settlement" for the coverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.  We do take into account additional deductible amounts already
        /// charged.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510)</param>
        /// <param name="covID">The coverage</param>
        /// <returns>The total ACV settlement</returns>
        public double GetTotalACVSettlement([NotNull] ProjectDoc projDoc, int covID)
        {
            PTDeductDoc deductDoc = Deducts.GetByIDCreateIfNecessary(covID);
            double settlement = SysMath.Round(GetAdjustedACVSettlement(projDoc, covID) - deductDoc.CoInsACV - deductDoc.ExcessACV, 2);
            
            // Coinsurance and excess can push the settlement below zero. It is floored at 0.
            settlement = SysMath.AtLeastZero(settlement);

            return settlement;
        }

        ///<summary>
        /// Gets the "total acv settlement" for the coverage/subcoverage combinations. 
        /// The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.  We do take into account additional deductible amounts already
        /// charged.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510)</param>
        /// <param name="covID">The coverage</param>
        /// <param name="subIDList">The list of sublimits to take into account</param>
        /// <returns>The total ACV settlement</returns>
        public double GetTotalACVSettlement([NotNull] ProjectDoc projDoc, int covID, SubLimitIDList subIDList)
        {
            double acvTotal = 0.0;
            PTDeductDoc deductDoc;
            if (subIDList != null && subIDList.Count > 0)
            {
                foreach (int[] covSubIDPair in subIDList)
                {
                    // Only pairs of this coverage are summed. An empty or null list falls back to
                    // the whole-coverage settlement.
                    if (covID == covSubIDPair[0])
                    {
                        if (subIDList.ListContains(new int[] { covID, covSubIDPair[1] }))
                        {
                            deductDoc = Deducts.GetByIDCreateIfNecessary(covID);
                            acvTotal += SysMath.Round(GetAdjustedACVSettlement(projDoc, covID, covSubIDPair[1]) - deductDoc.CoInsACV -
                                                      deductDoc.ExcessACV, 2);
                            // The floor is applied to the running total after each pair, so a
                            // negative pair can cancel earlier positive ones but the total never
                            // drops below 0. Example: 100 then -150 gives 0.
                            acvTotal = SysMath.AtLeastZero(acvTotal);
                        }
                    }
                }
            }
            else
            {
                deductDoc = Deducts.GetByIDCreateIfNecessary(covID);
                acvTotal = SysMath.Round(GetAdjustedACVSettlement(projDoc, covID) - deductDoc.CoInsACV - deductDoc.ExcessACV, 2);
                acvTotal = SysMath.AtLeastZero(acvTotal);
            }

            return acvTotal;
        }

        /// <summary>
        /// Gets the "total acv settlement" for the coverage list. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.  We do take into account additional deductible amounts already
        /// charged.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510)</param>
        /// <param name="covIDList">The coverage list</param>
        /// <returns>The total ACV settlement</returns>
        public double GetTotalACVSettlement([NotNull] ProjectDoc projDoc,[NotNull]  CoverageIDList covIDList)
        {
            double acvTotal = 0;

            foreach (int covID in covIDList)
            {
                acvTotal += GetTotalACVSettlement(projDoc, covID);
            }

            return SysMath.Round(acvTotal, 2);
        }

        /// <summary>
        /// Gets the "total acv settlement" for the coverage list. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. However, we don't take into account any payments
        /// made to date, overpayments made to date, etc.  We do take into account additional deductible amounts already
        /// charged.
        /// </summary>
        /// <param name="projDoc">The project (for checking defect 23510)</param>
        /// <param name="covIDList">The coverage list</param>
        /// <param name="subIDList">The list of sublimits to take into account</param>
        /// <returns>The total ACV settlement</returns>
        public double GetTotalACVSettlement([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList, SubLimitIDList subIDList)
        {
            double acvTotal = 0;

            foreach (int covID in covIDList)
            {
                acvTotal += GetTotalACVSettlement(projDoc, covID, subIDList);
            }

            return SysMath.Round(acvTotal, 2);
        }

        /// <summary>
        /// Gets the "outstanding acv settlement" for the coverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. The total amount of the acv payments to date is
        /// also take into account. Excess deductibles also taken into account.  When overpayment occurs, an adjustment is
        /// made to prevent double counting of some additional deductible and acv payment latencies.
        /// </summary>
        /// <param name="projDoc">The project (For checking defect 23510)</param>
        /// <param name="covID">The coverage for which to get the outstanding ACV</param>
        /// <returns>The amount of ACV still outstanding for the coverage (in addition to the ACV payment)</returns>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID)
        {
            double defAdjust;
            return GetOutstandingACVSettlement(projDoc, covID, false, out defAdjust);
        }

        ///<summary>
        /// Gets the "outstanding acv settlement" for the coverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. The total amount of the acv payments to date is
        /// also take into account. Excess deductibles also taken into account. 
        /// When overpayment occurs, an adjustment is 
        /// made to prevent double counting of some additional deductible and acv payment latencies.
        /// 
        /// If affd is true, only OP ACC payments are taken into account.  If it is false,
        /// the OP and previous supplement payments are taken into account.
        /// </summary>
        /// <param name="projDoc">The project (For checking defect 23510)</param>
        /// <param name="covID">The coverage for which to get the outstanding ACV</param>
        /// <param name="affd">When true, only Pre-supplement RC payments are taken into account</param>
        /// <param name="defAdjust">The adjustment made to prevent double counting</param>
        /// <returns>The amount of ACV still outstanding for the coverage (in addition to the ACV payment)</returns>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID, bool affd, out double defAdjust)
        {
            return GetOutstandingACVSettlement(projDoc, covID, null, affd, out defAdjust);
        }

        /// <summary>
        /// A null or empty subIDList means every sub coverage plus the main coverage. Otherwise
        /// only the listed (coverage, sub) pairs are summed.
        /// </summary>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID, SubLimitIDList subIDList, bool affd, out double defAdjust)
        {
            defAdjust = 0;
            CoverageIDList covIDList = new CoverageIDList();
            covIDList.Add(covID);

            PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
            double deduct = dedDoc.CoInsACV + dedDoc.ExcessACV;
            // When the coverage is overpaid, the outstanding ACV is never positive. It is either
            // -deduct or, for a negative settlement, the settlement minus the deductibles.
            if (SysMath.CompareDoubles(GetOverpayment(projDoc, covIDList), 0) > 0)
            {
                double settlement = GetAdjustedACVSettlement(projDoc, covID);
                if (SysMath.CompareDoubles(settlement, 0) < 0)
                {
                    // includes the coins and excess in the total.  these amounts are taken out for a credit 
                    // schedule whether overpaid or not.  this should not count toward overpayment
                    return settlement - deduct;
                }

                return SysMath.Round(-deduct, 2);
            }

            if (projDoc.IsDefect50982FlagSet())
            {
                double amt = 0;

                // the deductible already absorbed by the sub coverages
                double deductApplied = GetDedAbsorbedBySubCovs(projDoc, covID);

                // first the sub coverages
                CoverageDoc cov;
                if (projDoc.Get(covID, out cov))
                {
                    foreach (SubLimitDoc skul in cov.SubLimits)
                    {
                        if (subIDList != null && subIDList.Count > 0)
                        {
                            if (subIDList.ListContains(new int[] { cov.ID, skul.ID }))
                            {
                                amt += GetOutstandingACVSettlement(projDoc, covID, skul.ID, affd, SupplementNum, ref deductApplied, ref defAdjust);
                            }
                        }
                        else
                        {
                            amt += GetOutstandingACVSettlement(projDoc, covID, skul.ID, affd, SupplementNum, ref deductApplied, ref defAdjust);
                        }
                    }
                }

                // then the main coverage
                if (subIDList == null || subIDList.Count == 0 || subIDList.ListContains(new int[] { cov.ID, 0 }))
                {
                    amt += GetOutstandingACVSettlement(projDoc, covID, 0, affd, SupplementNum, ref deductApplied, ref defAdjust);
                }

                // the total paid and outstanding must never exceed the coverage limit
                double limit = projDoc.GetPolicyLimitAmount(cov);
                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && SysMath.CompareDoubles(limit, 0) > 0)
                {
                    // Factor is a percentage applied to the policy limit. Example: limit 10000,
                    // factor 80 gives 8000. A factor of 0 or less uses the full limit.
                    double directRCLimit = cov.Factor > 0 ? SysMath.Round(limit * cov.Factor * 0.01, 2) : limit;
                    double rcPayments = Payments.GetRCPaymentsTotal(covIDList, null);
                    double paidSoFar = GetDirectReplacement(covIDList) + Payments.GetAdvancedPaymentsTotal(covIDList) + rcPayments +
                                       (affd ? Payments.GetACVPaymentsTotalAFFD(covIDList, SupplementNum) : Payments.GetACVPaymentsTotal(covIDList));
                    // Example: cap 8000, paid so far 7000, outstanding 1500, RC payments 400. That
                    // is 500 over, so defAdjust grows by min(400, 500) = 400 and the outstanding
                    // becomes 1000.
                    if (SysMath.CompareDoubles(paidSoFar + amt, directRCLimit) > 0)
                    {
                        defAdjust = defAdjust + Math.Min(rcPayments, paidSoFar + amt - directRCLimit);
                        // This can go negative when the amount already paid exceeds the cap.
                        amt = directRCLimit - paidSoFar;
                    }
                }

                return SysMath.Round(amt, 2);
            }
            else
            {
                // The path without the flag subtracts the gross RCB paid on deleted items and
                // applies no coverage-limit cap.
                return SysMath.Round(GetAdjustedACVSettlement(projDoc, covID) - GetDirectReplacement(covIDList) - GetAdvancedPayments(covIDList) -
                                      (affd ? GetACVPaymentsAFFD(covIDList) : GetACVPayments(covIDList)) - GetTotalRCBPaidOfDeletedItems(covIDList, -1) - deduct, 2);
            }
        }

        /// <summary>
        /// Gets the RCITV
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetRCITV(ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
                // get the RCITV 
                amt += dedDoc.CoInsRC;
            }
            return amt;
        }

        /// <summary>
        /// Gets the ACVITV
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetACVITV(ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
                // get the ACVITV 
                amt += dedDoc.CoInsACV;
            }
            return amt;
        }

        /// <summary>
        /// Gets the OverLimits amounts for the coverages
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetOverLimits(ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
                // get the Over limits 
                amt += dedDoc.ExcessACV;
            }
            return amt;
        }

        /// <summary>
        /// Gets the RCOverLimits amounts for the coverages
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetRCOverLimits(ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
                // get the Over limits 
                amt += dedDoc.ExcessRC;
            }
            return amt;
        }

        /// <summary>
        /// Gets the "outstanding acv settlement" for the coverage/make up coverage. The additional charges, tax, settlement factor,
        /// salvage insured, acv and deductibles are taken into account. The total amount of the acv payments to date is
        /// also take into account. Excess deductibles also taken into account.  When overpayment occurs, an adjustment is
        /// made to prevent double counting of some additional deductible and acv payment latencies.
        /// </summary>
        /// <param name="projDoc">The project (For checking defect 23510)</param>
        /// <param name="covID">The coverage for which to get the outstanding ACV</param>
        /// <param name="subCovID">The sub coverage</param>
        /// <returns>The amount of ACV still outstanding for the coverage (in addition to the ACV payment)</returns>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID, int subCovID)
        {
            PTDeductDoc dedDoc = Deducts.GetByIDCreateIfNecessary(covID);
            PTSubDeductDoc subDedDoc = dedDoc.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);
            double deduct = subDedDoc.ExcessACV;

            if (SysMath.CompareDoubles(GetOverpayment(projDoc, covID, subCovID), 0) > 0)
            {
                double settlement = GetAdjustedACVSettlement(projDoc, covID, subCovID);
                if (SysMath.CompareDoubles(settlement, 0) < 0)
                {
                    // includes the coins and excess in the total.  these amounts are taken out for a credit 
                    // schedule whether overpaid or not.  this should not count toward overpayment
                    return settlement - deduct;
                }

                return SysMath.Round(-deduct, 2);
            }

            return SysMath.Round(GetAdjustedACVSettlement(projDoc, covID, subCovID) - GetDirectReplacement(covID, subCovID) -
                                  Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID) -
                                  Payments.GetACVPaymentsTotal(projDoc, covID, subCovID) -
                                  GetTotalRCBPaidOfDeletedItems(covID, subCovID) - deduct, 2);
        }

        ///<summary>
        /// Returns the "outstanding acv settlement" for a "hypothetically settled claim". 
        /// Written to determine what billed amount could be. 
        /// </summary>
        /// <returns></returns>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID, int subCovID, ref double dedApplied, ref double defAdjust)
        {
            return GetOutstandingACVSettlement(projDoc,covID,subCovID,false,0, ref dedApplied, ref defAdjust);
        }

        /// <summary>
        /// Computes one coverage/sub outstanding ACV. dedApplied carries the deductible consumed so
        /// far across the calls for one coverage, so calls must go subs first and then sub 0.
        /// defAdjust accumulates the RC payments trimmed by aggregate caps.
        /// </summary>
        public double GetOutstandingACVSettlement([NotNull] ProjectDoc projDoc, int covID, int subCovID, bool affd, int supNum, ref double dedApplied, ref double defAdjust)
        {
            // set totals to 0
            double toBilled = 0, dedTotalForOut = 0, dedAppForOut = 0, defAdjustOut = 0;

            // find doc
            CoverageDoc covDoc;
            // find deduct doc
            PTDeductDoc deductDoc = Deducts.GetByID(covID);
            // find payments doc
            PTPaymentsDoc payments = Payments;

            // If there is no deduct record, no deductible terms apply and only the payments are
            // subtracted.
            if (deductDoc != null)
            {
                // we need to know the total as it may be different from excess
                dedAppForOut = deductDoc.Deduct;

                // totalded starts as the full deductible and is reduced below by what subs already
                // absorbed and by sub excesses. Whatever is taken off becomes toBilled.
                double totalded = dedAppForOut;
                // if this is the main coverage, we need to total up all the excess amounts
                // since subs use the same deductible
                if (subCovID == 0)
                {
                    // evaluate
                    dedTotalForOut = deductDoc.CoInsACV + deductDoc.ExcessACV;
                    // depending on whether coverage limits are used
                    if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out covDoc))
                    {
                        // initially assume that no deductable applied
                        totalded -= dedApplied;
                        // look for intersection of subcoverages and factor their excesses into the total
                        double dedAppForOut2 = GetDedAbsorbedBySubCovs(projDoc, covID);
                        // needed for outpayment calculation
                        double dummy = 0;
                        // Each sub's outstanding is recomputed here with a private copy of the
                        // absorbed deductible (dedAppForOut2) and a throwaway defAdjust, so the
                        // caller's running totals are not disturbed.
                        foreach (SubLimitDoc subDoc in covDoc.SubLimits)
                        {
                            // get subdeduct doc
                            PTSubDeductDoc subDeductDoc = deductDoc.SubDeductsDoc.GetByID(subDoc.ID);
                            // if it exists (it certainly should)
                            if (subDeductDoc != null)
                            {
                                // total up the excess from the coverage, not including the main coverage
                                double excess = subDeductDoc.ExcessACV;

                                // remaining costs include direct replacement cost, advanced payments, replacement cost payments, ACV payments
                                double remCosts = GetDirectReplacement(covID, subDoc.ID) +
                                                  payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subDoc.ID) +
                                                  (affd ? payments.GetACVPaymentsTotalAFFD(projDoc, covID, subDoc.ID, supNum) :
                                                      payments.GetACVPaymentsTotal(projDoc, covID, subDoc.ID));
                                // determine the amt to be paid
                                // let's get the amount before for deduct 
                                double dedAppForSubBe4 = dedAppForOut2;
                                // calculate
                                double amtToBePaid = GetOutstandingACVSettlement(projDoc, covID, subDoc.ID, affd, supNum, ref dedAppForOut2, ref dummy);

                                // update deduct for the same sub
                                dedAppForSubBe4 = dedAppForOut2 - dedAppForSubBe4;
                                // get RCB
                                double rcb = payments.GetRCPaymentsTotal(projDoc, covID, subDoc.ID, null);

                                // This is what the sub has received or will receive: direct
                                // replacement, advanced payments, ACV payments, RC payments and
                                // its own outstanding.
                                double finalTotal = remCosts + rcb + amtToBePaid;

                                // check if payments exceed aggregate amount
                                double excess2 = Math.Max(
                                    // TOTAL PAID FOR THE SUBCOVERAGE
                                    (Worksheet.GetDataPiece(PTDataPiece.ACV, covID, subDoc.ID) + Worksheet.GetDataPiece(PTDataPiece.RCBPaid, covID, subDoc.ID)) -
                                    // TOTAL TO BE PAID FOR 
                                    finalTotal -
                                    // TOTAL USED TOWARDS DEDUCT FOR THIS SUBCOV
                                    dedAppForSubBe4 - excess, 0);
                                if (SysMath.CompareDoubles(excess2, 0) > 0)
                                {
                                    // the excess of the sub coverage reduces the remaining deductible
                                    if (SysMath.CompareDoubles(excess2, totalded) >= 0)
                                    {
                                        totalded = 0;
                                    }
                                    else
                                    {
                                        totalded -= excess2;
                                    }
                                }
                                // The sub's excess is removed from the main coverage's deductible
                                // total. The total is floored at 0 below so that large sub
                                // excesses cannot make it negative.
                                dedTotalForOut -= excess;
                            }
                        }

                        // check if total deduct excesses are > 0
                        if (SysMath.CompareDoubles(dedTotalForOut, 0) < 0)
                        {
                            dedTotalForOut = 0;
                        }

                        // total = deduct - remaining relevant deduct   
                        toBilled = deductDoc.Deduct - totalded;

                        defAdjustOut = dedAppForOut2;
                    }
                }
                else
                {
                    // get subdeduct doc now for subs
                    PTSubDeductDoc subDeductDoc = deductDoc.SubDeductsDoc.GetByID(subCovID);
                    // get the deduct from the sub
                    if (subDeductDoc != null)
                    {
                        dedTotalForOut = subDeductDoc.ExcessACV;
                    }
                }
            }

            // remaining costs include direct replacement cost, advanced payments, replacement cost payments, ACV payments
            double remCosts2 = GetDirectReplacement(covID, subCovID) + payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID) +
                               (affd ? payments.GetACVPaymentsTotalAFFD(projDoc, covID, subCovID, supNum) :
                                   payments.GetACVPaymentsTotal(projDoc, covID, subCovID));
            // calculate outstanding
            double outstanding = SysMath.Round(GetAdjustedACVSettlement(projDoc, covID, subCovID) - remCosts2 -
                                  GetReducedRCBPaidOfDeletedItems(projDoc, covID, subCovID) - dedTotalForOut + Math.Min(toBilled + defAdjustOut, subCovID == 0 ? dedApplied : dedAppForOut - dedApplied), 2);
            // get cov doc
            if (subCovID != 0 && projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out covDoc))
            {
                // first factor the limit of the subcoverage if needed. but it has to be an outstanding amount
                // calculate aggregate of the subcov
                if (SysMath.CompareDoubles(outstanding, 0) > 0)
                {
                    // A positive sub outstanding first pays down the remaining deductible.
                    // Example: remaining 200, outstanding 500. The outstanding becomes 300 and
                    // dedApplied reaches the full deductible. If the outstanding were 150, it
                    // would become 0 and dedApplied would rise by 150.
                    double remainingDed = dedAppForOut - dedApplied;
                    if (SysMath.CompareDoubles(remainingDed, 0) > 0)
                    {
                        if (SysMath.CompareDoubles(outstanding, remainingDed) > 0)
                        {
                            outstanding = outstanding - remainingDed;
                            dedApplied = dedAppForOut;
                        }
                        else
                        {
                            dedApplied = dedApplied + outstanding;
                            outstanding = 0;
                        }
                    }
                }
                
                // then find the subcov
                foreach (SubLimitDoc subDoc in covDoc.SubLimits)
                {
                    if (subDoc.ID == subCovID && SysMath.CompareDoubles(subDoc.AggregateAmount, 0) > 0)
                    {
                        // remaining costs include direct replacement cost, advanced payments, replacement cost payments, ACV payments
                        // RCB is needed to determine whether the floren RC amount blows away the aggregate amount
                        double rcb = payments.GetRCPaymentsTotal(projDoc, covID, subCovID, null);
                        double advanced = remCosts2 + rcb;

                        double amt = advanced + outstanding;
                        // The sub's aggregate limit caps what it receives. Example: aggregate
                        // 1000, already received 700, outstanding 500. That is 200 over, so the
                        // outstanding becomes 300 and defAdjust grows by min(RC payments, 200).
                        if (SysMath.CompareDoubles(amt, subDoc.AggregateAmount) > 0)
                        {
                            defAdjust = defAdjust + Math.Min(rcb, amt - subDoc.AggregateAmount);
                            outstanding = subDoc.AggregateAmount - advanced;
                        }
                        // Sub-limit IDs are treated as unique, so the first match ends the search.
                        break;
                    }
                }
            }
            return outstanding;
        }

        /// <summary>
        /// Gets the amount of the deduct that has been absorbed by the sub coverages.
        /// </summary>
        /// <param name="projDoc"></param>
        /// <param name="covID"></param>
        /// <returns></returns>
        public double GetDedAbsorbedBySubCovs([NotNull] ProjectDoc projDoc, int covID)
        {
            // extra deductible charges are applied to the subcov that it is associated with
            double dedApplied = 0;

            // find coverage
            CoverageDoc covDoc;
            PTDeductDoc deductDoc = Deducts.GetByID(covID);
            if (deductDoc != null)
            {
                // depending on whether coverage limits are used
                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out covDoc))
                {
                    PTSubDeductDoc subDeductDoc;
                    foreach (SubLimitDoc subDoc in covDoc.SubLimits)
                    {
                        // get subdeduct doc
                        subDeductDoc = deductDoc.SubDeductsDoc.GetByID(subDoc.ID);
                        if (subDeductDoc != null)
                        {
                            // total up the excess from the coverage, not including the main coverage
                            dedApplied += subDeductDoc.ExcessACV;
                        }
                    }
                }
                // make sure that if there are way too many excesses, the deductible is not exceeded
                dedApplied = SysMath.Round(Math.Min(dedApplied, deductDoc.Deduct), 2);
            }
            return dedApplied;
        }

        /// <summary>
        /// Gets the unadjusted remaining payment amount (not taking into account claim limits)
        /// </summary>
        /// <param name="covIDList"></param>
        /// <returns></returns>
        public double GetRCBEstimatedRemainingUnadjusted([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedRemaining, covIDList);
        }

        /// <summary>
        /// Gets the amount of pending money from the different coverages.  Other pending amounts must be passed in.  We must also take into account the co-....
        /// </summary>
        /// <param name="projDoc">The project (For checking defect 27.5/50982)</param>
        /// <param name="covIDList">The coverage(s)</param>
        /// <param name="totalCoInsApplied">An out value giving the coinsurance total applied</param>
        /// <returns>The remaining payment</returns>
        public double GetRCBEstimatedRemaining([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList, out double totalCoInsApplied)
        {
            double amt = 0;
            totalCoInsApplied = 0;
            foreach (int covID in covIDList)
            {
                CoverageIDList covIDListTmp = new CoverageIDList();
                covIDListTmp.Add(covID);

                double coInsAppliedTemp, cTemp;
                double amtTemp = GetAdjustedRCBEstimatedRemaining(projDoc, covID);
                // The deferred amount counted toward coinsurance is limited to what is actually
                // pending, so pending money is not counted twice.
                double totalDeferred = Math.Min(GetRCBDeferredPayment(projDoc, covID, out coInsAppliedTemp, false) , GetTotalPaymentsPending(projDoc, covIDListTmp));
                amt += GetReducedRC(projDoc, amtTemp, covID, true, coInsAppliedTemp, totalDeferred, out cTemp, false);
                totalCoInsApplied += cTemp;
            }

            totalCoInsApplied = SysMath.Round(totalCoInsApplied, 2);
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Gets the unadjusted remaining estimated payment amounnt given the covID,singleLimit and subCovID
        /// </summary>
        internal double GetRCBEstimatedRemaining(int covID, int subCovID, double singleLimit)
        {
            double amt = 0;

            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    // non-deleted (or upgraded) items
                    // non direct replacement items
                    // coverageID
                    // subcoverageID
                    if (!ptItem.Deleted && !ptItem.IsDirectReplacement && ptItem.CoverageID == covID && ptItem.SubCoverage == subCovID)
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            // non-deleted acts. Direct replacement acts are not taken into account in rc payments
                            if (!ptAct.Deleted && !ptAct.IsDirectReplacement)
                            {
                                // determine whether a floren amount is below single limit,
                                // restricts amt to available funds for above.
                                amt += GetAdjustedRCBEstimatedRemaining(ptAct, singleLimit);
                            }
                        }
                    }
                }
            }

            return SysMath.Round(amt, 2);
        }

        internal double GetAdjustedRCBEstimatedRemaining([NotNull] ProjectDoc projDoc, int covID)
        {
            // FIRST ITERATE OVER THE COVERAGE
            // find covdoc
            CoverageDoc covDoc;
            double amt = 0;
            if (projDoc.Get(covID, out covDoc))
            {
                double singleLimit, rcbAmt, deductAbsorbed,deductApplied;
                foreach (SubLimitDoc skul in covDoc.SubLimits)
                {
                    // get the less of the sub limit and aggregate limit amt
                    singleLimit = (SysMath.CompareDoubles(skul.SingleAmount, skul.AggregateAmount) >= 0) ? 0 : skul.SingleAmount;// no need to check whether Aggregate is zero as it would hit previous condition

                    rcbAmt = GetRCBEstimatedRemaining(covID, skul.ID, singleLimit);
                    if (projDoc.IsDefect50982FlagSet())
                    {
                        deductAbsorbed = GetDedAbsorbedBySubCovs(projDoc, covID);
                        // Under this flag, both the absorbed and the applied deductible start at
                        // what the subs already absorbed, once for each sub limit.
                        deductApplied = deductAbsorbed;
                        amt += GetReducedRC(projDoc, rcbAmt, covID, skul.ID, ref deductAbsorbed, ref deductApplied);
                    }
                    else
                    {
                        // Without the flag, each sub starts with nothing absorbed.
                        deductApplied = 0;
                        amt += GetReducedRC(projDoc, rcbAmt, covID, skul.ID, ref deductApplied);
                    }
                }
            }

            // NOW ITERATE OVER THE MAIN COVERAGE (main coverage is the combination of main coverage for each type (alw,dwl,cp) where subCoverage=0)
            amt += Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedRemaining, covID, 0);
            // 'floren' rc must take coinsurance into account as the lost rc value of the florens
            // reduces what is still owed to the customer.  Conversely, we do not want to say that item
            // X is worth 5000 when it still owed 5000 if we can only get 5000-COINS on item X when the bill is paid
            // (assuming depreciation diminishes the settlement value)
            // sum up the deferrables in the total
            double tempNull;
            // The main coverage's remaining amount is added after the subs, and the coinsurance
            // and limit reduction is applied once to the combined total.
            return GetReducedRC(projDoc, amt, covID, false, 0, 0, out tempNull, false);
        }

        internal double GetAdjustedRCBDeferredPayment(int covID, int subCovID, double singleLimit)
        {
            double amt = 0;

            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    // non-deleted (or upgraded) items
                    // non direct replacement items
                    // coverageID
                    // subcoverageID
                    if (!ptItem.Deleted && !ptItem.IsDirectReplacement && ptItem.CoverageID == covID && ptItem.SubCoverage == subCovID)
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            // non-deleted acts. Direct replacement acts are not taken into account in rc payments
                            if (!ptAct.Deleted && !ptAct.IsDirectReplacement)
                            {
                                amt += GetAdjustedRCBDeferredAmount(ptAct, singleLimit);
                            }
                        }
                    }
                }
            }

            // drop the precision - claim center only really uses currency amounts- 5 digit rounding introduces
            // too much error for the numbers claim center users are dealing with
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Get the RCBDeferredPayment adjusted to account for the single limit, if applicable.
        /// 
        /// Ensures that the act result of this conversion doesn't have a floren value that exceeds the per-type limits.
        /// Example:  Screening XX had an RC of 12,000.  1/5 (20%) was covered under dwelling, and 4/5 (80%) was
        /// covered under contents.  The act has a floren RCB against contents of 9600.  The contents limit is 7500.
        /// simply using the floren amount shows the item being overpaid by 2100,
        /// even if the item has just been cleaned and the estimate created. 
        /// </summary>
        /// <param name="act">The worksheet act</param>
        /// <param name="singleLimit">The single limit that has been placed on the item</param>
        /// <returns>Adjusted pricing</returns>
        public static double GetAdjustedRCBDeferredAmount([NotNull] PTItemActDoc act, double singleLimit)
        {
            // A single limit of 0 means "no per-item limit" (callers pass 0 when the single amount
            // is at least the aggregate). Quantity 0 returns early so the division below never
            // divides by zero.
            if (SysMath.CompareDoubles(singleLimit, 0) == 0 || SysMath.CompareDoubles(act.Quantity, 0) == 0)
            {
                return act.RCBDeferredPayment;
            }

            double rcbAmt = act.RCBDeferredPayment;

            // determine how many of the floren dollars are actually available, per-item-limit wise.
            double totalRC = act.ACV + act.RCBPaid + rcbAmt;
            // This is the same over-limit calculation as the estimated-remaining version, but
            // RCBDeferredPayment is itself the amount being capped. Example: ACV 400, paid 0,
            // deferred 300, qty 1, limit 500. The total is 700, so 200 is over and 100 is payable.
            double totalLimit = (totalRC / act.Quantity - singleLimit) * act.Quantity;

            if (SysMath.CompareDoubles(totalLimit, 0) > 0)
            {
                if (SysMath.CompareDoubles(rcbAmt, totalLimit) > 0)
                {
                    return SysMath.Round(rcbAmt - totalLimit, 2);
                }

                // The amount over the limit is at least the whole pending amount, so none of it is
                // payable.
                return 0;
            }

            // The total RC is within the per-item limit, so the full pending amount is payable.
            return rcbAmt;
        }

        /// <summary>
        /// Get the RCBEstimatedRemaining adjusted to account for the single limit, if applicable.
        /// 
        /// Ensures that the act result of this conversion doesn't have a floren value that exceeds the per-type limits.
        /// Example:  Screening XX had an RC of 12,000.  1/5 (20%) was covered under dwelling, and 4/5 (80%) was
        /// covered under contents.  The act has a floren RCB against contents of 9600.  The contents limit is 7500.
        /// simply using the floren amount shows the item being overpaid by 2100,
        /// even if the item has just been cleaned and the estimate created. 
        /// </summary>
        /// <param name="act">The worksheet act</param>
        /// <param name="singleLimit">The single limit that has been placed on the item</param>
        /// <returns>Adjusted pricing</returns>
        public static double GetAdjustedRCBEstimatedRemaining([NotNull] PTItemActDoc act, double singleLimit)
        {
            if (SysMath.CompareDoubles(singleLimit, 0) == 0 || SysMath.CompareDoubles(act.Quantity, 0) == 0)
            {
                return act.RCBEstimatedRemaining;
            }

            double rcbAmt = act.RCBEstimatedRemaining;

            // determine how many of the floren dollars are actually available, per-item-limit wise.
            double totalRC = act.ACV + act.RCBPaid + act.RCBDeferredPayment + rcbAmt;
            // This is the part of the act's total RC above the single limit, scaled by quantity.
            // Example: ACV 300, RCBPaid 100, deferred 0, remaining 200, qty 2, limit 250. Total
            // 600 is 300 per unit, 50 over each unit, so 100 over in all. The result is 200 - 100
            // = 100.
            double totalLimit = (totalRC / act.Quantity - singleLimit) * act.Quantity;

            if (SysMath.CompareDoubles(totalLimit, 0) > 0)
            {
                if (SysMath.CompareDoubles(rcbAmt, totalLimit) > 0)
                {
                    return SysMath.Round(rcbAmt - totalLimit, 2);
                }

                return 0;
            }

            return rcbAmt;
        }

        /// <summary>
        /// Returns amount of payment deferred (pending direct RC payment)
        /// </summary>
        public double GetRCBDeferredPayment([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList, bool ignoreACV)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                amt += GetRCBDeferredPayment(projDoc, covID, ignoreACV);
            }

            return SysMath.Round(amt, 2);
        }


        /// <summary>
        /// Returns amount of payment deferred (pending direct RC payment)
        /// </summary>
        public double GetRCBDeferredPayment([NotNull] ProjectDoc projDoc, int covID, bool ignoreACV)
        {
            double tempInitCoinsAppl;
            return GetRCBDeferredPayment(projDoc, covID, out tempInitCoinsAppl, ignoreACV);
        }

        /// <summary>
        /// Returns amount of payment deferred (pending direct RC payment), and outputs how much coinsurance was applied
        /// </summary>
        public double GetRCBDeferredPayment([NotNull] ProjectDoc projDoc, int covID, out double coInsApplied, bool ignoreACV)
        {
            double amt = 0;

            CoverageDoc covDoc;
            if (projDoc.Get(covID, out covDoc))
            {
                foreach (SubLimitDoc skul in covDoc.SubLimits)
                {

                    // get the amount pending for the sub location
                    // ALSO,
                    // we could have floren amounts pending that are for sub covs > 2 but the total floren 
                    // amt for any containing item is past the single limit.  in this case, cut back the floren 
                    // payable based on the single limit, but do not credit against other bills (besides ACV payments,
                    // which are involved in a gross RC calc (i.e. deferred portion irrelevant)
                    double singleLimit = (SysMath.CompareDoubles(skul.SingleAmount, skul.AggregateAmount) >= 0) ? 0 : skul.SingleAmount;
                    double rcbAmt = GetAdjustedRCBDeferredPayment(covID, skul.ID, singleLimit);

                    if (projDoc.IsDefect50982FlagSet())
                    {
                        double deductAbsorbed = GetDedAbsorbedBySubCovs(projDoc, covID);
                        double deductApplied = deductAbsorbed;
                        amt += GetReducedRC(projDoc, rcbAmt, covID, skul.ID, ref deductAbsorbed, ref deductApplied);
                    }
                    else
                    {
                        // aggregate amount and average are taken into account.
                        double currMod = 0;
                        amt += GetReducedRC(projDoc, rcbAmt, covID, skul.ID, ref currMod);
                    }

                }
            }

            // now, calculate the value for the main coverage
            amt += Worksheet.GetDataPiece(PTDataPiece.RCBDeferredPayment, covID, 0); // rcb amt with max coins
            // The main coverage's deferred amount is added after the subs, then coinsurance and
            // limits are applied once to the total. coInsApplied reports the coinsurance taken.
            return GetReducedRC(projDoc, amt, covID, false, 0, 0, out coInsApplied, ignoreACV);
        }

        /// <summary>
        /// Get an amount that must take into account two things:
        /// checks to see whether the coinsurance has been met.  once the coinsurance has been met, 100% of the floren amount can be paid,  
        /// if the coinsurance has not yet been met, we need to verify the remaining coinsurance, and take that into account filtered
        /// against other pending money that could still contribute toward meeting that amount
        /// 
        /// in addition, must progressively check the claim limits.  of the per-category limits have been met, the amount payable is one
        /// half the floren amount for the sub coverage, each part of the floren act must be verified against the claim limits as well.
        /// </summary>
        /// <param name="amt">The before-coinsurance check amount</param>
        /// <param name="remaining">Whether the calcualation sought is for the 'remaining' portion '</param>
        /// <param name="coInsApplied">Gives the related amount of the coinsurance that was applied to this calc</param>
        private double GetReducedRC([NotNull] ProjectDoc projDoc, double amt, int covID, bool remaining, double coInsPendingApplied, double otherPending, out double coInsApplied, bool ignoreACV)
        {
            coInsApplied = 0;

            PTDeductDoc deductDoc = Deducts.GetByIDCreateIfNecessary(covID);

            CoverageIDList covIDList = new CoverageIDList();
            covIDList.Add(covID);

            double rcbPaid = Worksheet.GetDataPiece(PTDataPiece.RCBPaid, covIDList);

            // *** COINSURANCE ***
            //coins are met if RCB<0
            // determine whether coinsurance has been met - calculate the value for the "remaining coinsurance"
            // Coinsurance ALWAYS counts towards ACV payments
            if (!remaining && !ignoreACV)
            {
                // Coinsurance always reduces the amount when ACV is included. A negative
                // ACV-minus-deductible plus RCB paid means prior payments ran past the ACV, and
                // that negative amount is taken off amt.
                double acvTotalAmt = GetACVTotal(projDoc,covIDList) - GetDeduct(covID);
                
                // look for the situation where the coinsurance and prior RC payments have exceeded the allotted amount
                // in such a case, revert the coinsurance back to its original state
                double excess = acvTotalAmt + rcbPaid;
                if (SysMath.CompareDoubles(excess, 0) < 0)
                {
                    amt +=  excess;
                }

            }

            if (SysMath.CompareDoubles(amt, 0) > 0)
            {
                // get the remaining coinsurance applied by that above calc
                double leftCoins = Math.Max(deductDoc.CoInsRC - rcbPaid - coInsPendingApplied,0.0);

                // subtract this from the total
                amt -= leftCoins;

                // check whether that calc created or expanded the overpayment....
                // if it expanded it, revert back to the leftover coinsurance 
                if (SysMath.CompareDoubles(amt, 0) < 0)
                {
                    // Example: amt 150 with 200 coinsurance left gives -50. Only 150 of
                    // coinsurance was actually applied, and the method returns 0.
                    coInsApplied = leftCoins + amt;
               }
                else
                {
                    coInsApplied = leftCoins;

                    // *** PER CATEGORY LIMITS ***
                    // bug 25358 - coinsurance and per category limits must be accounted for
                    CoverageDoc covDoc;
                    // grab coverage related to the activity - decide whether claim limits are used
                    if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out covDoc))
                    {
                        double limit = projDoc.GetPolicyLimitAmount(covDoc);

                        // no limit, of course, no need to proceed with the calculation
                        if (SysMath.CompareDoubles(limit, 0) > 0)
                        {
                            //bug#14404 we need to consider amount collected through the LOU amount also
                            // RCB is less, ACV advanced topped off as possible, LOU to ensure spot on
                            // amount pending

                            double totalRC =
                                Payments.GetNonLossOfUsePaymentsTotal(covIDList)
                                + amt
                                + (remaining ? otherPending : -GetOverpayment(projDoc, covIDList))
                                + Math.Max(GetOutstandingACVSettlement(projDoc, covID), 0);
                            double directRCLimit = covDoc.Factor > 0 ? SysMath.Round(limit * covDoc.Factor * 0.01, 2) : limit;

                            double excess = totalRC - directRCLimit;
                            if (SysMath.CompareDoubles(excess, 0) > 0)
                            {
                                amt -= excess;
                            }
                        }
                    }
                }
            }

            // round to currency field acceptable amt
            return Math.Max(SysMath.Round(amt,2),0.0);
        }

        /// <summary>
        /// Get an amount that must take into account two things:
        /// * per category limits
        /// </summary>
        /// <param name="projDoc">The proj</param>
        /// <param name="amt">The incoming amt</param>
        /// <param name="covID">The covID</param>
        /// <param name="subCovID">The subcovID</param>
        /// <param name="deductAbsorbed">In/Out</param>
        /// <returns></returns>
        private double GetReducedRC([NotNull] ProjectDoc projDoc, double amt, int covID, int subCovID, ref double deductAbsorbed)
        {
            // *** PER CATEGORY LIMITS ***
            // bug 25358 - coinsurance and per category limits must be accounted for

            // grab coverage related to the activity - decide whether claim limits are used
            CoverageDoc covDoc;
            if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits &&
                projDoc.Get(covID, out covDoc) && 
                SysMath.CompareDoubles(projDoc.GetPolicyLimitAmount(covDoc),0)>0)
            {
                PTDeductDoc deductDoc = Deducts.GetByIDCreateIfNecessary(covID);
                //bug#14404 we need to consider amount collected through the LOU amount also
                // RCB is less, ACV advanced topped off as possible, LOU to ensure spot on
                // amount pending
                double totalRC = Payments.GetNonLossOfUsePaymentsTotal(covID, subCovID) + amt - GetOverpayment(projDoc, covID, subCovID)
                                 + Math.Max(GetOutstandingACVSettlement(projDoc, covID, subCovID), 0);

                // the claim limit is applied
                foreach (SubLimitDoc skul in covDoc.SubLimits)
                {
                    // for this coverage/subcoverage combination
                    if (skul.ID == subCovID && SysMath.CompareDoubles(skul.AggregateAmount, 0) > 0)
                    {
                        // determine any excess - any 'excess' would indicate that O/P occurring 
                        // and thus the amount to collect should be adjusted down.
                        double excess = totalRC - skul.AggregateAmount;
                        if (SysMath.CompareDoubles(excess, 0) > 0)
                        {
                            // deductible must be updated with the amount that we are about to take towards 
                            // deductible
                            double deductDiff = deductDoc.DeductAbsorbed - deductAbsorbed;
                            // Only deductible absorbed beyond what the caller has already counted
                            // can soak up the excess. Example: DeductAbsorbed 300, passed 100,
                            // excess 150. Absorbed becomes 250 and the excess becomes 0.
                            if (SysMath.CompareDoubles(deductDiff, 0) > 0)
                            {
                                if (SysMath.CompareDoubles(deductDiff, excess) > 0)
                                {
                                    deductAbsorbed = deductAbsorbed + excess;
                                    excess = 0;
                                }
                                else
                                {
                                    excess -= deductDiff;
                                    deductAbsorbed = deductDoc.DeductAbsorbed;
                                }
                            }

                            // subtract the excess from the original amt
                            amt -= excess; // The only scenario that this will be negative happens if! we have overpaid for the main coverage!
                        }
                    }
                }
            }

            // round to currency field acceptable amt
            return Math.Max(SysMath.Round(amt, 2), 0.0);
        }

        /// <summary>
        /// Get an amount that must take into account two things:
        /// checks to see whether the coinsurance has been met.  once the coinsurance has been met, 100% of the floren amount can be paid,  
        /// if the coinsurance has not yet been met, we need to verify the remaining coinsurance, and take that into account filtered
        /// against other pending money that could still contribute toward meeting that amount
        /// 
        /// in addition, must progressively check the claim limits.  of the per-category limits have been met, the amount payable is one
        /// half the floren amount for the sub coverage, each part of the floren act must be verified against the claim limits as well.
        /// 
        /// bug# 7514: this method is accessed by cg page 30 and 36 for calculating totals. When this method is accessed, we assume
        /// that we begin 'fresh' and compute everything from the beginning.
        /// </summary>
        /// <param name="projDoc">Project</param>
        /// <param name="amt">incoming amt</param>
        /// <param name="covID">covID</param>
        /// <param name="subCovID">sub cov id</param>
        /// <param name="deductAbsorbed">The deduct absorbed</param>
        /// <param name="dedApplied">The deduct applied for the outstanding calculation</param>
        /// <returns>The new amt</returns>
        private double GetReducedRC([NotNull] ProjectDoc projDoc, double amt, int covID, int subCovID, ref double deductAbsorbed, ref double dedApplied)
        {
            // *** PER CATEGORY LIMITS ***
            // bug 25358 - coinsurance and per category limits must be accounted for

            // grab coverage related to the activity - decide whether claim limits are used
            CoverageDoc covDoc;
            if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits &&
                projDoc.Get(covID, out covDoc) &&
                SysMath.CompareDoubles(projDoc.GetPolicyLimitAmount(covDoc), 0) > 0)
            {
                PTDeductDoc deductDoc = Deducts.GetByIDCreateIfNecessary(covID);
                PTSubDeductDoc subDeductDoc = deductDoc.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);

                double dirRepl = GetDirectReplacement(covID, subCovID);
                double acvPay = Payments.GetACVPaymentsTotal(projDoc, covID, subCovID);
                double advPay = Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID);
                double rcPay = Payments.GetRCPaymentsTotal(projDoc, covID, subCovID, null);

                double dummyFoDed = 0;
                // recompute this gross amount for replacement, take into account:
                // item replacement
                // acv payments 
                // advanced payments
                // outstanding acv
                double grossRepl = dirRepl + acvPay + advPay + rcPay
                                   + Math.Max(GetOutstandingACVSettlement(projDoc, covID, subCovID, ref dedApplied, ref dummyFoDed), 0);

                // what was paid with the ACV - this could cover a portion of the deductible
                double totalAct = Math.Max(Worksheet.GetDataPiece(PTDataPiece.ACV, covID, subCovID)
                                + Worksheet.GetDataPiece(PTDataPiece.RCBPaid, covID, subCovID)
                                 - grossRepl
                                 - (subDeductDoc.ExcessACV)
                                 , 0.0);

                double totalRC = grossRepl + amt - GetOverpayment(projDoc, covID, subCovID);

                // the claim limit is applied
                foreach (SubLimitDoc skul in covDoc.SubLimits)
                {
                    // for this coverage/subcoverage combination
                    if (skul.ID == subCovID
                        && SysMath.CompareDoubles(skul.AggregateAmount, 0) > 0)
                    {
                        // determine any excess - any 'excess' would indicate that O/P occurring 
                        // and thus the amount to collect should be adjusted down.
                        double excess = totalRC - skul.AggregateAmount;
                        if (SysMath.CompareDoubles(excess, 0) > 0)
                        {
                            // the deductible that has not been absorbed yet
                            double remainingDeductible = Math.Max(deductDoc.Deduct - deductAbsorbed, 0);

                            // the amount paid with the ACV absorbs the deductible first
                            if (SysMath.CompareDoubles(totalAct, 0) > 0)
                            {
                                // the ACV paid covers the remaining deductible
                                if (SysMath.CompareDoubles(totalAct, remainingDeductible) >= 0)
                                {
                                    deductAbsorbed = deductDoc.Deduct;
                                    remainingDeductible = 0;
                                }
                                // the deductible is not exhausted
                                else
                                {
                                    deductAbsorbed = deductAbsorbed + totalAct;
                                    remainingDeductible = remainingDeductible - totalAct;
                                }
                            }

                            // the remaining deductible absorbs the excess
                            if (SysMath.CompareDoubles(remainingDeductible, 0) > 0)
                            {
                                if (SysMath.CompareDoubles(remainingDeductible, excess) > 0)
                                {
                                    deductAbsorbed = deductAbsorbed + excess;
                                    excess = 0;
                                }
                                else
                                {
                                    excess -= remainingDeductible;
                                    deductAbsorbed = deductDoc.Deduct;
                                }
                            }

                            // subtract the excess from the original amt
                            amt -= excess; // The only scenario that this will be negative happens if! we have overpaid for the main coverage!
                        }
                    }
                }
            }

            // round to currency field acceptable amt
            return Math.Max(SysMath.Round(amt, 2), 0.0);
        }

        /// <summary>
        /// Gets the sum of the non-loss of use payments made for the coverage ids given
        /// </summary>
        public double GetTotalNonLossOfUsePayments([NotNull] CoverageIDList covIDList)
        {
            return Payments.GetNonLossOfUsePaymentsTotal(covIDList);
        }

        /// <summary>
        /// Gets the sum of the loss of use payments made for the coverage ids given
        /// </summary>
        public double GetTotalLossOfUsePayments([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            return Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList);
        }

        /// <summary>
        /// Gets the sum of the loss of use payments made to covIDList filtered by the LOU coverage type
        /// </summary>
        public double GetTotalLossOfUsePayments([NotNull] ProjectDoc projDoc,
                                                [NotNull] CoverageIDList covIDList, LossOfUseCoverageType coverageType)
        {
            return Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList, coverageType);
        }

        /// <summary>
        /// Gets the total payments made for the coverage ids given
        /// </summary>
        public double GetTotalPayments([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            return Payments.GetNonLossOfUsePaymentsTotal(covIDList) + Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList);
        }

        /// <summary>
        /// Gets the sum of the payments, loss of use included, for the coverage ids given.  This sum is bound to be 0 at the least amt
        /// </summary>
        public double GetTotalIndemnityCosts([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            // GetTotalPayments can be negative. This total is floored at 0.
            return Math.Max(0, GetTotalPayments(projDoc, covIDList));
        }

        /// <summary>
        /// Returns the total payment amount for the coverage ids given that are pending
        /// </summary>
        public double GetTotalPaymentsPending([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDList)
        {
            double amt = 0;

            foreach (int covID in covIDList)
            {
                CoverageIDList covIDListTmp = new CoverageIDList();
                covIDListTmp.Add(covID);

                // Each coverage is floored at 0 before summing, so one overpaid coverage does not
                // hide money pending on another.
                amt += Math.Max(0, GetOutstandingACVSettlement(projDoc, covID) + GetRCBDeferredPayment(projDoc, covIDListTmp, true) - GetOverpayment(projDoc, covIDListTmp));
            }

            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Finds the total rcb paid
        /// </summary>
        public double GetTotalRCBPaidOfDeletedItems([NotNull] CoverageIDList covIDList, int suppNum)
        {
            double floTotalPaid = 0;

            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    if (covIDList.Contains(ptItem.CoverageID))
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            // The test is on the item's IsDirectReplacement, not the act's. Every
                            // act of a direct-replacement item counts even if the act is not
                            // deleted.
                            if (ptAct.Deleted || ptItem.IsDirectReplacement)
                            {
                                if (suppNum < 0 || ptAct.SupplementNum == suppNum)
                                {
                                    // only give the RCB for deleted items. this is because RCB payments are tied to releases for uncategorized items
                                    floTotalPaid += ptAct.RCBPaid;
                                }
                            }
                        }
                    }
                }
            }

            return SysMath.Round(floTotalPaid, 2);
        }

        /// <summary>
        /// Finds the total remacing rcb for the coverage ids given.
        /// </summary>
        public double GetTotalRCBPaidOfDeletedItems(int covID, int subCovID)
        {
            double floTotalPaid = 0;

            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    // This overload needs an exact sub coverage match. No negative-means-all rule
                    // applies here.
                    if (covID == ptItem.CoverageID && subCovID == ptItem.SubCoverage)
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            if (ptAct.Deleted || ptItem.IsDirectReplacement)
                            {
                                // only give the RCB for deleted items. this is because RCB payments are tied to releases for uncategorized items
                                floTotalPaid += ptAct.RCBPaid;
                            }
                        }
                    }
                }
            }

            return SysMath.Round(floTotalPaid, 2);
        }

        /// <summary>
        /// Gets the reduced rcb paid amount (subtracts RCB paid that has already been paid out)
        /// </summary>
        public double GetReducedRCBPaidOfDeletedItems([NotNull] CoverageIDList covIDList, int suppNum)
        {
            double floTotalPaid = 0;
            double overAllPaid = 0;
            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    if (covIDList.Contains(ptItem.CoverageID))
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            if (ptAct.Deleted || ptItem.IsDirectReplacement)
                            {
                                // A negative suppNum means all supplements. Otherwise only acts of
                                // that supplement count.
                                if (suppNum < 0 || ptAct.SupplementNum == suppNum)
                                {
                                    // only give the RCB for deleted items. this is because RCB payments are tied to
                                    // releases for uncategorized items
                                    floTotalPaid += ptAct.RCBPaid;
                                }
                            }
                            // Every act of a matching item is counted here, deleted or not: the
                            // RCB paid minus the current payment is compared with the recorded RC
                            // payments to spot partial payments.
                            overAllPaid += (ptAct.RCBPaid - ptAct.RCBCurrentPayment);
                        }
                    }
                }
            }

            //the above condition doesnt take into account the partial payments
            double paidUntilCurSup = Payments.GetRCPaymentsBeforeSup(covIDList, null, suppNum < 0 ? SupplementNum : suppNum);
            //make 19574 exception for partial payments
            double diff = overAllPaid - paidUntilCurSup;
            //for those cond where diff is due to partial payment
            if (SysMath.CompareDoubles(diff, 0) > 0)
                floTotalPaid = Math.Max(floTotalPaid - diff, 0);

            return SysMath.Round(floTotalPaid, 2);
        }

        /// <summary>
        /// Finds the total remacing rcb for the coverage ids given.
        /// </summary>
        public double GetReducedRCBPaidOfDeletedItems([NotNull] ProjectDoc projDoc, int covID, int subCovID)
        {
            double floTotalPaid = 0;
            double overAllPaid = 0;

            foreach (PTHeaderDoc ptHead in Worksheet)
            {
                foreach (PTItemDoc ptItem in ptHead)
                {
                    if (covID == ptItem.CoverageID && subCovID == ptItem.SubCoverage)
                    {
                        foreach (PTItemActDoc ptAct in ptItem)
                        {
                            if (ptAct.Deleted || ptItem.IsDirectReplacement)
                            {
                                // only give the RCB for deleted items. this is because RCB payments are tied to
                                // releases for uncategorized items
                                floTotalPaid += ptAct.RCBPaid;
                            }
                            overAllPaid += (ptAct.RCBPaid - ptAct.RCBCurrentPayment);
                        }
                    }
                }
            }
            //the above condition doesnt take into account the partial payments
            double paidUntilCurSup = Payments.GetRCPaymentsBeforeSup(projDoc, covID, subCovID, null, SupplementNum);
            //make 19574 exception for partial payments
            double diff = overAllPaid - paidUntilCurSup;
            //for those cond where diff is due to partial payment
            if (SysMath.CompareDoubles(diff, 0) > 0)
                floTotalPaid = Math.Max(floTotalPaid - diff, 0);

            return SysMath.Round(floTotalPaid, 2);
        }

        /// <summary>
        /// Finds the total acv of the credit items included in the coverage id list
        /// This value is used to mod down the acv settlement so that the settlement results accurately for credit schedules.
        /// </summary>
        public double GetTotalACVOfCreditItems([NotNull] CoverageIDList covIDList, bool curSupOnly)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetTotalACVOfCreditItems(covID, -1, curSupOnly);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Finds the total acv of the credit items included in the coverage/subcoverage id list
        /// This value is used to mod down the acv settlement so that the settlement results accurately for credit schedules.
        /// </summary>
        public double GetTotalACVOfCreditItems(int covID, int subCovID, bool curSupOnly)
        {
            double amount = 0;

            PTHeaderDoc ptHead;
            PTItemDoc ptItem;
            PTItemActDoc ptAct;

            if (Worksheet.GetFirst(out ptHead))
            {
                do
                {
                    if (ptHead.GetFirst(out ptItem))
                    {
                        do
                        {
                            if (covID == ptItem.CoverageID)
                            {
                                // A negative subCovID matches every sub coverage of the coverage.
                                if (subCovID < 0 || subCovID == ptItem.SubCoverage)
                                {
                                    if (ptItem.GetFirst(out ptAct))
                                    {
                                        do
                                        {
                                            // Only credit acts (negative ACV) are summed, so the
                                            // result is 0 or negative. With curSupOnly, only the
                                            // drop since the last supplement counts. Example: ACV
                                            // -80, last -50 gives -30. An act that rose gives
                                            // nothing.
                                            if (SysMath.CompareDoubles(ptAct.ACV, 0) < 0)
                                            {
                                                if (!curSupOnly)
                                                {
                                                    amount += ptAct.ACV;
                                                }
                                                else if (SysMath.CompareDoubles(ptAct.ACV, ptAct.ACVAtLastSupplement) < 0)
                                                {
                                                    amount += (ptAct.ACV - ptAct.ACVAtLastSupplement);
                                                }
                                            }
                                        }
                                        while (ptItem.GetNext(ref ptAct));
                                    }
                                }
                            }
                        }
                        while (ptHead.GetNext(ref ptItem));
                    }
                }
                while (Worksheet.GetNext(ref ptHead));
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Returns whether non zero bsc cost exist for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroBSC([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.BSC, covIDList);
        }

        /// <summary>
        /// Returns whether non zero addon cost exist for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroAddons([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.Addons, covIDList);
        }

        /// <summary>
        /// Returns whether non zero tax cost exist for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroSalesTax([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.SalesTax, covIDList);
        }

        /// <summary>
        /// Checks to see if an ACT can be excluded from the location summary if it contains only BSC, Tax, and Addon
        /// that are all 0! This is useful if we want to reduce the location summary length. 
        /// </summary>
        /// <param name="covIDList">The coverage idlist</param>
        /// <returns>true or false</returns>
        public bool ContainsDifferentRCVFromBase([NotNull] CoverageIDList covIDList)
        {
            return ContainsNonZeroBSC(covIDList) ||
                   ContainsNonZeroAddons(covIDList) ||
                   ContainsNonZeroSalesTax(covIDList);
        }

        /// <summary>
        /// Returns whether non zero non recoverable deprec exists the given coverage ids
        /// </summary>
        public bool ContainsNonZeroNonRecoverableDeprec([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.NonRecoverableDepreciation, covIDList);
        }

        /// <summary>
        /// Returns whether non zero recoverable deprec exists for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroRecoverableDeprec([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.RecoverableDepreciation, covIDList);
        }

        /// <summary>
        /// Returns whether non zero deprec exists for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroDeprec([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.Depreciation, covIDList);
        }

        /// <summary>
        /// Determines whether rcv and acv are identical for the coverage id list provided
        /// </summary>
        public bool ContainsDifferentACVFromRCV([NotNull] CoverageIDList covIDList)
        {
            return ContainsNonZeroDeprec(covIDList);
        }

        /// <summary>
        /// Returns whether non zero salvage insured amount exist for the given coverage ids
        /// </summary>
        public bool ContainsNonZeroSalvageInsured([NotNull] CoverageIDList covIDList)
        {
            return Worksheet.CheckForNonZeroPiece(PTDataPiece.SalvageInsured, covIDList);
        }

        /// <summary>
        /// Returns whether non zero bsc cost exist for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroBSC([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.BSC, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero addon cost exist for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroAddons([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.Addons, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero tax cost exist for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroSalesTax([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.SalesTax, itemActIDList);
        }

        /// <summary>
        /// Checks to see if an ACT can be excluded from the location summary if it contains only BSC, Tax, and Addon
        /// that are all 0! This is useful if we want to reduce the location summary length. 
        /// </summary>
        /// <param name="projDoc">The project instance</param>
        /// <param name="itemActIDList">The ID list</param>
        /// <returns>true or false</returns>
        public static bool ContainsDifferentRCVFromBase([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return ContainsNonZeroBSC(projDoc, itemActIDList) ||
                   ContainsNonZeroAddons(projDoc, itemActIDList) ||
                   ContainsNonZeroSalesTax(projDoc, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero non recoverable deprec exists the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroNonRecoverableDeprec([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.NonRecoverableDepreciation, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero recoverable deprec exists for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroRecoverableDeprec([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.RecoverableDepreciation, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero deprec exists for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroDeprec([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.Depreciation, itemActIDList);
        }

        /// <summary>
        /// Determines whether rcv and acv are identical for the coverage id list provided
        /// </summary>
        public static bool ContainsDifferentACVFromRCV([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return ContainsNonZeroDeprec(projDoc, itemActIDList);
        }

        /// <summary>
        /// Returns whether non zero deprec exists for the given coverage ids
        /// </summary>
        public static bool ContainsNonZeroSalvageInsured([NotNull] ProjectDoc projDoc, [NotNull] ItemActIDList itemActIDList)
        {
            return PTWorksheetDoc.CheckForNonZeroPiece(projDoc, PTDataPiece.SalvageInsured, itemActIDList);
        }

        /// <summary>
        /// A temporary record of matches between the original code upgrade IDs and those newly-generated for conversions
        /// from projects to payment trackers.
        /// </summary>
        [NotNull]
        private Dictionary<int, int> CodeUpgradeIDsMatching
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // The map is created on first use and kept for the life of the instance, so
                // entries from one renumbering remain for the next.
                return _codeUpgradeIDsMatching ?? (_codeUpgradeIDsMatching = new Dictionary<int, int>());
            }
        }

        /// <summary>
        /// Replaces code upgrade IDs to account for conversions from projects to payment trackers.
        /// </summary>
        /// <param name="worksheetDoc">The worksheet doc</param>
        /// <param name="idMatching">The ID matching</param>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Ok.")]
        public static void ReplaceCodeUpgradeIDs([NotNull] PTWorksheetDoc worksheetDoc, [NotNull] Dictionary<int, int> idMatching)
        {
            PTHeaderDoc ptHead;
            PTItemDoc ptItem;
            IDRefList idRefList;

            if (worksheetDoc.GetFirst(out ptHead))
            {
                do
                {
                    if (ptHead.GetFirst(out ptItem))
                    {
                        do
                        {
                            idRefList = new IDRefList();

                            int tmp;
                            foreach (int id in ptItem.Replaces)
                            {
                                // Only IDs found in the map survive. Any reference that did not go
                                // through RenumberIDs is removed from the list.
                                if (idMatching.TryGetValue(id, out tmp))
                                {
                                    idRefList.Add(tmp);
                                }
                            }

                            ptItem.Replaces = idRefList;

                            idRefList = new IDRefList();

                            foreach (int id in ptItem.ReplacedBy)
                            {
                                if (idMatching.TryGetValue(id, out tmp))
                                {
                                    idRefList.Add(tmp);
                                }
                            }

                            ptItem.ReplacedBy = idRefList;
                        }
                        while (ptHead.GetNext(ref ptItem));
                    }
                }
                while (worksheetDoc.GetNext(ref ptHead));
            }
        }

        public void StripPaymentSnapShots()
        {
            PTPaymentsDoc payments = Payments;
            PTPaymentDoc ptPay;
            if (payments.GetFirst(out ptPay))
            {
                do
                {
                    // Each payment's snapshot is replaced with a new, empty tracker rather than
                    // set to null, so later reads of PaymentTrackerSnapShot still get a document.
                    ptPay.PaymentTrackerSnapShot = new PaymentTrackerDoc();
                }
                while (payments.GetNext(ref ptPay));
            }
        }

        /// <summary>
        /// Renumber the ids to be clean when a ZXP.. then loaded in a claim..
        /// </summary>
        public void RenumberIDs()
        {
            // Group receipts are renumbered first so that this old-to-new map is complete before
            // the acts below rewrite their GroupReceiptID values.
            SysSortedList<int, int> groupReceiptIDMatching = new SysSortedList<int, int>();
            foreach (PTGroupReceiptGroupDoc receiptGroup in GroupReceipts)
            {
                foreach (PTGroupReceiptDoc receipt in receiptGroup)
                {
                    var oldID = receipt.ID;
                    // NextAvailPTID increments and writes LastPTID on every read, so it is read
                    // exactly once here and the new value is read back from receipt.ID.
                    receipt.ID = NextAvailPTID;
                    var newID = receipt.ID;
                    groupReceiptIDMatching.Add(oldID,newID);
                }
            }

            PTHeaderDoc ptHead;
            if (Worksheet.GetFirst(out ptHead))
            {
                do
                {
                    // Headers, items and acts all draw from the same LastPTID counter, so IDs stay
                    // unique across every level of the worksheet.
                    ptHead.ID = NextAvailPTID;
                    PTItemDoc ptItem;
                    if (ptHead.GetFirst(out ptItem))
                    {
                        do
                        {
                            int oldID = ptItem.ID;
                            ptItem.ID = NextAvailPTID;
                            // Dictionary.Add throws on a key that is already present. Two items
                            // sharing an old ID, or a second renumbering on the same instance
                            // whose new IDs collide with stored keys, would stop the renumbering
                            // partway.
                            CodeUpgradeIDsMatching.Add(oldID, ptItem.ID);
                            PTItemActDoc ptAct;
                            if (ptItem.GetFirst(out ptAct))
                            {
                                do
                                {
                                    // A negative GroupReceiptID means the act is not linked to a
                                    // group receipt. IDs with no entry in the map are left
                                    // unchanged.
                                    if (ptAct.GroupReceiptID >= 0 && groupReceiptIDMatching.ContainsKey(ptAct.GroupReceiptID))
                                    {
                                        ptAct.GroupReceiptID = groupReceiptIDMatching[ptAct.GroupReceiptID];
                                    }

                                    var oldActID = ptAct.ID;
                                    ptAct.ID = NextAvailPTID;
                                    var newActID = ptAct.ID;

                                    // This runs once for each act and scans every payment each
                                    // time, so the cost grows with acts times payments.
                                    ReplacePaymentIDs(oldActID, newActID);

                                }
                                while (ptItem.GetNext(ref ptAct));
                            }
                        }
                        while (ptHead.GetNext(ref ptItem));
                    }
                }
                while (Worksheet.GetNext(ref ptHead));
            }
            // This must run after all items are renumbered, because the map is only complete then.
            // Replaces/ReplacedBy references to IDs missing from the map are dropped, not kept.
            ReplaceCodeUpgradeIDs(Worksheet, CodeUpgradeIDsMatching);
        }

        /// <summary>
        /// Replace the ids of old and new payment trackers
        /// </summary>
        /// <param name="oldID">old id</param>
        /// <param name="newID">new id</param>
        private void ReplacePaymentIDs(int oldID, int newID)
        {
            PTPaymentsDoc payments = Payments;
            PTPaymentDoc ptPayment;
            if (payments.GetFirst(out ptPayment))
            {
                do
                {
                    // Only ACV_RCDeferred payments carry act references that are rewritten. Voided
                    // payments are not skipped, so their references are renumbered as well.
                    if (ptPayment.PaymentType == PTPaymentType.ACV_RCDeferred)
                    {
                        PTPaymentRefsDoc payRefs = ptPayment.PTPaymentRefs;
                        PTPaymentRefDoc ptPayRef;
                        if (payRefs.GetFirst(out ptPayRef))
                        {
                            do
                            {
                                if (ptPayRef.refID == oldID)
                                {
                                    ptPayRef.refID = newID;
                                }
                            }
                            while (payRefs.GetNext(ref ptPayRef));
                        }
                    }
                }
                while (payments.GetNext(ref ptPayment));
            }
        }

        /// <summary>
        /// Convert the tax value into the sales tax rate so that when claimcenter multiplies the sales tax
        /// dollar amount by the rcv to find the tax, it matches my dollar amount.  Since the tax amounts are 
        /// not displayed in the claim center summary, we are free to do this.
        /// </summary>
        public void ConvertTaxDollarsToRate()
        {
            foreach (PTHeaderDoc head in Worksheet)
            {
                // Each header converts its own tax figures.
                head.ConvertTaxDollarsToRate();
            }
        }

        /// <summary>
        /// Gets the next available ID for attaching new items to.
        /// </summary>
        public int NextAvailPTID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // This getter has a side effect: every read consumes an ID and persists the new
                // LastPTID. For example, if LastPTID is 41, the read returns 42 and stores 42.
                return ++LastPTID;
            }
        }

        /// <summary>
        /// Gets the Type of the Payment Tracker
        /// </summary>
        public PaymentTrackerType Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (PaymentTrackerType)ReadInt(ATTR_TYPE);
            }
            set
            {
                Write(ATTR_TYPE, (int)value);
            }
        }

        /// <summary>
        /// Gets the Time/Date that the Payment Tracker was last generated
        /// </summary>
        public XWDateTime LastGenerated
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(ATTR_LAST_GENERATED);
            }
            set
            {
                Write(ATTR_LAST_GENERATED, value);
            }
        }

        /// <summary>
        /// Gets the Number of the Supplement that was last generated
        /// </summary>
        public int SupplementNum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_SUPPLEMENT_NUM);
            }
            set
            {
                Write(ATTR_SUPPLEMENT_NUM, value);
            }
        }

        /// <summary>
        /// Determines whether the upcoming bill is a correction
        /// </summary>
        public bool NextIsCorrection
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_NEXT_IS_CORRECTION);
            }
            set
            {
                Write(ATTR_NEXT_IS_CORRECTION, value);
            }
        }

        /// <summary>
        /// Gets the Permits and Fees amount
        /// </summary>
        public double PermitsAndFees
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_PERMITS_AND_FEES);
            }
            set
            {
                Write(ATTR_PERMITS_AND_FEES, value);
            }
        }

        /// <summary>
        /// Gets the amount of Permits and Fees at the last supplement produced
        /// </summary>
        public double PermitsAndFeesAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_PF_LAST_SUPPLEMENT);
            }
            set
            {
                Write(ATTR_PF_LAST_SUPPLEMENT, value);
            }
        }

        /// <summary>
        /// Gets the Salvage amount
        /// </summary>
        public double LumpSalvage
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_LUMP_SALVAGE);
            }
            set
            {
                Write(ATTR_LUMP_SALVAGE, value);
            }
        }

        /// <summary>
        /// Gets the Salvage amount at the last supplement
        /// </summary>
        public double LumpSalvageAtLastSupplement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_SAL_LAST_SUPPLEMENT);
            }
            set
            {
                Write(ATTR_SAL_LAST_SUPPLEMENT, value);
            }
        }

        /// <summary>
        /// Gets whether OP tax info exists (originally used to determine whether
        /// an empty worksheet document represented new data or not)
        /// </summary>
        public bool HasOPTaxInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_HAS_OP_TAX);
            }
            set
            {
                Write(ATTR_HAS_OP_TAX, value);
            }
        }

        /// <summary>
        /// Gets current coverage used for payments, for no coverage, a -1 will be returned!
        /// </summary>
        public int CurrentPaymentTrackerCov
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // A missing attribute reads as -1, meaning no coverage.
                if (AttributeExists(ATTR_CURRENT_PAYMENT_TRACKER_COV))
                {
                    return ReadInt(ATTR_CURRENT_PAYMENT_TRACKER_COV);
                }
                return -1;
            }
            set
            {
                Write(ATTR_CURRENT_PAYMENT_TRACKER_COV, value);
            }
        }

        /// <summary>
        /// Gets current payment tied to the payment tracker coverage
        /// </summary>
        public int CurrentPaymentTrackerPayment
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_CURRENT_PAYMENT_TRACKER_PAYMENT);
            }
            set
            {
                Write(ATTR_CURRENT_PAYMENT_TRACKER_PAYMENT, value);
            }
        }

        /// <summary>
        /// Gets the overhead amount
        /// </summary>
        public double Overhead
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_OVERHEAD);
            }
            set
            {
                Write(ATTR_OVERHEAD, value);
            }
        }

        /// <summary>
        /// Gets the Profit Amount
        /// </summary>
        public double Profit
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_PROFIT);
            }
            set
            {
                Write(ATTR_PROFIT, value);
            }
        }

        /// <summary>
        /// Determines whether cumlative overhead and profit are to be shown
        /// </summary>
        public bool CumulativeOP
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_CUM_OP);
            }
            set
            {
                Write(ATTR_CUM_OP, value);
            }
        }

        /// <summary>
        /// Determines if the this pay tracker was built with new qty per unit calc formula
        /// </summary>
        public bool NewQtyCalc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_NEW_QTY_CALC);
            }
        }

        /// <summary>
        /// Gets the coinsurance acv for the coverage id
        /// </summary>
        public double GetCoinsuranceACV(int covID)
        {
            PTDeductDoc deducts = Deducts.GetByIDCreateIfNecessary(covID);
            return deducts.CoInsACV;
        }

        /// <summary>
        /// Gets the coinsurance acv for the coverage id list
        /// </summary>
        public double GetCoinsuranceACV([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetCoinsuranceACV(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Gets the overlimits acv for the coverage id
        /// </summary>
        public double GetAmountOverLimitsACV(int covID)
        {
            PTDeductDoc deducts = Deducts.GetByIDCreateIfNecessary(covID);
            return deducts.ExcessACV;
        }

        /// <summary>
        /// Gets the overlimits acv for the coverage id list
        /// </summary>
        public double GetAmountOverLimitsACV([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetAmountOverLimitsACV(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Gets the additional charges amount for the coverage id provided
        /// </summary>
        public double GetAdditionalChargesAmt(int covID)
        {
            return AdditionalChargesAmts.GetAmount(covID);
        }

        /// <summary>
        /// Gets the additional charges amount for a coverage list
        /// </summary>
        public double GetAdditionalChargesAmt([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetAdditionalChargesAmt(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Gets the additional charges amount at the last supplement for the coverage id provided
        /// </summary>
        public double GetAdditionalChargesAmtAtLastSupplement(int covID)
        {
            return AdditionalChargesAmts.GetAmountAtLastSupplement(covID);
        }

        /// <summary>
        /// Gets the additional charges amount at the last supplement for the coverage ids provided
        /// </summary>
        public double GetAdditionalChargesAmtAtLastSupplement([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetAdditionalChargesAmtAtLastSupplement(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Updates the additional charges amount at the last supplement for the coverage id provided
        /// </summary>
        public void SetAdditionalChargesAmtAtLastSupplement(int covID, double val)
        {
            AdditionalChargesAmts.SetAmountAtLastSupplement(covID, val);
        }

        /// <summary>
        /// Gets the deduct for the coverage id provided
        /// </summary>
        public double GetDeduct(int covID)
        {
            return Deducts.GetDeduct(covID);
        }

        /// <summary>
        /// Gets the deduct for the coverage id list
        /// </summary>
        public double GetDeduct([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetDeduct(covID);
            }

            return SysMath.Round(amount, 2);
        }
        
        /// <summary>
        /// Sets the deductible for the coverage id provided
        /// </summary>
        public void SetDeduct(int covID, double val)
        {
            Deducts.SetDeduct(covID, val);
        }

        /// <summary>
        /// Gets the deduct for the coverage id provided at the last supplement
        /// </summary>
        public double GetDeductAtLastSupplement(int covID)
        {
            return Deducts.GetDeductAtLastSupplement(covID);
        }

        /// <summary>
        /// Gets the deduct for the coverage id list at the last supplement
        /// </summary>
        public double GetDeductAtLastSupplement([NotNull] CoverageIDList covIDList)
        {
            double amount = 0;

            foreach (int covID in covIDList)
            {
                amount += GetDeductAtLastSupplement(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Sets the deductible for the coverage id provided  at the last supplement
        /// </summary>
        public void SetDeductAtLastSupplement(int covID, double val)
        {
            Deducts.SetDeductAtLastSupplement(covID, val);
        }

        /// <summary>
        /// Returns the settlement factor for the coverage id provided
        /// </summary>
        public double GetSettlementFactor(int covID)
        {
            return Deducts.GetSettlementFactor(covID);
        }

        /// <summary>
        /// Returns the settlement factor for the coverage ids provided
        /// </summary>
        public double GetSettlementFactor([NotNull] CoverageIDList covIdList)
        {
            double amount = 0;

            foreach (int covID in covIdList)
            {
                amount += GetSettlementFactor(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Returns the settlement factor for the coverage id provided at the last supplement
        /// </summary>
        public double GetSettlementFactorAtLastSupplement(int covID)
        {
            return Deducts.GetSettlementFactorAtLastSupplement(covID);
        }

        /// <summary>
        /// Sets the settlement factor for the coverage id provided
        /// </summary>
        public void SetSettlementFactorAtLastSupplement(int covID, double amount)
        {
            Deducts.SetSettlementFactorAtLastSupplement(covID, amount);
        }

        /// <summary>
        /// Returns the settlement factor for the coverage ids provided at the last supplement
        /// </summary>
        public double GetSettlementFactorAtLastSupplement([NotNull] CoverageIDList covIdList)
        {
            double amount = 0;

            foreach (int covID in covIdList)
            {
                amount += GetSettlementFactorAtLastSupplement(covID);
            }

            return SysMath.Round(amount, 2);
        }

        /// <summary>
        /// Gets the last ID that was used to let us know where to attach to next time a PT gets updated
        /// </summary>
        public int LastPTID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadInt(ATTR_LAST_PT_ID);
            }
            set
            {
                Write(ATTR_LAST_PT_ID, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether actual replacement cost is paid within the payment tracker (new behavior is always true).
        /// The value is cached in memory to increase performance and reduce hits to xmldb.
        /// </summary>
        public bool PayActRepCost
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, Documentation = "ADDED:12-5-12 dev 115216", RequiresReview = true)]
            get
            {
                // The value is read from the XML once and then cached. Writes done without this
                // setter are not seen by the cache.
                if (!_payActRepCost.HasValue)
                {
                    _payActRepCost = ReadBool(ATTR_PAY_ACT_REP_COST);
                }
                return _payActRepCost.Value;
            }
            set
            {
                // Before the first read the cache is null, so the first set always writes, even if
                // the stored value already matches.
                if (_payActRepCost != value)
                {
                    _payActRepCost = value;
                    Write(ATTR_PAY_ACT_REP_COST, value);
                }
            }
        }

        /// <summary>
        /// Checks if the payment tracker has been generated by checking whether a last generated date exists
        /// </summary>
        public bool Generated
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                XWDateTime dt;
                // A tracker counts as generated only when a last-generated date can be read. Its
                // value does not matter.
                if (ReadDateTime(ATTR_LAST_GENERATED, out dt))
                {
                    return true;
                }
                return false;
            }
        }

        // **************************************************
        // ***** PRIVATE MEMBERS ****************************
        // **************************************************
        private PTWorksheetDoc _worksheet;
        private PTPaymentsDoc _payments;
        private PTAdditionalChargesAmtsDoc _additionalChargesAmts;
        private PTDeductsDoc _deducts;
        private PTGroupReceiptsDoc _groupReceipts;
        private SalesTaxesDoc _salesTaxes;
        private PriceAdjustmentsDoc _priceAdjustments;
        private ProjImagesDoc _receiptImages;

        /// <summary>
        /// null means the attribute has not yet been read into the cache.
        /// </summary>
        private bool? _payActRepCost = null;

        // code upgrade IDs during payment tracker conversion
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Ok.")]
        private Dictionary<int, int> _codeUpgradeIDsMatching;

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PAYMENT_TRACKER");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_LAST_GENERATED = XMLTagStrings.GetTag("lastGenerated");
        private static readonly XMLTag ATTR_SUPPLEMENT_NUM = XMLTagStrings.GetTag("supplementNum");
        private static readonly XMLTag ATTR_NEXT_IS_CORRECTION = XMLTagStrings.GetTag("nextIsCorrection");
        private static readonly XMLTag ATTR_PERMITS_AND_FEES = XMLTagStrings.GetTag("permitsAndFees");
        private static readonly XMLTag ATTR_PF_LAST_SUPPLEMENT = XMLTagStrings.GetTag("pfLastSupplement");
        private static readonly XMLTag ATTR_LUMP_SALVAGE = XMLTagStrings.GetTag("lumpSalvage");
        private static readonly XMLTag ATTR_SAL_LAST_SUPPLEMENT = XMLTagStrings.GetTag("salLastSupplement");
        /// <summary>
        /// LastPTID is persisted, so IDs handed out by NextAvailPTID keep increasing across saves.
        /// </summary>
        private static readonly XMLTag ATTR_LAST_PT_ID = XMLTagStrings.GetTag("lastPtID");
        private static readonly XMLTag ATTR_PAY_ACT_REP_COST = XMLTagStrings.GetTag("payActRepCost");
        internal static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag("overhead");
        internal static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag("profit");
        internal static readonly XMLTag ATTR_CUM_OP = XMLTagStrings.GetTag("cumulativeOP");
        internal static readonly XMLTag ATTR_HAS_OP_TAX = XMLTagStrings.GetTag("hasOPTaxInfo");
        internal static readonly XMLTag ATTR_CURRENT_PAYMENT_TRACKER_COV = XMLTagStrings.GetTag("currentPaymentTrackerCov");
        internal static readonly XMLTag ATTR_CURRENT_PAYMENT_TRACKER_PAYMENT = XMLTagStrings.GetTag("currentPaymentTrackerPayment");
        internal static readonly XMLTag ATTR_NEW_QTY_CALC = XMLTagStrings.GetTag("newQtyCalc");
    }
}
