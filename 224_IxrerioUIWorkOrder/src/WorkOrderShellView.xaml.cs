/*
 * Main work order window. A shell control's page area shows one of five pages (setup, estimate
 * attributes, items list, notes or print) when WorkOrderShellPresenter asks for it. OnInitialize
 * points the presenter's page callbacks at handlers here, initializes the shell with the setup
 * shell presenter, binds the data context and then calls Initialized. Each page view is built and
 * initialized on its first request and then cached in a field. Returning to a page therefore
 * reuses the same view and whatever state it holds. Yes/no/cancel questions from the presenter are
 * answered through a modal message box owned by this window.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.WorkOrder.Model;
using Core.UI;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;
using Core.Data.Res;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// A non-generic subclass that closes WindowBase, so the XAML partial class can derive from it.
    /// </summary>
    public class WorkOrderShellViewWrapper : WindowBase<WorkOrderShellPresenter, WorkOrderShellModel>{}
    /// <summary>
    /// Interaction logic for WorkOrderShellView.xaml
    /// </summary>
    public partial class WorkOrderShellView : WorkOrderShellViewWrapper
    {
        #region Constructors

        public WorkOrderShellView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Manual;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Cached page views. Each stays null until its page is first shown, then lives as long as
        /// the window.
        /// </summary>
        private SetupView _setupView;
        private EstimateAttributesView _estAttrView;
        private ItemsListView _itemsView;
        private NotesView _notesView;
        private PrintView _printView;

        /// <summary>
        /// The presenter argument is used only on the first call. Later calls return the cached
        /// view even if a different presenter is passed. The other four getters follow the same
        /// pattern.
        /// </summary>
        private SetupView GetSetupView(SetupPresenter setupPresenter)
        {
            if(_setupView == null)
            {
                _setupView = new SetupView();
                _setupView.Initialize(setupPresenter);
            }
            return _setupView;
        }

        private EstimateAttributesView GetEstAttributesView(EstimateAttributesPresenter estAttrPresenter)
        {
            if(_estAttrView == null)
            {
                _estAttrView = new EstimateAttributesView();
                _estAttrView.Initialize(estAttrPresenter);
            }
            return _estAttrView;
        }

        private ItemsListView GetItemsView(ItemsListPresenter itemsPresenter)
        {
            if(_itemsView == null)
            {
                _itemsView = new ItemsListView();
                _itemsView.Initialize(itemsPresenter);
            }
            return _itemsView;
        }

        private NotesView GetNotesView(NotesPresenter notesPresenter)
        {
            if(_notesView == null)
            {
                _notesView = new NotesView();
                _notesView.Initialize(notesPresenter);
            }
            return _notesView;
        }

        private PrintView GetPrintView(PrintPresenter printPresenter)
        {
            if (_printView == null)
            {
                _printView = new PrintView();
                _printView.Initialize(printPresenter);
            }
            return _printView;
        }

        #endregion

        #region Event Handlers

        private void WireShowPageEvents(WorkOrderShellPresenter presenter)
        {
            // These are plain assignments, so each one replaces any delegate the presenter held
            // before. The question handler below uses += and adds to any existing subscribers
            // instead.
            presenter.ShowSetupPage = OnSetupPage;
            presenter.ShowEstAttributesPage = OnEstAttributesPage;
            presenter.ShowItemsListPage = OnItemsListPage;
            presenter.ShowNotesPage = OnNotesPage;
            presenter.ShowPrintPage = OnPrintPage;
            presenter.AskYesNoCancelQuestion += AskYesNoCancelQuestionMethod;

        }

        private void OnSetupPage(SetupPresenter presenter)
        {
            _shell.SetPageContent(GetSetupView(presenter));
        }

        private void OnEstAttributesPage(EstimateAttributesPresenter presenter)
        {
            _shell.SetPageContent(GetEstAttributesView(presenter));
        }

        private void OnItemsListPage(ItemsListPresenter presenter)
        {
            // Unlike the other four pages, the items list is placed without the shell's scroll
            // viewer.
            _shell.SetPageContent(GetItemsView(presenter), useScrollViewer: false);
        }

        private void OnNotesPage(NotesPresenter presenter)
        {
            _shell.SetPageContent(GetNotesView(presenter));
        }

        private void OnPrintPage(PrintPresenter presenter)
        {
            _shell.SetPageContent(GetPrintView(presenter));
        }

        private void AskYesNoCancelQuestionMethod(string message, Action<Result> onCompleteResult)
        {
            // Adapts the message box's two-argument callback to the presenter's one-argument
            // Action. Only the result is passed on; the second argument is dropped.
            MessageBoxNew.YesNoCancelQuestion(this, message, (r, m) =>
                                                                    {
                                                                        onCompleteResult(r);    
                                                                    });
        }


        #endregion


        #region IWindowBaseView Members

        protected override void OnInitialize(WorkOrderShellPresenter presenter)
        {
            // The page callbacks are wired before the shell is initialized and before Initialized
            // runs, so a page request made during either call finds a handler.
            _presenter = presenter;
            WireShowPageEvents(presenter);
            _shell.Initialize(_presenter.SetupShellPresenter);
            DataContext = _presenter;
            // Called last, after the shell and data context are ready.
            _presenter.Initialized();
        }

        #endregion
    }
}
