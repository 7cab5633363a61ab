using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
    /// <summary>
    /// Replacement-cost report element. The class has no instance fields: every public property is
    /// a typed view onto one attribute of the REPLACEMENT_COST_RPT element, so all state lives in
    /// whatever the XactDoc base keeps for the element.
    /// </summary>
    public class ReplacementCostRptDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IReplacementCostRptDoc
    {
        /// <summary>
        /// Plain numeric casts in both directions between the interface enum and the local
        /// FiledUnitsEnum, so each member must share its underlying value across the two enums. A
        /// mismatch would map to another member or an undefined value without any error.
        /// </summary>
        Jalterel.Core.Project.FiledUnitsEnum Jalterel.Core.Project.ClaimDoc.IReplacementCostRptDoc.FiledUnits { get { return (Jalterel.Core.Project.FiledUnitsEnum)FiledUnits; } set { FiledUnits = (FiledUnitsEnum)value; } }

        /// <summary>
        /// Passed to the parameterless and parent constructors and returned by EleTag, so every
        /// instance of this class serializes under the same element name.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPLACEMENT_COST_RPT");

        // attributes
        internal static readonly XMLTag ATTR_DAYS = XMLTagStrings.GetTag("days");
        /// <summary>
        /// The remaining tags name attributes of this element, and the property names often differ
        /// from them, for example FullRepair is stored under fullRepair and PropertyType under
        /// propType. Searches in stored XML must use the tag strings.
        /// </summary>
        internal static readonly XMLTag ATTR_HIDE_FORM_NUM = XMLTagStrings.GetTag("hideFormNumber");
        internal static readonly XMLTag ATTR_REPAIR = XMLTagStrings.GetTag("fullRepair");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("propType");
        internal static readonly XMLTag ATTR_AGENT_NAME = XMLTagStrings.GetTag("agentName");
        internal static readonly XMLTag ATTR_OLD_AGENT_STREET = XMLTagStrings.GetTag("oldAgentStreet");
        internal static readonly XMLTag ATTR_OLD_AGENT_CSZ = XMLTagStrings.GetTag("oldAgentCSZ");
        internal static readonly XMLTag ATTR_AGENT_STREET = XMLTagStrings.GetTag("agentStreet");
        internal static readonly XMLTag ATTR_AGENT_CSZ = XMLTagStrings.GetTag("agentCSZ");
        /// <summary>
        /// This tag and the three include/additional tags further down carry no access modifier, so
        /// they are private. Other classes in the assembly can reach these attributes only through
        /// the properties.
        /// </summary>
        static readonly XMLTag ATTR_FILED_UNITS = XMLTagStrings.GetTag("filedUnits");
        internal static readonly XMLTag ATTR_DEDUCTIBLES = XMLTagStrings.GetTag("deductibles");
        internal static readonly XMLTag ATTR_DISCLAIMER = XMLTagStrings.GetTag("disclaimer");
        static readonly XMLTag ATTR_INCLUDE_OTHER_STRUCT = XMLTagStrings.GetTag("includeOtherStructures");
        static readonly XMLTag ATTR_ADDL_AMT_INS = XMLTagStrings.GetTag("addlAmtIns");
        static readonly XMLTag ATTR_INCLUDE_CONTENTS = XMLTagStrings.GetTag("includeContents");

        /// <summary>
        /// Reports the element tag for this document type, the same TAG_NAME used at construction.
        /// </summary>
        protected override XMLTag EleTag {
            get {
                return TAG_NAME;
            }
        }

        // constructors
        public ReplacementCostRptDoc() : base(TAG_NAME) { }
        /// <summary>
        /// Copy constructor; all copying is left to the base peer constructor and nothing is
        /// written here.
        /// </summary>
        public ReplacementCostRptDoc(ReplacementCostRptDoc peer) : base(peer) { }
        /// <summary>
        /// Builds the element under the given parent document with this class's tag.
        /// </summary>
        public ReplacementCostRptDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Integer attribute "days"; like the other properties here, the schema attribute marks it
        /// optional and flags it for review.
        /// </summary>
        public int DaysToFile
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadInt(ATTR_DAYS);
            }
            set {
                Write(ATTR_DAYS, value);
            }
        }

        public FiledUnitsEnum FiledUnits {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Builds a new CombinedRCV_POL on every get and every set only to reach its
                // FiledUnitsList. That list maps the stored string to the enum and back, so the
                // attribute holds the list's database string form, not the enum's number.
                return (new CombinedRCV_POL()).FiledUnitsList.GetEnumValue(ReadString(ATTR_FILED_UNITS));
            }
            set {
                Write(ATTR_FILED_UNITS, (new CombinedRCV_POL()).FiledUnitsList.GetDbValue(value));
            }
        }

        /// <summary>
        /// Double attribute fullRepair.
        /// </summary>
        public double FullRepair
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_REPAIR);
            }
            set {
                Write(ATTR_REPAIR, value);
            }
        }

        /// <summary>
        /// Double attribute deductibles, written as given with no rounding or range check in this
        /// class.
        /// </summary>
        public double Deductibles
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_DEDUCTIBLES);
            }
            set {
                Write(ATTR_DEDUCTIBLES, value);
            }
        }

        /// <summary>
        /// Free-text property type stored under propType.
        /// </summary>
        public string PropertyType
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_TYPE);
            }
            set {
                Write(ATTR_TYPE, value);
            }
        }

        /// <summary>
        /// The agent's name, followed by two address pairs (current and old). Each pair is a street
        /// plus a combined CSZ string in separate attributes, and writing one pair leaves the other
        /// pair untouched.
        /// </summary>
        public string AgentName
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_AGENT_NAME);
            }
            set {
                Write(ATTR_AGENT_NAME, value);
            }
        }

        public string AgentStreet
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_AGENT_STREET);
            }
            set {
                Write(ATTR_AGENT_STREET, value);
            }
        }

        public string AgentCSZ
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_AGENT_CSZ);
            }
            set {
                Write(ATTR_AGENT_CSZ, value);
            }
        }

        /// <summary>
        /// Old agent address pair, independent of AgentStreet/AgentCSZ above; nothing here copies
        /// the current address into these when it changes.
        /// </summary>
        public string OldAgentStreet
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_OLD_AGENT_STREET);
            }
            set {
                Write(ATTR_OLD_AGENT_STREET, value);
            }
        }

        public string OldAgentCSZ
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_OLD_AGENT_CSZ);
            }
            set {
                Write(ATTR_OLD_AGENT_CSZ, value);
            }
        }

        /// <summary>
        /// Disclaimer text kept as a plain string attribute.
        /// </summary>
        public string Disclaimer
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_DISCLAIMER);
            }
            set {
                Write(ATTR_DISCLAIMER, value);
            }
        }

        /// <summary>
        /// This and the next two flags are declared type_xbool in the schema and, unlike the other
        /// properties of the class, carry a Documentation entry instead of RequiresReview.
        /// </summary>
        public bool IncludeOtherStructures
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                                   Use = SchemaUsage.optional, Documentation = "ADDED:1-3-12 devuser 115073")]
            get {
                return ReadBool(ATTR_INCLUDE_OTHER_STRUCT);
            }
            set {
                Write(ATTR_INCLUDE_OTHER_STRUCT, value);
            }
        }

        /// <summary>
        /// Boolean flag under addlAmtIns, read with ReadBool and written as a bool.
        /// </summary>
        public bool AddlAmountInsurance
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                                   Use = SchemaUsage.optional, Documentation = "ADDED:1-3-12 devuser 115073")]
            get {
                return ReadBool(ATTR_ADDL_AMT_INS);
            }
            set {
                Write(ATTR_ADDL_AMT_INS, value);
            }
        }    

        /// <summary>
        /// Boolean flag under includeContents; same read/write pairing as the two flags above.
        /// </summary>
        public bool IncludeContents
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                                   Use = SchemaUsage.optional, Documentation = "ADDED:1-3-12 devuser 115073")]
            get {
                return ReadBool(ATTR_INCLUDE_CONTENTS);
            }
            set {
                Write(ATTR_INCLUDE_CONTENTS, value);
            }
        } 
    }

    /// <summary>
    /// Service history element: scalar attributes, one child RESERVE element exposed through a
    /// lazily built AmountsExDoc, and a cached status list that translates between stored strings
    /// and ServiceHistoryStatusEnum.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ServiceHistoryDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc
    {
        /// <summary>
        /// For the interface, a null or empty XWDateTime reads as null, and setting null stores a
        /// default XWDateTime. Any other value is wrapped with SaveFormat.DateTime before going
        /// through the public DateReported setter.
        /// </summary>
        System.DateTime? Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc.DateReported { get { return XWDateTime.IsNullOrEmpty(DateReported) ? (System.DateTime?)null : DateReported.DateTime; } set { DateReported = value.HasValue ? new XWDateTime(value.Value, SaveFormat.DateTime) : new XWDateTime(); } }
        /// <summary>
        /// Same null/empty mapping as DateReported. The interface setter wraps the value with
        /// SaveFormat.DateTime, and the public setter then stores it through WriteTime.
        /// </summary>
        System.DateTime? Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc.TimeReported { get { return XWDateTime.IsNullOrEmpty(TimeReported) ? (System.DateTime?)null : TimeReported.DateTime; } set { TimeReported = value.HasValue ? new XWDateTime(value.Value, SaveFormat.DateTime) : new XWDateTime(); } }

        /// <summary>
        /// Returns the same cached AmountsExDoc as the public Reserve property, so reading it
        /// through the interface also creates the wrapper if none exists yet.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IAmountsExDoc Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc.Reserve { get { return Reserve; } }
        /// <summary>
        /// Numeric enum casts, so the interface enum and the local ServiceHistoryStatusEnum must
        /// keep the same underlying values for each status.
        /// </summary>
        Jalterel.Core.Project.ServiceHistoryStatusEnum Jalterel.Core.Project.ClaimDoc.IServiceHistoryDoc.Status { get { return (Jalterel.Core.Project.ServiceHistoryStatusEnum)Status; } set { Status = (ServiceHistoryStatusEnum)value; } }

        /// <summary>
        /// Element tag shared by the parameterless and parent constructors and by EleTag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SERVICE_HISTORY");

        // attribute names
        internal static readonly XMLTag ATTR_ACVLOSS = XMLTagStrings.GetTag("acvLoss");
        /// <summary>
        /// Attribute tags for the scalar properties; dateReported and timeReported are two separate
        /// attributes even though both are exposed as XWDateTime.
        /// </summary>
        internal static readonly XMLTag ATTR_RCVLOSS = XMLTagStrings.GetTag("rcvLoss");
        internal static readonly XMLTag ATTR_REPORT = XMLTagStrings.GetTag("dateReported");
        internal static readonly XMLTag ATTR_REPORT_TIME = XMLTagStrings.GetTag("timeReported");
        internal static readonly XMLTag ATTR_STATUS = XMLTagStrings.GetTag("status");
        internal static readonly XMLTag ATTR_SUPP = XMLTagStrings.GetTag("suppClaim");
        internal static readonly XMLTag ATTR_TAX_ID = XMLTagStrings.GetTag("taxID");
        internal static readonly XMLTag ATTR_VISITED_BEFORE = XMLTagStrings.GetTag("visitedBefore");

        /// <summary>
        /// Built on the first read of ServiceHistoryStatusList and then reused for the life of the
        /// instance.
        /// </summary>
        private EnumDbUIList<ServiceHistoryStatusEnum> _serviceHistoryStatusList;

        /// <summary>
        /// Despite the ATTR_ prefix, this tag names a child element. It is passed to AmountsExDoc
        /// as that child's tag, and the Reserve property is declared SchemaType.Element with
        /// zero-to-one recurrence.
        /// </summary>
        internal static readonly XMLTag ATTR_RESERVE = XMLTagStrings.GetTag("RESERVE");
        /// <summary>
        /// Cached Reserve wrapper. It is null until first access and reset to null by
        /// DestroySubElements, after which the next access builds a fresh wrapper.
        /// </summary>
        private AmountsExDoc _reserveDoc;

        /// <summary>
        /// Double attribute acvLoss.
        /// </summary>
        public double ACVLoss
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_ACVLOSS);
            }
            set {
                Write(ATTR_ACVLOSS, value);
            }
        }

        [NotNull]
        public XWDateTime DateReported
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Read through ReadDateTime but written through WriteEmptyIsSig, a different
                // pairing from TimeReported's ReadTime/WriteTime. A change to how this value is
                // stored must keep both helpers in step.
                return ReadDateTime(ATTR_REPORT);
            }
            set {
                // An empty XWDateTime, which the interface setter produces for null, is still
                // passed to this helper rather than being skipped.
                WriteEmptyIsSig(ATTR_REPORT, value);
            }
        }

        [NotNull]
        public XWDateTime TimeReported
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Declared type_date in the schema even though the value is read and written with
                // the time helpers.
                return ReadTime(ATTR_REPORT_TIME);
            }
            set {
                WriteTime(ATTR_REPORT_TIME, value);
            }
        }

        public double RCVLoss
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Double attribute rcvLoss.
                return ReadDouble(ATTR_RCVLOSS);
            }
            set {
                Write(ATTR_RCVLOSS, value);
            }
        }

        [NotNull]
        public AmountsExDoc Reserve
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get {
                // First access builds the wrapper with this document as parent and RESERVE as its
                // tag. Later accesses return the same object until DestroySubElements clears the
                // cache.
                if (_reserveDoc == null)
                    _reserveDoc = new AmountsExDoc(this, ATTR_RESERVE);
                return _reserveDoc;
            }
            set {
                // The setter does not replace the cached object. It gets Reserve (building it
                // first if needed) and calls Assign with the given value, so a reference handed
                // out earlier remains the live reserve.
                Reserve.Assign(value);
            }
        }

        public ServiceHistoryStatusEnum Status
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Reads the stored string and maps it to the enum through
                // ServiceHistoryStatusList. The setter does the reverse: setting Inspected writes
                // the string paired with Inspected in that list, "Inspected".
                return ServiceHistoryStatusList.GetEnumValue(ReadString(ATTR_STATUS));
            }
            set {
                Write(ATTR_STATUS, ServiceHistoryStatusList.GetDbValue(value));
            }
        }

        public double SupplementalClaim
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Double attribute suppClaim.
                return ReadDouble(ATTR_SUPP);
            }
            set {
                Write(ATTR_SUPP, value);
            }
        }

        [NotNull]
        public string TaxID
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // String attribute taxID; the property is marked NotNull.
                return ReadString(ATTR_TAX_ID);
            }
            set {
                Write(ATTR_TAX_ID, value);
            }
        }

        /// <summary>
        /// Reports SERVICE_HISTORY as this element's tag.
        /// </summary>
        protected override XMLTag EleTag
        {
            get {
                return TAG_NAME;
            }
        }

        public bool VisitedBefore
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                   Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Boolean attribute visitedBefore.
                return ReadBool(ATTR_VISITED_BEFORE);
            }
            set {
                Write(ATTR_VISITED_BEFORE, value);
            }
        }     

        /// <summary>
        /// Drops only the cached Reserve wrapper. The status list stays cached because it holds
        /// lookup data, not document content.
        /// </summary>
        protected override void DestroySubElements()
        {
            _reserveDoc = null;
        }

        /// <summary>
        /// Initialize a new instance of the ServiceHistoryDoc class.
        /// </summary>
        public ServiceHistoryDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Initializes a new instance of the ServiceHistoryDoc class.
        /// </summary>
        public ServiceHistoryDoc([NotNull] ServiceHistoryDoc peer) : base(peer) { }

        /// <summary>
        /// Initializes a new instance of the ServiceHistoryDoc class.
        /// </summary>
        public ServiceHistoryDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }        

        /// <summary>
        /// ExcludeFromSchema keeps this helper out of the generated schema while it stays public
        /// for callers that need the list itself.
        /// </summary>
        public EnumDbUIList<ServiceHistoryStatusEnum> ServiceHistoryStatusList
        {
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
            get {
                if (_serviceHistoryStatusList == null) {

                    // The first argument is default(ServiceHistoryStatusEnum). Each of the four
                    // entries pairs a status with its stored string and an RS resource text, and
                    // the status getter and setter translate through this list in both directions.
                    _serviceHistoryStatusList =
                        new EnumDbUIList<ServiceHistoryStatusEnum>(
                            default(ServiceHistoryStatusEnum),
                            new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Scheduled, @"Scheduled", RS.CLMDOC_SCHED),
                            new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Inspected, @"Inspected", RS.CLMDOC_INSPECTED),
                            new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Closed, @"Closed", RS.CLMDOC_CLOSED),
                            new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Paid, @"Paid", RS.CLMDOC_PAID)
                        );
                }

                // Returns the cached list, so every caller of this instance shares one list
                // object.
                return _serviceHistoryStatusList;
            }
        }
    }

    /// <summary>
    /// One line of a statement of loss. Every value, including Value, Loss and Claim, is kept as a
    /// string, so the class does no numeric conversion or arithmetic and any formatting happens
    /// before the value is stored.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SOLItemDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.ISOLItemDoc
    {        
        /// <summary>
        /// Attribute tags for the item's text fields and its two flags.
        /// </summary>
        internal static readonly XMLTag ATTR_RC_DETAIL = XMLTagStrings.GetTag("rcDetail");
        internal static readonly XMLTag ATTR_ACV_DETAIL = XMLTagStrings.GetTag("acvDetail");
        internal static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
        internal static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag("loss");
        internal static readonly XMLTag ATTR_CLAIM = XMLTagStrings.GetTag("claim");
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_BOLD = XMLTagStrings.GetTag("bold");
        internal static readonly XMLTag ATTR_POLICY_LIMIT = XMLTagStrings.GetTag("policyLimit");

        /// <summary>
        /// TAG_NAME is passed to the base constructor, while EleTag returns the instance field
        /// _tag; both hold the tag fetched from SOL_ITEM_DOC.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SOL_ITEM_DOC");
        /// <summary>
        /// C# runs field initializers before the base constructor, so _tag already has a value if
        /// the base reads EleTag while the object is being constructed.
        /// </summary>
        readonly XMLTag _tag = XMLTagStrings.GetTag("SOL_ITEM_DOC");


        /// <summary>
        /// String attribute rcDetail.
        /// </summary>
        public string RCDetail
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_RC_DETAIL);
            }
            set {
                Write(ATTR_RC_DETAIL, value);
            }
        }

        /// <summary>
        /// String attribute acvDetail.
        /// </summary>
        public string ACVDetail
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_ACV_DETAIL);
            }
            set {
                Write(ATTR_ACV_DETAIL, value);
            }
        }

        /// <summary>
        /// Stored as a string under value, not as a double like the amounts in the other classes.
        /// </summary>
        public string Value
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_VALUE);
            }
            set {
                Write(ATTR_VALUE, value);
            }
        }

        public string Loss
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_LOSS);
            }
            set {
                Write(ATTR_LOSS, value);
            }
        }

        public string Claim
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_CLAIM);
            }
            set {
                Write(ATTR_CLAIM, value);
            }
        }

        public string Description
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_DESC);
            }
            set {
                Write(ATTR_DESC, value);
            }
        }

        /// <summary>
        /// Boolean attribute bold, read with ReadBool.
        /// </summary>
        public bool Bold
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadBool(ATTR_BOLD);
            }
            set {
                Write(ATTR_BOLD, value);
            }
        }

        /// <summary>
        /// Boolean attribute policyLimit; the schema attribute marks it optional and flags it for
        /// review.
        /// </summary>
        public bool PolicyLimit
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                   Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadBool(ATTR_POLICY_LIMIT);
            }
            set {
                Write(ATTR_POLICY_LIMIT, value);
            }
        }


        /// <summary>
        /// Returns the per-instance _tag rather than the static TAG_NAME.
        /// </summary>
        protected override XMLTag EleTag
        {
            get {
                return _tag;
            }
        }

        /// <summary>
        /// Initialize a new instance of the SOLItemDoc class.
        /// </summary>
        public SOLItemDoc()
            : base(TAG_NAME)
        {
            _tag = TAG_NAME;
        }
    }

    /// <summary>
    /// Container element whose children are SOLItemDoc entries through the XactDocContainer base,
    /// plus three attributes of its own.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class StatementOfLossDoc : XactDocContainer<SOLItemDoc>, Jalterel.Core.Project.ClaimDoc.IStatementOfLossDoc // -> SOLItemDoc
    {
        /// <summary>
        /// Each read of Items builds a new XactDocList over this container, typed to the interface.
        /// CreateItem returns a SOLItemDoc made with the parameterless constructor, so no parent is
        /// passed to it there.
        /// </summary>
        System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.ISOLItemDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.ISOLItemDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.ISOLItemDoc, SOLItemDoc>(this); } }
        Jalterel.Core.Project.ClaimDoc.ISOLItemDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.ISOLItemDoc>.CreateItem() { return new SOLItemDoc(); }

        /// <summary>
        /// Plays the role that TAG_NAME plays in the other classes: it is passed to the base
        /// constructor and returned by EleTag.
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("STATEMENT_OF_LOSS");

        /// <summary>
        /// CoverageLabel is stored under covName, so the property and attribute names differ.
        /// </summary>
        static readonly XMLTag ATTR_COVERAGE_NAME = XMLTagStrings.GetTag("covName");
        static readonly XMLTag ATTR_COINS_LABEL = XMLTagStrings.GetTag("coinsLabel");
        static readonly XMLTag ATTR_VALID_COVERAGE = XMLTagStrings.GetTag("validCoverage");

        protected override XMLTag EleTag
        {
            get {
                return TAG_ID;
            }
        }

        /// <summary>
        /// String attribute covName.
        /// </summary>
        public string CoverageLabel
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_COVERAGE_NAME);
            }
            set {
                Write(ATTR_COVERAGE_NAME, value);
            }
        }

        /// <summary>
        /// String attribute coinsLabel.
        /// </summary>
        public string CoinsLabel
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_COINS_LABEL);
            }
            set {
                Write(ATTR_COINS_LABEL, value);
            }
        }

        /// <summary>
        /// Boolean attribute validCoverage.
        /// </summary>
        public bool ValidCoverage
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                   Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadBool(ATTR_VALID_COVERAGE);
            }
            set {
                Write(ATTR_VALID_COVERAGE, value);
            }
        }
       
        /// <summary>
        /// Initialize a new instance of the StatementOfLossDoc class.
        /// </summary>
        public StatementOfLossDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {         
        }        
    }

    /// <summary>
    /// Coverage element holding ACV/RCV amounts, application flags, coinsurance and prior payment.
    /// Its type attribute is written in every constructor, and the property exposes it read-only.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SOLCoverageDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ISOLCoverageDoc
    {
        /// <summary>
        /// The same COVERAGE tag string that SOLCoverageDDoc uses, so the element name alone does
        /// not tell the two classes apart in stored XML.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE");
        internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
        internal static readonly XMLTag ATTR_APPLYACV = XMLTagStrings.GetTag("applyToACV");
        internal static readonly XMLTag ATTR_APPLYRCV = XMLTagStrings.GetTag("applyToRCV");
        internal static readonly XMLTag ATTR_COINSUR = XMLTagStrings.GetTag("coinsurance");
        internal static readonly XMLTag ATTR_PRIORPMT = XMLTagStrings.GetTag("priorPmt");
        internal static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("rcv");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        /// <summary>
        /// Double attribute acv.
        /// </summary>
        public double ACV
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                   Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_ACV);
            }
            set {
                Write(ATTR_ACV, value);
            }
        }

        /// <summary>
        /// Boolean attribute applyToACV.
        /// </summary>
        public bool ApplyToACV
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadBool(ATTR_APPLYACV);
            }
            set {
                Write(ATTR_APPLYACV, value);
            }
        }

        /// <summary>
        /// Boolean attribute applyToRCV.
        /// </summary>
        public bool ApplyToRCV
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadBool(ATTR_APPLYRCV);
            }
            set {
                Write(ATTR_APPLYRCV, value);
            }
        }

        /// <summary>
        /// Coinsurance is read and written as an integer attribute, unlike the double amounts
        /// around it.
        /// </summary>
        public int Coinsurance
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadInt(ATTR_COINSUR);
            }
            set {
                Write(ATTR_COINSUR, value);
            }
        }

        /// <summary>
        /// Double attribute priorPmt, the same attribute name that SOLCoverageDDoc uses.
        /// </summary>
        public double PriorPayment
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_PRIORPMT);
            }
            set {
                Write(ATTR_PRIORPMT, value);
            }
        }

        /// <summary>
        /// Double attribute rcv.
        /// </summary>
        public double RCV
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_RCV);
            }
            set {
                Write(ATTR_RCV, value);
            }
        }

        /// <summary>
        /// No setter, so after construction the type can change only through Write calls inside the
        /// class.
        /// </summary>
        public string Type
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_TYPE);
            }
        }

        /// <summary>
        /// ExcludeFromSchema keeps this override out of the generated schema.
        /// </summary>
        protected override XMLTag EleTag
        {
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
            get {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDoc class.
        /// </summary>
        public SOLCoverageDoc(string type) : base(TAG_NAME)
        {
            // Stores the given type string directly; a null or empty string is passed to Write
            // unchanged.
            Write(ATTR_TYPE, type);
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDoc class.
        /// </summary>
        public SOLCoverageDoc([NotNull] SOLCoverageDoc peer) : base(peer)
        {
            // Copies the type by reading peer.Type and writing it after the base peer constructor
            // has run.
            Write(ATTR_TYPE, peer.Type);
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDoc class.
        /// </summary>
        public SOLCoverageDoc([NotNull] XactDoc parent, string type) : base(parent, TAG_NAME)
        {
            // Builds the element under the given parent, then writes the type as the other
            // constructors do.
            Write(ATTR_TYPE, type);
        }
    }

    /// <summary>
    /// A reduced coverage element: same COVERAGE tag and the same priorPmt/type attribute names as
    /// SOLCoverageDoc, but only prior payment and type are exposed.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SOLCoverageDDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ISOLCoverageDDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE");        
        internal static readonly XMLTag ATTR_PRIORPMT = XMLTagStrings.GetTag("priorPmt");       
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
 
        /// <summary>
        /// Double attribute priorPmt.
        /// </summary>
        public double PriorPayment
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadDouble(ATTR_PRIORPMT);
            }
            set {
                Write(ATTR_PRIORPMT, value);
            }
        }  

        /// <summary>
        /// Read-only here; the constructors are the only places that write the type.
        /// </summary>
        public string Type
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                           Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                return ReadString(ATTR_TYPE);
            }
        }  

        /// <summary>
        /// Reports the COVERAGE tag shared with SOLCoverageDoc.
        /// </summary>
        protected override XMLTag EleTag
        {
            get {
                return TAG_NAME;
            }
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDDoc class.
        /// </summary>
        public SOLCoverageDDoc(string type) : base(TAG_NAME)
        {
            // Writes the type right after the base element is created, as SOLCoverageDoc does.
            Write(ATTR_TYPE, type);
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDDoc class.
        /// </summary>
        public SOLCoverageDDoc([NotNull] SOLCoverageDDoc peer) : base(peer)
        {
            // Copies the peer's type by reading peer.Type and writing it after the base peer
            // constructor.
            Write(ATTR_TYPE, peer.Type);
        }

        /// <summary>
        /// Initialize a new instance of the SOLCoverageDDoc class.
        /// </summary>
        public SOLCoverageDDoc([NotNull] XactDoc parent, string type) : base(parent, TAG_NAME)
        {
            // Builds the element under the given parent, then writes the type.
            Write(ATTR_TYPE, type);
        }
    }
}
