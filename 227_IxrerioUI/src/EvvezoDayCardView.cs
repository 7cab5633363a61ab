/*
 * A window that shows a day card presenter and carries out the UI requests the presenter raises as
 * events. After the base initialization receives the presenter, the view subscribes handlers for
 * warnings, serious errors, an adjuster contact smart list dialog, messages, printing, export and
 * the owner window. On close it removes the same subscriptions before the base close runs. Message
 * and print events go to PrintLibUI; export opens a save dialog and returns the chosen path.
 */
using System;
using Core.MP;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Contact;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI
{
    /// <summary>
    /// Interaction logic for EvvezoDayCardView.xaml.
    /// </summary>
    public partial class EvvezoDayCardView
    {
        /// <summary>
        /// Initializes a new instance of the EvvezoDayCardView class.
        /// </summary>
        public EvvezoDayCardView()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void OnInitialize(EvvezoDayCardPresenter presenter)
        {
            base.OnInitialize(presenter);
            // Subscribing comes after base.OnInitialize(presenter), so _presenter is used only
            // once the base has been handed the presenter.
            InitEvents();
        }

        #endregion

        #region OnClosed

        protected override void OnClosed(EventArgs e)
        {
            // Unsubscribing first detaches every handler that points at this window, so a
            // presenter outliving the window can't call into it after close.
            UntieEvents();
            base.OnClosed(e);
        }

        #endregion

        #region Methods

        #region InitEvents

        /// <summary>
        /// Initializes events for this class.
        /// </summary>
        private void InitEvents()
        {
            _presenter.DisplayWarning += OnDisplayWarning;
            _presenter.ShowAdjusterSL += ShowAdjusterSL;
            _presenter.DisplaySeriousError += OnDisplaySeriousError;
            // These four events are handled by PrintLibUI rather than by methods of this view.
            _presenter.ErrorMessage += PrintLibUI.ErrorMessage;
            _presenter.InfoMessage += PrintLibUI.InfoMessage;
            _presenter.PrintPreview += PrintLibUI.PrintPreview;
            _presenter.PrintToPrinter += PrintLibUI.PrintToPrinter;
            _presenter.ExportEvent += OnExport;
            _presenter.GetIwin32Window += OnGetIwin32Window;
        }

        #endregion

        #region UntieEvents

        /// <summary>
        /// Untie all events on this view instance.
        /// </summary>
        private void UntieEvents()
        {
            // Each line mirrors one subscription in InitEvents; a handler added there but not
            // removed here would stay attached after the window closes.
            _presenter.DisplayWarning -= OnDisplayWarning;
            _presenter.ShowAdjusterSL -= ShowAdjusterSL;
            _presenter.DisplaySeriousError -= OnDisplaySeriousError;
            _presenter.ErrorMessage -= PrintLibUI.ErrorMessage;
            _presenter.InfoMessage -= PrintLibUI.InfoMessage;
            _presenter.PrintPreview -= PrintLibUI.PrintPreview;
            _presenter.PrintToPrinter -= PrintLibUI.PrintToPrinter;
            _presenter.ExportEvent -= OnExport;
            _presenter.GetIwin32Window -= OnGetIwin32Window;
        }

        #endregion

        #region Event handlers

        private void OnDisplayWarning(string warning)
        {
            MessageBoxNew.Warning(this, warning);
        }

        private void OnDisplaySeriousError(string error)
        {
            MessageBoxNew.SeriousError(this, error);
        }

        private object OnGetIwin32Window()
        {
            // The presenter gets this window, typed as object, when it needs a parent window.
            return this;
        }

        #endregion

        #region ShowAdjusterSL

        /// <summary>
        /// Invokes the visualization for the contact SL.
        /// </summary>
        /// <param name="contactSmartListPresenter">The presenter of the contact smart list to show.</param>
        private void ShowAdjusterSL(ContactSmartListPresenter contactSmartListPresenter)
        {
            var adjusterSl = new ContactSmartListView();
            // Setting the owner before ShowDialog makes the smart list a modal child of this
            // window.
            adjusterSl.SetOwner(this);
            adjusterSl.ShowDialog(contactSmartListPresenter);
        }

        #endregion

        #region OnExport

        /// <summary>
        /// Called when an exportation occurs.
        /// </summary>
        /// <param name="report">The report being exported.</param>
        /// <returns>The full path file name.</returns>
        private string OnExport(Report report)
        {
            // This empty string is what comes back when the dialog ends with anything other than
            // OK.
            var fileName = string.Empty;

            // The using block disposes the WinForms dialog once the chosen name has been copied
            // out.
            using (var fileSelector = new System.Windows.Forms.SaveFileDialog())
            {
                // With AddExtension and DefaultExt, a name typed without an extension gets ".pdf"
                // added, so the suggested name becomes day_card_report.pdf.
                fileSelector.AddExtension = true;
                fileSelector.DefaultExt = "pdf";
                fileSelector.Filter = SysFile.ConstructMultFilter(new[] { RS.XC_PDF_FILTER });
                fileSelector.FileName = "day_card_report";
                // CheckPathExists makes the dialog refuse a path whose folder doesn't exist.
                fileSelector.CheckPathExists = true;
                if (fileSelector.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    fileName = fileSelector.FileName;
            }

            return fileName;
        }

        #endregion

        #endregion
    }
}
