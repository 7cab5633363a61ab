/*
 * Shows sublimits in a smart list window. Sublimit add and edit work happens in modal SublimitForm
 * dialogs, which the presenter opens through its AddEditSublimit delegate. The presenter's warning
 * event appears as warning boxes, and its OkClicked event marks the dialog as accepted. Every
 * hookup is undone by handlers on the presenter's window-closed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// Interaction logic for SublimitSmartList.xaml
    /// </summary>
    public partial class SublimitSmartList :
        SublimitSLWrapper
    {
        #region Constructors

        public SublimitSmartList()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        #endregion

        #region Methods

        protected override void OnInitialize([NotNull] SublimitSLPresenter presenter)
        {
            presenter.EventWarningMessage += EventWarningMessage;
            // This is a single delegate, not an event. That is why it is cleared by setting it to
            // null on close.
            presenter.AddEditSublimit = AddEditSublimit;

            presenter.WindowClosedEvent += m =>
            {
                presenter.EventWarningMessage -= EventWarningMessage;
                presenter.AddEditSublimit = null;
            };

            var macroSmPr = presenter.SmartListPresenter;
            // Initialize the SmartListUI
            _smartList.Initialize(macroSmPr);
            // Set before InitEvents, which subscribes through _presenter.
            _presenter = presenter;

            InitEvents();
            //call the base method to allow further initialization.
            base.OnInitialize(_presenter);
        }
        private void InitEvents()
        {
            _presenter.OkClicked += OkButtonClick;

            _presenter.WindowClosedEvent += m =>
            {
                _presenter.OkClicked -= OkButtonClick;
            };
        }
        /// <summary>
        /// Builds a new form for each call and shows it modally with this window as owner. It
        /// returns true however the form was closed.
        /// </summary>
        private bool AddEditSublimit(SublimitFormPresenter presenter)
        {
            var frm = new SublimitForm();
            // Initializes the presenter
            frm.Initialize(presenter);
            frm.Owner = this;

            //show the new form
            frm.ShowDialog();

            return true;
        }
        /// <summary>
        /// OkClicked only records acceptance on the presenter, and it is removed again when the
        /// window closes.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            _presenter.DialogAccepted = true;
        }

        private void EventWarningMessage(string str)
        {
            MessageBoxNew.Warning(this, str);
        }
        #endregion
    }

    public class SublimitSLWrapper :
        WindowBase<SublimitSLPresenter, SublimitSLModel>
    {
    }
}
