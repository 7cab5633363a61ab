/*
 * Maps a PROPERTY_ADJ_TRAN XML element to typed properties. Each property is a getter/setter pair
 * over one static XMLTag: the getter reads through the XactDoc helpers (ReadDateTime, ReadBool,
 * ReadString or ReadEditorText), and the setter writes back under the same tag with Write or
 * WriteEditorText. The class declares no instance fields, so every value lives in the element that
 * XactDoc manages. It also implements IPropertyAdjTransDoc, and bridges that interface's
 * System.DateTime Date to its own XWDateTime Date.
 */
namespace Ixrerio.Data.ClaimDoc
{
    using System;

    using Core.Sys;

    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyAdjTransDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IPropertyAdjTransDoc
    {
        /// <summary>
        /// Interface callers get a plain System.DateTime while class callers use XWDateTime. The
        /// getter unwraps the stored value through Date.DateTime. The setter wraps the incoming
        /// value with SaveFormat.DateTime and assigns the class's Date, so both paths read and
        /// write the same date attribute.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IPropertyAdjTransDoc.Date { get { return Date.DateTime; } set { Date = new XWDateTime(value, SaveFormat.DateTime); } }

        /// <summary>
        /// Element name that the default and parent constructors pass to the base, and that EleTag
        /// returns.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROPERTY_ADJ_TRAN");

        /// <summary>
        /// Each attribute tag below is bound to exactly one property. The string given to GetTag is
        /// the name stored in the XML, so a changed string no longer matches attributes written
        /// under the old name.
        /// </summary>
        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");

        internal static readonly XMLTag ATTR_INFORMATION = XMLTagStrings.GetTag("information");

        internal static readonly XMLTag ATTR_APPRAISAL = XMLTagStrings.GetTag("appraisal");

        internal static readonly XMLTag ATTR_OUR_FILE = XMLTagStrings.GetTag("ourFile");

        internal static readonly XMLTag ATTR_CORRESPONDENCE = XMLTagStrings.GetTag("correspondence");

        internal static readonly XMLTag ATTR_ESTIMATE = XMLTagStrings.GetTag("estimate");

        internal static readonly XMLTag ATTR_INVENTORY = XMLTagStrings.GetTag("inventory");

        /// <summary>
        /// Backs the ISOCS property, although its XML name differs from the property name. Renaming
        /// the property must leave this string unchanged to keep existing data readable.
        /// </summary>
        internal static readonly XMLTag ATTR_ISOCS = XMLTagStrings.GetTag("pilr");

        internal static readonly XMLTag ATTR_FIRE = XMLTagStrings.GetTag("fire");

        internal static readonly XMLTag ATTR_OTHER1 = XMLTagStrings.GetTag("other1");

        /// <summary>
        /// Free text paired with the other1 flag. The two are separate attributes, so nothing here
        /// requires text when the flag is set or clears it when the flag is unset.
        /// </summary>
        internal static readonly XMLTag ATTR_OTHER1_TXT = XMLTagStrings.GetTag("other1Txt");

        internal static readonly XMLTag ATTR_VALUATION = XMLTagStrings.GetTag("valuation");

        internal static readonly XMLTag ATTR_PHOTOS = XMLTagStrings.GetTag("photos");

        internal static readonly XMLTag ATTR_EXPERTS_RPT = XMLTagStrings.GetTag("expertsRpt");

        internal static readonly XMLTag ATTR_INSURABLE = XMLTagStrings.GetTag("insurable");

        internal static readonly XMLTag ATTR_SERVICE = XMLTagStrings.GetTag("service");

        internal static readonly XMLTag ATTR_OTHER2 = XMLTagStrings.GetTag("other2");

        internal static readonly XMLTag ATTR_OTHER2_TXT = XMLTagStrings.GetTag("other2Txt");

        /// <summary>
        /// Used as a child element rather than an attribute; Comments reads and writes it through
        /// the editor-text helpers.
        /// </summary>
        internal static readonly XMLTag ELE_COMMENTS = XMLTagStrings.GetTag("COMMENTS");

        /// <summary>
        /// Creates an instance with no parent, naming its element with TAG_NAME.
        /// </summary>
        public PropertyAdjTransDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Hands the peer to the XactDoc constructor, which decides what is taken from it.
        /// </summary>
        public PropertyAdjTransDoc(PropertyAdjTransDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Passes the parent together with TAG_NAME, so the element is created under that document
        /// with this class's tag.
        /// </summary>
        public PropertyAdjTransDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// The schema metadata sits on the getter: an optional date-typed attribute marked for
        /// review.
        /// </summary>
        public XWDateTime Date
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DATE); }
            set { Write(ATTR_DATE, value); }
        }

        /// <summary>
        /// Every bool property below follows this pattern: the getter carries the schema metadata
        /// (an optional xbool attribute) and reads its tag with ReadBool, and the setter writes the
        /// value back under the same tag.
        /// </summary>
        public bool Information
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INFORMATION); }
            set { Write(ATTR_INFORMATION, value); }
        }

        public bool Appraisal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_APPRAISAL); }
            set { Write(ATTR_APPRAISAL, value); }
        }

        public bool OurFile
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_OUR_FILE); }
            set { Write(ATTR_OUR_FILE, value); }
        }

        public bool Correspondence
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_CORRESPONDENCE); }
            set { Write(ATTR_CORRESPONDENCE, value); }
        }

        public bool Estimate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ESTIMATE); }
            set { Write(ATTR_ESTIMATE, value); }
        }

        public bool Inventory
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INVENTORY); }
            set { Write(ATTR_INVENTORY, value); }
        }

        public bool ISOCS
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ISOCS); }
            set { Write(ATTR_ISOCS, value); }
        }

        public bool FireReport
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_FIRE); }
            set { Write(ATTR_FIRE, value); }
        }

        public bool OtherAtt1Checked
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_OTHER1); }
            set { Write(ATTR_OTHER1, value); }
        }

        /// <summary>
        /// String attribute read with ReadString; it is independent of OtherAtt1Checked.
        /// </summary>
        public string OtherAtt1Text
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_OTHER1_TXT); }
            set { Write(ATTR_OTHER1_TXT, value); }
        }

        public bool ValuationWks
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_VALUATION); }
            set { Write(ATTR_VALUATION, value); }
        }

        public bool Photos
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_PHOTOS); }
            set { Write(ATTR_PHOTOS, value); }
        }

        public bool ExpertsReport
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_EXPERTS_RPT); }
            set { Write(ATTR_EXPERTS_RPT, value); }
        }

        public bool Insurable
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INSURABLE); }
            set { Write(ATTR_INSURABLE, value); }
        }

        public bool ServiceInvoice
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_SERVICE); }
            set { Write(ATTR_SERVICE, value); }
        }

        public bool OtherAtt2Checked
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_OTHER2); }
            set { Write(ATTR_OTHER2, value); }
        }

        /// <summary>
        /// Companion text for OtherAtt2Checked, stored as its own attribute and never checked
        /// against the flag.
        /// </summary>
        public string OtherAtt2Text
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_OTHER2_TXT); }
            set { Write(ATTR_OTHER2_TXT, value); }
        }

        /// <summary>
        /// The only member stored as a child element (zero or one occurrence) instead of an
        /// attribute, so it goes through ReadEditorText and WriteEditorText.
        /// </summary>
        public string Comments
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return ReadEditorText(ELE_COMMENTS); }
            set { WriteEditorText(ELE_COMMENTS, value); }
        }

        /// <summary>
        /// Gives the base class this element's tag; returning TAG_NAME keeps it the same as the
        /// name the constructors use.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
