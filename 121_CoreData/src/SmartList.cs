/*
 * Describes saved list layouts as XML. SmartListsDoc holds SmartListDoc entries keyed by a
 * prefixed integer ID; each SmartListDoc owns one ViewDoc, each ViewDoc owns a ColumnsDoc, and
 * ColumnsDoc contains ColumnDoc elements with per-column number, name, position, sort and width
 * attributes. Child documents are created on first property read and cached in fields that
 * DestroySubElements clears, so the next read builds a fresh child. Setters for child documents
 * copy the given document into the cached one through Assign instead of swapping references. The
 * classes also implement interfaces from Jalterel.Core.Project, translating the local
 * sort-direction enum and exposing the concrete children through interface-typed properties.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
    #region ColumnDoc class
    /// <summary>
    /// One column's settings, each stored as an attribute of the column element. Each getter
    /// carries a SchemaMethod attribute that marks it as a required schema attribute of the stated
    /// data type.
    /// </summary>
    public class ColumnDoc : XactDocContained, IColumnDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.COLUMN);
        internal static readonly XMLTag ATTR_COL_NUM = XMLTagStrings.GetTag(XMLTagName.colNum);
        internal static readonly XMLTag ATTR_COL_NAME = XMLTagStrings.GetTag(XMLTagName.colName);
        internal static readonly XMLTag ATTR_VISIBLE_INDEX = XMLTagStrings.GetTag(XMLTagName.visibleIndex);
        internal static readonly XMLTag ATTR_SORT_INDEX = XMLTagStrings.GetTag(XMLTagName.sortIndex);
        internal static readonly XMLTag ATTR_SORT_ORDER = XMLTagStrings.GetTag(XMLTagName.sortOrder);
        internal static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag(XMLTagName.width);
        internal static readonly XMLTag ATTR_IS_AUTO_WIDTH = XMLTagStrings.GetTag(XMLTagName.isAutoWidth);
        internal static readonly XMLTag ATTR_HIDDEN = XMLTagStrings.GetTag(XMLTagName.hidden);
        internal static readonly XMLTag ATTR_NONE_STANDARD = XMLTagStrings.GetTag(XMLTagName.noneStandard);
        internal static readonly XMLTag ATTR_FIELD_NAME = XMLTagStrings.GetTag(XMLTagName.fieldName);
        internal static readonly XMLTag ATTR_DISPLAY_NAME = XMLTagStrings.GetTag(XMLTagName.displayName);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public ColumnDoc()
            : base(TAG_ID)
        {
        }

        public ColumnDoc(ColumnDoc peer)
            : base(peer)
        {
        }

        #endregion

        #region METHODS
        //==============================================================
        public void Assign(ColumnDoc peer)
        {
            base.Assign(peer);
        }

        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return ColumnDoc.TAG_ID; }
        }

        /// <summary>
        /// ColNum, ColName, VisibleIndex, SortIndex and SortOrder are written with WriteEmptyIsSig.
        /// IsAutoWidth, Width, Hidden, NoneStandard, FieldName and DisplayName use plain Write.
        /// </summary>
        public int ColNum
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnDoc.ATTR_COL_NUM));
            }
            set
            {
                WriteEmptyIsSig(ColumnDoc.ATTR_COL_NUM, value);
            }
        }

        /// <summary>
        /// ColName is the key that ColumnsDoc.Contains and GetByColName match on, using the
        /// culture-sensitive string.CompareTo.
        /// </summary>
        public string ColName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ColumnDoc.ATTR_COL_NAME);
            }
            set
            {
                WriteEmptyIsSig(ColumnDoc.ATTR_COL_NAME, value);
            }
        }

        /// <summary>
        /// ViewDoc.Validate fails a view when two of its columns hold the same value here, hidden
        /// columns included.
        /// </summary>
        public int VisibleIndex
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnDoc.ATTR_VISIBLE_INDEX));
            }
            set
            {
                WriteEmptyIsSig(ColumnDoc.ATTR_VISIBLE_INDEX, value);
            }
        }

        public int SortIndex
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnDoc.ATTR_SORT_INDEX));
            }
            set
            {
                WriteEmptyIsSig(ColumnDoc.ATTR_SORT_INDEX, value);
            }
        }

        public int SortOrder
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnDoc.ATTR_SORT_ORDER));
            }
            set
            {
                WriteEmptyIsSig(ColumnDoc.ATTR_SORT_ORDER, value);
            }
        }

        public bool IsAutoWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ColumnDoc.ATTR_IS_AUTO_WIDTH);
            }
            set
            {
                Write(ColumnDoc.ATTR_IS_AUTO_WIDTH, value);
            }
        }

        public int Width
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnDoc.ATTR_WIDTH));
            }
            set
            {
                Write(ColumnDoc.ATTR_WIDTH, value);
            }
        }

        /// <summary>
        /// GetByColName sets this on columns it creates, to the inverse of its isVisibleByDefault
        /// argument.
        /// </summary>
        public bool Hidden
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ColumnDoc.ATTR_HIDDEN);
            }
            set
            {
                Write(ColumnDoc.ATTR_HIDDEN, value);
            }
        }

        public bool NoneStandard
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ColumnDoc.ATTR_NONE_STANDARD);
            }
            set
            {
                Write(ColumnDoc.ATTR_NONE_STANDARD, value);
            }
        }

        public string FieldName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ColumnDoc.ATTR_FIELD_NAME);
            }
            set
            {
                Write(ColumnDoc.ATTR_FIELD_NAME, value);
            }
        }

        public string DisplayName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ColumnDoc.ATTR_DISPLAY_NAME);
            }
            set
            {
                Write(ColumnDoc.ATTR_DISPLAY_NAME, value);
            }
        }
        #endregion
    }
    #endregion

    #region ColumnsDoc class
    /// <summary>
    /// Column container that also exposes GetFirst and GetNext through VelroFenDocGetFirst so callers
    /// can walk the columns in document order.
    /// </summary>
    public class ColumnsDoc : XactDocContainer<ColumnDoc>, VelroFenDocGetFirst<ColumnDoc>, IColumnsDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.COLUMNS);
        /// <summary>
        /// ATTR_SORT_COLUMN is internal while ATTR_SORT_DIRECTION is private, so other classes in
        /// the assembly can reach only the sort-column tag.
        /// </summary>
        internal static readonly XMLTag ATTR_SORT_COLUMN = XMLTagStrings.GetTag(XMLTagName.sortColumn);
        private static readonly XMLTag ATTR_SORT_DIRECTION = XMLTagStrings.GetTag(XMLTagName.sortDirection);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public ColumnsDoc() : 
            base(TAG_ID)
        {
        }

        public ColumnsDoc(ColumnsDoc peer) : 
            base(peer)
        {
        }

        public ColumnsDoc(XactDoc parent) : 
            base(parent, TAG_ID) 
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(ColumnsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Cached list over this container for Items; it stays null until first use.
        /// </summary>
        private XactDocList<IColumnDoc, ColumnDoc> _columnsDoc;

        public IList<IColumnDoc> Items
        {
            // The ?? assignment builds the XactDocList once and returns that same instance on
            // later calls until DestroySubElements sets the field back to null.
            get { return _columnsDoc ?? (_columnsDoc = new XactDocList<IColumnDoc, ColumnDoc>(this)); }
        }

        /// <summary>
        /// Returns a new ColumnDoc that is not added to this container; the caller decides where it
        /// goes.
        /// </summary>
        public IColumnDoc CreateItem()
        {
            return new ColumnDoc();
        }

        /// <summary>
        /// Clearing the cached list makes the next Items read build a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _columnsDoc = null;
        }

        /// <summary>
        /// The interface's enum has the same values as SortDirectionEnum here (0, 1, 2).
        /// </summary>
        Jalterel.Core.Project.SortDirectionEnum IColumnsDoc.SortDirection
        {
            // Both casts go through the underlying int, so a stored number outside 0 to 2 passes
            // through unchanged rather than failing.
            get { return (Jalterel.Core.Project.SortDirectionEnum)SortDirection; }
            set { SortDirection = (SortDirectionEnum)value; }
        }

        /// <summary>
        /// Walks the columns in document order, starting from GetFirst, and returns the first whose
        /// ColNum matches. An empty container or no match returns null, so callers must check for
        /// it.
        /// </summary>
        public ColumnDoc GetByColNum(int colNum)
        {
            ColumnDoc col;
            if (GetFirst(out col))
            {
                do
                {
                    if (col.ColNum == colNum)
                    {
                        return (col);
                    }
                } while (GetNext(ref col));
            }
            return (null);
        }
        /// <summary>
        /// Same walk as GetByColNum, but only reports whether a match exists. A match means
        /// string.CompareTo returns 0, which is a culture-sensitive comparison rather than an
        /// ordinal one.
        /// </summary>
        public bool Contains(string colName)
        {
            ColumnDoc col;
            if (GetFirst(out col))
            {
                do
                {
                    if (col.ColName.CompareTo(colName) == 0)
                    {
                        return (true);
                    }
                } while (GetNext(ref col));
            }
            return (false);
        }
        /// <summary>
        /// Find-or-create: returns the first column whose name compares equal; otherwise it creates
        /// one, names it, sets Hidden to the opposite of isVisibleByDefault and adds it to this
        /// container. For example, GetByColName("Size", false) on a list without "Size" adds a new
        /// hidden column named "Size", with its other attributes left unset.
        /// </summary>
        public ColumnDoc GetByColName(string colName, bool isVisibleByDefault = true)
        {
            ColumnDoc col;

            if (this.GetFirst(out col))
            {
                do
                {
                    if (col.ColName.CompareTo(colName) == 0)
                    {
                        return (col);
                    }
                } while (this.GetNext(ref col));
            }

            // create a new column doc with the specified name
            col = new ColumnDoc();
            col.ColName = colName;
            col.Hidden = !isVisibleByDefault;
            // The new column is added before it is returned, so it belongs to this container when
            // the caller receives it.
            this.Add(col);
            return (col);
        }
        #endregion

        #region METHODS - VelroFenDocGetFirst
        //==============================================================
        bool VelroFenDocGetFirst<ColumnDoc>.GetFirst(out ColumnDoc doc)
        {
            // The explicit interface members forward to the base GetFirst and GetNext, the same
            // pair the lookup methods above call by name.
            return (base.GetFirst(out doc));
        }

        bool VelroFenDocGetFirst<ColumnDoc>.GetNext(ref ColumnDoc doc)
        {
            return (base.GetNext(ref doc));
        }
        #endregion	

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return ColumnsDoc.TAG_ID; }
        }

        /// <summary>
        /// Numbered Ascending 0, Descending 1 and None 2. SortDirection stores these numbers, so
        /// reordering the members changes the meaning of values already written.
        /// </summary>
        public enum SortDirectionEnum
        {
            Ascending = 0, 
            Descending, 
            None
        };

        public SortDirectionEnum SortDirection
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // The attribute is read as an int and cast back with no range check.
                return ((SortDirectionEnum)(ReadInt(ATTR_SORT_DIRECTION)));
            }
            set
            {
                Write(ATTR_SORT_DIRECTION, (int)value);
            }
        }

        public int SortColumn
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadInt(ColumnsDoc.ATTR_SORT_COLUMN));
            }
            set
            {
                Write(ColumnsDoc.ATTR_SORT_COLUMN, value);
            }
        }

        #endregion
    }
    #endregion

    #region ViewDoc class
    /// <summary>
    /// One view of a list, owning a lazily created ColumnsDoc and a contents-view flag attribute.
    /// </summary>
    public class ViewDoc : XactDoc, IViewDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.VIEW);
        private static readonly XMLTag ATTR_IS_CONTENTS_VIEW = XMLTagStrings.GetTag(XMLTagName.IsContentsView);
        /// <summary>
        /// Cached columns child; null until Columns is first read, and set back to null by
        /// DestroySubElements.
        /// </summary>
        private ColumnsDoc _columns = null;
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public ViewDoc() : 
            base(TAG_ID)
        {
        }

        public ViewDoc(ViewDoc peer) : 
            base(peer)
        {
        }

        public ViewDoc(XactDoc parent) : 
            base(parent, TAG_ID) 
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        /// <summary>
        /// Destroy the object's sub-elements.
        /// </summary>
        protected override void DestroySubElements()
        {
            _columns = null;
        }

        public void Assign(ViewDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Checks only that no two columns share a VisibleIndex. The indices are grouped, and any
        /// group with more than one member fails the view.
        /// </summary>
        public bool Validate()
        {
            // Columns with visible indices 0, 1, 1 give a group of two for index 1, so the result
            // is false. An empty column list has no groups, so the result is true.
            if (Columns.Select(col => col.VisibleIndex).GroupBy(vi => vi).Where(g => g.Count() > 1).Select(g => g.Key).Any())
            {
                return false;
            }

            return true;
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return ViewDoc.TAG_ID; }
        }
        public ColumnsDoc Columns
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
            get
            {
                // Created on first read with this view as parent, so reading Columns never returns
                // null.
                if (_columns == null)
                {
                    _columns = new ColumnsDoc(this);
                }
                return (_columns);
            }
            set
            {
                // The setter copies value into the existing or newly created child through Assign,
                // so the child object under this view stays the same and only its content changes.
                Columns.Assign(value);
            }
        }
        /// <summary>
        /// Returns the same cached ColumnsDoc as the public Columns property.
        /// </summary>
        IColumnsDoc IViewDoc.Columns { get { return Columns; } }
        public bool IsContentsView
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return (ReadBool(ATTR_IS_CONTENTS_VIEW));
            }
            set
            {
                Write(ATTR_IS_CONTENTS_VIEW, value);
            }
        }
        #endregion
    }
    #endregion

    #region SmartListDoc class
    /// <summary>
    /// One saved list: an integer ID written under the "SL3" prefix, plus one ViewDoc child.
    /// </summary>
    public class SmartListDoc : XactDoc, ISmartListDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.SMARTLIST_DOC);
        private const string ID_PREFIX = "SL3";
        private ViewDoc _view = null;
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public SmartListDoc()
            : base(TAG_ID)
        {
        }

        public SmartListDoc(SmartListDoc peer)
            : base(peer)
        {
        }

        public SmartListDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region OVERRIDES

        /// <summary>
        /// Drops the cached view so the next View read builds a new ViewDoc.
        /// </summary>
        protected override void DestroySubElements()
        {
            _view = null;
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(SmartListDoc peer)
        {
            base.Assign(peer);
        }
        #endregion

        #region PROPERTIES
        //==============================================================

        public int ID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadIDAttribute(SmartListDoc.IDPrefix);
            }
            set
            {
                WriteIDAttribute(SmartListDoc.IDPrefix, value);
            }
        }
        
        public static string IDPrefix
        {
            // ExcludeFromSchema keeps this static prefix out of the schema description, since it
            // is not an attribute of the element.
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return (SmartListDoc.ID_PREFIX);
            }
        }

        protected override XMLTag EleTag
        {
            get { return SmartListDoc.TAG_ID; }
        }

        IViewDoc ISmartListDoc.View { get { return View; } }
        /// <summary>
        /// Created on first read with this list as parent, and filled through Assign on set, the
        /// same pattern as ViewDoc.Columns.
        /// </summary>
        public ViewDoc View
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
            get
            {
                if (_view == null)
                {
                    _view = new ViewDoc(this);
                }
                return (_view);
            }
            set
            {
                View.Assign(value);
            }
        }
        #endregion	
    }
    #endregion

    #region SmartListsDoc class
    /// <summary>
    /// Holds SmartListDoc children, reachable both through the interface list Items and by numeric
    /// ID.
    /// </summary>
    public class SmartListsDoc : XactDoc, ISmartListsDoc
    {
        #region MEMBER VARIABLES
        //==============================================================
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag(XMLTagName.SMARTLISTS);
        #endregion

        #region CONSTRUCTION / DESTRUCTION
        //==============================================================
        public SmartListsDoc()
            : base(TAG_ID)
        {
        }

        public SmartListsDoc(SmartListsDoc peer)
            : base(peer)
        {
        }

        public SmartListsDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }
        #endregion

        #region METHODS
        //==============================================================
        public void Assign(SmartListsDoc peer)
        {
            base.Assign(peer);
        }

        private XactDocList<ISmartListDoc, SmartListDoc> _smartListsDoc;

        public IList<ISmartListDoc> Items
        {
            get { return _smartListsDoc ?? (_smartListsDoc = new XactDocList<ISmartListDoc, SmartListDoc>(this)); }
        }

        /// <summary>
        /// Returns a detached SmartListDoc; it is not added to Items.
        /// </summary>
        public ISmartListDoc CreateItem()
        {
            return new SmartListDoc();
        }

        protected override void DestroySubElements()
        {
            _smartListsDoc = null;
        }

        /// <summary>
        /// Replace-by-ID: any child found under doc.ID is removed, then doc is appended in either
        /// case.
        /// </summary>
        public void AddOrUpdate(SmartListDoc doc)
        {
            SmartListDoc child;

            if (GetFromID(doc.ID, out child))
            {
                RemoveChild(child);
            }
            this.AppendChild(doc);
        }

        public bool GetFromID(int id, out SmartListDoc doc)
        {
            doc = new SmartListDoc();
            // Prefix and number are joined with no separator, so ID 12 is looked up as "SL312".
            // doc is always a fresh SmartListDoc, so only the returned bool tells whether a match
            // was found.
            string sId = SmartListDoc.IDPrefix + id;
            return (GetDocFromID(sId, doc));
        }
        #endregion

        #region PROPERTIES
        //==============================================================
        protected override XMLTag EleTag
        {
            get { return SmartListsDoc.TAG_ID; }
        }
        #endregion
    }
    #endregion
}
