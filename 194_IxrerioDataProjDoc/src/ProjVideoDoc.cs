/*
 * Describes one project video as a VIDEO element: capture metadata (type, date, author, GPS
 * position, heading, duration), grouping and ordering numbers, a prefixed ID, provenance
 * identifiers and a storage file name. Every property reads or writes its value through the base
 * class's typed helpers under a static tag, so the element itself is the only state and the class
 * caches nothing. The explicit IProjVideoDoc.DateTaken converts between DateTime and the
 * XWDateTime the element stores, and the SchemaMethod attributes on the getters describe how each
 * value appears in the generated schema.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc;


namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ProjVideoDoc : XactDoc, IProjVideoDoc
	{
        /// <summary>
        /// Tags are resolved once per type through XMLTagStrings and shared by all instances; each
        /// property below pairs its getter and setter with one of them.
        /// </summary>
        private static readonly XMLTag ATTR_TYPE           = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_DATE_TAKEN     = XMLTagStrings.GetTag("dateTaken");
        private static readonly XMLTag ATTR_TAKEN_BY       = XMLTagStrings.GetTag("takenBy");
        private static readonly XMLTag ATTR_DESC           = XMLTagStrings.GetTag("DESC");
        private static readonly XMLTag ATTR_LATITUDE       = XMLTagStrings.GetTag("latitude");
        private static readonly XMLTag ATTR_LONGITUDE      = XMLTagStrings.GetTag("longitude");
        private static readonly XMLTag ATTR_DURATION       = XMLTagStrings.GetTag("duration");
        private static readonly XMLTag ATTR_HEADING        = XMLTagStrings.GetTag("heading");
        private static readonly XMLTag ATTR_GROUP_ID       = XMLTagStrings.GetTag("grpID");
        private static readonly XMLTag ATTR_LOCAL_URL      = XMLTagStrings.GetTag("grpID");
        private static readonly XMLTag ATTR_ORIGINAL_APPLICATION_ID = XMLTagStrings.GetTag("originalApplicationID");
        private static readonly XMLTag ATTR_ORIGINAL_PROJECT_ID     = XMLTagStrings.GetTag("originalProjectID");
        private static readonly XMLTag ATTR_S3_FILE_NAME            = XMLTagStrings.GetTag("s3FileName");
        private static readonly XMLTag TAG_NAME            = XMLTagStrings.GetTag("VIDEO");
        private static readonly XMLTag ATTR_VID_ORDER      = XMLTagStrings.GetTag("vidOrder");
        private static readonly XMLTag ATTR_FILTER_ID      = XMLTagStrings.GetTag("filterID");
        private static readonly XMLTag ATTR_INSP_VIDEO_META_DATA = XMLTagStrings.GetTag("inspVideoMetaData");
        private const string ID_PREFIX    = "VID";

        public Func<string> GetNextExtID;
        /// <summary>
        /// Reading goes through the public DateTaken and takes its DateTime; writing wraps the
        /// value in a new XWDateTime, so both paths reach the same dateTaken attribute.
        /// </summary>
        DateTime IProjVideoDoc.DateTaken
        {
            get { return this.DateTaken.DateTime; }
            set { this.DateTaken = new XWDateTime(value); }
        }

	    public ProjVideoDoc()
            : base(TAG_NAME)
	    {}

        public ProjVideoDoc(ProjVideoDoc peer)
            : base(peer)
	    { }

		/// <summary>
		/// Lets a caller choose the element tag when creating this video under parent.
		/// </summary>
		public ProjVideoDoc(XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{}

        public ProjVideoDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

		/// <summary>
		/// Typed overload that copies everything from peer through the base class's Assign and adds
		/// no steps of its own.
		/// </summary>
		public void Assign(ProjVideoDoc peer)
		{
			base.Assign(peer);
		}

		public string Type
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_TYPE); }
			set { Write(ATTR_TYPE, value); }
		}

		/// <summary>
		/// Unlike the other text fields, the description goes through the editor-text helpers and
		/// is declared in the schema as an optional child element, zero or one, rather than an
		/// attribute.
		/// </summary>
		public string Desc
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return ReadEditorText(ATTR_DESC); }
			set { WriteEditorText(ATTR_DESC, value); }
		}

		public XWDateTime DateTaken
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDateTime(ATTR_DATE_TAKEN); }
			set { Write(ATTR_DATE_TAKEN, value); }
		}

		public string TakenBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_TAKEN_BY); }
			set { Write(ATTR_TAKEN_BY, value); }
		}

        /// <summary>
        /// Heading, Latitude and Longitude are stored as doubles; no range is enforced here, so
        /// out-of-range angles or coordinates are written as given.
        /// </summary>
        public double Heading
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_HEADING); }
            set { Write(ATTR_HEADING, value); }
        }

        public double Latitude
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_LATITUDE); }
            set { Write(ATTR_LATITUDE, value); }
        }

        public double Longitude
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDouble(ATTR_LONGITUDE); }
            set { Write(ATTR_LONGITUDE, value); }
        }

        public int Duration
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_DURATION); }
            set { Write(ATTR_DURATION, value); }
        }

        /// <summary>
        /// GroupID and VideoNumber are plain ints; VideoNumber is kept under the vidOrder tag.
        /// </summary>
        public int GroupID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }

        public int VideoNumber
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_VID_ORDER); }
            set { Write(ATTR_VID_ORDER, value); }
        }

        /// <summary>
        /// The ID is read and written through the ID-attribute helpers together with the VID
        /// prefix, while this property exposes only the number.
        /// </summary>
        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "IMG[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadIDAttribute(ID_PREFIX); }
            set { WriteIDAttribute(ID_PREFIX, value); }
        }

        /// <summary>
        /// FilterID is kept as a plain string; nothing here checks it against the PRE pattern
        /// declared for the schema.
        /// </summary>
        public string FilterID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "PRE[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_FILTER_ID); }
            set { Write(ATTR_FILTER_ID, value); }
        }

        public string InspectionVideoMetaData
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_INSP_VIDEO_META_DATA); }
            set { Write(ATTR_INSP_VIDEO_META_DATA, value); }
        }

        /// <summary>
        /// Publishes the same VID prefix the ID property uses, so callers can build or recognise
        /// IDs without a second copy of the constant; it is left out of the schema.
        /// </summary>
        [NotNull]
        public static string IDPrefix
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return ID_PREFIX; }
        }

        protected override XMLTag EleTag
        {
            get{return TAG_NAME;}
        }

        /// <summary>
        /// These three fields are marked required in the schema, but the setters accept any string,
        /// including null or empty, without checks here.
        /// </summary>
        public string OriginalApplicationID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ORIGINAL_APPLICATION_ID); }
            set { Write(ATTR_ORIGINAL_APPLICATION_ID, value); }
        }

        public string OriginalProjectID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ORIGINAL_PROJECT_ID); }
            set { Write(ATTR_ORIGINAL_PROJECT_ID, value); }
        }

        public string S3FileName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_S3_FILE_NAME); }
            set { Write(ATTR_S3_FILE_NAME, value); }
        }
	}
}
