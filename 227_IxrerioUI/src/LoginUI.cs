/*
 * Shows dialogs over one parent window: a yes/no question, a license-editing dialog and an
 * association window whose result comes back through a callback. ShowAssociationsWindow stores the
 * callback and a new presenter in fields, subscribes to the presenter's OK and Cancel events, then
 * shows the view modally. Whichever handler fires passes the outcome to the stored callback and
 * then removes both subscriptions. Each call overwrites the fields set by an earlier call.
 */
using System;
using System.Windows.Forms;
using Core.Data;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
namespace Ixrerio.UI {
	public class LoginUI {
		readonly IWin32Window _parent;


		public LoginUI( IWin32Window parent ) {
			_parent = parent;

		}


		public bool YesNoQuestion( string question, bool defaultAnswer ) {
			// A true default makes Yes (Button1) the preselected button; false preselects No
			// (Button2).
			var defButton = defaultAnswer ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2;
			return MessageBoxOld.YesNoQuestion( _parent, question, defButton ) == DialogResult.Yes;
		}


		public bool ModifyUserLicenses( [NotNull] IXm8State xm8State ) {
			var model = new UserLicensesDialogModel(xm8State);
			var view = new Core.UI.VelmeRo.UserLicensesDialogView();
			bool? result = view.ShowDialog(new Core.MP.VelmeRo.Presenter.UserLicensesDialogPresenter(model));
			// ShowDialog returns a nullable bool, so a null or false result gives false, and a
			// true result counts only if the model also reports that its changes were saved.
			return result == true && model.ChangesSaved;
		}
		
		Action<bool, AuthorizeUserResponse, string> _onAssociateCompleted;
		AssociateFendanexIdPresenter _associatePresenter;
		
		public void ShowAssociationsWindow( IXm8State xm8State, Action<bool, AuthorizeUserResponse, string> onAssociateCompleted ) {
			_onAssociateCompleted = onAssociateCompleted;

			AssociateFendanexIdModel model = new AssociateFendanexIdModel( xm8State );
			_associatePresenter = new AssociateFendanexIdPresenter( model );
			// The second option is true only when the company type is RoofCM; the other two are
			// always true.
			_associatePresenter.SetShowOptions( true, CompanyTypeEnum.RoofCM == xm8State.CompanyType, true );
			_associatePresenter.OkClicked += OnAssociateOkClicked;
			_associatePresenter.CancelClicked += OnAssociateCancelClicked;

			AssociateUserToXidView view = new AssociateUserToXidView();
			view.SetOwner( _parent);
			view.Initialize( _associatePresenter );
			view.ShowDialog();
		}


		void OnAssociateOkClicked( AssociateFendanexIdModel model, string password ) {
			// The first argument comes from the model's IsOkClicked rather than a fixed true.
			// Unsubscribing afterwards stops this presenter from calling back into this instance
			// again.
			SysAction.RunAction( _onAssociateCompleted, model.IsOkClicked, model.Response, password );
			_associatePresenter.OkClicked -= OnAssociateOkClicked;
			_associatePresenter.CancelClicked -= OnAssociateCancelClicked;
		}


		void OnAssociateCancelClicked() {
			// Cancel reports failure with a fresh response whose Success is false and an empty
			// password.
			SysAction.RunAction( _onAssociateCompleted, false, new AuthorizeUserResponse { Success = false }, "" );
			_associatePresenter.OkClicked -= OnAssociateOkClicked;
			_associatePresenter.CancelClicked -= OnAssociateCancelClicked;
		}
	}
}
