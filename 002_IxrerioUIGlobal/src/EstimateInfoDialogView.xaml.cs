/*
 * Estimate information dialog whose view code only reacts to its presenter. OnInitialize
 * subscribes handlers to six presenter events, runs the presenter's initialization, then binds the
 * window to it and loads the project code editor's mask and value. The presenter then drives the
 * view through those events: warnings appear as message boxes whose close callbacks report back,
 * focus requests move the caret, and print and image requests open the report generator or a modal
 * image viewer. Edits in the project code editor flow the other way, copied into the presenter's
 * ProjectCode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.ProjMergeWizard;
using Ixrerio.UI.PrintLib;
using System.Windows.Forms;

namespace Ixrerio.UI.Global
{
    public class EstimateInfoDialogViewWrapper : WindowBase<EstimateInfoDialogPresenter, EstimateInfoDialogModel>
    {
    }

    public partial class EstimateInfoDialogView : EstimateInfoDialogViewWrapper
    {
        #region Initialization and control of the dialog

        public EstimateInfoDialogView()
        {
            InitializeComponent();

            // Only at design time is the base style dictionary loaded, replacing Resources so the
            // designer can render controls that use those styles.
            if(DesignerProperties.GetIsInDesignMode(this))
            {
                this.Resources = new ResourceDictionary() { Source = new Uri("/Core.UI;component/BaseStyleResource.xaml", UriKind.Relative) };
            }


            // Tab characters go into the notes text instead of moving focus, and spell checking is
            // turned on for the notes.
            _notesRtfEditor.AcceptsTab = true;
            _notesRtfEditor.SpellCheck.IsEnabled = true;

        }

        protected override void OnInitialize(EstimateInfoDialogPresenter presenter)
        {
            // A null presenter is still stored, but no events, binding or mask are set up.
            _presenter = presenter;

            if (_presenter != null)
            {
                _presenter.EventShowProjCodeWarning += new EstimateInfoDialogPresenter.DelegateShowWarning(ShowProjCodeWarning);
                _presenter.EventShowUserWarning += new EstimateInfoDialogPresenter.DelegateShowWarning(ShowUserWarning);
                _presenter.EventSetFocusToProjCode += new EstimateInfoDialogPresenter.DelegateSetFocus(SetFocusToProjCode);
                _presenter.EventSetFocusToUser += new EstimateInfoDialogPresenter.DelegateSetFocus(SetFocusToUser);
                _presenter.EventPrintNotesReport += new EstimateInfoDialogPresenter.DelegatePrintNotesReport(PrintNotesReport);
                _presenter.EventShowSatelliteImage += new EstimateInfoDialogPresenter.DelegateShowSatelliteImage(ShowSatelliteImage);

                _presenter.Initialized();
                DataContext = _presenter;

                // The mask is assigned before the code so the code is shown through the project's
                // format.
                _projectColumnEditor.CustomMask = _presenter.ProjectMask;
                _projectColumnEditor.MaskedText = _presenter.ProjectCode;
            }
        }

        private void ShowProjCodeWarning(string msg)
        {
            // The warning is shown with a callback; the presenter is told only once the user
            // closes the box, whatever button was used.
            MessageBoxNew.Warning(this, msg, ProjCodeWarningClosed);
        }

        private void ProjCodeWarningClosed(Result result, MessageBoxModel msgBoxModel)
        {
            _presenter.ProjCodeWarningClosed();
        }

        private void ShowUserWarning(string msg)
        {
            MessageBoxNew.Warning(this, msg, UserWarningClosed);
        }

        private void UserWarningClosed(Result result, MessageBoxModel msgBoxModel)
        {
            _presenter.ProjCodeWarningClosed();
        }

        private void SetFocusToProjCode()
        {
            _projectColumnEditor.Focus();
        }

        private void SetFocusToUser()
        {
            _idSed.Focus();
        }

        public void PrintNotesReport(EstData estDataCopy, string reportName)
        {
            // Uses this dialog as the owner window and passes a null culture.
            PrintNotesReport(estDataCopy, reportName, this, null);
        }

        /// <summary>
        /// Print notes report.
        /// </summary>
        /// <param name="estDataCopy">The est data copy.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="parentWIn">The parent W in.</param>
        /// <param name="currentUICulture">The current UI culture.</param>
        public static void PrintNotesReport(EstData estDataCopy, string reportName, System.Windows.Forms.IWin32Window parentWIn, string currentUICulture)
        {
            // Being static, it needs no dialog instance; the caller supplies the owner window and
            // culture, and every other argument is a fixed literal.
            PrintLibUI.GenerateReport(estDataCopy,
                                        reportName,
                                        null,
                                        true,
                                        false,
                                        0,
                                        parentWIn, "", false, currentUICulture, null);
        }

        /// <summary>
        /// Shows the photo read-only in a modal viewer with no annotations. The WinForms SingleImageViewer is not
        /// built (it needs a TWAIN library), so 028's full-image viewer shows it.
        /// </summary>
        private void ShowSatelliteImage(Ixrerio.Busi.IPhotoObject photo)
        {
            // The viewer gets the photo's title and raw bytes; a null photo throws here, and
            // ShowDialog blocks until the viewer is closed.
            var imageViewer = new Core.UI.Extended.FullImageView();
            imageViewer.Initialize(new Core.MP.Presenter.FullImagePresenter(new FullImageModel { Name = photo.Title, ImageData = photo.ImageBytes }));
            imageViewer.SetOwner((Window)this);
            imageViewer.ShowDialog();
        }

        private void _lnkSatImage_Clicked(object sender, RoutedEventArgs e)
        {
            _presenter.SatImageLinkClicked();
        }

        #endregion Initialization and control of the dialog

        private void _projectColumnEditor_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each text change copies the masked text into the presenter, keeping ProjectCode
            // current as the user types.
            _presenter.ProjectCode = _projectColumnEditor.MaskedText;
        }
    }
}
