/*
 * Dialog that hosts a SmartListPresenter over its FormSLModel and routes the list's button events.
 * OK saves the model and accepts, Cancel rejects, and the None link calls the model and then
 * closes. Delete removes the selected rows. Add, the Insert key and Edit open an
 * AddEditFormPresenter through the host's ShowAddEditForm callback. Only one add/edit form can be
 * open at a time, tracked in _addEditPresenter, and an accepted form's result is saved into the
 * model when it closes. DialogClosed detaches every handler that the constructor attached.
 */
#region Using Directives

using System;
using System.Windows;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;

#endregion

namespace Ixrerio.MP.CovLoss.Presenter
{
	public class FormSLPresenter : PresenterDialog<FormSLModel>
	{
		#region Public Properties

		public SmartListPresenter SmartListPresenter { get; private set; }
		public string Title { get { return _model.Title; } set { _model.Title = value; } }

		#endregion

		#region Public Methods

		public FormSLPresenter([NotNull] FormSLModel model) : base (model)
		{
			SmartListPresenter = new SmartListPresenter(_model, false);

			SmartListPresenter.OkButtonClick += OkButtonClicked;
			SmartListPresenter.CancelButtonClick += CancelButtonClicked;
			SmartListPresenter.InsertKeyEvent += AddButtonClicked;
			SmartListPresenter.AddButtonClick += AddButtonClicked;
			SmartListPresenter.EditButtonClick += EditButtonClicked;
			SmartListPresenter.DeleteButtonClick += DeleteButtonClicked;
			SmartListPresenter.NoneLinkClick += NoneLinkClicked;
		}

		public override void Initialized()
		{ }

		/// <summary>
		/// Detaches itself and clears _addEditPresenter whether or not the form was accepted, so
		/// that another add or edit form can be opened.
		/// </summary>
		public void AddEditFormClosed(AddEditFormModel model)
		{
			if (model.DialogAccepted)
				_model.SaveAddEdit(model);
			_addEditPresenter.WindowClosedEvent -= AddEditFormClosed;
			_addEditPresenter = null;
		}

		#endregion

		#region SmartListPresenter button events

		private void OkButtonClicked(object obj, EventArgs e)
		{
			_model.Save();
			_model.DialogAccepted = true;
			CloseWindow();
		}

		private void CancelButtonClicked (object obj, EventArgs e)
		{
			_model.DialogAccepted = false;	
			CloseWindow();
		}

		private void AddButtonClicked (object obj, EventArgs e)
		{
			// Nothing opens when no ShowAddEditForm callback is set or a form is already open. Add
			// starts from an empty code and edition with the flag false.
			if (ShowAddEditForm != null && _addEditPresenter == null) {
				var addEditModel = new AddEditFormModel(String.Empty, String.Empty, false);
				_addEditPresenter = new AddEditFormPresenter(addEditModel);
				_addEditPresenter.WindowClosedEvent += AddEditFormClosed;
				ShowAddEditForm(_addEditPresenter);
			}
		}

		private void EditButtonClicked (object obj, EventArgs e)
		{
			var row = _model.GetSelectedRow();
			// Edit needs a selected row and passes that row's Code and Edition with the flag true.
			if (row != null && _addEditPresenter == null) {
				if (ShowAddEditForm != null) {
					var addEditModel = new AddEditFormModel(row.Code, row.Edition, true);
					_addEditPresenter = new AddEditFormPresenter(addEditModel);
					_addEditPresenter.WindowClosedEvent += AddEditFormClosed;
					ShowAddEditForm(_addEditPresenter);
				}
			}
		}

		private void DeleteButtonClicked (object obj, EventArgs e)
		{
			_model.DeleteSelectedRows();
		}

		private void NoneLinkClicked (object sender, EventArgs args)
		{
			_model.NoneLinkClicked();
			CloseWindow();	
		}

		#endregion
		
		#region Close / CleanUpMemory

		/// <summary>
		/// Runs base cleanup first, then removes the same seven subscriptions that were added in
		/// the constructor.
		/// </summary>
		public override void DialogClosed()
		{
			base.DialogClosed();

			SmartListPresenter.OkButtonClick -= OkButtonClicked;
			SmartListPresenter.CancelButtonClick -= CancelButtonClicked;
			SmartListPresenter.InsertKeyEvent -= AddButtonClicked;
			SmartListPresenter.AddButtonClick -= AddButtonClicked;
			SmartListPresenter.EditButtonClick -= EditButtonClicked;
			SmartListPresenter.DeleteButtonClick -= DeleteButtonClicked;
			SmartListPresenter.NoneLinkClick -= NoneLinkClicked;
		}

		#endregion
	
		/// <summary>
		/// Assigned by the host; while it is null, Add and Edit do nothing.
		/// </summary>
		public Action<AddEditFormPresenter> ShowAddEditForm;

		/// <summary>
		/// The currently open add/edit form, or null when none is open.
		/// </summary>
		private AddEditFormPresenter _addEditPresenter;
	}
}
