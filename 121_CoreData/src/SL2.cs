/*
 * Stores SL2 records as XML. SL2Doc keeps a string ID under the "SL2" prefix, view settings as a
 * byte array written through the hex helpers, and window info. SL2sDoc holds those records as
 * children and finds one by joining the prefix to its ID string. AddOrUpdate reuses that lookup to
 * remove a match before appending the new record. The layout follows the dialog classes, except
 * that the ID here is a string rather than a number.
 */
using Core.Sys;

namespace Core.Data
{
    #region SL2Doc class
    /// <summary>
    /// One SL2 element whose ID, view settings and window info are all attributes.
    /// </summary>
    public class SL2Doc : XactDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.SMARTLIST_DIALOG_DOC);
        internal static readonly XMLTag ATTR_VIEW_SETTINGS = XMLTagStrings.GetTag(XMLTagName.view_settings);
        internal static readonly XMLTag ATTR_WIN_INFO = XMLTagStrings.GetTag(XMLTagName.win_info);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public SL2Doc()
            : base(TAG_ID)
        {
        }

        public SL2Doc(SL2Doc peer)
            : base(peer)
        {
        }

        public SL2Doc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(SL2Doc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        private const string ID_PREFIX = "SL2";
        /// <summary>
        /// The ID is read and written as a string under the prefix, so GetFromID can join it
        /// directly: ID "A1" is looked up as "SL2A1".
        /// </summary>
        public string ID
        {
            get
            {
                return ReadIDAttributeString(SL2Doc.IDPrefix);
            }
            set
            {
                WriteIDAttribute(SL2Doc.IDPrefix, value);
            }
        }
        public static string IDPrefix
        {
            get
            {
                return (SL2Doc.ID_PREFIX);
            }
        }
        protected override XMLTag EleTag
        {
            get { return SL2Doc.TAG_ID; }
        }

        /// <summary>
        /// View settings are raw bytes kept in a single attribute through the hex read and write
        /// helpers; each get returns the array produced by ReadByteArrayFromHex.
        /// </summary>
        public byte[] ViewSettings
        {
            get
            {
                return ReadByteArrayFromHex(SL2Doc.ATTR_VIEW_SETTINGS);
            }
            set
            {
                WriteByteArrayToHex(SL2Doc.ATTR_VIEW_SETTINGS, value);
            }
        }

        public WindowInfo WinInfo
        {
            get
            {
                return ReadWindowInfo(SL2Doc.ATTR_WIN_INFO);
            }
            set
            {
                Write(SL2Doc.ATTR_WIN_INFO, value);
            }
        }

        #endregion
    }
    #endregion

    #region SL2sDoc class
    /// <summary>
    /// Container of SL2Doc children, looked up by prefixed string ID.
    /// </summary>
    public class SL2sDoc : XactDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.SL2S);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public SL2sDoc()
            : base(TAG_ID)
        {
        }

        public SL2sDoc(DialogsDoc peer)
            : base(peer)
        {
        }

        public SL2sDoc(SL2sDoc peer)
            : base(peer)
        {
        }

        public SL2sDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(SL2sDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Looks up an existing child with the same string ID, removes it if found, and then
        /// appends doc in either case.
        /// </summary>
        public void AddOrUpdate(SL2Doc doc)
        {
            SL2Doc child;

            if (GetFromID(doc.ID, out child))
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
        /// Joins prefix and id with no separator, so id "12" gives "SL212". doc is always a fresh
        /// SL2Doc, even when nothing matches, so the returned bool is the only found flag.
        /// </summary>
        public bool GetFromID(string id, out SL2Doc doc)
        {
            doc = new SL2Doc();
            string sId = SL2Doc.IDPrefix + id;
            return (GetDocFromID(sId, doc));
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return SL2sDoc.TAG_ID; }
        }
        #endregion
    }
    #endregion	
}
