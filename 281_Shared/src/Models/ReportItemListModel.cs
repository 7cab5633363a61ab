/*
 * Base for list models of report items, with a profile code and a read-only flag fixed at
 * construction. Subclasses fill ListItems; GetSortKeyFromIndex reads a row's sort key after
 * checking both the index and the item.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.XactDocs;
using Shared.Util;
using Jalterel.Core.Calculations;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Shared.Models
{
    public abstract class ReportItemListModel : ListModel<ListDisplayItem>
    {
        #region Events

        public Func<string, bool> IsReportItemEditable;

        #endregion

        #region Field Members

        protected readonly string _profileCode;
        protected readonly bool _readOnly;

        #endregion

        #region Properties

        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        #endregion

        #region Constructors

        protected ReportItemListModel(string profileCode, bool readOnly)
        {
            _profileCode = profileCode;
            _readOnly = readOnly;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Asks the optional IsReportItemEditable callback; with no callback attached, every code
        /// counts as not editable.
        /// </summary>
        protected bool CallIsReportItemEditable(string code)
        {
            var handler = IsReportItemEditable;
            return handler != null && handler(code);
        }

        public string GetSortKeyFromIndex(int index)
        {
            ValidateIndex(index);
            var item = ListItems[index];
            ValidateItem(item);
            return item.SortKey;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The valid range is 0 to Count-1; with three items, an index of 3 or -1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected void ValidateIndex(int index)
        {
            if ((index < 0) || (index >= ListItems.Count))
            {
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// A null slot in the list is reported as NullReferenceException before SortKey is read.
        /// </summary>
        protected void ValidateItem(ListDisplayItem item)
        {
            if (item == null)
            {
                throw new NullReferenceException();
            }
        }

        #endregion
    }
}
