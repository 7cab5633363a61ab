/*
 * Describes one sketch underlay image as attributes of an element: the image bytes, a group ID,
 * latitude, longitude and heading, a report-exclusion flag, inspection metadata, an xss file name,
 * and the placement, file type and original name. An ID attribute carrying the SKI prefix gives
 * each image a number that the images collection uses to find it. Properties read and write their
 * attributes on each call with no caching. CopyFrom moves values over from any
 * ISketchUnderlayImage, and it takes the ID and bytes only when asked.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Sketch.CoreInterface;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Sketch;
using static Core.Sys.XactDocs.XactDoc;
namespace Ixrerio.Data.ProjDoc {
    public class SketchUnderlayImageDoc : XactDoc, ISketchUnderlayImage, ISketchUnderlayImageDoc {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "IMAGE" );
        /// <summary>
        /// Built with GetExternalFileTag instead of GetTag; both ImageReference and Image go
        /// through this tag.
        /// </summary>
        private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetExternalFileTag( "image" ); // image
        private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag( "grpID" ); // grpID
        private static readonly XMLTag ATTR_LATITUDE = XMLTagStrings.GetTag( "latitude" ); // latitude
        private static readonly XMLTag ATTR_LONGITUDE = XMLTagStrings.GetTag( "longitude" ); // longitude
        private static readonly XMLTag ATTR_HEADING = XMLTagStrings.GetTag( "heading" ); // heading
        private static readonly XMLTag ATTR_XSSFILENAME = XMLTagStrings.GetTag( "xssFilename" ); // xssFilename
        private static readonly XMLTag ATTR_EXCLUDE_FROM_REPORTS = XMLTagStrings.GetTag( "excludeFromReports" ); // excludeFromReports
        private static readonly XMLTag ATTR_INSP_IMG_META_DATA = XMLTagStrings.GetTag( "inspImgMetaData" ); // inspection image meta data
        // The placement, file type and original name that ISketchUnderlayImage (Sketch.CoreInterface) adds.
        private static readonly XMLTag ATTR_GEOM_UNIT_PER_IMG_PIXEL = XMLTagStrings.GetTag( "geomUnitPerImgPixel" );
        /// <summary>
        /// With the scale above, these hold the image's placement in geometry units; unlike the
        /// attributes above, their properties carry no SchemaMethod attribute.
        /// </summary>
        private static readonly XMLTag ATTR_GEOM_UNIT_CENTER_X = XMLTagStrings.GetTag( "geomUnitCenterX" );
        private static readonly XMLTag ATTR_GEOM_UNIT_CENTER_Y = XMLTagStrings.GetTag( "geomUnitCenterY" );
        /// <summary>
        /// Stored as the integer value of UnderlayImageFileType; see FileType.
        /// </summary>
        private static readonly XMLTag ATTR_UNDERLAY_FILE_TYPE = XMLTagStrings.GetTag( "underlayFileType" );
        private static readonly XMLTag ATTR_ORIGINAL_FILE_NAME = XMLTagStrings.GetTag( "originalFileName" );

        /// <summary>
        /// Prefix passed to the ID attribute helpers through IDPrefix when the underlay ID is read
        /// or written.
        /// </summary>
        private const string ID_PREFIX = "SKI";

        public SketchUnderlayImageDoc() : base( TAG_NAME ) { }
        /// <summary>
        /// Copy constructor: passes the peer to the base with no tag.
        /// </summary>
        public SketchUnderlayImageDoc( SketchUnderlayImageDoc peer ) : base( peer ) { }
        public SketchUnderlayImageDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }
        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Typed overload that only forwards to the base Assign.
        /// </summary>
        public void Assign( SketchUnderlayImageDoc peer ) {
            base.Assign( peer );
        }

        /// <summary>
        /// Internal ID number.
        /// Typically not used but available to internal code.
        /// </summary>
        public long UnderlayID {
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return ReadIDAttributeAsLong( IDPrefix ); }
            set { WriteIDAttribute( IDPrefix, value ); }
        }

        /// <summary>
        /// Each read makes a new image proxy bound to this document and the image attribute, so the
        /// proxy is not cached.
        /// </summary>
        public IExtFileReference ImageReference => ExtFileReferenceProxy.CreateImageProxy( this, ATTR_IMAGE );

        public byte[] Image {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadByteArray( ATTR_IMAGE ); }
            set { WriteGraphic( ATTR_IMAGE, value ); }
        }

        public int GroupID {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadInt( ATTR_GROUP_ID ); }
            set { Write( ATTR_GROUP_ID, value ); }
        }

        public double Latitude {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_LATITUDE ); }
            set { Write( ATTR_LATITUDE, value ); }
        }

        public double Longitude {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_LONGITUDE ); }
            set { Write( ATTR_LONGITUDE, value ); }
        }

        public double Heading {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_HEADING ); }
            set { Write( ATTR_HEADING, value ); }
        }

        public bool ExcludeFromReports {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadBool( ATTR_EXCLUDE_FROM_REPORTS ); }
            set { Write( ATTR_EXCLUDE_FROM_REPORTS, value ); }
        }

        public string InspectionImageMetaData {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_INSP_IMG_META_DATA ); }
            set { Write( ATTR_INSP_IMG_META_DATA, value ); }
        }   

        public string XssFileName {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_XSSFILENAME ); }
            set { Write( ATTR_XSSFILENAME, value ); }
        }


        public double GeometryUnitPerImgPixel {
            get { return ReadDouble( ATTR_GEOM_UNIT_PER_IMG_PIXEL ); }
            set { Write( ATTR_GEOM_UNIT_PER_IMG_PIXEL, value ); }
        }

        public double GeometryUnitCenterX {
            get { return ReadDouble( ATTR_GEOM_UNIT_CENTER_X ); }
            set { Write( ATTR_GEOM_UNIT_CENTER_X, value ); }
        }

        public double GeometryUnitCenterY {
            get { return ReadDouble( ATTR_GEOM_UNIT_CENTER_Y ); }
            set { Write( ATTR_GEOM_UNIT_CENTER_Y, value ); }
        }

        public Sketch.CoreEnumerations.UnderlayImageFileType FileType {
            // The stored integer is cast straight to the enum, so a number that matches no member
            // comes back unchanged as that enum value.
            get { return (Sketch.CoreEnumerations.UnderlayImageFileType)ReadInt( ATTR_UNDERLAY_FILE_TYPE ); }
            set { Write( ATTR_UNDERLAY_FILE_TYPE, (int)value ); }
        }

        public string OriginalFileName {
            get { return ReadString( ATTR_ORIGINAL_FILE_NAME ); }
            set { Write( ATTR_ORIGINAL_FILE_NAME, value ); }
        }

        /// <summary>
        /// Copies the image's placement and description from src; a full copy also takes its id and bytes.
        /// </summary>
        public void CopyFrom( ISketchUnderlayImage src, bool fullCopy = false ) {
            // Only a full copy takes the ID and bytes; a partial copy leaves this image's own
            // UnderlayID and Image, so copying placement between two images in one collection does
            // not give them the same ID.
            if ( fullCopy ) {
                UnderlayID = src.UnderlayID;
                Image = src.Image;
            }
            // All remaining fields are copied in both modes, in this order, and each assignment
            // writes its attribute at once.
            GeometryUnitPerImgPixel = src.GeometryUnitPerImgPixel;
            GeometryUnitCenterX = src.GeometryUnitCenterX;
            GeometryUnitCenterY = src.GeometryUnitCenterY;
            GroupID = src.GroupID;
            Latitude = src.Latitude;
            Longitude = src.Longitude;
            Heading = src.Heading;
            ExcludeFromReports = src.ExcludeFromReports;
            InspectionImageMetaData = src.InspectionImageMetaData;
            XssFileName = src.XssFileName;
            FileType = src.FileType;
            OriginalFileName = src.OriginalFileName;
        }

        /// <summary>
        /// Static, so callers can read the prefix without an instance; excluded from the schema
        /// like UnderlayID.
        /// </summary>
        public static string IDPrefix { [SchemaMethod( ExcludeFromSchema = true )] get => ID_PREFIX; }

       
    }
}
