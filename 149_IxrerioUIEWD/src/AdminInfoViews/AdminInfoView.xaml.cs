/*
 * Builds the administrative-information card from child views. Four of them (contact name, dates,
 * personnel and import) are always present. The type-of-loss and construction views are created in
 * Initialize only when the presenter's flags allow. Initialize checks that the needed child
 * presenters exist, passes each one to its view, and routes presenter warnings to SendWarning.
 * Refresh and CleanUpControl pass each call on to every child view that exists. Focus goes to the
 * contact name on first load and on SetFocus.
 */
namespace Ixrerio.UI.EWD.AdminInfoViews
{
    using System;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Ixrerio.MP.EWD.Model.AdminInfo;
    using Ixrerio.MP.EWD.Presenter.AdminInfo;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.UI.Contact;

    public partial class AdminInfoView : EstimateChild, IViewControl<AdminInfoPresenter, AdminInfoModel>, IInspectionView, IRefresh
    {
        #region Private fields

        private AdminInfoPresenter _presenter;

        private AdminInfoConstructionView _adminInfoConstruction;
        private AdminInfoTypeOfLossView _adminInfoTypeOfLoss;

        #endregion

        #region Constructor

        public AdminInfoView()
        {
            InitializeComponent();
            // The handler is removed again in CleanUpControl.
            Loaded += OnFirstLoad;
        }

        #endregion

        #region Private methods

        private void OnFirstLoad(object s, object e)
        {
            _contactName.SetFocus();
        }

        #endregion

        #region Private properties

        /// <summary>
        /// These flags are read from the presenter on every access rather than cached, so each
        /// check in Initialize asks the presenter again.
        /// </summary>
        private bool ShowTypeOfLoss { get { return _presenter.TypeOfLossIsVisible;} }
        private bool ShowCDMAvailable { get { return _presenter.IsCDMAvailable; } }

        #endregion

        #region Public methods

        #region IViewControl<AdminInfoPresenter> implementation

        public void Initialize([NotNull] AdminInfoPresenter presenter)
        {
            // A null presenter makes Initialize do nothing, which leaves `_presenter` null.
            if (presenter != null)
            {
                _presenter = presenter;

                if(ShowTypeOfLoss)
                {
                    _adminInfoTypeOfLoss = new AdminInfoTypeOfLossView();
                    // Inserting at Count - 1 keeps the existing last child last. For example,
                    // [A,B,C,D,Last] becomes [A,B,C,D,TOL,Last], and the construction view then
                    // goes in at index 5 to give [A,B,C,D,TOL,Con,Last].
                    CardControls.Children.Insert(CardControls.Children.Count - 1, _adminInfoTypeOfLoss);
                }

                if(ShowCDMAvailable)
                {
                    _adminInfoConstruction = new AdminInfoConstructionView();
                    CardControls.Children.Insert(CardControls.Children.Count - 1, _adminInfoConstruction);
                }

                // Because && binds tighter than ||, an optional child presenter is required only
                // when its view is shown.
                if (presenter.ContactNamePresenter == null ||
                    presenter.AdminInfoDatesPresenter == null ||
                    presenter.AdminInfoPersonnelPresenter == null ||
                    presenter.AdminInfoImportPresenter == null ||
                    ShowTypeOfLoss && presenter.AdminInfoTypeOfLossPresenter == null ||
                    ShowCDMAvailable && presenter.AdminInfoConstructionPresenter == null)
                {
                    throw new InvalidOperationException("The child presenters must be created previously");
                }

                _contactName.Initialize(presenter.ContactNamePresenter);
                _adminInfoDates.Initialize(presenter.AdminInfoDatesPresenter);
                _adminInfoPersonnel.Initialize(presenter.AdminInfoPersonnelPresenter);
                _adminInfoImport.Initialize(presenter.AdminInfoImportPresenter);

                if (ShowTypeOfLoss)
                {
                    _adminInfoTypeOfLoss.Initialize(presenter.AdminInfoTypeOfLossPresenter);
                }

                if (ShowCDMAvailable)
                {
                    _adminInfoConstruction.Initialize(presenter.AdminInfoConstructionPresenter);
                }

                // The subscription is made only after every child view has been initialized.
                presenter.Warning += SendWarning;
            }
        }

        #endregion

        #region IRefresh implementation

        public void Refresh()
        {
            _contactName.Refresh();
            _adminInfoDates.Refresh();
            _adminInfoPersonnel.Refresh();
            _adminInfoImport.Refresh();

            // The optional views stay null when Initialize did not create them, so they are
            // checked before use.
            if (_adminInfoTypeOfLoss != null) 
                _adminInfoTypeOfLoss.Refresh();

            if (_adminInfoConstruction != null)
                _adminInfoConstruction.Refresh();
        }

        #endregion

        #region IInspectionView implementation

        public bool SetFocus(object arg)
        {
            return _contactName.SetFocus(arg);
        }

        #endregion

        #region IControlBase implementation

        public override void CleanUpControl()
        {
            Loaded -= OnFirstLoad;

            // The presenter is cleaned up before the child controls, and the base cleanup runs
            // last.
            _presenter.CleanupPresenter();

            _contactName.CleanUpControl();

            _adminInfoDates.CleanUpControl();

            _adminInfoPersonnel.CleanUpControl();

            _adminInfoImport.CleanUpControl();

            if (_adminInfoConstruction != null) 
                _adminInfoConstruction.CleanUpControl();

            if (ShowTypeOfLoss) 
                _adminInfoTypeOfLoss.CleanUpControl();

            base.CleanUpControl();
        }

        #endregion

        #endregion
    }
}
