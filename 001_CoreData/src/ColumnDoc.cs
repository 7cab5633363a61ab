using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// Defines a column for the StandardDataColumnManager.
    /// </summary>
    public class ColumnDoc : XactDocContained, IColumnDoc
    {
        /// <summary>
        /// Tag name for this document
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COLUMN");

        /// <summary>
        /// Attribute: column id
        /// </summary>
        internal static readonly XMLTag ATTR_COL_NUM = XMLTagStrings.GetTag("colNum");

        /// <summary>
        /// Attribute: column name
        /// </summary>
        internal static readonly XMLTag ATTR_COL_NAME = XMLTagStrings.GetTag("colName");

        /// <summary>
        /// Attribute: index within visible columns. Store this way for compatibility with V7
        /// </summary>
        internal static readonly XMLTag ATTR_VISIBLE_INDEX = XMLTagStrings.GetTag("visibleIndex");

        /// <summary>
        /// Attribute: column index into full column list
        /// </summary>
        internal static readonly XMLTag ATTR_SORT_INDEX = XMLTagStrings.GetTag("sortIndex");

        /// <summary>
        /// Attribute: Order that columns are sorted in
        /// </summary>
        internal static readonly XMLTag ATTR_SORT_ORDER = XMLTagStrings.GetTag("sortOrder");

        /// <summary>
        /// Attribute: column reference width
        /// </summary>
        internal static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");

        /// <summary>
        /// Attribute: column width is set automatically
        /// </summary>
        internal static readonly XMLTag ATTR_IS_AUTO_WIDTH = XMLTagStrings.GetTag("isAutoWidth");

        /// <summary>
        /// Attribute: column will not be displayed from the pref dialog
        /// </summary>
        internal static readonly XMLTag ATTR_HIDDEN = XMLTagStrings.GetTag("hidden");

        /// <summary>
        /// Attribute: column name unrecognized in this version
        /// </summary>
        internal static readonly XMLTag ATTR_NONE_STANDARD = XMLTagStrings.GetTag("noneStandard");

        /// <summary>
        /// Attribute: column field name
        /// </summary>
        internal static readonly XMLTag ATTR_FIELD_NAME = XMLTagStrings.GetTag("fieldName");

        /// <summary>
        /// Attribute: column display name
        /// </summary>
        internal static readonly XMLTag ATTR_DISPLAY_NAME = XMLTagStrings.GetTag("displayName");

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnDoc() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Get this objects tag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Id for this column definition.
        /// </summary>
        public int ColNum
        {
            // ReadInt is the only read path, so an absent attribute and a stored value cannot be
            // told apart by callers of this getter.
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_COL_NUM); }
            // Written with WriteEmptyIsSig rather than Write, so a zero id is kept as a meaningful
            // value; the same holds for ColName, VisibleIndex, SortIndex and SortOrder.
            set { WriteEmptyIsSig(ATTR_COL_NUM, value); }
        }

        /// <summary>
        /// Name of this column which is what would be displayed in the header, i.e. "Unit Cost". 
        /// </summary>
        public string ColName
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_COL_NAME); }
            // Written with WriteEmptyIsSig, so an empty name is stored as significant rather than
            // treated as absent, unlike FieldName and DisplayName.
            set { WriteEmptyIsSig(ATTR_COL_NAME, value); }
        }

        /// <summary>
        /// Visible index of this column
        /// </summary>
        public int VisibleIndex
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_VISIBLE_INDEX); }
            // VisibleIndex counts only visible columns, while SortIndex counts the full column
            // list; keep the two in step when columns are hidden or reordered.
            set { WriteEmptyIsSig(ATTR_VISIBLE_INDEX, value); }
        }

        /// <summary>
        /// Index of the column in the Columns Container
        /// </summary>
        public int SortIndex
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SORT_INDEX); }
            // SortIndex is the position in the full column list, not among visible columns; a
            // column can have SortIndex 5 and VisibleIndex 2.
            set { WriteEmptyIsSig(ATTR_SORT_INDEX, value); }
        }

        /// <summary>
        /// Sort Order of this column among all columns
        /// </summary>
        public int SortOrder
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SORT_ORDER); }
            // SortOrder ranks this column among all columns for sorting, separate from either
            // index above.
            set { WriteEmptyIsSig(ATTR_SORT_ORDER, value); }
        }

        /// <summary>
        /// Whether or not the width of this column is set automatically
        /// </summary>
        public bool IsAutoWidth
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_IS_AUTO_WIDTH); }
            // Plain Write is used for IsAutoWidth, Width, Hidden and NoneStandard, unlike the id,
            // name and index attributes.
            set { Write(ATTR_IS_AUTO_WIDTH, value); }
        }

        /// <summary>
        /// Width of this column
        /// </summary>
        public int Width
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_WIDTH); }
            // Width is the stored reference width; whether it applies depends on IsAutoWidth.
            set { Write(ATTR_WIDTH, value); }
        }

        /// <summary>
        /// Whether or not this column should never be displayed from the prefs
        /// </summary>
        public bool Hidden
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_HIDDEN); }
            // Hidden only keeps the column out of the prefs dialog; it is separate from
            // VisibleIndex.
            set { Write(ATTR_HIDDEN, value); }
        }

        /// <summary>
        /// Whether or not this column name is known by standard code
        /// </summary>
        public bool NoneStandard
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadBool(ATTR_NONE_STANDARD); }
            // NoneStandard marks a column name this version does not recognise, so it can be kept
            // rather than dropped.
            set { Write(ATTR_NONE_STANDARD, value); }
        }

        /// <summary>
        /// This column's properly capitalized field name
        /// </summary>
        public string FieldName
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_FIELD_NAME); }
            // FieldName and DisplayName are written with plain Write, unlike ColName.
            set { Write(ATTR_FIELD_NAME, value); }
        }

        /// <summary>
        /// This column's header display name
        /// </summary>
        public string DisplayName
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.String, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadString(ATTR_DISPLAY_NAME); }
            set { Write(ATTR_DISPLAY_NAME, value); }
        }
    }
}
