/*
 * Stores one accounting company's settings as attributes on its own element, with enums kept as
 * integers and an accounts child that is built lazily. Each property reads or writes its own tag
 * through the base Read/Write helpers, so the properties are independent. Nothing is cached except
 * the accounts wrapper, which DestroySubElements drops.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class QBCompanyDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QBCompany");
        private static readonly XMLTag COMPANY_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag COMPANY_FILE = XMLTagStrings.GetTag("qbFile");
        private static readonly XMLTag COMPANY_DETAIL = XMLTagStrings.GetTag("qbDetail");
        private static readonly XMLTag COMPANY_TRANSFER_BY = XMLTagStrings.GetTag("qbTransferBy");
        private static readonly XMLTag COMPANY_USE_SALES_TAX = XMLTagStrings.GetTag("qbUseSTax");
        private static readonly XMLTag COMPANY_TAXABLE_CODE = XMLTagStrings.GetTag("qbTaxable");
        private static readonly XMLTag COMPANY_NON_TAXABLE_CODE = XMLTagStrings.GetTag("qbNonTaxable");

        public QBCompanyDoc() : base(TAG_NAME) { }

        public QBCompanyDoc(QBCompanyDoc peer) : base(peer) { }

        public void Assign(QBCompanyDoc peer) { base.Assign(peer); }

        /// <summary>
        /// Dropping the cached wrapper makes the next QBAccounts read build a fresh one with this
        /// element as parent.
        /// </summary>
        protected override void DestroySubElements() { _qBAccountsDoc = null; }

        /// <summary>
        /// Name doubles as the key, so two entries with the same Name share a key.
        /// </summary>
        public override string GetKey() { return Name; }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Built on first access by QBAccounts and cleared by DestroySubElements; null means it has
        /// not been created yet.
        /// </summary>
        QBAccountsDoc _qBAccountsDoc;		// accounting accounts

        /// <summary>
        /// Persisted as the member's integer value, so PROJECT is 0, CATEGORY 1 and PHASE 2.
        /// Reordering or inserting members changes how saved values read back.
        /// </summary>
        public enum DetailLevelEnum
        { PROJECT, CATEGORY, PHASE }

        /// <summary>
        /// Also stored as an integer: ACCOUNT is 0 and ITEM is 1.
        /// </summary>
        public enum TransferByEnum
        { ACCOUNT, ITEM }

        // properties
        public QBAccountsDoc QBAccounts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Created with this object as parent, so the accounts element lives under this
                // company's element.
                if (_qBAccountsDoc == null)
                    _qBAccountsDoc = new QBAccountsDoc(this);
                return _qBAccountsDoc;
            }
            // Copies the given accounts into the existing child through Assign instead of swapping
            // the reference. Reading QBAccounts first makes the getter create the child if it does
            // not exist yet.
            set { QBAccounts.Assign(value); }
        }

        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(COMPANY_NAME); }
            set { Write(COMPANY_NAME, value); }
        }

        public string QBFilePath
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(COMPANY_FILE); }
            set { Write(COMPANY_FILE, value); }
        }

        public DetailLevelEnum DetailLevel
        {
            // The stored integer is cast back without a range check, so a value outside the enum
            // yields an unnamed DetailLevelEnum.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (DetailLevelEnum)ReadInt(Ixrerio.Data.ProjDoc.QBCompanyDoc.COMPANY_DETAIL); }
            set { Write(Ixrerio.Data.ProjDoc.QBCompanyDoc.COMPANY_DETAIL, (int)value); }
        }

        public TransferByEnum TransferBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (TransferByEnum)ReadInt(Ixrerio.Data.ProjDoc.QBCompanyDoc.COMPANY_TRANSFER_BY); }
            set { Write(Ixrerio.Data.ProjDoc.QBCompanyDoc.COMPANY_TRANSFER_BY, (int)value); }
        }

        public bool UseSalesTax
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(COMPANY_USE_SALES_TAX); }
            set { Write(COMPANY_USE_SALES_TAX, value); }
        }

        public string TaxableCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(COMPANY_TAXABLE_CODE); }
            set { Write(COMPANY_TAXABLE_CODE, value); }
        }

        public string NonTaxableCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(COMPANY_NON_TAXABLE_CODE); }
            set { Write(COMPANY_NON_TAXABLE_CODE, value); }
        }
    }
}
