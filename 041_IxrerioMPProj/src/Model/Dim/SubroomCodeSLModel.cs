/*
 * Shows the subroom code profile list as a one-column smart list and keeps a filtered copy of that
 * list in sync when rows are added, renamed or deleted. Rows hold descriptions in display form,
 * and each call to the table first turns them back into stored form through Xm8State.Translator.
 * Loading is asynchronous: rows reach the list only when the table's callback runs, and
 * multi-select OK is turned on only after the first load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Dim
{
	public class SubroomCodeSLModel : SmartListModel
	{
		/// <summary>
		/// A filtered copy of the profile lists that contains only subroom codes; every add, update
		/// and delete goes to this copy.
		/// </summary>
		[NotNull] private IProfileLists _subroomCodeTable;

		/// <summary>
		/// Hides the base Title with an internal one, set from resources in the constructor.
		/// </summary>
		internal new string Title { get; set; }
		public bool DialogAccepted { get; internal set; }
		public IXm8State Xm8State { get; set; }

		public SubroomCodeSLModel(string selVal, SLFlags flags, IXm8State xm8State)
		{
			Title = RS.SUBROOM_SL_TITLE;
			Flags = flags;
			Xm8State = xm8State;
			_subroomCodeTable = Xm8State.CoreTables.ProfileLists.ConstructFilteredCopy(ProfileListType.SubroomCode);
			InitSmartlist();
			// Runs when the asynchronous load finishes, not during construction, so ListData may
			// still be empty right after the constructor returns.
			Action<IEnumerable<SmartListRow>> onCompleteLoadData = subroomCodeSlList => {
                SetListData(subroomCodeSlList);
                Flags |= SLFlags.SL_OK_MULTIPLE;
            };
			GetSubroomCodeSLData(onCompleteLoadData);
		}

		private void InitSmartlist()
		{
			// The column key must match SubroomCodeSLRow.DESC_COL, because rows return their value
			// only for that name.
			ColumnsList.Add(new SmartListColumn("Description", RS.IXRERIO_DESC, typeof (string), true, false, false, true, true, true) {
																																Width = 200,
																																IsResizable = false
			});	
			ShowButtonsPanel = true;
			ShowSearchPanel = true;
			ShowGroupPanel = false;
			ShowComboBox = false;
			RemoveButtons(new List<ButtonController> {OpenButton, ViewButton});
			RemoveOptions(new List<ContextMenuController> {CutMni, CopyMni, PasteMni});
		}

		/// <summary>
		/// Gets the selected Subroom Code, or null if multiple or no rows are selected in the UI.
		/// </summary>
		[CanBeNull]
		public SubroomCodeSLRow GetSelectedRow()
		{
			var selectedRows = GetSelectedRows();
			return (selectedRows != null && selectedRows.Count == 1) ? selectedRows[0] as SubroomCodeSLRow : null;
		}

		public void DeleteSelectedRows()
		{
			var selectedRows = GetSelectedRows();
			// Rows that are not SubroomCodeSLRow are skipped; each other row is deleted from the
			// table by its stored form and then removed from the display list.
			foreach (SmartListRow selectedRow in selectedRows)
			{
				var row = selectedRow as SubroomCodeSLRow;
				if (row == null)
					continue;
				_subroomCodeTable.DeleteItem(Xm8State.Translator.SubroomDescFromDisplay(row.Description));
				ListData.Remove(row);
			}
		}

		internal void SaveOrUpdateDescription(string originalText, string newText)
		{
			var newString = Xm8State.Translator.SubroomDescFromDisplay(newText);

			// An empty original text means a new entry; the row is added to the list only if the
			// table reports that the item was added.
			if (string.IsNullOrEmpty(originalText))
				_subroomCodeTable.AddItemAsync(newString, string.Empty, ProfileListType.SubroomCode, wasAdded => { if (wasAdded) ListData.Add(new SubroomCodeSLRow(newText)); });

			var originalString = Xm8State.Translator.SubroomDescFromDisplay(originalText);
			// On success, only the first row whose description matches the original text is
			// renamed in place, which raises that row's change event.
			_subroomCodeTable.UpdateItemAsync(originalString, newString, newString, ProfileListType.SubroomCode, wasAdded => {
				if (!wasAdded)
					return;

				// update the original data displayed in the UI
				var existingRow = ListData.Cast<SubroomCodeSLRow>().FirstOrDefault(row => originalText == row.Description);
				if (existingRow != null)
					existingRow.Description = newText;
			});
		}

		public void Refresh()
		{
			GetSubroomCodeSLData(RefreshList);
		}

		/// <summary>
		/// Descriptions are turned into display form; a null result gives an empty list, and
		/// OnComplete is still called.
		/// </summary>
		internal void GetSubroomCodeSLData(Action<IEnumerable<SmartListRow>> OnComplete)
		{
			_subroomCodeTable.GetItemsAsync(ProfileListType.SubroomCode, codes => {
				var rows = new List<SmartListRow>();
				if (codes != null) {
					foreach (var code in codes)
						rows.Add(new SubroomCodeSLRow(Xm8State.Translator.SubroomDescToDisplay(code)));
				}
				OnComplete(rows);
			});
		}
	}

    /// <summary>
    /// One smart list row that holds a single subroom code description.
    /// </summary>
    public class SubroomCodeSLRow : SmartListRow
    {
        public const string DESC_COL = "Description";

        private string _description;

        #region Props
        public string Description {
			get { return _description; }
			set
			{
				// A change event is raised only when the new text differs from the current text.
				if (_description != value) {
					_description = value;
                    OnChange(DESC_COL);
				}
			}
		}
        #endregion

        public SubroomCodeSLRow(string desc) {
            _description = desc;
        }

        #region SmartListRow methods

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case DESC_COL: return Description;
                // Any column other than Description throws ArgumentException.
                default: throw new System.ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// A single static array shared by all rows, holding Description as the only key column.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { DESC_COL };

        #endregion
    }
}
