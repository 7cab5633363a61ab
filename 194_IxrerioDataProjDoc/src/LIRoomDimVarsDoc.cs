/*
 * Holds the ROOM_DIM_VARS element: fourteen room measurements, such as wall, ceiling and floor
 * areas, perimeters and sketched roof figures, each a double attribute. Every property is a thin
 * pass-through: getters call ReadDouble and setters call Write with the matching tag, so this
 * class derives no value from another. Besides the parentless, copy and parent constructors, two
 * more accept an XMLTag that goes to the base in place of TAG_NAME. LIGroupDoc creates one lazily
 * as its RoomDimVariables child.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIRoomDimVarsDoc : XactDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROOM_DIM_VARS");

        /// <summary>
        /// One tag per property below; each property's getter and setter always use the same tag.
        /// </summary>
        internal static readonly XMLTag ATTR_SF_WALLS            = XMLTagStrings.GetTag("sfWalls");
        internal static readonly XMLTag ATTR_SF_CEILING          = XMLTagStrings.GetTag("sfCeiling");
        internal static readonly XMLTag ATTR_SF_WALLS_CEILING    = XMLTagStrings.GetTag("sfWallsCeiling");
        internal static readonly XMLTag ATTR_SF_FLOOR            = XMLTagStrings.GetTag("sfFloor");
        internal static readonly XMLTag ATTR_SY_FLOOR            = XMLTagStrings.GetTag("syFloor");
        internal static readonly XMLTag ATTR_LF_FLOOR_PERIM      = XMLTagStrings.GetTag("lfFloorPerim");
        internal static readonly XMLTag ATTR_SF_LONG_WALL        = XMLTagStrings.GetTag("sfLongWall");
        internal static readonly XMLTag ATTR_SF_SHORT_WALL       = XMLTagStrings.GetTag("sfShortWall");
        internal static readonly XMLTag ATTR_LF_CEILING_PERIM    = XMLTagStrings.GetTag("lfCeilingPerim");
        internal static readonly XMLTag ATTR_SF_SK_ROOF          = XMLTagStrings.GetTag("sfSkRoof");
        internal static readonly XMLTag ATTR_SK_ROOF_SQ          = XMLTagStrings.GetTag("skRoofSquares");
        internal static readonly XMLTag ATTR_LF_SK_ROOF_PERIM    = XMLTagStrings.GetTag("lfSkRoofPerim");
        internal static readonly XMLTag ATTR_LF_SK_ROOF_RIDGE    = XMLTagStrings.GetTag("lfSkRoofRidge");
        internal static readonly XMLTag ATTR_LF_SK_ROOF_HIP      = XMLTagStrings.GetTag("lfSkRoofHip");

        /// <summary>
        /// Parentless constructor; no attribute is set here, so each getter returns whatever
        /// ReadDouble gives for an unset attribute until its setter runs.
        /// </summary>
        public LIRoomDimVarsDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Lets the same dimension attributes be held under another element name, because the given
        /// tag replaces TAG_NAME in the base call.
        /// </summary>
        public LIRoomDimVarsDoc(XMLTag tag) : base(tag) {}

        /// <summary>
        /// Copy constructor; the peer goes to the base as is, and this class has no instance
        /// fields, so nothing else needs copying.
        /// </summary>
        public LIRoomDimVarsDoc(LIRoomDimVarsDoc peer)
            : base(peer) {}

        public LIRoomDimVarsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Combines a parent with a custom tag, the two options of the constructors above.
        /// </summary>
        public LIRoomDimVarsDoc(XactDoc parent, XMLTag tag) : base(parent, tag) {}

        public double SFWalls {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of walls.",
                RequiresReview = true)]
            get {
                // SFWallsCeiling has its own attribute and is not computed as SFWalls plus
                // SFCeiling, so walls of 400 and a ceiling of 120 give 520 only if the writer also
                // stores 520.
                return (ReadDouble(ATTR_SF_WALLS));
            }
            set {
                // Setters pass the double unchanged; nothing here rounds to two fraction digits,
                // caps at 999999999.99 or rejects negatives.
                Write(ATTR_SF_WALLS, value);
            }
        }

        public double SFCeiling {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of ceiling.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_SF_CEILING));
            }
            set {
                Write(ATTR_SF_CEILING, value);
            }
        }

        public double SFWallsCeiling {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of walls and ceiling.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_SF_WALLS_CEILING));
            }
            set {
                Write(ATTR_SF_WALLS_CEILING, value);
            }
        }

        public double SFFloor {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of floor.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_SF_FLOOR));
            }
            set {
                Write(ATTR_SF_FLOOR, value);
            }
        }

        public double SYFloor {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square yards of floor.",
                RequiresReview = true)]
            get {
                // SYFloor is likewise its own attribute, not derived from SFFloor; at 9 square
                // feet per square yard, 180 square feet of floor corresponds to 20, and keeping
                // the two consistent is up to the writer.
                return (ReadDouble(ATTR_SY_FLOOR));
            }
            set {
                Write(ATTR_SY_FLOOR, value);
            }
        }

        public double LFFloorPermimeter {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Linear feet of floor perimeter.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_LF_FLOOR_PERIM));
            }
            set {
                Write(ATTR_LF_FLOOR_PERIM, value);
            }
        }

        public double LFLongWall {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of long wall.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_SF_LONG_WALL));
            }
            set {
                Write(ATTR_SF_LONG_WALL, value);
            }
        }

        public double LFShortWall {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Square footage of short wall.",
                RequiresReview = true)]
            get {
                // Stored apart from SFWalls; nothing in this class checks the long and short wall
                // values against that total.
                return (ReadDouble(ATTR_SF_SHORT_WALL));
            }
            set {
                Write(ATTR_SF_SHORT_WALL, value);
            }
        }

        public double LFCeilingPerim {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Linear feet of ceiling perimeter.",
                RequiresReview = true)]
            get {
                // The ceiling perimeter is kept apart from LFFloorPermimeter; the two may differ,
                // and this class fills neither from the other.
                return (ReadDouble(ATTR_LF_CEILING_PERIM));
            }
            set {
                Write(ATTR_LF_CEILING_PERIM, value);
            }
        }

        public double SFSketchRoof {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Surface area of a sketched roof.",
                RequiresReview = true)]
            get {
                // The sketched roof values, from here through LFSketchRoofHip, are plain stored
                // figures like the room values above; no other property in this class reads them.
                return (ReadDouble(ATTR_SF_SK_ROOF));
            }
            set {
                Write(ATTR_SF_SK_ROOF, value);
            }
        }

        public double SketchRoofSquares {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  = "Number of squares for sketched roof.",
                RequiresReview = true)]
            get {
                // Stored independently of SFSketchRoof; nothing in this class converts roof area
                // into squares, so the writer must set both.
                return (ReadDouble(ATTR_SK_ROOF_SQ));
            }
            set {
                Write(ATTR_SK_ROOF_SQ, value);
            }
        }

        public double LFSketchRoofPerimeter {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  =
                    "Linear feet of sketched roof ridge length.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_LF_SK_ROOF_PERIM));
            }
            set {
                Write(ATTR_LF_SK_ROOF_PERIM, value);
            }
        }

        public double LFSketchRoofRidge {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  =
                    "Linear feet of sketched roof ridge length.",
                RequiresReview = true)]
            get {
                // Ridge, hip and perimeter lengths each have their own tag and are written
                // independently.
                return (ReadDouble(ATTR_LF_SK_ROOF_RIDGE));
            }
            set {
                Write(ATTR_LF_SK_ROOF_RIDGE, value);
            }
        }

        public double LFSketchRoofHip {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                FractionDigits = 2,
                Documentation  =
                    "Linear feet of sketched roof hip length.",
                RequiresReview = true)]
            get {
                return (ReadDouble(ATTR_LF_SK_ROOF_HIP));
            }
            set {
                Write(ATTR_LF_SK_ROOF_HIP, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        public void Assign(LIRoomDimVarsDoc peer) {
            // Accepts only another LIRoomDimVarsDoc; LIGroupDoc's RoomDimVariables setter reaches
            // this method through its cached child.
            base.Assign(peer);
        }
    } // class
} // namespace
