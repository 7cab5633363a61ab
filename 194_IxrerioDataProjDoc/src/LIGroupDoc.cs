/*
 * Models one GROUP element of a project document as an XactDoc, with a desc name attribute, a
 * total attribute and six child docs: room info, missing walls, subrooms, room and area dimension
 * variables, and line items. Each child is built on the first read of its property, with this
 * group as parent, and cached in a private field until DestroySubElements drops all six
 * references. Setters never replace a cached child; they hand the incoming doc to the existing
 * child's Assign. Groups nest through Append, which adds another LIGroupDoc as a child element.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LIGroupDoc : XactDoc, IMissWallsParentDoc {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GROUP");

        internal static readonly XMLTag ATTR_DESC  = XMLTagStrings.GetTag("desc");
        /// <summary>
        /// Uses the same "total" tag string as LIItemsDoc.ATTR_LINE_ITEMS_TOTAL, but each is
        /// written on its own element.
        /// </summary>
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");

        /// <summary>
        /// Lazy caches for the child docs; each stays null until its property getter runs, and is
        /// null again after DestroySubElements.
        /// </summary>
        private LIRoomInfoDoc _roomInfo;
        private LIMissWallsDoc _missingWalls;
        private LISubroomsDoc _subrooms;
        private LIRoomDimVarsDoc _roomDimVars;
        private LIItemsDoc _items;
        private LIAreaDimVarsDoc _area;

        public LIGroupDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Copy constructor: the peer goes to the base as is, and all six cache fields start null,
        /// so the getters build the child docs again with this instance as parent.
        /// </summary>
        public LIGroupDoc(LIGroupDoc peer)
            : base(peer) {}

        public LIGroupDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Clears all six caches together, so the next read of any child property constructs a
        /// fresh doc parented to this group instead of returning one built before the reset.
        /// </summary>
        protected override void DestroySubElements() {
            _roomInfo = null;
            _missingWalls = null;
            _subrooms = null;
            _roomDimVars = null;
            _items = null;
            _area = null;
        }

        public LIRoomInfoDoc RoomInfo {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                // Built on demand rather than in the constructor, so no LIRoomInfoDoc object
                // exists for this group until the first read.
                if (_roomInfo == null) {
                    _roomInfo = new LIRoomInfoDoc(this);
                }
                return _roomInfo;
            }
            set {
                // Goes through the getter, so the child is created first if needed; value is
                // handed to that child's Assign and is never stored in _roomInfo itself.
                RoomInfo.Assign(value);
            }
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
                // Same pattern as RoomInfo: it assigns into the lazily created child and does not
                // replace it.
                MissingWalls.Assign(value);
            }
        }

        public LISubroomsDoc Subrooms {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                if (_subrooms == null) {
                    _subrooms = new LISubroomsDoc(this);
                }
                return _subrooms;
            }
            set {
                Subrooms.Assign(value);
            }
        }

        public LIRoomDimVarsDoc RoomDimVariables {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                if (_roomDimVars == null) {
                    _roomDimVars = new LIRoomDimVarsDoc(this);
                }
                return _roomDimVars;
            }
            set {
                RoomDimVariables.Assign(value);
            }
        }

        public LIItemsDoc Items {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                if (_items == null) {
                    _items = new LIItemsDoc(this);
                }
                return _items;
            }
            set {
                Items.Assign(value);
            }
        }

        public LIAreaDimVarsDoc AreaDimVariables {
            [SchemaMethod(
                SchemaType     = SchemaType.Element,
                Recurrance     = Recurrance.One,
                RequiresReview = true)]
            get {
                if (_area == null) {
                    _area = new LIAreaDimVarsDoc(this);
                }
                return _area;
            }
            set {
                AreaDimVariables.Assign(value);
            }
        }

        /// <summary>Group Name.</summary>
        public string Description {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_string,
                MaxLength      = 1024,
                Use            = SchemaUsage.required,
                Documentation  = "Group name.",
                RequiresReview = true)]
            get {
                // Returns whatever ReadString yields for desc; nothing in this property checks the
                // declared 1024-character limit or the required use.
                return (ReadString(ATTR_DESC));
            }
            set {
                Write(ATTR_DESC, value);
            }
        }

        /// <summary>
        /// Total line item amount for the group (including totals from all child
        /// groups).  If this is the Root Group this is the subtotal of all line
        /// items (Not including BSCs or permits/fees).
        /// </summary>
        public double Total {
            [SchemaMethod(
                SchemaType     = SchemaType.Attribute,
                TypeOfData     = TypeOfData.type_double,
                Use            = SchemaUsage.required,
                MaxInclusive   = 999999999.99,
                AllowNeg       = true,
                FractionDigits = 2,
                Documentation  =
                    "Total line item amount for the group (including totals from" +
                    " all child groups).  If this is the Root Group this is the" +
                    " subtotal of all line items (Not including BSCs or" +
                    " permits/fees).",
                RequiresReview = true)]
            get {
                // Total is only stored and read back here; no code in this class adds up child
                // group totals, which matches the NoMonetaryCalculations mark, so whoever fills
                // the group must supply the summed figure.
                return (ReadDouble(ATTR_TOTAL));
            }
            set {
                // The double goes to Write unchanged; a value such as 12.345 is not rounded to two
                // fraction digits in this setter, and negatives pass through.
                Write(ATTR_TOTAL, value);
            }
        }

        protected override XMLTag EleTag {
            get {
                return (TAG_NAME);
            }
        }

        /// <summary>
        /// Append a group doc.  The doc must be stand alone.
        /// This doc takes ownership of the passed in doc.
        /// </summary>
        public void Append(LIGroupDoc groupDoc) {
            // Adds another group as a child element, which is how groups nest into a tree beneath
            // this one.
            AppendChild(groupDoc);
        }

        public void Assign(LIGroupDoc peer) {
            // Delegates to the base Assign; this method does not reset the six cache fields.
            base.Assign(peer);
        }
    } // class
} // namespace
