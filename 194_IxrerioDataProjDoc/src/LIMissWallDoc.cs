/*
 * Represents one MISS_WALL element: a missing wall's quantity, dimension text, the room it opens
 * into and its type, each an attribute read and written through the XactDoc base.
 * LIMissWallsDoc.Append accepts instances of this type, and both LIGroupDoc and LISubroomDoc
 * expose that container through MissingWalls.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIMissWallDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISS_WALL");

        internal static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        /// <summary>
        /// Uses the same "dimString" tag string that LIRoomInfoDoc and LISubroomDoc use for their
        /// dimension text.
        /// </summary>
        internal static readonly XMLTag ATTR_DIM_STRING = XMLTagStrings.GetTag("dimString");
        internal static readonly XMLTag ATTR_OPENS_INTO = XMLTagStrings.GetTag("opensInto");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        public LIMissWallDoc() : base(TAG_NAME) {}

        public LIMissWallDoc(LIMissWallDoc peer)
            : base(peer) {}

        public LIMissWallDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>Quantity of the missing walls.</summary>
        public int Quantity {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_integer, //e.g. 32 bit,
                Use            = SchemaUsage.required,
                MaxInclusive   = 99,
                Documentation  = "Quantity of this Missing Wall.",
                RequiresReview = true)]
            get {
                // Read as an int; the schema caps it at 99, but neither accessor checks this, so a
                // value of 150 passes straight to Write.
                return (ReadInt(ATTR_QTY));
            }
            set {
                Write(ATTR_QTY, value);
            }
        }

        public string DimensionString {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 1024,
                Documentation  = "Dimensions of the Missing Wall.",
                RequiresReview = true)]
            get {
                return (ReadString(ATTR_DIM_STRING));
            }
            set {
                Write(ATTR_DIM_STRING, value);
            }
        }

        public string OpensInto {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 20,
                Documentation  =
                    "The room the Missing Wall opens into, may be \"E\" if opens" +
                    " to the exterior.",
                RequiresReview = true)]
            get {
                // Held as plain text, and nothing in this class links it to a room doc, so the
                // string must match the room by hand.
                return (ReadString(ATTR_OPENS_INTO));
            }
            set {
                Write(ATTR_OPENS_INTO, value);
            }
        }

        public string Type {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                Use            = SchemaUsage.required,
                MaxLength      = 35,
                Documentation  =
                    "Description of the type of missing wall. (Example: Goes to" +
                    " Floor, Goes to Ceiling, etc.",
                RequiresReview = true)]
            get {
                // Plain text limited to 35 characters in the schema; no list of allowed values is
                // checked here, unlike Shape in LIRoomInfoDoc, which maps through SubroomTypeList.
                return (ReadString(ATTR_TYPE));
            }
            set {
                Write(ATTR_TYPE, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        /// <summary>
        /// Typed overload that forwards to the base Assign, so callers can pass only another
        /// LIMissWallDoc.
        /// </summary>
        public void Assign(LIMissWallDoc peer) {
            base.Assign(peer);
        }
    } // class
} // namespace
