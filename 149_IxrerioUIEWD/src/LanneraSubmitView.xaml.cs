/*
 * A window for submitting samples, whose view model asks for reports and comment editing through
 * events. OnInitialize wires ShowReport to the view model and ShowCommentsView to each sample item
 * present at that moment. Closing the window removes those same subscriptions.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace Ixrerio.UI.EWD
{
    public class LanneraSubmitViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, LanneraSubmitViewModel>
    {
        
    }

    /// <summary>
    /// Interaction logic for LanneraSubmitView.xaml
    /// </summary>
    public partial class LanneraSubmitView : LanneraSubmitViewWrapper
    {
        public LanneraSubmitView()
        {
            InitializeComponent();
            Closed += CleanUpEvents;
        }

        /// <summary>
        /// The null check covers a window that is closed before OnInitialize has set _viewModel.
        /// </summary>
        private void CleanUpEvents(object sender, EventArgs e)
        {
            Closed -= CleanUpEvents;
            if (_viewModel != null)
            {
                _viewModel.ShowReport -= ShowReport;
                foreach (var lanneraSampleItemViewModel in _viewModel.LanneraSampleItems)
                {
                    lanneraSampleItemViewModel.ShowCommentsView -= ShowCommentsView;
                }
            }
        }

        public override void OnInitialize([NotNull] LanneraSubmitViewModel viewModel)
        {
            // The base call comes first, and the subscriptions below go through _viewModel rather
            // than the parameter.
            base.OnInitialize(viewModel);
            _viewModel.ShowReport += ShowReport;
            foreach (var lanneraSampleItemViewModel in _viewModel.LanneraSampleItems)
            {
                lanneraSampleItemViewModel.ShowCommentsView += ShowCommentsView;
            }
        }

        /// <summary>
        /// PDF output gets a fresh temp filename as its target path, and any other format gets an
        /// empty one. If report generation throws, a warning is shown and the path chosen earlier
        /// is still returned. For example, a failed PDF request returns the temp filename, and a
        /// failed non-PDF request returns an empty string.
        /// </summary>
        [NotNull]
        private string ShowReport([NotNull] EstData estData, Core.Rpt.Data.PrintFormat format)
        {
            var path = String.Empty;
            try
            {
                path = Core.Rpt.Data.PrintFormat.PDF == format
                    ? Ixrerio.Rpt.DataParse.XwFilename.GetNewTempFilename().ToString()
                    : string.Empty;
                PrintLib.PrintLibUI.GenerateReport(estData, "LANNERA_TEST_REQUEST_FORM",
                    null,
                    false, false, format,
                    this, path, false, System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
               
            }
            catch
            {
                MessageBoxOld.Warning(this, RS.PMT_TRACKER_CANT_DISP_RPT);
            }
            return path;
        }

        /// <summary>
        /// Blocks until the dialog closes. OnComplete runs only when the user saves, and it
        /// receives the edited text.
        /// </summary>
        private void ShowCommentsView([NotNull] string existingComments, [NotNull] Action<string> OnComplete)
        {
            var commentsView = new LanneraSampleCommentsView()
            {
                Comments = existingComments,
                CallBackAction = OnComplete
            };
            commentsView.ShowDialog();
        }

    }
}
