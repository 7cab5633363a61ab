/*
 * Wraps a SmartListView for the MIL presenter and opens no dialogs of its own. The constructor
 * subscribes to the list's MadeVisible and OnCleanupControl events. Initialize stores the
 * presenter, tells it that it was initialized, then initializes the list with its SlPresenter.
 * MadeVisible is passed on to the presenter, and cleanup removes both subscriptions.
 */
using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.UI;
using System.Windows.Controls;

namespace Ixrerio.UI.EWD.CategorySmartList
{
    public class MILView : IViewControl<MILPresenter, MILModel>
    {
        #region Private Member variables
        private MILPresenter _presenter;
        private SmartListView _smartList;
        #endregion Private Member variables

        #region Constructors
        public MILView()
        {
            _smartList = new SmartListView();
            _smartList.MadeVisible += SmartlistMadeVisible;
            _smartList.OnCleanupControl += CleanupControl;

        }
        #endregion Constructors

        #region Public Functions
        public void Initialize(MILPresenter presenter)
        {
            _presenter = presenter;

            // The presenter is notified before its SlPresenter is read for the list.
            _presenter.Initialized();

            _smartList.Initialize(_presenter.SlPresenter);
        }
        public void CleanupControl()
        {
            // Removing both handlers, this one included, keeps a repeated cleanup from running
            // again.
            _smartList.MadeVisible -= SmartlistMadeVisible;
            _smartList.OnCleanupControl -= CleanupControl;
        }
        #endregion Public Functions

        #region Properties
        public SmartListView SmartList
        {
            get { return _smartList; }
        }
        #endregion Properties

        #region Event Handlers
        private void SmartlistMadeVisible()
        {
            _presenter.SmartlistMadeVisible();
        }
        #endregion Event Handlers
    }
}
