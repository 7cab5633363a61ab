/*
 * Wraps one image record as an XML element. Plain attributes hold the type, date taken, author,
 * report exclusion, scales, position, heading and group and measurement IDs. Three external-file
 * attributes hold the main picture, an annotation overlay and a thumbnail. Each property reads or
 * writes its tag through the XactDoc base helpers, so nothing is cached apart from the annotation
 * collection wrapper. Each picture can be reached as bytes, as a stored name string, or through
 * helpers that set, get or remove its file. The element name comes from the constructor's tag,
 * since there is no EleTag override.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
	[ClassCertified( NoMonetaryCalculations=true )]
	public class ImageDoc : XactDoc
	{
		/// <summary>
		/// Public so other classes can address the same attribute; unlike the plain tags, the three
		/// picture tags are built with GetExternalFileTag rather than GetTag.
		/// </summary>
		public static readonly XMLTag				ATTR_TYPE					= XMLTagStrings.GetTag( "type" );
		private static readonly XMLTag				ATTR_DATE_TAKEN				= XMLTagStrings.GetTag( "dateTaken" );
		/// <summary>
		/// Shared by Image, ExtImageName, SetImageFile, GetImageFile, RemoveImageFile and the JPG
		/// Set methods, so the byte, name and file views all work on this one attribute.
		/// </summary>
		public static readonly XMLTag				ATTR_IMAGE					= XMLTagStrings.GetExternalFileTag( "image" );
		
		//<AnnotationCollection (Sketch)>
		private static readonly XMLTag				TAG_ANNOTION			= XMLTagStrings.GetTag( "AnnotationColllection" );
		/// <summary>
		/// Annotation overlay attribute; the AnnotationImage setter, SetAnnotationImage and
		/// SetMobileAnnotationImage all store it as PNG, and GetAnnotationImageFile reads it
		/// through the PNG variant.
		/// </summary>
		public static readonly XMLTag				ATTR_ANNOTATION_IMAGE		= XMLTagStrings.GetExternalFileTag( "annotationImage" );
		
		/// <summary>
		/// Thumbnail attribute, used by ThumbnailImage, ExtThumbnailImageName, SetThumbnailImage
		/// and the thumbnail file helpers.
		/// </summary>
		public static readonly XMLTag				ATTR_ICON_IMAGE				= XMLTagStrings.GetExternalFileTag( "iconImage" );

		private static readonly XMLTag				ATTR_TAKEN_BY				= XMLTagStrings.GetTag( "takenBy" );
		private static readonly XMLTag				ATTR_EXCLUDE_FROM_REPORTS	= XMLTagStrings.GetTag( "excludeFromReports" );
		
		public static readonly XMLTag				ATTR_DESC					= XMLTagStrings.GetTag( "DESC" );
		private static readonly XMLTag				ATTR_X_SCALE				= XMLTagStrings.GetTag( "xScale" );
		private static readonly XMLTag				ATTR_Y_SCALE				= XMLTagStrings.GetTag( "yScale" );
		private static readonly XMLTag				ATTR_LATITUDE				= XMLTagStrings.GetTag( "latitude" );
		private static readonly XMLTag				ATTR_LONGITUDE				= XMLTagStrings.GetTag( "longitude" );
		private static readonly XMLTag				ATTR_HEADING				= XMLTagStrings.GetTag( "heading" );
		private static readonly XMLTag				ATTR_GROUP_ID				= XMLTagStrings.GetTag( "grpID" );
		private static readonly XMLTag				ATTR_MEASUREMENT_ID			= XMLTagStrings.GetTag( "measurementID" );
		/// <summary>
		/// Cached wrapper for the annotation child element; built on the first read of
		/// AnnotationCollection and dropped in DestroySubElements.
		/// </summary>
		private AnnotationCollectionDoc				_annotationCollection		= null;
		/// <summary>
		/// Plain strings rather than XMLTag values, so they do not go through XMLTagStrings like
		/// the tags above.
		/// </summary>
		public const string							TAG_FEE_INFORMATION_PDF		= "FeeInformationPDF";
		public const string							TAG_ADDONS_DEFINITION_PDF	= "AddOnsDefinitionPDF";


		/// <summary>
		/// The element name is the tag the caller passes in, so the same class can back differently
		/// named image elements.
		/// </summary>
		public ImageDoc( XMLTag tag ) : base( tag )
		{
		}
		public ImageDoc( ImageDoc peer ) : base( peer )
		{
		}
		public ImageDoc( XactDoc parent, XMLTag tag ) : base( parent, tag )
		{
		}
		/// <summary>
		/// Clears the cached annotation wrapper before the base tears down child elements, so the
		/// next AnnotationCollection read builds a new wrapper instead of returning the old one.
		/// </summary>
		protected override void DestroySubElements()
		{
			_annotationCollection = null;
			base.DestroySubElements();
		}
		public void Assign( ImageDoc peer )
		{
			base.Assign( peer );
		}
		//<type>		
		public string Type
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadString( ATTR_TYPE );
			}
			set
			{
				Write( ATTR_TYPE, value );
			}
		}
		//<desc>
		public string Desc
		{
			[SchemaMethod( SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string, Recurrance=Recurrance.ZeroToMany, RequiresReview=true )]
			get
			{
				// Stored as element text through the editor-text helpers, while the other string
				// values here are attributes.
				return ReadEditorText( ATTR_DESC );
			}
			set
			{
				WriteEditorText( ATTR_DESC, value );
			}
		}
		//<dateTaken>
		public XWDateTime DateTaken
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDateTime( ATTR_DATE_TAKEN );
			}
			set
			{
				Write( ATTR_DATE_TAKEN, value );
			}
		}
		//<AnnotationColllection>
		public AnnotationCollectionDoc AnnotationCollection
		{
			[SchemaMethod( SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToMany, RequiresReview=true )]
			get
			{
				// Builds the child wrapper once under TAG_ANNOTION; the ??= pattern makes every
				// later read return that same instance.
				return _annotationCollection ?? ( _annotationCollection = new AnnotationCollectionDoc( this, TAG_ANNOTION ) );
			}
			set
			{
				// Copies the given collection into the existing wrapper (creating it first if
				// needed) instead of swapping the reference, so code holding the old wrapper sees
				// the new content.
				AnnotationCollection.Assign( value );
			}
		}
		//<image>
		public virtual byte[] Image
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadByteArray( ATTR_IMAGE, null );
			}
			set
			{
				// Main picture and thumbnail are written with WriteGraphic, the annotation overlay
				// with WriteGraphicPNG.
				WriteGraphic( ATTR_IMAGE, value );
			}
		}
		//<AnnotationImage>
		public virtual byte[] AnnotationImage
		{
			[SchemaMethod( ExcludeFromSchema=true )] 
			get
			{
				return ReadByteArray( ATTR_ANNOTATION_IMAGE, null );
			}
			set
			{
				WriteGraphicPNG( ATTR_ANNOTATION_IMAGE, value );
			}
		}
		//<iconImage>
		public byte[] ThumbnailImage
		{
			[SchemaMethod( ExcludeFromSchema=true )]
			get
			{
				return ReadByteArray( ATTR_ICON_IMAGE, null );
			}
			set
			{
				WriteGraphic( ATTR_ICON_IMAGE, value );
			}
		}
		public void SetImageFile( string fileName )
		{
			// Sets the main picture by file name instead of bytes; GetImageFile and
			// RemoveImageFile work on the same attribute.
			SetXssGraphic( ATTR_IMAGE, fileName );
		}
		public string GetImageFile( bool create )
		{
			// The create flag is passed straight through to the base; the annotation variant calls
			// GetXssGraphicPNG to match its PNG storage.
			return GetXssGraphic( ATTR_IMAGE, create );
		}
		public string GetAnnotationImageFile( bool create )
		{
			return GetXssGraphicPNG( ATTR_ANNOTATION_IMAGE, create );
		}
		public string GetThumbnailImageFile( bool create )
		{
			return GetXssGraphic( ATTR_ICON_IMAGE, create );
		}
		public void RemoveImageFile()
		{
			RemoveXssFile( ATTR_IMAGE );
		}
		public void RemoveAnnotationImageFile()
		{
			RemoveXssFile( ATTR_ANNOTATION_IMAGE );
		}
		public void RemoveThumbnailImageFile()
		{
			RemoveXssFile( ATTR_ICON_IMAGE );
		}
		// Named by Shared (its estimate conversion) and Shared.Project's photo models: the thumbnail's cloud file
		// name, as SetImageFile does for the image.
		public void SetThumbnailImageFile( string fileName )
		{
			SetXssGraphic( ATTR_ICON_IMAGE, fileName );
		}
		// Named by Shared and Shared.Project (the mobile apps keep a project's images as files in their external
		// files folder): the image and annotation bytes written there under the given external file ID, as
		// SetExtImage and SetAnnotationImage write them, and whether their files are there.
		public void SetMobileImage( string externalPath, byte[] bytes, string extFileID )
		{
			Write( ATTR_IMAGE, bytes, "JPG", true, extFileID, externalPath );
		}
		public void SetMobileAnnotationImage( string externalPath, byte[] bytes, string extFileID )
		{
			Write( ATTR_ANNOTATION_IMAGE, bytes, "PNG", true, extFileID, externalPath );
		}
		public bool CanGetMobileImage( string externalPath )
		{
			// Only asks ExtFileExist whether the picture's file is present under the given path;
			// no bytes are read.
			return ExtFileExist( ATTR_IMAGE, externalPath );
		}
		public bool CanGetMobileAnnotationImage( string externalPath )
		{
			return ExtFileExist( ATTR_ANNOTATION_IMAGE, externalPath );
		}
		public void SetExtImage( byte[] bytes, string extFileID )
		{
			// Writes the bytes with the JPG label, the true flag and the caller's external file
			// ID, passing null where the mobile variants pass a path.
			Write( ATTR_IMAGE, bytes, "JPG", true, extFileID, null );
		}
		public void SetThumbnailImage( byte[] bytes, string extFileID )
		{
			Write( ATTR_ICON_IMAGE, bytes, "JPG", true, extFileID, null );
		}
		public void SetAnnotationImage( byte[] bytes, string extFileID )
		{
			// Sketcher always saves a PNG 
			Write( ATTR_ANNOTATION_IMAGE, bytes, "PNG", true, extFileID, null );
		}
		
		/// <summary>
		/// String view of the attribute that Image reads as bytes; writing it overwrites what the
		/// picture methods stored under that tag.
		/// </summary>
		public string ExtImageName
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadString( ATTR_IMAGE);
			}
			set
			{
				Write( ATTR_IMAGE, value );
			}
		}
		public string ExtThumbnailImageName
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadString( ATTR_ICON_IMAGE );
			}
			set
			{
				Write( ATTR_ICON_IMAGE, value );
			}
		}
		public string ExtAnnotationImageName
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadString( ATTR_ANNOTATION_IMAGE );
			}
			set
			{
				Write( ATTR_ANNOTATION_IMAGE, value );
			}
		}
		public string TakenBy
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadString( ATTR_TAKEN_BY  );
			}
			set
			{
				Write( ATTR_TAKEN_BY, value );
			}
		}
		public bool ExcludeFromReports
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadBool( ATTR_EXCLUDE_FROM_REPORTS );
			}
			set
			{
				Write( ATTR_EXCLUDE_FROM_REPORTS, value );
			}
		}
		/// <summary>
		/// Xscale, Yscale, Heading, Latitude and Longitude are each one double attribute. No range
		/// is checked, so any double, negative or otherwise, is stored as given.
		/// </summary>
		public double Xscale
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_X_SCALE  );
			}
			set
			{
				Write( ATTR_X_SCALE, value );
			}
		}
		public double Yscale
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_Y_SCALE );
			}
			set
			{
				Write( ATTR_Y_SCALE, value );
			}
		}
		public double Heading
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_HEADING );
			}
			set
			{
				Write( ATTR_HEADING, value );
			}
		}
		public double Latitude
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_LATITUDE );
			}
			set
			{
				Write( ATTR_LATITUDE, value );
			}
		}
		public double Longitude
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadDouble( ATTR_LONGITUDE );
			}
			set
			{
				Write( ATTR_LONGITUDE, value );
			}
		}
		/// <summary>
		/// GroupID and MeasurementID are plain int attributes, written as given with no lookup of
		/// the IDs.
		/// </summary>
		public int GroupID
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadInt( ATTR_GROUP_ID );
			}
			set
			{
				Write( ATTR_GROUP_ID, value );
			}
		}
		public int MeasurementID
		{
			[SchemaMethod( SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview=true )]
			get
			{
				return ReadInt( ATTR_MEASUREMENT_ID );
			}
			set
			{
				Write( ATTR_MEASUREMENT_ID, value );
			}
		}

	}
}
