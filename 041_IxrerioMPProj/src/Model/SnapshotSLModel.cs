/*
 * Builds the snapshot list window with one Name column and Close in place of Cancel, and loads its
 * rows from the estimate's snapshot collection. Each refresh rebuilds SnapShotListData from
 * scratch and passes it to the list callback. Add builds a save-snapshot model and hands it to
 * EventOnAdd. Delete removes each selected snapshot it can find by ID, raises EventSetChanged for
 * each removal, then reloads the list. Delete stays enabled only while every selected row is
 * user-created.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model
{
	public class SnapshotSLModel : SmartListModel
	{
		public delegate void DelegateOnAdd(SaveSnapshotModel saveSnapshotModel);

		private readonly EstData _estData;
		internal event VoidDelegate CloseEvent;

		public DelegateOnAdd EventOnAdd { get; set; }

		internal VoidDelegate EventSetChanged { get; set; }
		public List<SmartListRow> SnapShotListData { get; set; }

        public string WindowTitle
        {
            get
            {
                return Ixrerio.Data.Res.RS.SNAPSHOTS;
            }
        }

		public SnapshotSLModel(EstData estData)
		{
			_estData = estData;
			InitializeSmartList();
		}
		
		private void InitializeSmartList()
		{
			CreateColumnsAndSettings(); 
			RefreshSnapshotList();
		}

		public void RefreshSnapshotList()
		{
		    GetData(RefreshList);
		}

		public void CreateColumnsAndSettings()
		{
            var column = new SmartListColumn("Name", Ixrerio.Data.Res.RS.NAME, typeof(string), true, false, false, true, true, true) { Width = 200 };
			ColumnsList.Add(column);

            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController> { OkButton, EditButton, OpenButton, ViewButton });
            CancelButton.ButtonName = Ixrerio.Data.Res.RS.CLOSE;

			RemoveCutCopyPasteDuplicate();
		}

		private void EnableDisableDelete()
		{
			bool enableDelete = true;
			List<SmartListRow> selectedRows = GetSelectedRows();
			if (selectedRows != null)
			{
				// The cast expects every selected row to be a SnapshotRow; the first row the user
				// did not create disables delete and ends the scan.
				foreach (SnapshotRow row in selectedRows)
				{
					if (!row.UserCreated)
					{
						enableDelete = false;
						break;
					}
				}
			}
			else
			{
				enableDelete = false;
			}
			DeleteButton.IsEnabled = enableDelete;
			DeleteKeyEnabled = enableDelete;
		}

        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
		{
			SnapShotListData = new List<SmartListRow>();
			ProjectSnapshotDoc snapshotDoc;
			// GetFirst and GetNext walk the collection; if GetFirst finds nothing, the list stays
			// empty and the callback still runs with no rows.
			if(_estData.ProjectSnapshots.GetFirst(out snapshotDoc))
			{
				do
				{
					SnapShotListData.Add(new SnapshotRow(snapshotDoc));
				}while(_estData.ProjectSnapshots.GetNext(ref snapshotDoc));
			}

            OnGetDataComplete(SnapShotListData);

		}

		protected override void OnCancel()
		{
			// Copying the event to a local first keeps the null check and the call on the same
			// handler list, even if a handler unsubscribes in between.
			var voidDelegate = CloseEvent;
			if(voidDelegate != null)
			{
				voidDelegate();
			}
		}

        protected override void OnAdd()
        {
            SaveSnapshotModel snapshotModel = new SaveSnapshotModel(_estData, _estData.Xm8State, true);
            if (EventOnAdd != null)
            {
                EventOnAdd(snapshotModel);
            }
        }
		
		protected override void OnDelete(List<SmartListRow> rows)
		{
			ProjectSnapshotDoc snapshotDoc = null;

			foreach(SnapshotRow row in rows)
			{
                // A row whose ID no longer resolves is skipped without raising a change; the list
                // reloads once, after all rows are handled.
                if (_estData.Get(row.ID, out snapshotDoc))
                {
                    _estData.ProjectSnapshots.RemoveSnapshot(snapshotDoc);
                    SetChanged();
                }
			}
			RefreshSnapshotList();
		}

		public override void RowSelectionChanged()
		{
			EnableDisableDelete();
		}

		private void SetChanged()
		{
			var voidDelegate = EventSetChanged;
			if(voidDelegate != null)
			{
				voidDelegate();
			}
		}
	}
}
