/*
 * Presenter for the modal permit-fees dialog, which wraps the model's fees and max-comparison
 * container models in their own child presenters. OK asks the model to save and closes the window
 * only when the save succeeds, so a failed save leaves the dialog open. Cancel closes at once
 * without saving. The title and button texts are read straight from the model.
 */
using System.ComponentModel;
using System.Windows;

using Core.Busi;
using Core.Data.Enums;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
	//------------------------------------------------------------------------
	// DATA:	PermitFeesDlgPresenter
	//
	// NOTES:	Presenter for the PermitFeesDlg modal dialog
	//------------------------------------------------------------------------
	public class PermitFeesDlgPresenter : PresenterDialog<PermitFeesDlgModel>
	{
		public PermitFeesDlgPresenter(PermitFeesDlgModel model)
			: base (model)
		{
			//Only SYSD/MASTER and COMPANY DATABASE may edit (without change log) attributes of project (description, splits, etc.).
			OkButtonVisible = !_model.ReadOnly;
			
			// The child presenters are built once, here, over the container models the dialog
			// model already holds.
			FeesContainerPresenter = new FeesContainerPresenter(_model.FeesContainerModel);
			MaxCmpContainerPresenter = new MaxCmpContainerPresenter(_model.MaxCmpContainerModel);
		}

		public override void Initialized() 
		{
		}
		
		/// <summary>
		/// DialogAccepted is set before saving, so the model already knows the outcome while
		/// SaveData runs, even if the window then stays open.
		/// </summary>
		void CloseForm(bool dialogAccepted)
		{
			_model.DialogAccepted = dialogAccepted;

			if (dialogAccepted)
			{
				// A false result from SaveData keeps the window open.
				if (_model.SaveData())
				{
                    // Close Window
                    CloseWindow();
                }
            }
			else
			{
                // Close Window
				CloseWindow();
			}
		}

		// ---- Properties ----
		public FeesContainerPresenter FeesContainerPresenter { get; private set; }
		public MaxCmpContainerPresenter MaxCmpContainerPresenter { get; private set; }

		/// <summary>
		/// Set once in the constructor from the model's ReadOnly flag. The setter raises no change
		/// notification, so later changes do not reach a bound view.
		/// </summary>
		public bool OkButtonVisible
		{
			get { return _okButtonVisible; }
			set { _okButtonVisible = value; }
		}

		public string Title
		{
			get { return _model.Title; }
		}
		public string ButtonOkText
		{
			get { return _model.ButtonOK; }
		}
		public string ButtonCancelText
		{
			get { return _model.ButtonCancel; }
		}

		public bool MaxCmpVisible
		{
			get { return _model.MaxCmpVisible; }
		}

		// ---- Methods ----
		public void OkClicked()
		{
			CloseForm(true);
		}

		public void CancelClicked()
		{
			CloseForm(false);
		}

		// ---- Data members ----
		private bool _okButtonVisible;
	}
}
