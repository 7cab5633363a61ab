using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// This list is modeled to be used as a private list, a group list and/or
    /// an autolist of company headers.
    /// </summary>
    public class CompanyHeaderListModel : ReportItemListModel
    {
        private readonly ICompanyHeader _companyHeader;

        public CompanyHeaderListModel(string profileCode, ICompanyHeader companyHeader, bool readOnly)
            : base(profileCode, readOnly)
        {
            _companyHeader = companyHeader;
        }

        /// <summary>
        /// Re-reads the current user's headers for this profile and merges them into the shown
        /// list, so index-to-sort-key mapping follows the fresh data.
        /// </summary>
        public void RefreshList()
        {
            IXm8State xm8State = Shared.Data.GlobalXm8StateWrapper.Xm8State;
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true, new List<string>
                {
                    _profileCode
                }, false, null);

            List<CompanyHeaderSelectionItem> lookupItems = _companyHeader.GetSelectionItems(filter);

            // Get our list items
            List<ListDisplayItem> selectionItems = lookupItems.ConvertAll(CompanyHeaderSelectionItemToListDisplayItem);
            MergeInNewListItems(selectionItems);
        }

        /// <summary>
        /// Deletes the named item from the profile file. Then calls RefreshList to properly
        /// set all index keys from the model data.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool Delete(int index)
        {
            // The sort key is read before RefreshList, since the refresh can shift which item an
            // index points to.
            var filter = new CompanyHeaderFilter(Shared.Data.GlobalXm8StateWrapper.Xm8State.Instance, 0, false, _profileCode, false, GetSortKeyFromIndex(index));
            bool success = _companyHeader.Delete(filter);
            // The list is refreshed even when the delete fails, and the delete result is returned
            // unchanged.
            RefreshList();
            return success;
        }

        public CompanyHeaderDoc GetCompanyHeader(int index, bool isUserHeader = false)
        {
            IXm8State xm8State = Shared.Data.GlobalXm8StateWrapper.Xm8State;
            // A user header is keyed by the user's Xid with instance 0; a shared header by
            // instance with Xid 0.
            var key = new CompanyHeaderKey((isUserHeader ? 0 : xm8State.Instance),
                (isUserHeader ? xm8State.UserRecord.Xid : 0), _profileCode, GetSortKeyFromIndex(index));

            CompanyHeaderDocData docData;
            // Returns null when no header exists for the key.
            if (_companyHeader.Get(key, out docData))
            {
                var companyHeaderDoc = new CompanyHeaderDoc();
                companyHeaderDoc.Load(docData.DocBytes, true);
                return companyHeaderDoc;
            }
            return null;
        }

        /// <summary>
        /// Returns if the item is a shared item
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsCompanyHeaderEditable(int index)
        {
            return CallIsReportItemEditable(GetSortKeyFromIndex(index));
        }

        private static ListDisplayItem CompanyHeaderSelectionItemToListDisplayItem(CompanyHeaderSelectionItem selectionItem)
        {
            // Only the code is carried into the display item.
            var listDisplayItem = new ListDisplayItem(selectionItem.Code);
            return listDisplayItem;
        }
    }
}
