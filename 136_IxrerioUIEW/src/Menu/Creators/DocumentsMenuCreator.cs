using System;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.EW.Menu.Documents;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.EWD;
using Ixrerio.UI.EWD.CustomForms;
using Ixrerio.UI.Low.Menu;
using Ixrerio.UI.Print;

namespace Ixrerio.UI.EW.Menu.Creators
{
    /// <summary>
    /// Builds the document and print pages and shows the print form either as a page or as a modal
    /// dialog.
    /// </summary>
    internal class DocumentsMenuCreator : BaseMenuCreator
    {
        #region Private Fields and Properties

        private EstimateWriterPresenter _writerPresenter;
        private ControlBase _parent;
        private ReportsMenuItem _reportsMenuItem;
#if false // 149 leaves ReportManagementView out (written against another version's document flags).
        private ReportManagementView _reportManagementView;
#endif
        private CustomFormsView _customFormsView;
        private bool _printingFromReportPage = false;
        private bool _onPrintInitialized = false;
        private DashboardNavHeader _printReportsHeader;

        #endregion Private Fields and Properties

        #region Constructor

        internal DocumentsMenuCreator(SideBarControl sideBar, EstimateWriterPresenter estWriterPres) :
            base(sideBar)
        {
            _writerPresenter = estWriterPres;
            _parent = sideBar;
        }

        #endregion Constructor

        #region Public Methods
        internal void OnClosing()
        {
#if false // 149 leaves ReportManagementView out (written against another version's document flags).
            _reportManagementView?.CleanUpControl();
#endif
            _customFormsView?.CleanUpControl();
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Handles UI events that open the <see cref="PrintFormView"/> or <see cref="PrintFormControl"/> page.
        /// </summary>
        /// <param name="presenter">The presenter for the Print Form.</param>
        /// <param name="onClose">Action called when the print form closes.</param>
        /// <returns>Returns a <see cref="PrintFormControl"/>, or null after the <see cref="PrintFormView"/> dialog was shown.</returns>
        internal object OnPrintWpf(PrintFormPresenter presenter, Action onClose)
        {
            if (_printingFromReportPage)
            {
                return GetPrintWindow(presenter, onClose);
            }

            PrintFormView view = SetupPrintView(presenter, onClose);
            // Blocks until the dialog closes, so the save below runs only after the user is done.
            view.ShowDialog();
            AllDoneWithPrintView(presenter);

            return null;
        }

        internal PrintFormControl GetPrintWindow(PrintFormPresenter presenter, Action onClose)
        {
            var view = new PrintFormControl();
            // Points the reports item at the print presenter so the reports page shows the print
            // form.
            _reportsMenuItem.GetPresenter = () => presenter;
            presenter.SetPrintButtonVisibility();
            return view;
        }

        private PrintFormView SetupPrintView(PrintFormPresenter presenter, Action onClose)
        {
            var view = new PrintFormView();
            view.SetOwnerControl(_parent);
            // The handler removes itself on first close, so onClose runs once per view.
            EventHandler onClosed = null;
            onClosed = (sender, e) =>
            {
                view.Closed -= onClosed;
                onClose();
            };
            view.Closed += onClosed;
            view.Initialize(presenter);
            presenter.SetPrintButtonVisibility();
            return view;
        }

        /// <summary>
        /// Saves and refreshes the form, then saves the profile, and saves print changes only after
        /// the profile save has reported back.
        /// </summary>
        internal void AllDoneWithPrintView(PrintFormPresenter presenter)
        {
            presenter?.SaveAndRefresh();
            _writerPresenter?.RefreshAttTemDocsInMergeLists();
            // 197's callback gets the failure reason (null if none) in place of a result flag.
            _writerPresenter?.SaveProfileLastUsedAsync(reason =>
            {
                if (!reason.IsNullOrEmpty())
                {
                    // A failed profile save is reported but does not stop the print changes from
                    // being saved.
                    MessageBoxNew.Show(MessageType.Info, RS.PRINT_SETTINGS_SAVE_ERROR,
                        new MessageBoxInfo() { Owner = _parent });
                }
                _writerPresenter.SavePrintChangesIfNeededAsync((savePrintChangesResult, reason2) =>
                {
                    // Failure here is judged by a non-empty reason, not by the result flag.
                    if (!reason2.IsNullOrEmpty())
                    {
                        MessageBoxNew.Show(MessageType.Info, RS.PRINT_SETTINGS_SAVE_ERROR,
                            new MessageBoxInfo() { Owner = _parent });
                    }
                });

            });
        }

        internal void OnLeaveReportManagement(object sender, EventArgs e)
        {
            _writerPresenter.ReportManagementPresenter.OnLeavingLossRecap();
        }

        internal void OnRefreshReportManagementTab(object sender, EventArgs e)
        {
#if false // 149 leaves ReportManagementView out (written against another version's document flags).
            if (sender is ReportManagementView report)
            {
                var presenter = report.DataContext as ReportManagementPresenter;
                // Refreshing only runs when a current sub-presenter exists; the loss recap is
                // refreshed either way.
                if (presenter?.CurrentPresenter != null)
                {
                    presenter.CurrentPresenter.Refresh();
                    presenter.RefreshPhotosInMergeLists();
                }

                report.RefreshLossRecap();
            }
#endif
        }

        public override void Cleanup()
        {
            base.Cleanup();
            if (_writerPresenter != null)
            {
                // Unsubscribes before the presenter is dropped, so the presenter keeps no
                // reference to this creator.
#if false // 197's EstimateWriterPresenter has no OpenPrintFormView event (nothing subscribes it).
                _writerPresenter.OpenPrintFormView -= OnPrintWpf;
#endif
                _writerPresenter = null;
            }
            _parent = null;
            _reportsMenuItem = null;
#if false // 149 leaves ReportManagementView out (written against another version's document flags).
            _reportManagementView = null;
#endif
            _customFormsView = null;
            _printReportsHeader = null;
        }

        private void OnRefreshPhotosInMergeLists(object s, EventArgs e)
        {
            _writerPresenter.ReportManagementPresenter.RefreshAttTemDocsInMergeLists();
        }

        private void RefreshBothRpts()
        {
            MainMenu mainMenuModel;
            // Updates run only when the parent's data context is a MainMenu.
            if ((mainMenuModel = _parent.DataContext as MainMenu)!=null)
            {
                mainMenuModel.UpdateControl.Invoke(_reportsMenuItem, true);
            }
        }

        private object OnGetReportManagementPresenter()
        {
            return _writerPresenter.ReportManagementPresenter;
        }

#if false // 197's EstimateWriterPresenter holds no CustomFormsViewModel; nothing calls this.
        private object OnGetCustomFormsView()
        {
            return _writerPresenter.CustomFormsViewModel;
        }
#endif

        private void OnRefreshImages(object s, EventArgs e)
        {
            _writerPresenter.NonLazySketchPresenter?.RefreshImages();
            _writerPresenter.NonLazyReportManagementPresenter?.RefreshPhotosInMergeLists();
        }
        #endregion Private Methods
    }
}
