/*
 * Code-behind for the forced-update login view, which passes a close callback to its presenter in
 * Initialize and removes it again during cleanup.
 */
namespace Ixrerio.UI.Login
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using MP.Proj.Model;
    using MP.Proj.Presenter.Login;
    using Core.Sys;

    /// <summary>
    /// Interaction logic for ForcedUpdate.xaml
    /// </summary>
    public partial class ForcedUpdate
    {
        private ForcedUpdatePresenter _presenter;

        public ForcedUpdate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Initializes 
        /// </summary>
        internal void Initialize(ForcedUpdatePresenter presenter, System.Action<LoginResult> closeClick)
        {
            base.Initialize(presenter);
            _presenter = presenter;
            // The presenter calls this action to close the login window with a result.
            _presenter.CloseLogin = closeClick;
        }

        /// <summary>
        /// Unsets the CloseLogin action.
        /// </summary>
        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Clearing the callback stops the presenter from holding the window's close action
            // after cleanup; _presenter is only set in Initialize, so Initialize must run first.
            _presenter.CloseLogin = null;
        }
    }

    public class ForcedUpdateWrapper : LoginSubView<ForcedUpdatePresenter>, IHeaderedView {}
}
