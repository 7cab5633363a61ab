/*
 * User-resource smart list control that wraps an inner smart-list view and opens a
 * user-information dialog when its presenter asks for one. Initialize requires a presenter. It
 * wires up the dialog request, initializes the inner list, signals the presenter and then becomes
 * bound to it.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public partial class UserResourceSL
    {
        public UserResourceSL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the setting straight through to the inner smart-list view.
        /// </summary>
        public bool PreventFocusOnLoad
        {
            get
            {
                return _smartListView.PreventFocusOnLoad;
            }
            set
            {
                _smartListView.PreventFocusOnLoad = value;
            }
        }

        public void Initialize(UserResourceSLPresenter presenter)
        {
            // A null presenter is rejected before any event is subscribed.
            if (presenter == null)
            {
                throw new System.ArgumentNullException("presenter");
            }

            presenter.OpenAddEditUser += OpenUserInformationView;
            _smartListView.Initialize(presenter.SmartListPresenter);
            presenter.Initialized();
            DataContext = presenter;
        }

        /// <summary>
        /// Each request creates a new dialog owned by this control and shows it modally, so the
        /// call returns only after the dialog closes.
        /// </summary>
        private void OpenUserInformationView([NotNull] UserInfoPresenter presenter)
        {
            var userInfoView = new UserInfoDialogView();
            userInfoView.SetOwner(this);
            userInfoView.Initialize(presenter);
            userInfoView.ShowDialog();
        }
    }
}
