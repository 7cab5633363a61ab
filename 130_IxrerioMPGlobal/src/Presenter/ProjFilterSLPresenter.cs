/*
 * Presents the list of saved project filters in a smart list and forwards its buttons, menu and
 * "none" link to the model. The events here forward their subscriptions straight to the model's
 * events. The model closes the form by raising CloseForm, which sets the dialog result, closes the
 * window and reports OK or Cancel back to the model. Cleanup removes the three handlers that the
 * constructor attached.
 */
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using System;
using System.Collections.Generic;
using Model = Ixrerio.MP.Global.Model;
using System.Windows;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
	public class ProjFilterSLPresenter : PresenterDialog<Model.ProjFilterSLModel>
	{
		public event Model.ProjFilterSLModel.ShowProjFilterDialogDelegate ShowProjFilterDialog
		{
			add{_model.ShowProjFilterDialog += value;}
			remove{_model.ShowProjFilterDialog -= value;}
		}

		public event Model.ProjFilterSLModel.ProjFilterSLClosedDelegate ProjFilterSLClosed
		{
			add{_model.ProjFilterSLClosed += value; }
			remove{_model.ProjFilterSLClosed -= value; }
		}

		public event SmartListModel.MessageDelegate WarningMessage
		{
			add{_model.WarningMessage += value; }
			remove{_model.WarningMessage -= value; }
		}

		public ProjFilterSLPresenter(Model.ProjFilterSLModel model)
			: base(model)
		{
			_model.PropertyChanged += _model_PropertyChanged;
			// The smart-list presenter is built over the same model, so list state and dialog
			// state share a single source.
			SlPresenter = new SmartListPresenter(_model, false);
			SlPresenter.NoneLinkClick += SlPresenterNoneLinkClick;

			_model.CloseForm += CloseTheForm;

		}

		public override void Initialized()
		{
		}

		public override void DialogClosed()
		{
			// A missing dialog result counts as false and is reported as Cancel.
			_model.Closed(base.DialogResult.GetValueOrDefault(false) ? Result.OK : Result.Cancel);

			base.DialogClosed();
		}

		public void Cleanup()
		{
			_model.PropertyChanged -= _model_PropertyChanged;
			SlPresenter.NoneLinkClick -= SlPresenterNoneLinkClick;

			_model.CloseForm -= CloseTheForm;
		}

		#region Properties

		  public SmartListPresenter SlPresenter { get; private set; }

		public  bool   ShowMsg {
			get {return _model.ShowMsg; }
			set {_model.ShowMsg = value; }
		}
		public  string   Message	{
			get {return _model.Message; }
			set {_model.Message = value; }
		}
		public  string   Title	{
			get {return _model.Title; }
			set {_model.Title = value; }
		}

		#endregion

		public void OkButtonClicked(List<SmartListRow> selectedRows)
		{
			this._model.OkButtonClicked(selectedRows);
		}
		public void DuplicateMenuClicked(List<SmartListRow> selectedRows)
		{
			this._model.DuplicateMenuClicked(selectedRows);
		}
		/// <summary>
		/// Raised by the model. The window is closed before the model is told the result.
		/// </summary>
		private void CloseTheForm(bool dialogresult)
		{
			this.DialogResult = dialogresult;
			CloseWindow();
			this._model.Closed(dialogresult ? Result.OK : Result.Cancel);
		}
		public void AddButtonClicked()
		{
			this._model.AddButtonClicked();
		}
		public void EditButtonClicked(List<SmartListRow> selectedKeys)
		{
			this._model.EditButtonClicked(selectedKeys);
		}
		public void DeleteButtonClicked(List<SmartListRow> selectedKeys)
		{
			this._model.DeleteButtonClicked(selectedKeys);
		}

		private void SlPresenterNoneLinkClick(object sender, EventArgs e)
		{
			this._model.NoneLinkClicked();
		}

		private void _model_PropertyChanged(string propertyName)
			{
				base.OnChange(propertyName);
			}
	}

}
