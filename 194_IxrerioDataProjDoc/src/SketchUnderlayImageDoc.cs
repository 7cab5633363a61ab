using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Sketch.CoreInterface;
using Sketch.Interface.DataObj;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Sketch;
using static Core.Sys.XactDocs.XactDoc;
namespace Ixrerio.Data.ProjDoc {
    /// <summary>
    /// One sketch underlay image stored as an IMAGE element, with its location, heading and report
    /// settings.
    /// </summary>
    public class SketchUnderlayImageDoc : XactDoc, ISketchUnderlayImage, ISketchUnderlayImageDoc {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "IMAGE" );
        /// <summary>
        /// Uses the external-file tag, so the image bytes are handled as an external file reference
        /// rather than as a plain attribute.
        /// </summary>
        private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetExternalFileTag( "image" ); // image
        private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag( "grpID" ); // grpID
        private static readonly XMLTag ATTR_LATITUDE = XMLTagStrings.GetTag( "latitude" ); // latitude
        private static readonly XMLTag ATTR_LONGITUDE = XMLTagStrings.GetTag( "longitude" ); // longitude
        private static readonly XMLTag ATTR_HEADING = XMLTagStrings.GetTag( "heading" ); // heading
        private static readonly XMLTag ATTR_XSSFILENAME = XMLTagStrings.GetTag( "xssFilename" ); // xssFilename
        private static readonly XMLTag ATTR_EXCLUDE_FROM_REPORTS = XMLTagStrings.GetTag( "excludeFromReports" ); // excludeFromReports
        private static readonly XMLTag ATTR_INSP_IMG_META_DATA = XMLTagStrings.GetTag( "inspImgMetaData" ); // inspection image meta data

        /// <summary>
        /// Prefix for the ID attribute; the collection's ID lookups and NextAvailID depend on
        /// UnderlayID reading back through this prefix.
        /// </summary>
        private const string ID_PREFIX = "SKI";

        public SketchUnderlayImageDoc() : base( TAG_NAME ) { }
        public SketchUnderlayImageDoc( SketchUnderlayImageDoc peer ) : base( peer ) { }
        public SketchUnderlayImageDoc( XactDoc parent ) : base( parent, TAG_NAME ) { }
        protected override XMLTag EleTag => TAG_NAME;

        public void Assign( SketchUnderlayImageDoc peer ) {
            base.Assign( peer );
        }

        /// <summary>
        /// Internal ID number.
        /// Typically not used but available to internal code.
        /// </summary>
        [SchemaMethod( ExcludeFromSchema = true )]
        public long UnderlayID {
            get { return ReadIDAttributeAsLong( IDPrefix ); }
            set { WriteIDAttribute( IDPrefix, value ); }
        }

        /// <summary>
        /// A new proxy is created on each access over the same image attribute.
        /// </summary>
        public IExtFileReference ImageReference => ExtFileReferenceProxy.CreateImageProxy( this, ATTR_IMAGE );

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Dstring, Use = SchemaUsage.Required, RequiresReview = true )]
        public byte[] Image {
            get { return ReadByteArray( ATTR_IMAGE ); }
            // Writes through WriteGraphic rather than Write, so the bytes go through the graphic
            // path that goes with the external-file tag.
            set { WriteGraphic( ATTR_IMAGE, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Int32, Use = SchemaUsage.Required, RequiresReview = true )]
        public int GroupID {
            get { return ReadInt( ATTR_GROUP_ID ); }
            set { Write( ATTR_GROUP_ID, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Required, RequiresReview = true )]
        public double Latitude {
            get { return ReadDouble( ATTR_LATITUDE ); }
            set { Write( ATTR_LATITUDE, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Required, RequiresReview = true )]
        public double Longitude {
            get { return ReadDouble( ATTR_LONGITUDE ); }
            set { Write( ATTR_LONGITUDE, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Double, Use = SchemaUsage.Required, RequiresReview = true )]
        public double Heading {
            get { return ReadDouble( ATTR_HEADING ); }
            set { Write( ATTR_HEADING, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Boolean, Use = SchemaUsage.Required, RequiresReview = true )]
        public bool ExcludeFromReports {
            get { return ReadBool( ATTR_EXCLUDE_FROM_REPORTS ); }
            set { Write( ATTR_EXCLUDE_FROM_REPORTS, value ); }
        }

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Dstring, Use = SchemaUsage.Required, RequiresReview = true )]
        public string InspectionImageMetaData {
            get { return ReadString( ATTR_INSP_IMG_META_DATA ); }
            set { Write( ATTR_INSP_IMG_META_DATA, value ); }
        }   

        [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.Dstring, Use = SchemaUsage.Required, RequiresReview = true )]
        public string XssFileName {
            get { return ReadString( ATTR_XSSFILENAME ); }
            set { Write( ATTR_XSSFILENAME, value ); }
        }


        [SchemaMethod( ExcludeFromSchema = true )]
        public static string IDPrefix => ID_PREFIX;

       
    }
}
