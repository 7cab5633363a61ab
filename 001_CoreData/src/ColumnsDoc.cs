using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
    /// <summary>
    /// Defines an ordered column list for the StandardDataColumnManager.
    /// </summary>
    public class ColumnsDoc : XactDocContainer<ColumnDoc>, VelroFenDocGetFirst<ColumnDoc>, IColumnsDoc, ICollectionDoc<IColumnDoc>
    {
        /// <summary>
        /// TagID
        /// </summary>
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("COLUMNS");

        /// <summary>
        /// Attribute: Current sort order column
        /// </summary>
        internal static readonly XMLTag ATTR_SORT_COLUMN = XMLTagStrings.GetTag("sortColumn");

        /// <summary>
        /// Attribute: Current sort order direction
        /// </summary>
        private static readonly XMLTag ATTR_SORT_DIRECTION = XMLTagStrings.GetTag("sortDirection");

        /// <summary>
        /// All columns.
        /// </summary>
        private XactDocList<IColumnDoc, ColumnDoc> _columnsDoc;

        /// <summary>
        /// Constructor
        /// </summary>
        public ColumnsDoc(XactDoc parent) : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Returns a detached ColumnDoc; it has no parent until added through Items.
        /// </summary>
        public IColumnDoc CreateItem()
        {
            return new ColumnDoc();
        }

        public IList<IColumnDoc> Items
        {
            get
            {
                // The list wrapper is built on first use and dropped by DestroySubElements, so it
                // is rebuilt after the hierarchy is discarded.
                if (_columnsDoc == null)
                {
                    _columnsDoc = new XactDocList<IColumnDoc, ColumnDoc>(this);
                }

                return _columnsDoc;
            }
        }

        /// <summary>
        /// Get this objects tag.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Sort order.
        /// </summary>
        public SortDirectionEnum SortDirection
        {
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Enumerator, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return (SortDirectionEnum)ReadInt(ATTR_SORT_DIRECTION); }
            set { Write(ATTR_SORT_DIRECTION, (int)value); }
        }

        /// <summary>
        /// Which column is sorted on.
        /// </summary>
        public int SortColumn
        {
            // SortColumn is stored as a plain int; nothing here ties it to a ColNum or an index of
            // the contained columns.
            [SchemaMethod(SchemaType = SchemaType.Optional, TypeOfData = TypeOfData.Integer, Use = SchemaUsage.Optional, RequiresReview = true)]
            get { return ReadInt(ATTR_SORT_COLUMN); }
            set { Write(ATTR_SORT_COLUMN, value); }
        }

        /// <summary>
        /// Destroy the sub-element hierarchy.
        /// </summary>
        protected override void DestroySubElements()
        {
            // Clearing the cached list forces Items to rebuild it from the current elements.
            _columnsDoc = null;
        }

        /// <summary>
        /// Explicit implementations expose the base iteration through VelroFenDocGetFirst without
        /// widening the public surface.
        /// </summary>
        bool VelroFenDocGetFirst<ColumnDoc>.GetFirst(out ColumnDoc doc)
        {
            return base.GetFirst(out doc);
        }

        bool VelroFenDocGetFirst<ColumnDoc>.GetNext(ref ColumnDoc doc)
        {
            return base.GetNext(ref doc);
        }
    }
}
