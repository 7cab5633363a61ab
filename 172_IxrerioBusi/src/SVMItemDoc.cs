using System;
using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// One Item element; its fields are stored as attributes, and its tags and notes are child
    /// collections created on first use.
    /// </summary>
    public class SVMItemDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Item");

        // Attribute Names
        private static readonly XMLTag ATTR_ROOM = XMLTagStrings.GetTag("room");
        /// <summary>
        /// Each XMLTag names the attribute that the matching property reads and writes; changing a
        /// string changes what is read from existing records.
        /// </summary>
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
        private static readonly XMLTag ATTR_DENSITY = XMLTagStrings.GetTag("density");
        private static readonly XMLTag ATTR_SOIL_LEVEL = XMLTagStrings.GetTag("soilLevel");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_CALC = XMLTagStrings.GetTag("calc");
        private static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
        private static readonly XMLTag ATTR_LEVEL = XMLTagStrings.GetTag("level");
        /// <summary>
        /// The same grpID attribute name is used on notes, so items and notes can carry a shared
        /// group number.
        /// </summary>
        private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("grpID");

        // Sub-element objects
        private SVMTagsDoc _tags;
        private SVMNotesDoc _notes;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SVMItemDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMItemDoc(SVMItemDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMItemDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Property for the element tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Destroys sub-element objects
        /// </summary>
        protected override void DestroySubElements()
        {
            // Null out any sub-element ptrs
            _tags = null;
            // Cleared so the Tags and Notes getters rebuild their wrappers after the underlying
            // content changes.
            _notes = null;
        }
        
        /// <summary>
        /// ASSIGN - Assigns another item to this document.
        /// </summary>
        /// <param name="peer">the SVMItemDoc to be assigned</param>
        public void Assign(SVMItemDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }
        #endregion

        #region Property

        /// <summary>
        /// Property that provides access to the name of the XML element represented by this doc
        /// </summary>
        public static XMLTag ElementName
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Room
        /// </summary>
        public string Room
        {
            // The value is read from the room attribute on each access, not cached in a field.
            get { return ReadString(ATTR_ROOM); }
            set { Write(ATTR_ROOM, value); }
        }

        /// <summary>
        /// Level
        /// </summary>
        public string Level
        {
            get { return ReadString(ATTR_LEVEL); }
            set { Write(ATTR_LEVEL, value); }
        }

        /// <summary>
        /// Category
        /// </summary>
        public string Cat
        {
            get { return ReadString(ATTR_CAT); }
            set { Write(ATTR_CAT, value); }
        }

        /// <summary>
        /// Sel
        /// </summary>
        public string Sel
        {
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }

        /// <summary>
        /// Density
        /// </summary>
        public string Density
        {
            get { return ReadString(ATTR_DENSITY); }
            set { Write(ATTR_DENSITY, value); }
        }

        /// <summary>
        /// Soil Level
        /// </summary>
        public string SoilLevel
        {
            get { return ReadString(ATTR_SOIL_LEVEL); }
            set { Write(ATTR_SOIL_LEVEL, value); }
        }

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// Calc
        /// </summary>
        public string Calc
        {
            get { return ReadString(ATTR_CALC); }
            set { Write(ATTR_CALC, value); }
        }

        /// <summary>
        /// Qty
        /// </summary>
        public double Qty
        {
            // Read and written as a double, so quantities may be fractional.
            get { return ReadDouble(ATTR_QTY); }
            set { Write(ATTR_QTY, value); }
        }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit
        {
            get { return ReadString(ATTR_UNIT); }
            set { Write(ATTR_UNIT, value); }
        }

        /// <summary>
        /// Property for the SVMTags
        /// </summary>
        public SVMTagsDoc Tags
        {
            get
            {
                if (_tags == null)
                {
                    // Created with this item as parent, so tags added here belong to this item's
                    // element.
                    _tags = new SVMTagsDoc(this);
                }
                return _tags;
            }
            set
            {
                // Copies the tags of value into this item's own tag collection rather than
                // swapping references.
                Tags.Assign(value);
            }
        }

        /// <summary>
        /// Property for the SVMNotes
        /// </summary>
        public SVMNotesDoc Notes
        {
            get
            {
                if (_notes == null)
                {
                    _notes = new SVMNotesDoc(this);
                }
                return _notes;
            }
            set
            {
                // Copies the notes of value into this item's own note collection rather than
                // swapping references.
                Notes.Assign(value);
            }
        }

        /// <summary>
        /// GroupID
        /// </summary>
        public int GroupID
        {
            // Stored as an int attribute shared by name with notes.
            get { return ReadInt(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }
        #endregion
    }
}
