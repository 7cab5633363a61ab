/*
 * Holds the ROOM_INFO element for a group: the room's shape, its dimension text and a sketch
 * thumbnail id. Shape is stored as a string and converted to and from SubroomTypeEnum through the
 * SubroomTypeList of a fresh DimSubroomDoc on every get and set; the other two values are plain
 * attribute reads and writes.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIRoomInfoDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM_INFO");

        internal static readonly XMLTag ATTR_SHAPE = XMLTagStrings.GetTag("shape");
        internal static readonly XMLTag ATTR_DIM_STRING = XMLTagStrings.GetTag("dimString");
        internal static readonly XMLTag ATTR_SK_THUMBNAIL = XMLTagStrings.GetTag("sketchThumbnailId");

        public LIRoomInfoDoc() : base(TAG_NAME) {}

        public LIRoomInfoDoc(LIRoomInfoDoc peer)
            : base(peer) {}

        public LIRoomInfoDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        public SubroomTypeEnum Shape {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                MaxLength      = 23,
                Use            = SchemaUsage.required,
                Documentation  = "Shape of the room.",
                RequiresReview = true)]
            get {
                // Builds a new DimSubroomDoc on each read only to reach its SubroomTypeList, then
                // maps the stored string to the enum, so reading in a loop constructs one
                // DimSubroomDoc per call.
                return ((new DimSubroomDoc()).SubroomTypeList.GetEnumValue(ReadString(ATTR_SHAPE)));
            }
            set {
                // Reverse of the getter: the enum becomes its stored string before Write, so
                // setting and then getting returns the same enum as long as GetDbValue and
                // GetEnumValue are inverses.
                Write(ATTR_SHAPE, (new DimSubroomDoc()).SubroomTypeList.GetDbValue(value));
            }
        }

        public string DimensionString {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                MaxLength      = 1024,
                Use            = SchemaUsage.required,
                Documentation  = "Dimensions of the room.",
                RequiresReview = true)]
            get {
                return (ReadString(ATTR_DIM_STRING));
            }
            set {
                Write(ATTR_DIM_STRING, value);
            }
        }


        /// <summary>
        /// The id that ties the SKETCH_ROOM_THUMBNAIL to the GROUP information.
        /// This will only exist for Sketch-dimensioned rooms.
        /// </summary>
        public int SketchThumbnailID {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_integer, //e.g. 32 bit,
                Use            = SchemaUsage.required,
                MaxInclusive   = 99999,
                Pattern        = "[0-9]*",
                Documentation  =
                    "The id that ties the SKETCH_ROOM_THUMBNAIL to the GROUP" +
                    " information.  This will only exist for Sketch-dimensioned" +
                    " rooms.",
                RequiresReview = true)]
            get {
                return (ReadInt(ATTR_SK_THUMBNAIL));
            }
            set {
                // Calls WriteEmptyIsSig instead of the Write that every other setter in these
                // files uses, so this attribute takes a different base path.
                WriteEmptyIsSig(ATTR_SK_THUMBNAIL, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        public void Assign(LIRoomInfoDoc peer) {
            base.Assign(peer);
        }
    } // class
} // namespace
