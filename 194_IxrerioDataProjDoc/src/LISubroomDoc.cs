/*
 * Represents one SUBROOM element: its number, description, shape and dimension text as attributes,
 * plus a lazily built LIMissWallsDoc child for its missing walls. Like LIGroupDoc, it implements
 * IMissWallsParentDoc and caches the child in a field until DestroySubElements clears it. Shape is
 * stored as a string mapped through DimSubroomDoc's SubroomTypeList. LISubroomsDoc.Append adds
 * instances of this type under a SUBROOMS element.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LISubroomDoc : XactDoc, IMissWallsParentDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUBROOM");

        internal static readonly XMLTag ATTR_SUBROOM_NUM = XMLTagStrings.GetTag("subroomNum");
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_SHAPE = XMLTagStrings.GetTag("shape");
        internal static readonly XMLTag ATTR_DIM_STRING = XMLTagStrings.GetTag("dimString");

        /// <summary>
        /// Null until MissingWalls is first read; after that it holds the child built with this
        /// subroom as parent.
        /// </summary>
        private LIMissWallsDoc _missingWalls;

        public LISubroomDoc() : base(TAG_NAME) {}

        public LISubroomDoc(LISubroomDoc peer)
            : base(peer) {}

        public LISubroomDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override void DestroySubElements() {
            // After this call, the next MissingWalls read constructs a fresh container rather than
            // returning the earlier one.
            _missingWalls = null;
        }

        public LIMissWallsDoc MissingWalls {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                if (_missingWalls == null) {
                    _missingWalls = new LIMissWallsDoc(this);
                }
                return _missingWalls;
            }
            set {
                // Passes value into the existing or newly created child through Assign;
                // _missingWalls never points at value itself.
                MissingWalls.Assign(value);
            }
        }

        public int SubroomNumber {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_integer, //e.g. 32 bit,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999,
                Documentation  = "Number of the subroom.",
                RequiresReview = true)]
            get {
                // A plain int read; the schema caps it at 999, and nothing here keeps numbers
                // unique across the subrooms of one container, so duplicates pass through.
                return (ReadInt(ATTR_SUBROOM_NUM));
            }
            set {
                Write(ATTR_SUBROOM_NUM, value);
            }
        }

        public string Description {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 1024,
                Documentation  = "Description/Name of the subroom.",
                RequiresReview = true)]
            get {
                return (ReadString(ATTR_DESC));
            }
            set {
                Write(ATTR_DESC, value);
            }
        }

        public SubroomTypeEnum Shape {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 23,
                Documentation  = "Shape of the subroom.",
                RequiresReview = true)]
            get {
                // Same conversion as LIRoomInfoDoc.Shape, with a new DimSubroomDoc per read, so
                // room and subroom shapes share one string mapping.
                return ((new DimSubroomDoc()).SubroomTypeList.GetEnumValue(ReadString(ATTR_SHAPE)));
            }
            set {
                // The enum becomes its stored string before Write; this setter does not check the
                // declared 23-character limit.
                Write(ATTR_SHAPE, (new DimSubroomDoc()).SubroomTypeList.GetDbValue(value));
            }
        }

        public string DimensionString {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 1024,
                Documentation  = "Dimensions of the subroom.",
                RequiresReview = true)]
            get {
                return (ReadString(ATTR_DIM_STRING));
            }
            set {
                Write(ATTR_DIM_STRING, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        public void Assign(LISubroomDoc peer) {
            base.Assign(peer);
        }
    } // class
} // namespace
