using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data
{
	/// <summary>Holds settings related to images</summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ImageOptsSetting : XactDoc
	{
		/// <summary>Define the tags used to read values from an XML instance</summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("IMGOPTS");
		/// <summary>
		/// Each tag names the XML attribute a property reads and writes, so renaming a string here
		/// changes which attribute existing documents are read from.
		/// </summary>
		private static readonly XMLTag ATTR_IMG_NUM_PER_PAGE = XMLTagStrings.GetTag("imgNumPerPage");
		private static readonly XMLTag ATTR_IMG_DETAIL = XMLTagStrings.GetTag("imgDetail");
		private static readonly XMLTag ATTR_IMG_DETAIL_ON_SEP_PAGE = XMLTagStrings.GetTag("imgDetailSeparatedPage");
		private static readonly XMLTag ATTR_PRINT_ANNOTATIONS = XMLTagStrings.GetTag("imgPrintAnnotations");
		private static readonly XMLTag ATTR_IMG_LAYOUT = XMLTagStrings.GetTag("imgLayout");

		/// <summary>Create a new entity from scratch</summary>
		public ImageOptsSetting() : base(TAG_ID)
		{ SetDefaults(); }

		/// <summary>Clone an existing entity</summary>
		/// <param name="peer">A non-null reference to an existing entity</param>
		public ImageOptsSetting([NotNull] ImageOptsSetting peer) : base(peer) {}

		/// <summary>Create a new data element and anchor it in a parent</summary>
		/// <param name="parent">A non-null reference to an existing parent XML element, which will hold the data represented by this instance</param>
		public ImageOptsSetting([NotNull] XactDoc parent) : base(parent, TAG_ID)
		{ SetDefaults(); }

		/// <summary>Set defaults for a new image options setting</summary>
		private void SetDefaults()
		{
			// Only the two constructors that build a new element call this; the copy constructor
			// skips it, so a clone keeps the peer's ImageDetail value rather than resetting it to
			// true.
			ImageDetail = true;
		}


		/// <summary>Return the tag identifier for this type</summary>
		protected override XMLTag EleTag
		{ get { return TAG_ID; } }

		/// <summary>Get/Set the number of images to place on a single printing page</summary>
		public int ImageNumberPerPage
		{
			// Marked optional, so a document may lack this value; the getter then returns whatever
			// ReadInt yields for a missing attribute.
			[SchemaMethod(TypeOfData=TypeOfData.type_integer, SchemaType=SchemaType.Element, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadInt(ATTR_IMG_NUM_PER_PAGE); }
			// No range check is made here, so zero or negative counts are stored as given.
			set { Write(ATTR_IMG_NUM_PER_PAGE, value); }
		}

		/// <summary>Get/Set the flag indicating if image details should be printed</summary>
		public bool ImageDetail
		{
			// ImageDetail is the only flag given a default, so on a new element the other flags
			// read as absent until written.
			[SchemaMethod(TypeOfData=TypeOfData.type_xbool, SchemaType=SchemaType.Element, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IMG_DETAIL); }
			set { Write(ATTR_IMG_DETAIL, value); }
		}

		/// <summary>Get/Set the flag indicating if image details should be printed on a separate page</summary>
		public bool ImageDetailOnSeparatedPage
		{
			// Stored independently of ImageDetail; nothing here ties the two flags together.
			[SchemaMethod(TypeOfData=TypeOfData.type_xbool, SchemaType=SchemaType.Element, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IMG_DETAIL_ON_SEP_PAGE); }
			set { Write(ATTR_IMG_DETAIL_ON_SEP_PAGE, value); }
		}

		/// <summary>Get/Set the flag indicating if annotations should be printed when printing an image</summary>
		public bool PrintAnnotations
		{
			[SchemaMethod(TypeOfData=TypeOfData.type_xbool, SchemaType=SchemaType.Element, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_PRINT_ANNOTATIONS); }
			set { Write(ATTR_PRINT_ANNOTATIONS, value); }
		}

		/// <summary>Get/Set the image layout tag</summary>
		public string ImageLayout
		{
			[SchemaMethod(TypeOfData=TypeOfData.type_string, SchemaType=SchemaType.Element, Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_IMG_LAYOUT); }
			// Null or any string is passed straight to Write without validation.
			set { Write(ATTR_IMG_LAYOUT, value); }
		}
	}
}
