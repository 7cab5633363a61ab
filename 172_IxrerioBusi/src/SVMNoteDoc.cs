using System;
using Core.Data;
using Core.Sys;
using Core.Interface;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    /// <summary>
    /// One Note element with its text, room, level, group and flags as attributes.
    /// </summary>
    public class SVMNoteDoc : Core.Sys.XactDoc
    {
        // Element name
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("Note");

        // Attribute Names
        private static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");
        private static readonly XMLTag ATTR_INTERNAL = XMLTagStrings.GetTag("internal");
        private static readonly XMLTag ATTR_ROOM = XMLTagStrings.GetTag("room");
        private static readonly XMLTag ATTR_LEVEL = XMLTagStrings.GetTag("level");
        /// <summary>
        /// This flag refers to the preceding note, so reordering or removing notes changes what it
        /// points at.
        /// </summary>
        private static readonly XMLTag ATTR_ATTACHED_TO_PREV = XMLTagStrings.GetTag("attachedToPrevious");
        /// <summary>
        /// The same grpID name as on items, so a note and items can share a group number.
        /// </summary>
        private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("grpID");

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SVMNoteDoc()
            : base(TAG_NAME) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="peer">Peer object</param>
        public SVMNoteDoc(SVMNoteDoc peer) 
            : base(peer) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        public SVMNoteDoc(XactDoc parent) 
            : base(parent, TAG_NAME)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property that provides access to the name of the XML element represented by this doc
        /// </summary>
        public static XMLTag ElementName
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// ASSIGN - Assigns another SVMNote to this document.
        /// </summary>
        /// <param name="peer">the SVMNoteDoc to be assigned</param>
        public void Assign(SVMNoteDoc peer)
        {
            // Have the base class do the heavy lifting -- this is the same as saying
            // "this = peer" only a lot more complicated...
            base.Assign(peer);
        }

        /// <summary>
        /// NoteText
        /// </summary>
        public string NoteText
        {
            get { return ReadString(ATTR_TEXT); }
            set { Write(ATTR_TEXT, value); }
        }

        /// <summary>
        /// Internal
        /// </summary>
        public bool InternalNote
        {
            // Read as a bool from the internal attribute.
            get { return ReadBool(ATTR_INTERNAL); }
            set { Write(ATTR_INTERNAL, value); }
        }

        /// <summary>
        /// AttachedToPrevious
        /// </summary>
        public bool AttachedToPrevious
        {
            get { return ReadBool(ATTR_ATTACHED_TO_PREV); }
            set { Write(ATTR_ATTACHED_TO_PREV, value); }
        }

        /// <summary>
        /// Room
        /// </summary>
        public string Room
        {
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
        /// GroupID
        /// </summary>
        public int GroupID
        {
            get { return ReadInt(ATTR_GROUP_ID); }
            set { Write(ATTR_GROUP_ID, value); }
        }
        #endregion
    }
}
