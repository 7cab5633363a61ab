/*
 * Abstract base for list models of display items that keeps a profile code and a read-only flag
 * fixed at construction, asks an assignable callback whether a report item code is editable, and
 * returns sort keys by index after checking bounds and null.
 */
using System;
using Xm8Operations;

namespace Shared.Models
{
    public abstract class ReportItemListModel : ListModel<ListDisplayItem>
    {
        protected readonly string _profileCode;
        protected readonly bool _readOnly;

        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        public Func<string, bool> IsReportItemEditable;

        protected ReportItemListModel(string profileCode, bool readOnly)
        {
            _profileCode = profileCode;
            _readOnly = readOnly;
        }

        /// <summary>
        /// With no IsReportItemEditable callback assigned, every code is treated as not editable.
        /// </summary>
        protected bool CallIsReportItemEditable(string code)
        {
            var isReportItemEditable = IsReportItemEditable;
            if (isReportItemEditable != null)
            {
                return isReportItemEditable(code);
            }

            return false;
        }

        /// <summary>
        /// Throws IndexOutOfRangeException for an index outside 0..Count-1 and
        /// NullReferenceException for a null entry, instead of returning a default key.
        /// </summary>
        public string GetSortKeyFromIndex(int index)
        {
            ValidateIndex(index);

            var item = ListItems[index];
            ValidateItem(item);
            return item.SortKey;
        }

        protected void ValidateIndex(int index)
        {
            if (index < 0 || index >= ListItems.Count)
            {
                throw new IndexOutOfRangeException();
            }
        }

        protected void ValidateItem(ListDisplayItem item)
        {
            if (item == null)
            {
                throw new NullReferenceException();
            }
        }
    }
}
