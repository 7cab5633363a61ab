/*
 * Groups the descriptive details and amount breakdowns of a loss under a LOSS_INFO element. Scalar
 * fields are attributes read and written through the XactDoc base. Eleven amount groups are child
 * AmountsDoc elements, created lazily on first access and cached in private fields. The setters
 * for those groups pass the incoming value to Assign on the cached child instead of replacing it,
 * and DestroySubElements drops the cache so that later getters build new wrappers. The explicit
 * ILossInfoDoc members expose the same children, and ReceivedBy is mapped between the interface
 * enum and the local enum through ReceivedByList.
 */
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;


namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// Specific info related to loss.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LossInfoDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ILossInfoDoc
    {
        /// <summary>
        /// Each explicit interface member returns the lazily created concrete child, so reading
        /// through the interface also creates the child on first access.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.ACV { get { return ACV; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.ACVClaim { get { return ACVClaim; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Advances { get { return Advances; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Depreciation { get { return Depreciation; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.EstimatedReplacementCost { get { return EstimatedReplacementCost; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Excess { get { return Excess; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Loss { get { return Loss; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.RCVClaim { get { return RCVClaim; } }
        /// <summary>
        /// Casting between the two ReceivedByEnum types converts by underlying numeric value, so
        /// both enums must keep the same number for each member. The setter then stores the
        /// database string for the local value.
        /// </summary>
        Jalterel.Core.Project.ReceivedByEnum Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.ReceivedBy { get { return (Jalterel.Core.Project.ReceivedByEnum)ReceivedBy; } set { ReceivedBy = (ReceivedByEnum)value; } }
        /// <summary>
        /// Returns the same child as the public RecoverableDepreciation property, which is created
        /// under the ATTR_RCV tag.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.RecoverableDepreciation { get { return RecoverableDepreciation; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Removal { get { return Removal; } }
        Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.ILossInfoDoc.Salvage { get { return Salvage; } }

        /// <summary>
        /// Element name passed to the default and parent constructors and returned by EleTag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LOSS_INFO");

        /// <summary>
        /// Each tag string is a name in the stored XML, so renaming one would leave data saved
        /// under the old name unread.
        /// </summary>
        internal static readonly XMLTag ATTR_DESC_LOSS_INFO =
            XMLTagStrings.GetTag("descLossInfo");

        internal static readonly XMLTag ATTR_PROBABLE_AMOUNT_LOSS =
            XMLTagStrings.GetTag("probableAmountLoss");

        internal static readonly XMLTag ATTR_POLICE_REPORTED =
            XMLTagStrings.GetTag("policeReported");

        internal static readonly XMLTag ATTR_REFERRED_BY =
            XMLTagStrings.GetTag("referredBy");

        internal static readonly XMLTag ATTR_REFERRED_BY_PHONE =
            XMLTagStrings.GetTag("referredByPhone");
        internal static readonly XMLTag ATTR_REFERRED_BY_PHONE_EXT =
            XMLTagStrings.GetTag("referredByPhoneExt");

        internal static readonly XMLTag ATTR_RECEIVED_BY =
            XMLTagStrings.GetTag("receivedBy");

        /// <summary>
        /// ALE and FRV are plain double attributes with no rounding applied on read or write.
        /// </summary>
        internal static readonly XMLTag ATTR_ALE =
            XMLTagStrings.GetTag("ale");
        internal static readonly XMLTag ATTR_FRV =
            XMLTagStrings.GetTag("frv");

        /// <summary>
        /// The upper-case tags name the child elements that hold AmountsDoc groups, not attributes.
        /// </summary>
        internal static readonly XMLTag ATTR_ACV =
            XMLTagStrings.GetTag("ACV");

        internal static readonly XMLTag ATTR_ACV_CLAIM =
            XMLTagStrings.GetTag("ACV_CLAIM");

        internal static readonly XMLTag ATTR_ADVANCES =
            XMLTagStrings.GetTag("ADVANCES");

        internal static readonly XMLTag ATTR_DEPRECIATION =
            XMLTagStrings.GetTag("DEPRECIATION");

        internal static readonly XMLTag ATTR_EST_REPL_COST =
            XMLTagStrings.GetTag("EST_REPL_COST");

        internal static readonly XMLTag ATTR_EXCESS =
            XMLTagStrings.GetTag("EXCESS");

        internal static readonly XMLTag ATTR_LOSS =
            XMLTagStrings.GetTag("LOSS");

        internal static readonly XMLTag ATTR_RCV_CLAIM =
            XMLTagStrings.GetTag("RCV_CLAIM");

        /// <summary>
        /// RCV is the tag under which the RecoverableDepreciation child is created.
        /// </summary>
        internal static readonly XMLTag ATTR_RCV =
            XMLTagStrings.GetTag("RCV");

        internal static readonly XMLTag ATTR_REMOVAL =
            XMLTagStrings.GetTag("REMOVAL");

        internal static readonly XMLTag ATTR_SALVAGE =
            XMLTagStrings.GetTag("SALVAGE");

        /// <summary>
        /// Built on the first use of ReceivedByList and kept afterwards; DestroySubElements leaves
        /// it in place because it holds only fixed mappings, not document data.
        /// </summary>
        EnumDbUIList<ReceivedByEnum> _receivedByList;

        /// <summary>
        /// Cached child wrappers. Each stays null until its property getter first runs and is reset
        /// to null by DestroySubElements.
        /// </summary>
        AmountsDoc _acvDoc;
        AmountsDoc _acvClaimDoc;
        AmountsDoc _advDoc;
        AmountsDoc _deprDoc;
        AmountsDoc _ercDoc;
        AmountsDoc _excessDoc;
        AmountsDoc _lossDoc;
        AmountsDoc _rcvClaimDoc;
        AmountsDoc _rdepDoc;
        AmountsDoc _removDoc;
        AmountsDoc _salvDoc;

        /// <summary>
        /// Constructor for a new object. This constructor does not create
        /// children. An object created with this constructor has an XML
        /// tag name of LOSS_INFO.
        /// </summary>
        public LossInfoDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor which copies the contents of the given source object.
        /// </summary>
        /// <param name="peer">Source of copy operation.</param>
        public LossInfoDoc(
            [NotNull]
            LossInfoDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor which sets the Parent and Tag. This
        /// constructor does not create children. Children will be created
        /// on demand.
        ///
        /// An object created with this constructor has an XML
        /// tag name of LOSS_INFO.
        /// </summary>
        public LossInfoDoc(
            [NotNull]
            XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Remove references to child objects, so the
        /// objects we hold may be collected.
        /// </summary>
        protected override void DestroySubElements()
        {
            // Only the cached references are cleared. The next getter call creates a new
            // AmountsDoc with this object as parent and the same tag.
            _acvDoc = null;
            _acvClaimDoc = null;
            _advDoc = null;
            _deprDoc = null;
            _ercDoc = null;
            _excessDoc = null;
            _lossDoc = null;
            _rcvClaimDoc = null;
            _rdepDoc = null;
            _removDoc = null;
            _salvDoc = null;
        }

        public EnumDbUIList<ReceivedByEnum> ReceivedByList
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Built once, and the same list then serves both the read mapping and the write
                // mapping of ReceivedBy.
                if (_receivedByList == null)
                {
                    // Unknown is passed as the fallback value. The second argument of each entry
                    // ("Phone", "Fax", "LordeVex", "Email") is the string stored in the
                    // document. Changing one of them would make previously saved values map
                    // differently on read.
                    _receivedByList = new EnumDbUIList<ReceivedByEnum>(ReceivedByEnum.Unknown, new EnumDbUI<ReceivedByEnum>(
                            ReceivedByEnum.Phone, "Phone", RS.RCD_PHONE), new EnumDbUI<ReceivedByEnum>(
                            ReceivedByEnum.Fax, "Fax", RS.RCD_FAX), new EnumDbUI<ReceivedByEnum>(
                            ReceivedByEnum.LordeVex, "LordeVex", RS.RCD_XAN), new EnumDbUI<ReceivedByEnum>(
                            ReceivedByEnum.Email, "Email", RS.RCD_EMAIL));
                }

                return _receivedByList;
            }
        }

        [NotNull]
        public AmountsDoc ACV
        {
            // Declared in the schema as an element that occurs once, unlike the attribute-backed
            // scalars.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // Creating the child on demand means that an object built without children still
                // returns a non-null ACV, which keeps the NotNull contract.
                if (_acvDoc == null)
                {
                    // The child takes this object as its parent and ATTR_ACV as its element tag.
                    _acvDoc = new AmountsDoc(this, ATTR_ACV);
                }

                return _acvDoc;
            }

            // The setter goes through the getter, so it first creates the child if needed and then
            // hands value to Assign. The cached reference is never swapped for value itself.
            set { ACV.Assign(value); }
        }

        [NotNull]
        public AmountsDoc ACVClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview = true)]
            get
            {
                if (_acvClaimDoc == null)
                {
                    // Tagged ACV_CLAIM, so this is a separate child from ACV even though both
                    // describe actual cash value.
                    _acvClaimDoc = new AmountsDoc(this, ATTR_ACV_CLAIM);
                }

                return _acvClaimDoc;
            }

            set { ACVClaim.Assign(value); }
        }

        [NotNull]
        public AmountsDoc Advances
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview = true)]
            get
            {
                if (_advDoc == null)
                {
                    // Same lazy pattern as ACV, tagged ADVANCES.
                    _advDoc = new AmountsDoc(this, ATTR_ADVANCES);
                }

                return _advDoc;
            }

            set { Advances.Assign(value); }
        }

        public double ALE
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_ALE); }
            set { Write(ATTR_ALE, value); }
        }

        [NotNull]
        public AmountsDoc Depreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview = true)]
            get
            {
                if (_deprDoc == null)
                {
                    _deprDoc = new AmountsDoc(this, ATTR_DEPRECIATION);
                }

                return _deprDoc;
            }

            // As with the other groups, assignment goes into the existing Depreciation child
            // rather than replacing it.
            set { Depreciation.Assign(value); }
        }

        [NotNull]
        public string DescLossInfo
        {
            // Carries Recurrance.One and no optional Use setting, unlike the other string
            // attributes in this class.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Recurrance=Recurrance.One, RequiresReview=true)]
            get { return ReadEditorText(ATTR_DESC_LOSS_INFO); }
            // The only property here that uses ReadEditorText and WriteEditorText rather than
            // ReadString and Write.
            set { WriteEditorText(ATTR_DESC_LOSS_INFO, value); }
        }

        [NotNull]
        public AmountsDoc EstimatedReplacementCost
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_ercDoc == null)
                {
                    _ercDoc = new AmountsDoc(this, ATTR_EST_REPL_COST);
                }

                return _ercDoc;
            }

            set { EstimatedReplacementCost.Assign(value); }
        }

        [NotNull]
        public AmountsDoc Excess
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_excessDoc == null)
                {
                    _excessDoc = new AmountsDoc(this, ATTR_EXCESS);
                }

                return _excessDoc;
            }

            set { Excess.Assign(value); }
        }

        public double FRV
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_FRV); }
            set { Write(ATTR_FRV, value); }
        }

        [NotNull]
        public AmountsDoc Loss
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_lossDoc == null)
                {
                    _lossDoc = new AmountsDoc(this, ATTR_LOSS);
                }

                return _lossDoc;
            }

            set { Loss.Assign(value); }
        }

        [NotNull]
        public string PoliceReported
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_POLICE_REPORTED); }
            // Police reporting is kept as free text, not as a boolean flag.
            set { Write(ATTR_POLICE_REPORTED, value); }
        }

        public double ProbableAmountLoss
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_double)]
            get { return ReadDouble(ATTR_PROBABLE_AMOUNT_LOSS); }
            // The probable amount is stored as given, without rounding.
            set { Write(ATTR_PROBABLE_AMOUNT_LOSS, value); }
        }

        [NotNull]
        public AmountsDoc RCVClaim
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_rcvClaimDoc == null)
                {
                    _rcvClaimDoc = new AmountsDoc(this, ATTR_RCV_CLAIM);
                }

                return _rcvClaimDoc;
            }

            set { RCVClaim.Assign(value); }
        }

        public ReceivedByEnum ReceivedBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                TypeOfData = TypeOfData.type_enumeration, RequiresReview=true)]
            get { return ReceivedByList.GetEnumValue(ReadString(ATTR_RECEIVED_BY)); }
            // Both read and write go through ReceivedByList, so the attribute holds the list's
            // database strings such as "Phone" rather than the enum's numeric value.
            set { Write(ATTR_RECEIVED_BY, ReceivedByList.GetDbValue(value)); }
        }

        [NotNull]
        public AmountsDoc RecoverableDepreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                // Created under ATTR_RCV, so recoverable depreciation is saved as the RCV child
                // element; code reading it directly must use that tag.
                if (_rdepDoc == null) _rdepDoc = new AmountsDoc(this, ATTR_RCV);
                return _rdepDoc;
            }

            set { RecoverableDepreciation.Assign(value); }
        }

        [NotNull]
        public string ReferredBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_REFERRED_BY); }
            set { Write(ATTR_REFERRED_BY, value); }
        }

        [NotNull]
        public string ReferredByPhone
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_REFERRED_BY_PHONE); }
            set { Write(ATTR_REFERRED_BY_PHONE, value); }
        }

        [NotNull]
        public string ReferredByPhoneExt
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional,
                RequiresReview = true, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_REFERRED_BY_PHONE_EXT); }
            set { Write(ATTR_REFERRED_BY_PHONE_EXT, value); }
        }
        /// <summary>
        /// Removal and Salvage follow the same lazy-child and Assign pattern as ACV, under the
        /// REMOVAL and SALVAGE tags.
        /// </summary>
        [NotNull]
        public AmountsDoc Removal
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_removDoc == null)
                {
                    _removDoc = new AmountsDoc(this, ATTR_REMOVAL);
                }

                return _removDoc;
            }

            set { Removal.Assign(value); }
        }

        [NotNull]
        public AmountsDoc Salvage
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance=Recurrance.One, RequiresReview=true)]
            get
            {
                if (_salvDoc == null)
                {
                    _salvDoc = new AmountsDoc(this, ATTR_SALVAGE);
                }

                return _salvDoc;
            }

            set { Salvage.Assign(value); }
        }

        protected override XMLTag EleTag
        {
            // The override returns TAG_NAME in every case, whichever constructor built the object.
            get { return TAG_NAME; }
        }
    }
}
