/*
 * Wraps a SmartListView for the Sel presenter, adds a custom cell template to its IsGreen column,
 * and opens the item graphic form on request. The constructor subscribes to the list's MadeVisible
 * and OnCleanupControl events. Initialize hooks the presenter's form event, calls Initialized,
 * initializes the list, and only then adjusts the column. MadeVisible is forwarded to the
 * presenter, and cleanup removes both list subscriptions.
 */
using System.Windows;
using System.Windows.Threading;

using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.UI;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.CategorySmartList
{
    public class SelView : IViewControl<SelPresenter, SelModel>
    {
        #region Private Member variables
        private SelPresenter _presenter;
        private SmartListView _smartList;
        #endregion Private Member variables

        #region Constructors
        public SelView()
        {
            _smartList = new SmartListView();
            _smartList.MadeVisible += SmartlistMadeVisible;
            _smartList.OnCleanupControl += CleanupControl;
        }
        #endregion Constructors

        #region Public Functions
        public void Initialize(SelPresenter presenter)
        {
            _presenter = presenter;

            InitEvents();

            _presenter.Initialized();

            _smartList.Initialize(_presenter.SlPresenter);
            // The column is looked up only after the list has been initialized with its
            // SlPresenter.
            var gc = _smartList.GetColumn("IsGreen");
            // The as-cast gives a null template when the GreenTemplate resource is not a
            // DataTemplate.
            gc.CellTemplate = ResourceDictionaryBase.GetResource("GreenTemplate") as DataTemplate;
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
                _presenter.DisplayItemDefGraphicForm += PresenterDisplayItemDefGraphicForm;
            }
        }

        /// <summary>
        /// Initializes the form view, makes the list its owner, then shows it modally with the same
        /// presenter that was used for Initialize.
        /// </summary>
        private void PresenterDisplayItemDefGraphicForm([NotNull] ItemDefGraphicFormPresenter itemDefGraphicFormPresenter)
        {
            var v = new ItemDefGraphicFormView();
            v.Initialize(itemDefGraphicFormPresenter);
            v.SetOwner(SmartList);
            v.ShowDialog(itemDefGraphicFormPresenter);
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
        /// Relies on Initialize having set _presenter before the list raises MadeVisible.
        /// </summary>
        private void SmartlistMadeVisible()
        {
            _presenter.SmartlistMadeVisible();
        }
        #endregion Event Handlers
    }
}
