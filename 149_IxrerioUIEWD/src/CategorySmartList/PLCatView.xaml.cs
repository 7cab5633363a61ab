/*
 * Wraps a SmartListView for the PLCat presenter and opens a category form when the presenter asks
 * for one. The constructor subscribes to the list's MadeVisible and OnCleanupControl events.
 * Initialize stores the presenter, hooks ShowCategoryForm, calls Initialized, then initializes the
 * list with its SlPresenter. MadeVisible is forwarded to the presenter.
 */
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.UI;

namespace Ixrerio.UI.EWD.CategorySmartList
{
    public class PLCatView : IViewControl<PLCatPresenter, PLCatModel>
    {
        #region Private Member variables
        private PLCatPresenter _presenter;
        private SmartListView _smartList;
        #endregion Private Member variables

        #region Constructors
        public PLCatView()
        {
            _smartList = new SmartListView();
            _smartList.MadeVisible += SmartlistMadeVisible;
            _smartList.OnCleanupControl += CleanupControl;
        }
        #endregion Constructors

        #region Public Functions
        public void Initialize(PLCatPresenter presenter)
        {
            _presenter = presenter;

            // Done before Initialized, so a form request raised during that call is already
            // handled.
            InitEvents();

            _presenter.Initialized();

            _smartList.Initialize(_presenter.SlPresenter);
        }
        public void CleanupControl()
        {
            _smartList.MadeVisible -= SmartlistMadeVisible;
            _smartList.OnCleanupControl -= CleanupControl;
        }
        #endregion Public Functions

        #region Private Functions
        private void InitEvents()
        {
            if (_presenter != null)
            {
                _presenter.ShowCategoryForm += _presenter_ShowCategoryForm;
            }
        }
        #endregion Private Functions

        #region Properties
        public SmartListView SmartList
        {
            get { return _smartList; }
        }
        #endregion Properties

        #region Event Handlers
        /// <summary>
        /// The presenter supplies a ready CategoryFormPresenter, and the view only creates the form
        /// and shows it modally.
        /// </summary>
        void _presenter_ShowCategoryForm(CategoryFormPresenter categoryFormPresenter)
        {
            var cf = new CategoryForm();
            // The owner is set before Initialize and ShowDialog, so the modal form belongs to the
            // list control.
            cf.SetOwner(_smartList);
            cf.Initialize(categoryFormPresenter);
            cf.ShowDialog();
        }

        private void SmartlistMadeVisible()
        {
            _presenter.SmartlistMadeVisible();
        }
        #endregion Event Handlers
    }
}
