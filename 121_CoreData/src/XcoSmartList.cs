/*
 * Holds another form of list layout as XML. XcoSmartListsDoc contains XcoSmartListDoc entries,
 * each with a string ID, a sort column index, a sort-ascending flag, a contents-view flag and a
 * lazily created XcoColumnInfosDoc. That child contains XcoColumnInfoDoc entries with a column ID,
 * header, width and hidden flag. Every value is an attribute read and written through the XactDoc
 * helpers, and copying goes through Assign into the base class. XcoSmartListDoc overrides GetKey
 * to return its Id, so anything keying entries through GetKey sees the SlId attribute value.
 */
using Core.Sys;

namespace Core.Data
{
    #region XcoColumnInfoDoc
    /// <summary>
    /// Column entry with no parent-taking constructor, so it is only made through the default or
    /// copy constructor.
    /// </summary>
    public class XcoColumnInfoDoc : XactDocContained
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.XcoColumnInfo);
        internal static readonly XMLTag ATTR_COL_ID = XMLTagStrings.GetTag(XMLTagName.colId);
        internal static readonly XMLTag ATTR_COL_HEADER = XMLTagStrings.GetTag(XMLTagName.colHeader);
        internal static readonly XMLTag ATTR_COL_WIDTH = XMLTagStrings.GetTag(XMLTagName.colWidth);
        internal static readonly XMLTag ATTR_COL_HIDDEN = XMLTagStrings.GetTag(XMLTagName.colHidden);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public XcoColumnInfoDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public XcoColumnInfoDoc(XcoColumnInfoDoc peer)
            : base(peer)
        {
        }

        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return XcoColumnInfoDoc.TAG_ID; }
        }

        /// <summary>
        /// Id and Header are written with WriteEmptyIsSig, while Width and Hidden use plain Write.
        /// </summary>
        public string Id
        {
            get
            {
                return ReadString(XcoColumnInfoDoc.ATTR_COL_ID);
            }
            set
            {
                WriteEmptyIsSig(XcoColumnInfoDoc.ATTR_COL_ID, value);
            }
        }
        
        public string Header
        {
            get
            {
                return ReadString(XcoColumnInfoDoc.ATTR_COL_HEADER);
            }
            set
            {
                WriteEmptyIsSig(XcoColumnInfoDoc.ATTR_COL_HEADER, value);
            }
        }
        
        /// <summary>
        /// Width is held as a double here, unlike the int Width of ColumnDoc.
        /// </summary>
        public double Width
        {
            get
            {
                return ReadDouble(XcoColumnInfoDoc.ATTR_COL_WIDTH);
            }
            set
            {
                Write(XcoColumnInfoDoc.ATTR_COL_WIDTH, value);
            }
        }
        
        /// <summary>
        /// Read and written as a bool attribute under the colHidden tag.
        /// </summary>
        public bool Hidden
        {
            get
            {
                return ReadBool(XcoColumnInfoDoc.ATTR_COL_HIDDEN);
            }
            set
            {
                Write(XcoColumnInfoDoc.ATTR_COL_HIDDEN, value);
            }
        }

        #endregion

        #region PUBLIC METHODS
        //==============================================================
        public void Assign(XcoColumnInfoDoc peer)
        {
            base.Assign(peer);
        }
        #endregion
    }
    #endregion

    #region XcoColumnInfosDoc
    /// <summary>
    /// Container with no lookup helpers of its own; its entries are handled through the
    /// XactDocContainer base.
    /// </summary>
    public class XcoColumnInfosDoc : XactDocContainer<XcoColumnInfoDoc>
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.XcoColumnInfos);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public XcoColumnInfosDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public XcoColumnInfosDoc(XcoColumnInfosDoc peer)
            : base(peer)
        {
        }

        public XcoColumnInfosDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return XcoColumnInfosDoc.TAG_ID; }
        }
        #endregion

        #region PUBLIC METHODS
        //==============================================================
        public void Assign(XcoColumnInfosDoc peer)
        {
            base.Assign(peer);
        }
        #endregion
    }
    #endregion

    #region XcoSmartListDoc
    public class XcoSmartListDoc : XactDocContained
    {
        #region MEMBER VARIABLES
        //==============================================================
        private XcoColumnInfosDoc _columnInfos = null;
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.XcoSmartListDoc);
        internal static readonly XMLTag TAG_SL_ID = XMLTagStrings.GetTag(XMLTagName.SlId);
        /// <summary>
        /// This tag comes from XMLTagName.SortIndex, a different name from the sortIndex used by
        /// ColumnDoc.SortIndex.
        /// </summary>
        internal static readonly XMLTag TAG_SORT_COLUMN_INDEX = XMLTagStrings.GetTag(XMLTagName.SortIndex);
        internal static readonly XMLTag TAG_SORT_ASCENDING = XMLTagStrings.GetTag(XMLTagName.SortAsc);
        /// <summary>
        /// Uses the same tag name, IsContentsView, as ViewDoc's contents-view flag.
        /// </summary>
        internal static readonly XMLTag TAG_IS_CONTENTS_VIEW = XMLTagStrings.GetTag(XMLTagName.IsContentsView);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public XcoSmartListDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public XcoSmartListDoc(XcoSmartListDoc peer)
            : base(peer)
        {
        }

        public XcoSmartListDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return XcoSmartListDoc.TAG_ID; }
        }

        /// <summary>
        /// Unlike the column Id, this Id is written with plain Write; GetKey returns it.
        /// </summary>
        public string Id
        {
            get { return ReadString(XcoSmartListDoc.TAG_SL_ID); }
            set { Write(XcoSmartListDoc.TAG_SL_ID, value); }
        }

        public int SortColumnIndex
        {
            get { return ReadInt(XcoSmartListDoc.TAG_SORT_COLUMN_INDEX); }
            set { Write(XcoSmartListDoc.TAG_SORT_COLUMN_INDEX, value); }
        }

        /// <summary>
        /// A two-state flag, whereas ColumnsDoc uses a three-value SortDirectionEnum that also
        /// allows None.
        /// </summary>
        public bool SortAscending
        {
            get { return ReadBool(XcoSmartListDoc.TAG_SORT_ASCENDING); }
            set { Write(XcoSmartListDoc.TAG_SORT_ASCENDING, value); }
        }

        public bool IsContentsView
        {
            get 
            {
                return ReadBool(XcoSmartListDoc.TAG_IS_CONTENTS_VIEW); 
            }
            set 
            { 
                Write(XcoSmartListDoc.TAG_IS_CONTENTS_VIEW, value); 
            }
        }
        
        public XcoColumnInfosDoc ColumnInfos
        {
            get
            {
                // The _columnInfos field stays null until this first read, which creates the child
                // with this entry as parent. The setter copies value in through Assign rather than
                // replacing the field.
                if (_columnInfos == null)
                {
                    _columnInfos = new XcoColumnInfosDoc(this);
                }
                return _columnInfos;
            }
            set { ColumnInfos.Assign(value); }
        }
        #endregion

        #region OVERRIDES

        /// <summary>
        /// Forgets the cached ColumnInfos child so the next read builds a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _columnInfos = null;
        }
        #endregion

        #region PUBLIC METHODS
        //==============================================================
        public void Assign(XcoSmartListDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Returns Id unchanged as the entry's key, so an empty or repeated Id gives an empty or
        /// repeated key.
        /// </summary>
        public override string GetKey()
        {
            return this.Id;
        }
        #endregion
    }
    #endregion

    #region XcoSmartListsDoc
    /// <summary>
    /// Container of XcoSmartListDoc entries whose own members are limited to construction, copying
    /// and its tag.
    /// </summary>
    public class XcoSmartListsDoc : XactDocContainer<XcoSmartListDoc>
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.XcoSmartLists);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public XcoSmartListsDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public XcoSmartListsDoc(XcoSmartListsDoc peer)
            : base(peer)
        {
        }

        public XcoSmartListsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return XcoSmartListsDoc.TAG_ID; }
        }
        #endregion

        #region PUBLIC METHODS
        //==============================================================
        public void Assign(XcoSmartListsDoc peer)
        {
            base.Assign(peer);
        }
        #endregion
    }
    #endregion
}
