/*
 * Lists claim representatives in a one-column smart list. The constructor adds the Name column and
 * then calls Refresh. Refresh asks the contact table asynchronously for ClaimRep selection items
 * and passes one ClaimRepSLHeaderRow per result to RefreshList.
 */
namespace Ixrerio.MP.Proj.Model
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Core.Sys;
    using Core.Data;
    using Core.MP.Model;

    using Ixrerio.Interface.ITables;
    using Res = Ixrerio.Data.Res.RS;

    #endregion Using Directives

    public class ClaimRepSLModel : SmartListModel
    {
        public SmartListColumn NameColumn { get; set; }

        /////////////////
        // Constructor //
        /////////////////
        public ClaimRepSLModel(IXm8State state)
        {
            // Initialize name columns
            State = state;

            // Keyed by ClaimRepSLHeaderRow.NAME_COL, so it shows each row's Name value; its width
            // adjusts automatically.
            NameColumn = new SmartListColumn(ClaimRepSLHeaderRow.NAME_COL,
                "Name", typeof(string), true, false, false, true, true, true) { AutoWidth = true };

            ColumnsList.Add(NameColumn);

            Refresh();
        }

        ////////////
        // Public //
        ////////////
        public void Refresh()
        {
            GetData(RefreshList);
        }

        ///////////////////////////////
        // Overrides / Event Handler //
        ///////////////////////////////

        // Get data from elsewhere and refresh the model
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            // WaitingForData is set before the request and cleared only inside the callback, after
            // the rows have been handed on. If the callback never runs, it stays set.
            WaitingForData = true;

            State.Xm8Tables.Contact.GetSelectionItemsAsync(
                new ContactTypeEnum[] { ContactTypeEnum.ClaimRep },
                (ObservableCollection<ContactSelectionItem> results) =>
                    {
                        OnGetDataComplete(from res in results
                                          select (SmartListRow)new ClaimRepSLHeaderRow(res.Name));
                        WaitingForData = false;
                    });
        }

        // Public access to this property
        public IXm8State State { get; private set; }

        public bool DialogAccepted { get; internal set; }
    }
}
