/*
 * Models a billing sheet element of a claim document and derives its money totals. It holds
 * invoice attributes (date range, invoice number, attention, explanation, tax switch and percent)
 * and lazily created child documents for each fee and expense kind. Services add one base fee
 * chosen in order of precedence, plus driving time, additional services and an admin fee. Expenses
 * add miles, photos, phone and other items, and each part counts only when its child reports
 * IsChecked. Tax is computed separately on services and on expenses from their taxable parts, and
 * Total adds the two taxed totals after rounding each to cents. Computed values are read-only and
 * excluded from the schema, so nothing is stored for them.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {
    /// <summary>
    /// Wraps the BILLING_SHEET element; the public properties form the schema, and the explicit
    /// interface members below only re-expose them under the interface types.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = false)]
    public class BillingSheetDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc {
        /// <summary>
        /// Explicit IBillingSheetDoc members forward to the public properties, so interface callers
        /// get the same lazily created children.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IBSAddlServicesDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.AddlServices { get { return AddlServices; } }
        Jalterel.Core.Project.ClaimDoc.IBSNewAdminFeeDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.AdminFeeWithFlatFee { get { return AdminFeeWithFlatFee; } }
        Jalterel.Core.Project.ClaimDoc.IBSDrvTimeDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.DrivingTime { get { return DrivingTime; } }
        Jalterel.Core.Project.ClaimDoc.IBSFlatRateDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.FlatRate { get { return FlatRate; } }
        /// <summary>
        /// Reading unwraps the stored XWDateTime to a plain DateTime; writing wraps the given
        /// DateTime with SaveFormat.Date before storing it.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.InvoiceDateFrom { get { return InvoiceDateFrom.DateTime; } set { InvoiceDateFrom = new XWDateTime(value, SaveFormat.Date); } }
        System.DateTime Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.InvoiceDateTo { get { return InvoiceDateTo.DateTime; } set { InvoiceDateTo = new XWDateTime(value, SaveFormat.Date); } }
        Jalterel.Core.Project.ClaimDoc.IBSMilesDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.Miles { get { return Miles; } }
        Jalterel.Core.Project.ClaimDoc.IBSNfipFeeScheduleDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.NfipFeeSchedule { get { return NfipFeeSchedule; } }
        Jalterel.Core.Project.ClaimDoc.IBSAdminFeeDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.OldAdminFee { get { return OldAdminFee; } }
        Jalterel.Core.Project.ClaimDoc.IBSOtherExpDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.OtherExpenses { get { return OtherExpenses; } }
        Jalterel.Core.Project.ClaimDoc.IBSPctOfLossDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.PctOfLoss { get { return PctOfLoss; } }
        Jalterel.Core.Project.ClaimDoc.IBSPhoneDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.Phone { get { return Phone; } }
        Jalterel.Core.Project.ClaimDoc.IBSPhotosDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.Photos { get { return Photos; } }
        Jalterel.Core.Project.ClaimDoc.IBSTAndEDoc Jalterel.Core.Project.ClaimDoc.IBillingSheetDoc.TAndE { get { return TAndE; } }

        /// <summary>
        /// Creates a standalone sheet under the BILLING_SHEET tag; the peer form copies from
        /// another sheet, and the parent form creates one as a child of the given document.
        /// </summary>
        public BillingSheetDoc() : base(TAG_NAME) {}

        public BillingSheetDoc([NotNull] BillingSheetDoc peer) : base(peer) {}

        public BillingSheetDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Drops every cached child wrapper so that the next getter call creates a new one; a child
        /// cache added to this class must also be cleared here, or a stale wrapper would be reused.
        /// </summary>
        protected override void DestroySubElements() {
            _tAndEDoc = null;
            _flatRateDoc = null;
            _pctOfLossDoc = null;
            _nfipFeeScheduleDoc = null;
            _adminFeeDoc = null;
            _drvTimeDoc = null;
            _addlServicesDoc = null;
            _milesDoc = null;
            _photosDoc = null;
            _phoneDoc = null;
            _otherExpDoc = null;
            _adminFeeWithFlatRate = null;
        }

        [MethodCertified]
        private static void AddAmount(bool isTaxable, double amount, ref double taxable) {
            if (isTaxable) taxable += amount;
        }

        #region Schema


        [NotNull]
        public BSAddlServicesDoc AddlServices {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return _addlServicesDoc ?? (_addlServicesDoc = new BSAddlServicesDoc(this));
            }
            set { AddlServices.Assign(value); }
        }

        [NotNull]
        public BSDrvTimeDoc DrivingTime {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return _drvTimeDoc ?? (_drvTimeDoc = new BSDrvTimeDoc(this));
            }
            set { DrivingTime.Assign(value); }
        }

        [MethodCertified]
        public double ExpensesSubtotal {
            [SchemaMethod(ExcludeFromSchema = true)]    // Computable
            get {
                // Each IsChecked call goes through the property getter, which creates the child if
                // needed, so the field read that follows is not null; reading the field before the
                // getter has run could hit a null reference.
                double exp = 0;
                // Example: miles 30 and phone 12.5 checked, photos and other expenses unchecked,
                // gives 42.5.
                if (Miles.IsChecked) exp += _milesDoc.TotalExpense;
                if (Photos.IsChecked) exp += _photosDoc.TotalExpense;
                if (Phone.IsChecked) exp += _phoneDoc.Total;
                if (OtherExpenses.IsChecked) exp += _otherExpDoc.Total;
                return exp;
            }
        }

        [MethodCertified]
        public double ExpensesTotal { [SchemaMethod(ExcludeFromSchema = true)] get { return ExpensesSubtotal + TaxOnExpenses; } }    // Computable

        [NotNull]
        public BSFlatRateDoc FlatRate {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_flatRateDoc ?? (_flatRateDoc = new BSFlatRateDoc(this)));
            }
            set { FlatRate.Assign(value); }
        }

        [NotNull]
        public XWDateTime InvoiceDateFrom {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date,
               Use = SchemaUsage.required, RequiresReview = true)]
            get {
                // Reads the invoiceFrom attribute as an XWDateTime; the setter stores it back
                // through WriteDate.
                return ReadDate(ATTR_INV_FROM);
            }
            set { WriteDate(ATTR_INV_FROM, value); }
        }

        [NotNull]
        public XWDateTime InvoiceDateTo {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date,
               Use = SchemaUsage.required, RequiresReview = true)]
            get {
                return ReadDate(ATTR_INV_TO);
            }
            set { WriteDate(ATTR_INV_TO, value); }
        }

        [NotNull]
        public BSMilesDoc Miles {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_milesDoc ?? (_milesDoc = new BSMilesDoc(this)));
            }
            set { Miles.Assign(value); }
        }

        [NotNull]
        public BSNfipFeeScheduleDoc NfipFeeSchedule {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_nfipFeeScheduleDoc ?? (_nfipFeeScheduleDoc = new BSNfipFeeScheduleDoc(this)));
            }
            set { NfipFeeSchedule.Assign(value); }
        }

        [NotNull]
        public BSOtherExpDoc OtherExpenses {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_otherExpDoc ?? (_otherExpDoc = new BSOtherExpDoc(this)));
            }
            set { OtherExpenses.Assign(value); }
        }

        [NotNull]
        public BSPctOfLossDoc PctOfLoss {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_pctOfLossDoc ?? (_pctOfLossDoc = new BSPctOfLossDoc(this)));
            }
            set { PctOfLoss.Assign(value); }
        }

        [NotNull]
        public BSAdminFeeDoc OldAdminFee {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_adminFeeDoc ?? (_adminFeeDoc = new BSAdminFeeDoc(this)));
            }
            set { OldAdminFee.Assign(value); }
        }

        [NotNull]
        public BSNewAdminFeeDoc AdminFeeWithFlatFee {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return _adminFeeWithFlatRate ?? (_adminFeeWithFlatRate = new BSNewAdminFeeDoc(this));
            }
            set { AdminFeeWithFlatFee.Assign(value); }
        }

        [NotNull]
        public BSPhoneDoc Phone {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_phoneDoc ?? (_phoneDoc = new BSPhoneDoc(this)));
            }
            set { Phone.Assign(value); }
        }

        [NotNull]
        public BSPhotosDoc Photos {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return (_photosDoc ?? (_photosDoc = new BSPhotosDoc(this)));
            }
            set { Photos.Assign(value); }
        }

        [MethodCertified]
        public double ServicesSubtotal {
            [SchemaMethod(ExcludeFromSchema = true)]    // Computable
            get {
                double serv = 0;

                // Exactly one base fee is taken, in this order of precedence: time and expense,
                // flat rate, NFIP fee schedule, and otherwise percent of loss, which is used even
                // when its own IsChecked is false. Example: with both TAndE and FlatRate checked,
                // only the TAndE total is added.
                if (TAndE.IsChecked) serv += _tAndEDoc.TotalAmount;
                else if (FlatRate.IsChecked) serv += _flatRateDoc.Fee;
                else if (NfipFeeSchedule.IsChecked) serv += NfipFeeSchedule.Fee;
                else serv += PctOfLoss.Total;

                // Driving time and additional services are added on top of the base fee, each
                // independently of the other.
                if (DrivingTime.IsChecked) serv += _drvTimeDoc.Total;
                if (AddlServices.IsChecked) serv += _addlServicesDoc.Total;
                // The admin fee contributes either its percent fee total or its flat rate fee,
                // never both, and PercentChecked picks which one.
                if (AdminFeeWithFlatFee.IsChecked) {
                    if (AdminFeeWithFlatFee.PercentChecked) {
                        serv += AdminFeeWithFlatFee.PercentFee.Total;
                    }
                    else {
                        serv += AdminFeeWithFlatFee.FlatRate.Fee;
                    }
                }
                return serv;
            }
        }

        [MethodCertified]
        public double ServicesTotal { [SchemaMethod(ExcludeFromSchema = true)] get { return ServicesSubtotal + TaxOnServices; } }    // Computable

        [NotNull]
        public BSTAndEDoc TAndE {
            [SchemaMethod(SchemaType = SchemaType.Element,
               Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
            get {
                return _tAndEDoc ?? (_tAndEDoc = new BSTAndEDoc(this));
            }
            set { TAndE.Assign(value); }
        }

        [MethodCertified]
        public double TaxAmount { [SchemaMethod(ExcludeFromSchema = true)] get { return TaxOnServices + TaxOnExpenses; } }    // Computable

        public bool TaxesChecked {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_TAX_CHECKED); }
            // Stores the tax switch; when it is false, both tax properties return 0 whatever
            // TaxesPercent holds.
            set { Write(ATTR_TAX_CHECKED, value); }
        }

        public double TaxesPercent {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_TAX_PCT); }
            set { Write(ATTR_TAX_PCT, value); }
        }

        [MethodCertified]
        public double TaxOnExpenses {
            [SchemaMethod(ExcludeFromSchema = true)]    // Computable
            get {
                // Taxable amounts come from the same checked children as ExpensesSubtotal, so a
                // checked but non-taxable item raises the subtotal without raising the tax.
                if (TaxesChecked) {
                    double taxable = 0;

                    if (Miles.IsChecked) AddAmount(_milesDoc.IsTaxable, _milesDoc.TotalExpense, ref taxable);
                    if (Photos.IsChecked) AddAmount(_photosDoc.IsTaxable, _photosDoc.TotalExpense, ref taxable);
                    if (Phone.IsChecked) AddAmount(_phoneDoc.IsTaxable, _phoneDoc.Total, ref taxable);
                    if (OtherExpenses.IsChecked) AddAmount(_otherExpDoc.IsTaxable, _otherExpDoc.Total, ref taxable);

                    // Example: taxable 200 at TaxesPercent 7.5 gives 200 * 7.5 / 100 = 15.
                    return (taxable * TaxesPercent) / 100.0;
                }
                return 0;
            }
        }

        [MethodCertified]
        public double TaxOnServices {
            [SchemaMethod(ExcludeFromSchema = true)]    // Computable
            get {
                if (TaxesChecked) {
                    double taxable = 0;

                    // Mirrors the branch order of ServicesSubtotal so that the tax base uses the
                    // same single base fee; a change to the selection in one must be made in both.
                    if (TAndE.IsChecked) AddAmount(_tAndEDoc.IsTaxable, _tAndEDoc.TotalAmount, ref taxable);
                    else if (FlatRate.IsChecked) AddAmount(_flatRateDoc.IsTaxable, _flatRateDoc.Fee, ref taxable);
                    else if (NfipFeeSchedule.IsChecked) AddAmount(_nfipFeeScheduleDoc.IsTaxable, _nfipFeeScheduleDoc.Fee, ref taxable);
                    else AddAmount(PctOfLoss.IsTaxable, PctOfLoss.Total, ref taxable);

                    if (DrivingTime.IsChecked) AddAmount(_drvTimeDoc.IsTaxable, _drvTimeDoc.Total, ref taxable);
                    if (AddlServices.IsChecked) AddAmount(_addlServicesDoc.IsTaxable, _addlServicesDoc.Total, ref taxable);

                    // The admin fee's taxability follows whichever part is selected, the percent
                    // fee or the flat rate.
                    if (AdminFeeWithFlatFee.IsChecked) {
                        if (AdminFeeWithFlatFee.PercentChecked) {
                            AddAmount(AdminFeeWithFlatFee.PercentFee.IsTaxable, 
                                      AdminFeeWithFlatFee.PercentFee.Total, ref taxable);
                        }
                        else {
                            AddAmount(AdminFeeWithFlatFee.FlatRate.IsTaxable,
                                      AdminFeeWithFlatFee.FlatRate.Fee, ref taxable);
                        }
                    }
                        
                    return (taxable * TaxesPercent) / 100.0;
                }
                return 0;
            }
        }

        public string InvoiceNum { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
                Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_INVOICE_NUM); } 
            set { Write(ATTR_INVOICE_NUM, value); }
        }

        public string Attention {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
                Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ATTN); }
            set { Write(ATTR_ATTN, value); }
        }
        

        [MethodCertified]
        public double Total {[SchemaMethod(ExcludeFromSchema = true)] get {return SysMath.Round(ServicesTotal, 2) + SysMath.Round(ExpensesTotal, 2);}}    // Computable

        public string ExplanationOfCharges { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
                Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_EXPL_CHARGES); } 
            set { Write(ATTR_EXPL_CHARGES, value); }
        }

        #endregion //Schema

        /// <summary>
        /// This node is always written under the BILLING_SHEET element name.
        /// </summary>
        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }

        #region Data

        /// <summary>
        /// Tag names are resolved once through XMLTagStrings when the class is initialized and are
        /// shared by all instances.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BILLING_SHEET");
        internal static readonly XMLTag ATTR_INV_FROM = XMLTagStrings.GetTag("invoiceFrom");
        internal static readonly XMLTag ATTR_INV_TO = XMLTagStrings.GetTag("invoiceTo");
        internal static readonly XMLTag ATTR_TAX_CHECKED = XMLTagStrings.GetTag("taxesChecked");
        internal static readonly XMLTag ATTR_TAX_PCT = XMLTagStrings.GetTag("taxesPercent");
        internal static readonly XMLTag ATTR_INVOICE_NUM = XMLTagStrings.GetTag("invoiceNum");
        internal static readonly XMLTag ATTR_ATTN = XMLTagStrings.GetTag("attn");
        internal static readonly XMLTag ATTR_EXPL_CHARGES = XMLTagStrings.GetTag("explCharges");

        /// <summary>
        /// Child caches stay null until their property getter first runs, and DestroySubElements
        /// resets them.
        /// </summary>
        private BSTAndEDoc _tAndEDoc;
        private BSFlatRateDoc _flatRateDoc;
        private BSPctOfLossDoc _pctOfLossDoc;
        private BSNfipFeeScheduleDoc _nfipFeeScheduleDoc;
        private BSAdminFeeDoc _adminFeeDoc;
        private BSDrvTimeDoc _drvTimeDoc;
        private BSAddlServicesDoc _addlServicesDoc;
        private BSMilesDoc _milesDoc;
        private BSPhotosDoc _photosDoc;
        private BSPhoneDoc _phoneDoc;
        private BSOtherExpDoc _otherExpDoc;

        /// <summary>
        /// Backs the AdminFeeWithFlatFee property.
        /// </summary>
        private BSNewAdminFeeDoc _adminFeeWithFlatRate;

        #endregion //Data
    }
}
