/*
 * Drives a searchable list of default notes of one profile-data table type. Rows come from a
 * cached collection of selection items that RefreshNotesSelectionItems fetches asynchronously.
 * Once the fetch completes, GetData turns the cache into DefaultNotesRow rows and hands them to
 * RefreshList. Deleting rows removes their keys from profile data and, on success, repeats that
 * fetch-then-rebuild cycle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class DefaultNotesModel : SmartListModel
    {
        public DefaultNotesModel(ProfileDataType noteTableType, IXm8State state)
        {
            // State and NoteTableType are set before the refresh below, which reads both.
            State = state;
            NoteTableType = noteTableType;
            DialogResult = false;

            InitList();

            // The fetch is asynchronous, so the list stays empty until the callback rebuilds it.
            RefreshNotesSelectionItems(() => GetData(RefreshList));
        }

        private void InitList()
        {
            CreateColumns();

            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;

            InitButtonsAndOptions();
        }

        private void CreateColumns()
        {
            // The field names "Code" and "Description" must match DefaultNotesRow's column
            // constants, because its GetColVal throws on any other name.
            var codeColumn = new SmartListColumn("Code", RS.CODE, typeof(string), true, false, false, true, true, true)
            {
                AutoWidth = true
            };
            var descriptionColumn = new SmartListColumn("Description", RS.DESCRIPTION, typeof(string), true, false, false, true, true, true)
            {
                AutoWidth = true
            };

            ColumnsList.Add(codeColumn);
            ColumnsList.Add(descriptionColumn);
        }

        private void InitButtonsAndOptions()
        {
            ShowButtonsPanel = true;

            //Remove the open and view buttons
            var buttonsToDisable = new List<ButtonController> {OpenButton, ViewButton};
            RemoveButtons(buttonsToDisable);

            // Remove copy, cut, and paste options from right-click and alt+s
            var optionsToDisable = new List<ContextMenuController> {CopyMni, CutMni, PasteMni};
            RemoveOptions(optionsToDisable);

        }

        protected override void OnDelete(List<SmartListRow> rows)
        {
            if (rows == null)
                return;

            var dbId = State.ProfileCode;
            var deleteKeys = new List<ProfileDataKey>();
            // Rows that are not DefaultNotesRow are skipped. Each key combines the current profile
            // code, this table type and the row code.
            foreach (var row in rows.OfType<DefaultNotesRow>())
            {
                deleteKeys.Add(new ProfileDataKey(dbId, NoteTableType, row.Code));
            }

            State.Xm8Tables.ProfileData.DeleteListAsync(deleteKeys, (result, failed) =>
                {
                    if (result)
                    {  //Refresh the note selection items and the grid
                        RefreshNotesSelectionItems(() => GetData(RefreshList));
                    }
                    else
                    {
                        // On failure the warning lists the failed codes joined by commas; for
                        // example, codes A and B give "A,B".
                        var error = Core.Data.Res.RS.COULD_NOT_DELETE_TYPES_CODES(NoteTableType.Key, string.Join(",", failed.Select(x => x.Code)));
                        DisplayWarningMessage(error);
                    }
                });
        }

        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            var defNotesRows = new List<SmartListRow>();

            // A null or empty cache yields an empty row list, which is still passed to the
            // callback so the grid is cleared.
            if (NoteSelectionItems != null && NoteSelectionItems.Count > 0)
            {
                for (int i = 0, iLen = NoteSelectionItems.Count; i < iLen; i++)
                {
                    // Each selection item is cast to ProfileDataKey to read its code.
                    var code = ((ProfileDataKey)NoteSelectionItems[i]).Code;
                    var Desc = NoteSelectionItems[i].Desc;
                    var tempRow = new DefaultNotesRow(code, Desc);
                    defNotesRows.Add(tempRow);
                }
            }

            OnGetDataComplete(defNotesRows);

        }
        
        /// <summary>
        /// Replaces the cache with freshly fetched items, then calls onComplete from inside the
        /// callback.
        /// </summary>
        public void RefreshNotesSelectionItems(Action onComplete)
        {
            State.Xm8Tables.ProfileData.GetSelectionItemsAsync(NoteTableType, (selectionItems) =>
            {
                NoteSelectionItems = selectionItems;
                onComplete();
            });
        }

        /// <summary>
        /// Rebuilds the rows from the current cache without fetching again.
        /// </summary>
        public void RefreshData()
        {
            GetData(RefreshList);
        }

        public ProfileDataType NoteTableType { get; set; }

        public IXm8State State { get; set; }

        public ObservableCollection<ProfileDataSelectionItem> NoteSelectionItems { get; set; }

        public bool DialogResult { get; set; }

        public string Title { get; set; }

        public string RtfContent { get; set; }
    }
}
