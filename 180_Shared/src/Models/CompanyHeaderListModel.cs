/*
 * Lists the company header codes of one profile as display items, reading them through the header
 * table passed to the constructor. RefreshList queries by the current instance, the user's Xid and
 * this profile, and merges the codes into the existing list. Delete and GetCompanyHeader find a
 * header by the sort key at a list index, and Delete refreshes the list whether or not the delete
 * succeeded.
 */
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class CompanyHeaderListModel : ReportItemListModel
    {
        private readonly ICompanyHeader _companyHeader;

        public CompanyHeaderListModel(string profileCode, ICompanyHeader companyHeader, bool readOnly) : base(profileCode, readOnly)
        {
            _companyHeader = companyHeader;
        }

        public void RefreshList()
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;
            var filter = new CompanyHeaderFilter(xm8State.Instance, xm8State.UserXid, true , new List<string> { _profileCode });
            var listItems = _companyHeader.GetSelectionItems(filter).ConvertAll(CompanyHeaderSelectionItemToListDisplayItem);
            MergeInNewListItems(listItems);
        }

        public override bool Delete(int index)
        {
            // Deletes by instance with Xid 0 and the code found at the list index.
            var filter = new CompanyHeaderFilter(Data.GlobalXm8StateWrapper.Xm8State.Instance, 0, false, _profileCode, false, GetSortKeyFromIndex(index));

            bool success = _companyHeader.Delete(filter);
            RefreshList();
            return success;
        }

        public CompanyHeaderDoc GetCompanyHeader(int index, bool isUserHeader = false)
        {
            var xm8State = Data.GlobalXm8StateWrapper.Xm8State;
            // A user header is keyed by instance 0 and the user's Xid; otherwise the key uses the
            // state's instance and Xid 0.
            var instance = isUserHeader ? 0 : xm8State.Instance;
            var xid = isUserHeader ? xm8State.UserRecord.Xid : 0;
            var key = new CompanyHeaderKey(instance, xid, _profileCode, GetSortKeyFromIndex(index));
            if (_companyHeader.Get(key, out CompanyHeaderDocData result))
            {
                var companyHeaderDoc = new CompanyHeaderDoc();
                companyHeaderDoc.Load(result.DocBytes, true);
                return companyHeaderDoc;
            }
            // Null when no header matches the key.
            return null;
        }

        public bool IsCompanyHeaderEditable(int index)
        {
            return CallIsReportItemEditable(GetSortKeyFromIndex(index));
        }

        private static ListDisplayItem CompanyHeaderSelectionItemToListDisplayItem(CompanyHeaderSelectionItem selectionItem)
        {
            return new ListDisplayItem(selectionItem.Code);
        }
    }
}
