using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    // Create the underlying code and UX to capture annotations onto a picture, and save them
    // in the sketch as an array of custom annotations the app knows how to read and display
    public partial class AnnotationCollectionDoc : XactDocContainer<AnnotationDoc>
    {
        #region Constructors

        /// <summary>
        /// Root element created with the fixed collection tag; the parent constructor below takes
        /// its tag from the caller instead.
        /// </summary>
        public AnnotationCollectionDoc() : base(TAG_NAME)
        {
        }

        public AnnotationCollectionDoc([NotNull] XactDocContainer<AnnotationDoc> peer) : base(peer)
        {
        }

        /// <summary>
        /// The tag comes from the caller, so one parent can hold more than one collection under
        /// different element names.
        /// </summary>
        public AnnotationCollectionDoc([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag)
        {
        }

        #endregion // Constructors

        /// <summary>
        /// The rotation angle of the bounding canvas that the annotations were drawn over
        /// </summary>
        public double AngleOfRotation
        {
            // Required attribute in the schema; width and height below are marked the same way.
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_ANGLE_OF_ROTATION); }
            set { Write(TAG_ANGLE_OF_ROTATION, value); }
        }

        /// <summary>
        /// The width of the image the annotation layer is applied to
        /// </summary>
        public double LayerWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_LAYER_WIDTH); }
            set { Write(TAG_LAYER_WIDTH, value); }
        }

        /// <summary>
        /// The height of the image the annotation layer is applied to
        /// </summary>
        public double LayerHeight
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_double, RequiresReview = true)]
            get { return ReadDouble(TAG_LAYER_HEIGHT); }
            // Start and end points of each annotation are stored as plain doubles; nothing here
            // relates them to LayerWidth and LayerHeight.
            set { Write(TAG_LAYER_HEIGHT, value); }
        }

        #region Ancillary Stuffs...

        // XML Tag/attribute names...
        private static XMLTag TAG_NAME = XMLTagStrings.GetTag("AnnotationColllection");
        /// <summary>
        /// Attribute names are written into the saved XML, so renaming any of them breaks reading
        /// existing documents.
        /// </summary>
        private static XMLTag TAG_ANGLE_OF_ROTATION = XMLTagStrings.GetTag("AngleOfRotation");
        private static XMLTag TAG_LAYER_WIDTH = XMLTagStrings.GetTag("LayerWidth");
        private static XMLTag TAG_LAYER_HEIGHT = XMLTagStrings.GetTag("LayerHeight");

        #endregion // Ancillary Stuffs...
    }
}
