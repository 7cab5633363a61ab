/*
 * Models one room-description image as an XactDoc node, plus a container that holds such image
 * nodes in order. The file name, thumbnail id, type and date are XML attributes, and the
 * description is a child element. Each property reads or writes the underlying node directly
 * through the base class, so there is no cached state to keep in sync. The container decides where
 * an image goes on insert: at the end, or before a chosen sibling.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// This class contains all of the data to represent a RoomDescriptionItem's IMAGES.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RDImage : XactDoc
	{
		/// <summary>
		/// Tag keys shared by the constructors, EleTag and the property accessors; they are
		/// internal, so other classes in the assembly can use the same keys for these attributes.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_DATE_TAKEN = XMLTagStrings.GetTag("dateTaken");
        internal static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("DESC");
        internal static readonly XMLTag ATTR_FILE_NAME = XMLTagStrings.GetTag("fileName");
		internal static readonly XMLTag ATTR_THUMB_NAIL_ID = XMLTagStrings.GetTag("thumbnailId");

        public RDImage()
            : base(TAG_NAME)
        {
        }

        public RDImage(RDImage peer)
            : base(peer)
        {
        }

        public RDImage(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public string FileName
		{
            [SchemaMethod(SchemaType= SchemaType.Attribute,
					  TypeOfData = TypeOfData.type_string,
					  MaxLength=50,
					  Use = SchemaUsage.required,
					  Documentation = "The name of the image file.",
					  RequiresReview = true)]
			get { return ReadString(ATTR_FILE_NAME); }
			set { Write(ATTR_FILE_NAME, value); }
		}

		/// <summary>
		/// Unlike the other attributes, the setter goes through WriteEmptyIsSig instead of Write;
		/// the schema limits the value to digits with a maximum of 99999.
		/// </summary>
		public int ThumbNailID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
					  TypeOfData = TypeOfData.type_integer,
					  MaxInclusive = 99999,
					  Pattern="[0-9]*",
					  Use = SchemaUsage.required,
					  Documentation = "The unique identifier for this image.  This id will only be used for Sketch" +
									  " dimensioned room thumbnails.  It will be referenced by the SketchThumbnailId attribute in the" +
									  " ROOM_INFO element.",
					  RequiresReview = true)]
			get { return ReadInt(ATTR_THUMB_NAIL_ID); }
			set { WriteEmptyIsSig(ATTR_THUMB_NAIL_ID, value); }
		}

        public String Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                      TypeOfData = TypeOfData.type_string,
                      MaxLength=20,
                      Use = SchemaUsage.required,
                      Documentation = "The image/photo type defined by the user.  For example FRONT or BACK.",
                      RequiresReview = true)]
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        /// <summary>
        /// Stored as a child element rather than an attribute and read and written with the
        /// editor-text helpers; the schema makes it optional and allows up to 25000 characters.
        /// </summary>
        public String Description
        {
            [SchemaMethod(SchemaType = SchemaType.Element,
                   TypeOfData = TypeOfData.type_string,
                   MaxLength = 25000,
                   Recurrance = Recurrance.ZeroToOne,
                   Documentation = "The image/photo type defined by the user.  For example FRONT or BACK.",
                   RequiresReview = true)]
            get { return ReadEditorText(ATTR_DESCRIPTION); }
            set { WriteEditorText(ATTR_DESCRIPTION, value); }
        }

        public XWDateTime DateTaken
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                      TypeOfData = TypeOfData.type_date,
                      Use = SchemaUsage.required,
                      Documentation = "The date and time the image was taken.",
                      RequiresReview = true)]
            get { return ReadDate(ATTR_DATE_TAKEN); }
            set { WriteDate(ATTR_DATE_TAKEN, value); }
        }

		/// <summary>
		/// Typed overload so callers pass an RDImage; all the work is done by base.Assign.
		/// </summary>
		public void Assign(RDImage peer)
		{
			base.Assign(peer);
		}
    }

	/// <summary>
	/// This class contains all of the data to represent a RoomDescriptionItem's IMAGES.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.RDImage")]
	public class RDImageContainer : XactDoc
	{
		public RDImageContainer(XMLTag tag) :
			base(tag)
		{
		}

		public RDImageContainer(RDImageContainer peer)
			: base(peer)
		{
		}

		public RDImageContainer(XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{
		}

        /// <summary>
        /// A null appendBeforeDoc puts the image after the last child; otherwise it goes just ahead
        /// of appendBeforeDoc, so passing the first image makes the new one first.
        /// </summary>
        public void Add(RDImage appendBeforeDoc, RDImage image)
        {
            if (appendBeforeDoc == null)
                AppendChild(image);
            else 
                AddChildBefore(appendBeforeDoc, image);
        }

        public int Count
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCount(); }
        }
	}
}
