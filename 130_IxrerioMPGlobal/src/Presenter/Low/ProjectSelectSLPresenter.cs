/*
 * Backs a dialog that lists projects in a smart list and returns the chosen ones as name, profile
 * and profile-code entries. The constructor defines three columns, starts loading rows
 * asynchronously and pre-selects rows whose names appear in the model's Selected array.
 * Initialized hooks the smart list's OK and Cancel buttons. OK converts the selected rows into
 * Selected and Cancel clears it; both set DialogResult and close, and CleanUpMemory unhooks the
 * handlers.
 */
using System;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model.Low;

namespace Ixrerio.MP.Global.Presenter.Low
{
    public class ProjectSelectSLPresenter : PresenterDialog<ProjectSelectSLModel>
    {
        public SmartListPresenter SLPresenter { get; set; }

        public string WindowTitle { get; set; }

        public Action OnOkClick { get; set; }

		public EstNameProfName[] Selected
		{
			get { return _model.Selected; }
			set { _model.Selected = value; }
		}

        public ProjectSelectSLPresenter(ProjectSelectSLModel model) : base(model)
        {
            SLPresenter = new SmartListPresenter(model, false);
			// The title depends on whether the model allows several projects to be chosen.
			WindowTitle = _model.AllowMultipleSelection ? RS.SELECT_PROJECT_MULT : RS.SELECT_PROJECT_SINGLE;
			RefreshSmartList();

			// Pre-selection keys use only the project name and skip null entries; SetSelectKeys
			// runs once, after all keys are added.
			EstNameProfName[] selected = Selected;
			if (selected != null)
			{
				int len = selected.Length;
				if (len > 0)
				{
					for (int i = 0; i < len; i++)
					{
						if (model.Selected[i] != null)
						{
							SLPresenter.SelectedKeys.Add(new object[] {selected[i].EstName});
						}
					}

					SLPresenter.SetSelectKeys();
				}
			}
        }

        public override void Initialized()
        {
            SLPresenter.OkButtonClick += OkClick;
            SLPresenter.CancelButtonClick += CancelClick;
        }

        public override void CleanUpMemory()
        {
            base.CleanUpMemory();
            SLPresenter.OkButtonClick -= OkClick;
            SLPresenter.CancelButtonClick -= CancelClick;
        }

        private void RefreshSmartList()
        {
            SLPresenter.ColumnsList.Clear();
            SLPresenter.ColumnsList.Add(new SmartListColumn("Profile", RS.IXRERIO_PROFILE, typeof(string)));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.NAME, typeof(string)));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Desc", RS.DESCRIPTION, typeof(string)));
            SLPresenter.ListData.Clear();
            // WaitingForData stays true until the load callback below finishes adding rows.
            _model.WaitingForData = true;

            _model.EstTbl.GetFilterSelectionItemsAsync(items  =>
                {
                    if (items != null)
                    {
                        // Rows display the profile name looked up from each project's profile
                        // code.
                        ProfileMethods profileMethod = _model.CoreState.CoreTables.ProfileMethods;
                        foreach (var projectSelectionItem in items)
                        {
                            SLPresenter.ListData.Add(
                                new ProjectSelectSLRow(
                                    profileMethod.GetProfileName(projectSelectionItem.Profile),
                                    projectSelectionItem.Name, projectSelectionItem.Description));
                        }
                    }
                    _model.WaitingForData = false;
                });
        }

        private void OkClick(object sender, EventArgs eventArgs)
        {
            var selectedItems = _model.GetSelectedRows();
            // The array has one slot per selected row; a row that is not a ProjectSelectSLRow
            // leaves a null entry at its index.
            int sz = selectedItems.Count;
        	Selected = new EstNameProfName[sz];
        	var profMthd = _model.CoreState.CoreTables.ProfileMethods;
        	for(int i=0; i<sz; i++)
        	{
        		ProjectSelectSLRow item = selectedItems[i] as ProjectSelectSLRow;
				if(item != null)
				{
					string name = item.Name;
					string profile = item.Profile;
					// The profile code is recovered from the displayed profile name, reversing the
					// lookup done when the rows were loaded.
					string profileCode = profMthd.GetProfileCode(profile);
					Selected[i] = new EstNameProfName(name, profile, profileCode);
				}
        	}
            DialogResult = true;

            // The OK callback runs after Selected and DialogResult are set, so it can read them,
            // and before the window closes.
            var onOk = OnOkClick;
            if (onOk != null) { onOk(); }

            CloseWindow();
        }

        private void CancelClick(object sender, EventArgs eventArgs)
        {
        	Selected = null;
            DialogResult = false;
            CloseWindow();
        }
    }
}
