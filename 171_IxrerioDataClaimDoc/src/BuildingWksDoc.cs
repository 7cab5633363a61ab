/*
 * Holds a building's attributes as typed properties over an XML element tagged by TAG_NAME. Each
 * value is read and written through the XactDoc base helpers, keyed by a static XMLTag fetched
 * once from XMLTagStrings.GetTag. A SchemaMethod attribute on each getter marks it either as a
 * required attribute with a data type or as a single child element. The one child, Items, is built
 * on first access and cached in _itemsDoc, and DestroySubElements drops that cache. The explicit
 * interface members adapt Items and ReportDate to the Jalterel interface, converting between
 * XWDateTime and System.DateTime.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    public class BuildingWksDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IBuildingWksDoc
    {
        /// <summary>
        /// Returns the same cached Items object, so reading through the interface also creates the
        /// child element on first access.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IBuildingWksItemsDoc Jalterel.Core.Project.ClaimDoc.IBuildingWksDoc.Items { get { return Items; } }
        /// <summary>
        /// Interface view of ReportDate as a plain DateTime: the getter unwraps the stored
        /// XWDateTime, and the setter wraps the value with SaveFormat.Date before writing it
        /// through ReportDate's own setter.
        /// </summary>
        System.DateTime Jalterel.Core.Project.ClaimDoc.IBuildingWksDoc.ReportDate { get { return ReportDate.DateTime; } set { ReportDate = new XWDateTime(value, SaveFormat.Date); } }

        /// <summary>
        /// Builds the element from TAG_NAME alone, while the other two constructors pass either a
        /// peer of the same type or a parent XactDoc to the base constructor.
        /// </summary>
        public BuildingWksDoc() : base(TAG_NAME)
        {
        }

        public BuildingWksDoc(BuildingWksDoc peer) : base(peer)
        {
        }

        public BuildingWksDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Overrides the base hook. _itemsDoc is the only cached field here, so it is the only one
        /// reset, and the next read of Items constructs a fresh BuildingWksItemsDoc.
        /// </summary>
        protected override void DestroySubElements()
        {
            _itemsDoc = null;
        }

        /// <summary>
        /// Element tag for this document, resolved once when the type is initialized and also
        /// returned by EleTag.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BUILDING_WKS");

        /// <summary>
        /// Every scalar property below follows one pattern: the getter reads the attribute under
        /// its tag with a typed Read helper, and the setter writes it back with Write. The XML
        /// attribute is the only store, and no value is kept in a field.
        /// </summary>
        public int Age
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_AGE); }
            set { Write(ATTR_AGE, value); }
        }

        internal static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");

        public int Baths
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_BATHS); }
            set { Write(ATTR_BATHS, value); }
        }

        internal static readonly XMLTag ATTR_BATHS = XMLTagStrings.GetTag("baths");

        public string BuildingType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("bldgType");

        /// <summary>
        /// Stored and read as a double attribute; the setter hands the value straight to Write with
        /// no range check.
        /// </summary>
        public double Depreciation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_DEPR); }
            set { Write(ATTR_DEPR, value); }
        }

        internal static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag("depr");

        public string Dimensions
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DIM); }
            set { Write(ATTR_DIM, value); }
        }

        internal static readonly XMLTag ATTR_DIM = XMLTagStrings.GetTag("dim");

        public double EstReplCost
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_REPL_COST); }
            set { Write(ATTR_REPL_COST, value); }
        }

        internal static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag("replCost");

        public string ExteriorWall
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_EXTWALL); }
            set { Write(ATTR_EXTWALL, value); }
        }

        internal static readonly XMLTag ATTR_EXTWALL = XMLTagStrings.GetTag("extWall");

        public bool FinishedBasement
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_FINISHED); }
            set { Write(ATTR_FINISHED, value); }
        }

        internal static readonly XMLTag ATTR_FINISHED = XMLTagStrings.GetTag("finishedBsmt");

        public string FoundationType
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_FOUND); }
            set { Write(ATTR_FOUND, value); }
        }

        internal static readonly XMLTag ATTR_FOUND = XMLTagStrings.GetTag("foundType");

        public string InteriorWall
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_INTWALL); }
            set { Write(ATTR_INTWALL, value); }
        }

        internal static readonly XMLTag ATTR_INTWALL = XMLTagStrings.GetTag("intWall");

        /// <summary>
        /// Single child element, created on the first get with this document as parent and then
        /// reused for every later read.
        /// </summary>
        public BuildingWksItemsDoc Items
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_itemsDoc == null)
                    _itemsDoc = new BuildingWksItemsDoc(this);
                return _itemsDoc;
            }
            // The setter reads Items first, creating the child if it does not exist yet, then
            // passes the given document to Assign on it. The reference is not replaced, so objects
            // obtained earlier keep pointing at the same child.
            set { Items.Assign(value); }
        }

        /// <summary>
        /// Lazy cache for Items; it stays null until the first read and is reset by
        /// DestroySubElements.
        /// </summary>
        BuildingWksItemsDoc _itemsDoc = null;

        /// <summary>
        /// Uses ReadDate and WriteDate rather than the generic Write, so the value keeps its
        /// XWDateTime form; the interface setter supplies SaveFormat.Date.
        /// </summary>
        public XWDateTime ReportDate
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDate(ATTR_DATE); }
            set { WriteDate(ATTR_DATE, value); }
        }

        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");

        public int Rooms
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_ROOMS); }
            set { Write(ATTR_ROOMS, value); }
        }

        internal static readonly XMLTag ATTR_ROOMS = XMLTagStrings.GetTag("rooms");

        public int SquareFeet
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_SQFT); }
            set { Write(ATTR_SQFT, value); }
        }

        internal static readonly XMLTag ATTR_SQFT = XMLTagStrings.GetTag("sqFeet");

        public int Stories
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_STORIES); }
            set { Write(ATTR_STORIES, value); }
        }

        internal static readonly XMLTag ATTR_STORIES = XMLTagStrings.GetTag("stories");

        /// <summary>
        /// The perimeter's ID and name are held as two separate attributes, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public int PerimeterID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_PERIMETER_ID); }
            set { Write(ATTR_PERIMETER_ID, value); }
        }

        internal static readonly XMLTag ATTR_PERIMETER_ID = XMLTagStrings.GetTag("perimeterID");

        public string PerimeterName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_PERIMETER_NAME); }
            set { Write(ATTR_PERIMETER_NAME, value); }
        }

        internal static readonly XMLTag ATTR_PERIMETER_NAME = XMLTagStrings.GetTag("perimeterName");

        /// <summary>
        /// Tells the base class which tag this element uses, returning the same TAG_NAME passed by
        /// the constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
