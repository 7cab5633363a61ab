namespace Ixrerio.UI.DataTransfer
{
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using System.Windows.Media;

    using Core.Sys;
    using Core.UI;

    using Ixrerio.MP.DataTransfer.Presenter;
    using Ixrerio.MP.DataTransfer.ViewModel;

    using BD = Ixrerio.Busi.DataTransfer;
    using BP = Ixrerio.Busi.PL;
    using DM = Ixrerio.MP.DataTransfer.Model;
    using IT = Ixrerio.Interface.ITables;
    using R = Core.Data.Res.RS;
    using RD = Core.Rpt.Data;

    /// <summary>
    /// A logic class for the data transfer engine that manages user interface closures.
    /// </summary>
    public class XfrEngineUILogic
    {
	    #region Fields (3) 

        /// <summary>
        /// iWin32 parent to be used for dialogs that get created from this logic class.
        /// </summary>
	    private System.Windows.Forms.IWin32Window _iWin32Owner;

        /// <summary>
        /// Wpf parent to be used for dialogs that get created from this logic class.
        /// </summary>
	    private UIElement _owner;

        /// <summary>
        /// View model that the logic class listens to for events/internal changes.
        /// </summary>
	    private XfrEngineViewModel _viewModel;

	    #endregion Fields 

	    #region Properties (1) 

        /// <summary>
        /// Gets/Sets the wpf control that will serve as the owner of the dialogs that this logic class instantiates.
        /// </summary>
	    public UIElement Owner
	    {
	        get { return _owner; }
	        set
	        {
	            // Assigning null also clears the Win32 owner, so dialogs that need it stop showing
	            // once the owner is removed.
	            _owner = value;

	            if (_owner != null)
	            {
	                //// ensure that the owner is a window
	                DependencyObject owner = _owner;

	                Window window = null;

	                // Walks up the visual tree until a Window is found. An element that is not yet
	                // in a window leaves the Win32 owner unchanged.
	                while (owner != null && (window = owner as Window) == null)
	                {
	                    owner = VisualTreeHelper.GetParent(owner);
	                }

	                if (window != null)
	                {
	                    // The handle is read once, at assignment time. If the window has no handle
	                    // yet, the wrapper holds that empty handle.
	                    _iWin32Owner = new WrapperIWin32Window(new WindowInteropHelper(window).Handle);
	                }
	            }
	            else
	            {
	                _iWin32Owner = null;
	            }
	        }
	    }

	    #endregion Properties 

	    #region Methods (7) 

		// Private Methods (7) 

	    /// <summary>
	    /// Override of the yes no question functionality in order to utilize a message box displayed from within a wpf parent.
	    /// </summary>
	    /// <param name="message">The message to display.</param>
	    /// <returns>True/False indicating a yes/no user response.</returns>
	    private bool OnAskYesNoQuestion(string message)
	    {
	        // With no owner, no box is shown and the answer counts as "no".
	        return Owner != null && MessageBoxNew.YesNoQuestion(Owner, message) == Core.MP.Model.Result.Yes;
	    }

	    /// <summary>
	    /// Overrides the pl audit report delegate in order to call the report service functionality, filling in the win32 object.
	    /// </summary>
	    /// <param name="pl">The price list to report on.</param>
	    /// <param name="fileName">The file name of the price list.</param>
	    /// <param name="xm8State">An instance of an ixrerio state object.</param>
	    /// <returns>The result of the report service call.</returns>
	    private bool OnDisplayPLAuditReport(BP.PriceList pl, string fileName, IT.IXm8State xm8State)
	    {
	        // Passes the Win32 owner, which may be null if no window was found for Owner.
	        return UI.PrintLib.PrintServices.DisplayPLAuditReport(pl, RD.PrintFormat.PDF, fileName, xm8State, _iWin32Owner);
	    }

	    /// <summary>
	    /// Override of the ok/cancel delegate to allow a message box to be shown from within a wpf parent.
	    /// </summary>
	    /// <param name="message">The message to display.</param>
	    /// <returns>Returns true or false indicating that the user selected ok or cancel (respectively)</returns>
	    private bool OnOkCancelQuestion(string message)
	    {
	        // With no owner, no box is shown and the answer counts as cancel.
	        return Owner != null && MessageBoxNew.OKCancelQuestion(Owner, message) == Core.MP.Model.Result.OK;
	    }

	    /// <summary>
	    /// Override of the warning delegate to allow a message box to be shown from within a wpf parent.
	    /// </summary>
	    /// <param name="message">The message to display.</param>
	    private void OnSendWarning(string message)
	    {
	        if (Owner != null)
	        {
	            MessageBoxNew.Warning(Owner, message);
	        }
	    }

	    /// <summary>
	    /// Override of the generic login functionality, allowing the generic login form to launch from within a wpf parent.
	    /// </summary>
	    /// <param name="xfrData">The xfr data to verify against.</param>
	    /// <param name="xm8State">An instance of an ixrerio state object.</param>
	    /// <param name="user">The user to login for.</param>
	    /// <param name="reason">The reason for failure if applicable.</param>
	    /// <returns>Returns true or false indicating success or failure, respectively.</returns>
	    private bool OnShowGenericLoginForm(BD.XfrData xfrData, IT.IXm8State xm8State, string user, out string reason)
	    {
	        // Set first because an out parameter must be assigned on every return path, including
	        // the early exit.
	        reason = string.Empty;

	        // Both the Win32 owner for the form and the view model for checking credentials are
	        // needed. Without either, the login fails and the reason stays empty.
	        if (_iWin32Owner == null || _viewModel == null)
	        {
	            return false;
	        }

	        bool loginVerified = false;

	        using (var frmLogin = new GenericLoginForm())
	        {
	            frmLogin.UserName = user;
	            // The user name is fixed by the caller, so only the password can be changed.
	            frmLogin.UserEnabled = false;
	            frmLogin.Title = "EBRCB Login";

	            // Keeps showing the form until the credentials verify or the user cancels, so a
	            // wrong password reprompts instead of failing the transfer.
	            while (!loginVerified)
	            {
	                if (frmLogin.ShowDialog(_iWin32Owner) == DialogResult.OK)
	                {
	                    loginVerified = _viewModel.SetPCAModifyCredentials(xm8State, frmLogin.UserName, frmLogin.Password, xfrData, out reason);

	                    if (!loginVerified)
	                    {
	                        // The failure reason is shown, but the loop then reopens the form
	                        // rather than returning it.
	                        MessageBoxNew.Warning(Owner, string.Concat(R.LOGIN_FAILURE_STR, "\n\n", reason));
	                    }
	                }
	                else
	                {
	                    // A cancel replaces any reason left from an earlier failed attempt.
	                    reason = R.COULD_NOT_AUTHENTICATE;
	                    break;
	                }
	            }
	        }

	        return loginVerified;
	    }

	    /// <summary>
	    /// Override of the show info delegate to allow a message box to be shown from within a wpf parent.
	    /// </summary>
	    /// <param name="message">The message to display.</param>
	    private void OnShowInfo(string message)
	    {
	        if (Owner != null)
	        {
	            MessageBoxNew.Info(Owner, message);
	        }
	    }

        /// <summary>
        /// Opens a standard dialog wpf view.
        /// </summary>
        /// <typeparam name="DM">The model type of dialog to open.</typeparam>
        /// <typeparam name="DV">The view type of the dialog to open.</typeparam>
        /// <typeparam name="DP">The presenter type of the dialog to open.</typeparam>
        /// <param name="presenter">The presenter to pass in recently created WPF dialog.</param>
        private void OpenDialog<DM, DV, DP>(DP presenter)
            where DM : IModel
            where DV : WindowBase<DP, DM>, new()
            where DP : PresenterDialog<DM>
        {
            // With no owner, the dialog is skipped and the presenter is never shown.
            if (Owner == null) return;

            var wpfDialog = new DV();

            wpfDialog.SetOwner(Owner);
            wpfDialog.ShowDialog(presenter);
        }

	    #endregion Methods 

        #region EventHandlers (2)
        /// <summary>
        /// Called by the Shell in order to clean up the logic class.
        /// </summary>
        public void Close()
        {
            // Detaching from a null view model is a no-op, which lets Initialize call this
            // unconditionally.
            if (_viewModel == null) return;

            _viewModel.AskYesNoQuestionEvent    -= OnAskYesNoQuestion;
            _viewModel.DisplayPLAuditReportEvent-= OnDisplayPLAuditReport;
            _viewModel.OkCancelQuestionEvent    -= OnOkCancelQuestion;
            _viewModel.SendWarningEvent         -= OnSendWarning;
            // Each generic method group here must use the same type arguments as in Initialize, or
            // the removal matches no handler and that handler stays attached.
            _viewModel.ShowConfirmEvent         -= OpenDialog<DM.XfrConfirmDialogModel, XfrConfirmDialogView, XfrConfirmDialogPresenter>;
            _viewModel.ShowGenericLoginFormEvent-= OnShowGenericLoginForm;
            _viewModel.ShowInfoEvent            -= OnShowInfo;
            _viewModel.ShowRenameEvent          -= OpenDialog<DM.XfrRenameDialogModel, XfrRenameDialogView, XfrRenameDialogPresenter>;
            _viewModel.ShowSysConfirmDialogEvent-= OpenDialog<DM.XfrSysConfirmDialogModel, XfrSysConfirmDialogView, XfrSysConfirmDialogPresenter>;
            _viewModel.ShowXfrProfileViewEvent  -= OpenDialog<DM.XfrProfileModel, XfrProfileView, XfrProfilePresenter>;

            _viewModel = null;
        }

        /// <summary>
        /// Called by the Shell during the construction of the instantiating WPF user control.
        /// </summary>
        /// <param name="viewModel">The viewmodel to initialize the object with.</param>
        public void Initialize(XfrEngineViewModel viewModel)
        {
            // Detaches from any earlier view model first so that reinitialising never leaves
            // handlers on two view models or duplicates them on one.
            Close();

            // A null view model leaves the logic detached, and the login handler then returns
            // false.
            _viewModel = viewModel;

            if (_viewModel != null)
            {
                _viewModel.AskYesNoQuestionEvent += OnAskYesNoQuestion;
                _viewModel.DisplayPLAuditReportEvent += OnDisplayPLAuditReport;
                _viewModel.OkCancelQuestionEvent += OnOkCancelQuestion;
                _viewModel.SendWarningEvent += OnSendWarning;
                _viewModel.ShowConfirmEvent += OpenDialog<DM.XfrConfirmDialogModel, XfrConfirmDialogView, XfrConfirmDialogPresenter>;
                _viewModel.ShowGenericLoginFormEvent += OnShowGenericLoginForm;
                _viewModel.ShowInfoEvent += OnShowInfo;
                _viewModel.ShowRenameEvent += OpenDialog<DM.XfrRenameDialogModel, XfrRenameDialogView, XfrRenameDialogPresenter>;
                _viewModel.ShowSysConfirmDialogEvent += OpenDialog<DM.XfrSysConfirmDialogModel, XfrSysConfirmDialogView, XfrSysConfirmDialogPresenter>;
                _viewModel.ShowXfrProfileViewEvent += OpenDialog<DM.XfrProfileModel, XfrProfileView, XfrProfilePresenter>;
            }
        }
        #endregion
    }
}
