/*
 * Presents the dashboard by owning child presenters for a project list, a project preview and the
 * XactNet communications pane, and keeps the layout object, the preview presenter and the saved UI
 * document in step. Selecting a project publishes a new ProjectPreviewInfo. A preview-type change
 * from the preview presenter is forwarded to the layout, and the layout's change notice flips the
 * preview presenter's notes/sketch flag only when the two disagree. Saving, resetting and cleanup
 * are handed to page subscribers through three events, and CleanUp detaches each handler attached
 * during construction.
 */
using System;
using System.Linq.Expressions;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.XactNet.InterfaceModel;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public class DashboardPresenter : Presenter<DashboardModel>
    {
        /// <summary>
        /// Each event uses explicit accessors over a private delegate field, so the class can check
        /// for subscribers and invoke them directly.
        /// </summary>
        private Action<string> _resetDashboardEvent;
        public event Action<string> ResetDashboardEvent
        {
            add { _resetDashboardEvent += value; }
            remove { _resetDashboardEvent -= value;}
        }

        private VoidDelegate _cleanUpEvent;
        public event VoidDelegate CleanUpEvent
        {
            add { _cleanUpEvent += value; }
            remove { _cleanUpEvent -= value; }
        }

		private VoidDelegate _saveLayoutEvent;
		public event VoidDelegate SaveLayoutEvent
		{
			add { _saveLayoutEvent += value; }
			remove { _saveLayoutEvent -= value; }
		}

        public DashboardPresenter(DashboardModel model)
            : base(model)
        {
            // Child presenters are built before subscribing to the layout, because
            // OnDashboardProjectPreviewTypeChanged reads ProjectPreviewPresenter.
            InitInnerControls();
            Xm8Layout.OnDashboardProjectPreviewTypeChanged += OnDashboardProjectPreviewTypeChanged;
            // The header is computed once here; a later change of user or address needs another
            // UpdateXnetAddress call.
            UpdateXnetAddress();
        }
        public override void Initialized()
        {
        }

        private void InitInnerControls()
        {
            _dashboardProjectModel = new DashboardProjectModel(Xm8State);
            DashboardProjectPresenter = new DashboardProjectPresenter(_dashboardProjectModel);
            DashboardProjectPresenter.SelectedProjectChanged += OnSelectedProjectChanged;
            DashboardProjectPresenter.RegisterHandle += OnRegister;

            ProjectPreviewPresenter = new ProjectPreviewPresenter(
                new DesktopProjectPreviewModel(Xm8State));
            ProjectPreviewPresenter.PreviewTypeChanged += DashboardProjectPreviewTypeChanged;

            XactNetCommunicationsViewModel = new XactNetCommunicationsViewModel(
                new XactNetCommunicationsInterfaceModel(Xm8State));
        }

        public IXm8Layout Xm8Layout { get { return _model.Xm8Layout; } }
        /// <summary>
        /// Set only by UpdateXnetAddress, which also raises the change notice for it.
        /// </summary>
        public string LordeVexPaneHeader { get; private set; }
        public JalterelUIDoc UIDoc { get { return _model.UIDoc; } }
        private IXm8State Xm8State { get { return _model.Xm8State; } }

        private ProjectPreviewChangeInfo _projectPreviewInfo;
        public ProjectPreviewChangeInfo ProjectPreviewInfo
        {
            get { return _projectPreviewInfo; }
            private set
            {
                // The change notice is raised only when the new value differs by the != operator.
                if (_projectPreviewInfo != value)
                {
                    _projectPreviewInfo = value;
                    OnChange("ProjectPreviewInfo");
                }
            }
        }

        public DashboardProjectPresenter DashboardProjectPresenter { get; private set; }
        public ProjectPreviewPresenter ProjectPreviewPresenter { get; private set; }
        public XactNetCommunicationsViewModel XactNetCommunicationsViewModel { get; private set; }

        public string DashboardLayout
        {
            get
            {
                return _model.UIDoc.DashboardLayout;
            }
            set
            {
                // An unchanged value does nothing. A changed value is written to UIDoc, and an
                // asynchronous save of the whole serialized UIDoc is started into user data under
                // DB_DESKTOP_UIDATA for the current user.
                if (value != (_model.UIDoc.DashboardLayout))
                {
                    _model.UIDoc.DashboardLayout = value;
                    Xm8State.CoreTables.UserData.AddOrUpdateAsync(null, Xm8State.UserCode,
                                                              UserDataType.DB_DESKTOP_UIDATA, _model.UIDoc.Serialize(), null);
                }
            }
        }

        private DashboardProjectModel _dashboardProjectModel;

        #region Event Handlers
        void OnDashboardProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            // Returns when the preview presenter already matches, meaning Sketch with notes off or
            // Note with notes on. Any other case flips the flag; for example, Note arriving while
            // the flag is false sets it to true.
            if ((projectPreviewType == ProjectPreviewType.Sketch
				   && ProjectPreviewPresenter.UseNotesInsteadOfSketch == false)
            || (projectPreviewType == ProjectPreviewType.Note
				    && ProjectPreviewPresenter.UseNotesInsteadOfSketch))
		        return;

            // toogle
            ProjectPreviewPresenter.UseNotesInsteadOfSketch = !ProjectPreviewPresenter.UseNotesInsteadOfSketch;
        }

        void DashboardProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            // Forwards the preview presenter's choice to the layout instead of changing the
            // presenter directly.
            Xm8Layout.ToggleDashboardProjectPreviewType(projectPreviewType);
        }

        private void OnSelectedProjectChanged(object sender, ProjectSLSelectionChangedEventArgs e)
		{
            ProjectPreviewInfo = new ProjectPreviewChangeInfo(e.ProjCode, e.Profile, e.User);
		}

        private void OnRegister(object sender, EventArgs e)
        {
            ControlCenterSingleton.Instance.XnetCommunication.DoRegister(null, false);
        }
        #endregion

        #region internal

        /// <summary>
        /// Builds "user@address" from the state's user code, or from the override code when one is
        /// set, in which case the override is also appended in brackets. With state user "u1",
        /// override "u2" and address "x" the result is "u2@x [u2]"; without an override it is
        /// "u1@x".
        /// </summary>
        private string GetXNetAddrString()
        {
            var userCode = Xm8State.UserCode;
            var assignedUser = "";
            string overridden = UserStateBase.UserCodeOverride;
            if (!String.IsNullOrEmpty(overridden))
            {
                userCode = overridden;
                assignedUser = userCode;
            }

            var sb = new System.Text.StringBuilder()
                .Append(userCode)
                .Append("@")
                .Append(JalterelControlPresenter.GetXactNetAddress(Xm8State));
            if (assignedUser.Length > 0)
            {
                sb.Append(" [").Append(assignedUser).Append("]");
            }

            return sb.ToString();
        }

        private bool IsProjectPreviewAvailable()
        {
            return Xm8State.IsAvailable(AvailableEnum.SUPPORT_XACTASSIST);
        }

        private bool IsLordeVexAvailable()
        {
            return Xm8State.IsAvailable(AvailableEnum.VALUATION_XACTNET_ENABLED);
        }

        #endregion

        #region Exposed Methods

        public void UpdateXnetAddress()
        {
            // The header is the XactInfo resource text, four spaces, then the address string.
            LordeVexPaneHeader = string.Format("{0}    {1}", RS.MENU_ITEM_XACTINFO, GetXNetAddrString());

            OnChange(() => LordeVexPaneHeader);
        }

        public void LoadSavedLayout()
        {
            // Copies saved UI settings into the layout. IsLordeVexHidden is the inverse of
            // ShowXactNetOnStartup, and the stored preview type is cast to ProjectPreviewType.
            Xm8Layout.IsDashboardProjectPreviewHidden = UIDoc.IsDashboardProjectPreviewHidden;
            Xm8Layout.IsLordeVexHidden = !UIDoc.ShowXactNetOnStartup;
            Xm8Layout.ToggleDashboardProjectPreviewType((ProjectPreviewType)UIDoc.DashboardProjectPreviewType);
        }

        public void SaveOriginalLayout(string originalLayout)
        {
            _model.OriginalLayout = originalLayout;
        }

        /// <summary>
        /// Only hides panes whose feature is unavailable; it never un-hides a pane.
        /// </summary>
        public void ApplyLayoutConstriants()
        {
            if (!IsProjectPreviewAvailable())
                Xm8Layout.IsDashboardProjectPreviewHidden = true;

            if (!IsLordeVexAvailable())
                Xm8Layout.IsLordeVexHidden = true;
        }

        /// <summary>
        /// Returns a new view model on each call, separate from the XactNetCommunicationsViewModel
        /// property.
        /// </summary>
        public XactNetCommunicationsViewModel GetXCViewModel()
        {
            return new XactNetCommunicationsViewModel(new XactNetCommunicationsInterfaceModel(Xm8State));
        }

        public void UpdateMailBoxCounts()
        {
            if (XactNetCommunicationsViewModel != null)
            {
                XactNetCommunicationsViewModel.UpdateAllCounts();
            }
        }
        #endregion

        #region Handlers from the page
		internal void SaveLayout()
		{
			// Saving is left to page subscribers; nothing happens when none are attached.
			if (_saveLayoutEvent != null)
			{
				_saveLayoutEvent();
			}
		}

        internal void CleanUp()
        {
			// Removes the layout, project-list and preview subscriptions made in the constructor
			// and InitInnerControls, then cleans up the children before notifying subscribers.
			Xm8Layout.OnDashboardProjectPreviewTypeChanged -= OnDashboardProjectPreviewTypeChanged;
            DashboardProjectPresenter.SelectedProjectChanged -= OnSelectedProjectChanged;
            DashboardProjectPresenter.RegisterHandle -= OnRegister;
            DashboardProjectPresenter.CleanUpPresenter();
            ProjectPreviewPresenter.PreviewTypeChanged -= DashboardProjectPreviewTypeChanged;
            if (XactNetCommunicationsViewModel != null)
            {
                XactNetCommunicationsViewModel.Cleanup();
            }
            if (_cleanUpEvent != null)
            {
                _cleanUpEvent();
            }
        }

        internal void ResetDashboard()
        {
            // The whole reset is skipped when there is no subscriber. Otherwise pane visibility
            // comes from availability alone, the page restores the OriginalLayout stored by
            // SaveOriginalLayout, the preview type returns to Sketch, and a layout save is
            // requested.
            if (_resetDashboardEvent != null)
            {
                Xm8Layout.IsDashboardProjectPreviewHidden = !IsProjectPreviewAvailable();
                Xm8Layout.IsLordeVexHidden = !IsLordeVexAvailable();

                _resetDashboardEvent(_model.OriginalLayout);
                Xm8Layout.ToggleDashboardProjectPreviewType(ProjectPreviewType.Sketch);
                SaveLayout();
            }
        }
        #endregion
    }
}
