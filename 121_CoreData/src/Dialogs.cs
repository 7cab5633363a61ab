/*
 * Maps dialog records onto XML elements. DialogDoc reads and writes one dialog's numeric ID,
 * window info and tag list as attributes through the XactDoc helpers, and DialogsDoc holds those
 * elements as children. DialogsDoc finds a dialog by turning its number into a prefixed ID string.
 * AddOrUpdate uses that lookup to remove a matching child before it appends the new one. Storage,
 * copying and child handling all go through the base class.
 */
using Core.Sys;

namespace Core.Data
{
    #region DialogDoc class
    /// <summary>
    /// One dialog element whose ID, window info and tags are all attributes on that element.
    /// </summary>
    public class DialogDoc : XactDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.DIALOG_DOC);
        internal static readonly XMLTag ATTR_WINDOW_INFO = XMLTagStrings.GetTag(XMLTagName.windowInfo);
        internal static readonly XMLTag ATTR_TAG_DATA = XMLTagStrings.GetTag(XMLTagName.tags);
        /// <summary>
        /// Joined to the numeric ID, with no separator, to form the stored ID string; GetFromID
        /// turns dialog 7 into "SLD7".
        /// </summary>
        private const string ID_PREFIX = "SLD";
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public DialogDoc() : 
            base(TAG_ID)
        {
        }

        public DialogDoc(DialogDoc peer) : 
            base(peer)
        {
        }

        public DialogDoc(XactDoc parent) : 
            base(parent, TAG_ID) 
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(DialogDoc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        public DialogIDEnum ID
        {
            get
            {
                // The stored ID is read back as an int under this prefix and cast to DialogIDEnum;
                // C# does not check that the number names a defined member.
                return ((DialogIDEnum)ReadIDAttribute(DialogDoc.IDPrefix));
            }
            set
            {
                WriteIDAttribute(DialogDoc.IDPrefix, (int)value);
            }
        }
        public static string IDPrefix
        {
            get
            {
                return (DialogDoc.ID_PREFIX);
            }
        }
        protected override XMLTag EleTag
        {
            get { return DialogDoc.TAG_ID; }
        }

        public WindowInfo WindowInfo
        {
            get
            {
                return ReadWindowInfo(DialogDoc.ATTR_WINDOW_INFO);
            }
            set
            {
                Write(DialogDoc.ATTR_WINDOW_INFO, value);
            }
        }

        /// <summary>
        /// Tags live in one string attribute, and the getter parses it into a new TagCollection on
        /// every call. Changes made to a returned collection reach the element only when it is
        /// assigned back through the setter, which writes its ToString() form.
        /// </summary>
        public TagCollection Tags
        {
            get
            {
                string tags = ReadString(DialogDoc.ATTR_TAG_DATA);
                TagCollection tagCollection = new TagCollection(tags);
                return (tagCollection);
            }
            set
            {
                Write(DialogDoc.ATTR_TAG_DATA, value.ToString());
            }
        }
        #endregion
    }
    #endregion

    #region DialogsDoc class
    /// <summary>
    /// Container element whose children are DialogDoc elements, looked up by prefixed dialog ID.
    /// </summary>
    public class DialogsDoc : XactDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.DIALOGS);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public DialogsDoc()
            : base(TAG_ID)
        {
        }

        public DialogsDoc(DialogsDoc peer)
            : base(peer)
        {
        }

        public DialogsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(DialogsDoc peer)
        {
            base.Assign(peer);
        }
        /// <summary>
        /// Replace-by-ID: looks up a child under doc.ID, removes the found child if there is one,
        /// then appends doc whether or not a match existed.
        /// </summary>
        public void AddOrUpdate(DialogDoc doc)
        {
            DialogDoc child;

            if (GetFromID((int)doc.ID, out child))
            {
                RemoveChild(child); 
            }
            this.AppendChild(doc);
        }
        public void RemoveAll()
        {
            RemoveAllChildren();
        }
        /// <summary>
        /// Builds the key from prefix and number, so id 3 gives "SLD3", and passes a new DialogDoc
        /// to GetDocFromID. doc is never null on return, even when the result is false, so callers
        /// must test the returned bool rather than doc.
        /// </summary>
        public bool GetFromID(int id, out DialogDoc doc)
        {
            doc = new DialogDoc();
            string sId = DialogDoc.IDPrefix + id;
            return (GetDocFromID(sId, doc));
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return DialogsDoc.TAG_ID; }
        }
        #endregion
    }
    #endregion	
}
