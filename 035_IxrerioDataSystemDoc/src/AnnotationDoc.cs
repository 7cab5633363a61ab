using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    // Create the underlying code and UX to capture annotations onto a picture, and save them
    // in the sketch as an array of custom annotations the app knows how to read and display
    public partial class AnnotationDoc : XactDocContained
    {
        #region Constructors

        /// <summary>
        /// Only a parameterless constructor is provided, so an annotation is built empty and added
        /// to an AnnotationCollectionDoc.
        /// </summary>
        public AnnotationDoc() : base(TAG_NAME)
        {
        }

        #endregion // Constructors

        /// <summary>
        /// Type of annotation to draw
        /// </summary>
        public int DrawType
        {
            // Stored as a raw int; nothing here limits it to known draw types, so callers must
            // handle values they do not know.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
            get { return ReadInt(TAG_DRAW_TYPE); }
            set { Write(TAG_DRAW_TYPE, value); }
        }

        /// <summary>
        /// X coordinate of the starting point of the annotation object
        /// </summary>
        public double StartX
        {
            // The start and end coordinates are stored as given, with no ordering or range check,
            // so EndX may be less than StartX.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_START_X); }
            set { Write(TAG_START_X, value); }
        }

        /// <summary>
        /// Y coordinate of the starting point of the annotation object
        /// </summary>
        public double StartY
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_START_Y); }
            set { Write(TAG_START_Y, value); }
        }

        /// <summary>
        /// X coordinate of the ending point of the annotation object
        /// </summary>
        public double EndX
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_END_X); }
            set { Write(TAG_END_X, value); }
        }

        /// <summary>
        /// Y coordinate of the ending point of the annotation object
        /// </summary>
        public double EndY
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_END_Y); }
            set { Write(TAG_END_Y, value); }
        }

        /// <summary>
        /// Argb color of the interior of the annotation
        /// </summary>
        public uint FillColor
        {
            // Packed ARGB in one uint; the colour channels are not split out here.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_unsignedInt, RequiresReview = true)]
            get { return ReadUInt(TAG_FILL_COLOR); }
            set { Write(TAG_FILL_COLOR, value); }
        }

        /// <summary>
        /// Argb color of the outline of the annotation
        /// </summary>
        public uint StrokeColor
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_unsignedInt, RequiresReview = true)]
            get { return ReadUInt(TAG_STROKE_COLOR); }
            set { Write(TAG_STROKE_COLOR, value); }
        }

        /// <summary>
        /// Thickness of the outline of the annotation
        /// </summary>
        public double StrokeThickness
        {
            // Stored without a range check; zero or negative values are kept as written.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_STROKE_THICKNESS); }
            set { Write(TAG_STROKE_THICKNESS, value); }
        }

        /// <summary>
        /// Point size of the text to draw if drawing text
        /// </summary>
        public int FontSize
        {
            // Point size as an int; only meaningful for text annotations, but it is still written
            // for every type.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
            get { return ReadInt(TAG_FONT_SIZE); }
            set { Write(TAG_FONT_SIZE, value); }
        }

        /// <summary>
        /// Name of the font of the text to draw if drawing text
        /// </summary>
        public string FontName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
            get { return ReadString(TAG_FONT_NAME); }
            set { Write(TAG_FONT_NAME, value); }
        }

        /// <summary>
        /// Text to draw if drawing text
        /// </summary>
        public string Text
        {
            // Marked required even for annotations that draw no text, as with FontSize and
            // FontName.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, Documentation = @"ADDED:2-1-13 devuser 106856! -- Fix text annotations in the image viewer.", RequiresReview = true)]
            get { return ReadString(TAG_TEXT); }
            set { Write(TAG_TEXT, value); }
        }

        #region Ancillary Stuffs...

        // XML Tag/attribute names...
        private static XMLTag TAG_NAME = XMLTagStrings.GetTag("ImageAnnotation");
        /// <summary>
        /// These names are stored in saved documents; renaming one stops older annotations from
        /// reading back that value.
        /// </summary>
        private static XMLTag TAG_DRAW_TYPE = XMLTagStrings.GetTag("DrawType");
        private static XMLTag TAG_START_X = XMLTagStrings.GetTag("StartX");
        private static XMLTag TAG_START_Y = XMLTagStrings.GetTag("StartY");
        private static XMLTag TAG_END_X = XMLTagStrings.GetTag("EndX");
        private static XMLTag TAG_END_Y = XMLTagStrings.GetTag("EndY");
        private static XMLTag TAG_FILL_COLOR = XMLTagStrings.GetTag("FillColor");
        private static XMLTag TAG_STROKE_COLOR = XMLTagStrings.GetTag("StrokeColor");
        private static XMLTag TAG_STROKE_THICKNESS = XMLTagStrings.GetTag("StrokeThickness");
        private static XMLTag TAG_FONT_SIZE = XMLTagStrings.GetTag("FontSize");
        private static XMLTag TAG_FONT_NAME = XMLTagStrings.GetTag("FontName");
        private static readonly XMLTag TAG_TEXT = XMLTagStrings.GetTag("Text");

        #endregion // Ancillary Stuffs...
    }
}
