/*
 * Wraps a SmartListView for the Cmp presenter and routes the presenter's requests to dialogs. The
 * constructor creates the list and subscribes to its MadeVisible and OnCleanupControl events.
 * Initialize then stores the presenter, hooks its warning and item-activity events, tells it that
 * it was initialized, and only then initializes the list with its SlPresenter. MadeVisible is
 * forwarded to the presenter, and cleanup removes both list subscriptions.
 */
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.UI;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD.CategorySmartList
{
    public class CmpView : IViewControl<CmpPresenter, CmpModel>
    {
        #region Private Member variables
        private CmpPresenter _presenter;
        private SmartListView _smartList;
        #endregion Private Member variables

        #region Constructors
        public CmpView()
        {
            _smartList = new SmartListView();
            _smartList.MadeVisible += SmartlistMadeVisible;
            _smartList.OnCleanupControl += CleanupControl;
        }
        #endregion Constructors

        #region Public Functions
        public void Initialize(CmpPresenter presenter)
        {
            _presenter = presenter;

            // Hooking events before Initialized means a warning or form request raised during that
            // call already has a handler.
            InitEvents();

            _presenter.Initialized();

            _smartList.Initialize(_presenter.SlPresenter);
        }
        /// <summary>
        /// It also removes itself from OnCleanupControl, so a later cleanup of the same list does
        /// not call it again.
        /// </summary>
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
                _presenter.WarningMessage += delegate(string msg)
                {
                    // The list control owns the warning box.
                    MessageBoxNew.Warning(_smartList, msg);
                };

                _presenter.ShowItemActivityForm += PresenterShowItemActivityForm;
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
        /// Static because it uses only its arguments. It builds the item activity model from them,
        /// wraps the model in a presenter and view, and blocks in ShowDialog until the dialog
        /// closes.
        /// </summary>
        static void PresenterShowItemActivityForm(IXm8State xm8State, bool readOnly, TransferItemDoc trItemDoc, 
                                                   TransferItemActivityDoc trActDoc, PriceList pl, EDPL edPL)
        {
            var m = new ItemActivityModel(xm8State, readOnly, trItemDoc, trActDoc, pl, edPL);
            var itemActivityPresenter = new ItemActivityPresenter(m);
            var itemActivityView = new ItemActivityView();
            itemActivityView.Initialize(itemActivityPresenter);
            itemActivityView.ShowDialog();
        }

        private void SmartlistMadeVisible()
        {
            // Relies on Initialize having set _presenter; a MadeVisible raised before that would
            // find it null.
            _presenter.SmartlistMadeVisible();
        }
        #endregion Event Handlers
    }
}
