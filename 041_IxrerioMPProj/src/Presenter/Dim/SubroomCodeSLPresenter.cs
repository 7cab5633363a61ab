/*
 * Shows subroom code descriptions as a smart-list dialog and turns the list's buttons into calls
 * on the shared model. OK stores the selected row's description and marks the dialog accepted
 * before closing it, while cancel marks it rejected. Add, edit and duplicate each set the two
 * HandleAddEdit fields and then call HandleAddEdit, which builds an add/edit view model and raises
 * ShowAddEdit. When that view model finishes, OnAddEditFinished reads the same two fields to
 * decide what to save, so starting a new add/edit overwrites the values from the previous one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class SubroomCodeSLPresenter : PresenterDialog<SubroomCodeSLModel>
	{
		#region Fields

		/// <summary>
		/// Description the add/edit dialog started from: empty for add, the selected row's text for
		/// edit and duplicate. It is also the old key passed to SaveOrUpdateDesc, except for
		/// duplicate, which saves as a new entry.
		/// </summary>
		private string HandleAddEditDesc;

		/// <summary>
		/// True when the add/edit dialog was opened by duplicate.
		/// </summary>
		private bool HandleAddEditIsDuplicate;

		#endregion //Fields

		#region Properties

		public SmartListPresenter SmartListPresenter { get; private set; }
		public string Title { get { return _model.Title; } set { _model.Title = value; } }
		public IXm8State Xm8State { get { return _model.Xm8State; } set { _model.Xm8State = value; } }
		public bool DialogAccepted { get { return _model.DialogAccepted; } set { _model.DialogAccepted = value; } }
		/// <summary>
		/// Written only by OK when a row is selected, so it keeps its earlier value, or null, if OK
		/// is pressed with nothing selected.
		/// </summary>
		public string SelectedSubroom { get; set; }

		#endregion //Properties

		#region Events

		/// <summary>
		/// Receives the view model built by HandleAddEdit; a subscriber is expected to show it to
		/// the user.
		/// </summary>
		public event Action<AddEditSubroomCodesViewModel> ShowAddEdit;

		#endregion //Events

		#region Constructors

		public SubroomCodeSLPresenter([NotNull]SubroomCodeSLModel model) : base(model)
		{
			// The list is given this presenter's own model, so the selected row and deletions here
			// act on the same data the list shows.
			this.SmartListPresenter = new SmartListPresenter(this._model, false);
			this.SmartListPresenter.OkButtonClick += new EventHandler(this.OkButtonClicked);
			this.SmartListPresenter.CancelButtonClick += new EventHandler(this.CancelButtonClicked);
			// The Insert key goes to the same handler as the add button, so both open an empty add
			// dialog.
			this.SmartListPresenter.InsertKeyEvent += new EventHandler(this.AddButtonClicked);
			this.SmartListPresenter.AddButtonClick += new EventHandler(this.AddButtonClicked);
			this.SmartListPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(this.EditButtonClicked);
			this.SmartListPresenter.DeleteButtonClick += new SmartListModel.SelectedRowEventHandler(this.DeleteButtonClicked);
			this.SmartListPresenter.DuplicateMenuClick += new EventHandler(this.DuplicateButtonClicked);
		}
		#endregion //Constructors

		#region Base Class Overrides

		public override void Initialized()
		{
		}

		#endregion //Base Class Overrides

		#region Methods

		public void RefreshList()
		{
			this._model.Refresh();
		}

		public void SaveOrUpdateDesc(string oldDesc, string newDesc)
		{
			this._model.SaveOrUpdateDescription(oldDesc, newDesc);
		}

		#endregion //Methods

		#region Event Handlers

		private void OkButtonClicked(object obj, EventArgs e)
		{
			SubroomCodeSLRow subroomCodeSLRow = this._model.GetSelectedRow();
			if (subroomCodeSLRow != null)
			{
				this.SelectedSubroom = subroomCodeSLRow.Description;
			}
			// The dialog is still accepted when no row is selected; only SelectedSubroom stays
			// unchanged.
			this._model.DialogAccepted = true;
			// DialogAccepted is set first so it already holds the outcome when DialogClosed and
			// CloseWindow run.
			base.DialogClosed();
			base.CloseWindow();
		}

		private void CancelButtonClicked(object obj, EventArgs e)
		{
			this._model.DialogAccepted = false;
			base.DialogClosed();
			base.CloseWindow();
		}

		private void AddButtonClicked(object obj, EventArgs e)
		{
			this.HandleAddEditDesc = "";
			this.HandleAddEditIsDuplicate = false;
			this.HandleAddEdit();
		}

		private void EditButtonClicked(object obj, EventArgs e)
		{
			SubroomCodeSLRow subroomCodeSLRow = this._model.GetSelectedRow();
			// With no selected row, edit does nothing and no dialog opens.
			if (subroomCodeSLRow != null)
			{
				this.HandleAddEditDesc = subroomCodeSLRow.Description;
				this.HandleAddEditIsDuplicate = false;
				this.HandleAddEdit();
			}
		}

		private void DeleteButtonClicked(object obj, EventArgs e)
		{
			this._model.DeleteSelectedRows();
		}

		/// <summary>
		/// Duplicate starts from the selected text like edit does, but it reaches SaveOrUpdateDesc
		/// with an empty oldDesc so a new entry is saved.
		/// </summary>
		private void DuplicateButtonClicked(object obj, EventArgs e)
		{
			SubroomCodeSLRow subroomCodeSLRow = this._model.GetSelectedRow();
			if (subroomCodeSLRow != null)
			{
				this.HandleAddEditDesc = subroomCodeSLRow.Description;
				this.HandleAddEditIsDuplicate = true;
				this.HandleAddEdit();
			}
		}

		private void HandleAddEdit()
		{
			// UserText is seeded with the starting description, so the dialog opens empty for add
			// and prefilled for edit and duplicate.
			AddEditSubroomCodesViewModel addEditSubroomCodesViewModel = 
				new AddEditSubroomCodesViewModel(base._model.Xm8State)
				{
					UserText = this.HandleAddEditDesc
				};

			// A new handler is attached for each view model and removed again in
			// OnAddEditFinished.
			addEditSubroomCodesViewModel.ViewModelFinished += new EventHandler<AddEditSubroomCodeFinishEventArgs>(this.OnAddEditFinished);
			SysAction.RunAction<AddEditSubroomCodesViewModel>(this.ShowAddEdit, addEditSubroomCodesViewModel);
		}

		private void OnAddEditFinished(object sender, AddEditSubroomCodeFinishEventArgs e)
		{
			AddEditSubroomCodesViewModel addEditSubroomCodesViewModel = sender as AddEditSubroomCodesViewModel;
			if (addEditSubroomCodesViewModel != null)
			{
				// Detaching here means a later finish from the same view model does not trigger a
				// second save.
				addEditSubroomCodesViewModel.ViewModelFinished -= new EventHandler<AddEditSubroomCodeFinishEventArgs>(this.OnAddEditFinished);
			}
			if (e.Accepted)
			{
				// Editing "A" to "B" calls SaveOrUpdateDesc("A", "B"), while duplicating "A" as
				// "B" calls SaveOrUpdateDesc("", "B"); if the dialog is not accepted, nothing is
				// saved.
				this.SaveOrUpdateDesc(this.HandleAddEditIsDuplicate ? "" : this.HandleAddEditDesc, e.DisplaySubroomCode);
			}
		}
		#endregion //Event Handlers
	}
}
