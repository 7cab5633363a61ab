using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ViolationHistoryResultDoc : XactDocContained, IViolationHistoryResultDoc
    {
        private InspectBeforeDoc _inspectBefore;
        private InspectResolutionDoc _inspectResolution;

        public ViolationHistoryResultDoc() : base(TAG_NAME)
        {
        }

        public ViolationHistoryResultDoc(ViolationHistoryResultDoc peer) : base(peer)
        {
            // The copy constructor deep-copies a child only if the peer had already created it. A
            // child the peer never created stays null here and is built lazily on first access.
            if (peer._inspectResolution != null)
            {
                _inspectResolution = new InspectResolutionDoc(peer._inspectResolution);
            }
            if (peer._inspectBefore != null)
            {
                _inspectBefore = new InspectBeforeDoc(peer._inspectBefore);
            }
        }

        /// <summary>
        /// The interface exposes the same lazily created resolution as the public property.
        /// </summary>
        IInspectResolutionDoc IViolationHistoryResultDoc.InspectResolution
        {
            get { return InspectResolution; }
        }

        /// <summary>
        /// Id of the rule that put up this violation
        /// </summary>
        public string RuleId
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_string,
                          RequiresReview = true)]
            get { return ReadString(AttrRuleId); }
            set { Write(AttrRuleId, value); }
        }

        /// <summary>
        /// Name of the rule that put up this violation
        /// </summary>
        public string RuleName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_string,
                          RequiresReview = true)]
            get { return ReadString(AttrRuleName); }
            set { Write(AttrRuleName, value); }
        }

        /// <summary>
        /// Version of the rule the put up this violation
        /// </summary>
        public int RuleVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_integer,
                          RequiresReview = true)]
            get { return ReadInt(AttrRuleVersion); }
            set { Write(AttrRuleVersion, value); }
        }

        /// <summary>
        /// Note a user
        /// </summary>
        public string BypassNote
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_string,
                          RequiresReview = true)]
            get { return ReadString(AttrBypassNote); }
            set { Write(AttrBypassNote, value); }
        }

        /// <summary>
        /// For an estimate total inspect, the max base value the violation inspect encountered. For example, the maximum change order diff value found in inspect, or maximum selling price. 
        /// </summary>
        public double MaxValue
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_double,
                          RequiresReview = true)]
            get { return ReadDouble(AttrMaxValue); }
            set { Write(AttrMaxValue, value); }
        }

        /// <summary>
        /// An arbitrary string value to pass along with a violation. For example in tingle conversions, we can pass along a workgroup or other data that might not be stored or accessible anywhere else. 
        /// </summary>
        public string RuleRelatedString
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_string,
                          RequiresReview = true)]
            get { return ReadString(AttrRuleRelatedString); }
            set { Write(AttrRuleRelatedString, value); }
        }

        /// <summary>
        /// If the violation has been resolved
        /// </summary>
        public bool IsResolved
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_xbool,
                          RequiresReview = true)]
            get { return ReadBool(AttrIsResolved); }
            // These four setters use WriteEmptyIsSig instead of Write. A new field meant to behave
            // like them should use the same call.
            set { WriteEmptyIsSig(AttrIsResolved, value); }
        }

        /// <summary>
        /// The base sum of the deleted amounts in the estimate prior to the last estimate deletion.  This information is needed for the auxiliary dwelling check (check 310161), in order to quickly calculate the base deleted amount for the auxiliary dwelling deletion summary text.
        /// </summary>
        public double BaseDeletedAmount
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_double,
                          RequiresReview = true)]
            get { return ReadDouble(AttrBaseDeletedAmount); }
            set { WriteEmptyIsSig(AttrBaseDeletedAmount, value); }
        }

        /// <summary>
        /// The project Grand Total prior to the last estimate deletion. This information is currently needed for the check (check 310161) that detects auxiliary dwelling estimate deletions, in order to quickly display the amount deleted.
        /// </summary>
        public double GrandTotalBefore
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_double,
                          RequiresReview = true)]
            get { return ReadDouble(AttrGrandTotalBefore); }
            // GrandTotalBefore minus GrandTotalAfter gives the amount removed by the last
            // deletion. For example, 12000 before and 9500 after gives 2500.
            set { WriteEmptyIsSig(AttrGrandTotalBefore, value); }
        }

        /// <summary>
        /// The project Grand Total immediately following the last estimate deletion. This information may be used for the resolution auxiliary dwelling check (check 310161), to display how much of the deletion remains after the latest line-item additions or changes.
        /// </summary>
        public double GrandTotalAfter
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                          Use = SchemaUsage.required,
                          TypeOfData = TypeOfData.type_double,
                          RequiresReview = true)]
            get { return ReadDouble(AttrGrandTotalAfter); }
            set { WriteEmptyIsSig(AttrGrandTotalAfter, value); }
        }

        /// <summary>
        /// Resolution in case this violation is resoled
        /// </summary>
        public InspectResolutionDoc InspectResolution
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                          Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                // The resolution is created on first read and parented to this violation. It has
                // no setter, so callers change it in place.
                if (_inspectResolution == null)
                    _inspectResolution = new InspectResolutionDoc(this);
                return _inspectResolution;
            }
        }
        

        protected override void DestroySubElements()
        {
            // Both cached children are cleared together so neither outlives a rebuild of the
            // element.
            _inspectBefore = null;
            _inspectResolution = null;
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VIOLATION");
        /// <summary>
        /// These attribute names are part of the stored XML. Renaming one changes what existing
        /// documents read back.
        /// </summary>
        internal static readonly XMLTag AttrRuleId = XMLTagStrings.GetTag("ruleID");
        internal static readonly XMLTag AttrRuleName = XMLTagStrings.GetTag("ruleName");
        internal static readonly XMLTag AttrRuleVersion = XMLTagStrings.GetTag("ruleVersion");
        internal static readonly XMLTag AttrBypassNote = XMLTagStrings.GetTag("bypassNote");
        internal static readonly XMLTag AttrRuleRelatedString = XMLTagStrings.GetTag("ruleRelatedString");
        internal static readonly XMLTag AttrMaxValue = XMLTagStrings.GetTag("maxValue");
        internal static readonly XMLTag AttrIsResolved = XMLTagStrings.GetTag("isResolved");
        internal static readonly XMLTag AttrBaseDeletedAmount = XMLTagStrings.GetTag("baseDeletedAmount");
        internal static readonly XMLTag AttrGrandTotalBefore = XMLTagStrings.GetTag("grandTotalBefore");
        internal static readonly XMLTag AttrGrandTotalAfter = XMLTagStrings.GetTag("grandTotalAfter");
    }
}
