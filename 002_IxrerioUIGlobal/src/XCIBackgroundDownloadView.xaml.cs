/*
 * Progress window for a background attachment download, placed at the bottom centre of the working
 * area. The constructor signals the estimate manager that caching has started.
 * UpdateProgressDelegate moves progress onto the UI thread. When the bar reaches 100,
 * TaskCompleted signals the end of caching and closes the window. Closing the window earlier asks
 * the user to confirm, and a Yes answer aborts the download.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Jalterel.Core.Calculations;
using SysMath = Jalterel.Core.Calculations.SysMath;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Global
{
    public partial class XCIBackgroundDownloadView : UIWindowBase
    {
        private bool _completed;
        bool _waitingForServer = true;

        public Action AbortDownload;

        public XCIBackgroundDownloadView()
        {
            InitializeComponent();

            ControlCenterSingleton.Instance.EstimateManager.SignalStartEstimateAttachmentCaching();

            // The window is centred horizontally. For example, with a working-area right edge of
            // 1920 and a Width of 400, Left is 960 − 200 = 760. Top puts the window's bottom edge
            // on the working area's bottom.
            Left = SystemInformation.WorkingArea.Right/2 - (int) (Width/2.0);
            Top = SystemInformation.WorkingArea.Bottom - Height;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // _completed is set by TaskCompleted, so a close that follows completion skips the
            // prompt.
            if (!_completed)
            {
                MessageBoxInfo info = new MessageBoxInfo
                {
                    DefButton = DefaultButton.Button2,
                    Owner = this,
                    ClosedEvent = (result, model) =>
                                  {
                                      if (result == Result.No)
                                      {
                                          // A No answer sets Cancel on the closing arguments to
                                          // keep the window open.
                                          e.Cancel = true;
                                          return;
                                      }
                                      if (result == Result.Yes)
                                      {
                                          AbortDownload.RunAction();
                                          // This pairs with the start signal sent from the
                                          // constructor.
                                          ControlCenterSingleton.Instance.EstimateManager.SignalEndEstimateAttachmentCaching();
                                      }
                                  }
                };
                MessageBoxNew.Show(MessageType.YesNo, Ixrerio.Data.Res.RS.XCI_CONFIRM_ABORT_CACHING, info);
            }
            base.OnClosing(e);
        }

        protected override void OnClosedCleanUp()
        {
            _progressBar.ValueChanged -= _progressBar_OnValueChanged;
            base.OnClosedCleanUp();
        }

        private void _progressBar_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Reaching 100 counts as completion. Because progress is scaled to percent, this
            // happens when the reported fraction is 1.0.
            if (SysMath.CompareDoubles(e.NewValue, 100.0) == 0)
                TaskCompleted();
        }

        public void TaskCompleted()
        {
            // The flag is set before Close so that OnClosing does not ask for confirmation.
            _completed = true;
            ControlCenterSingleton.Instance.EstimateManager.SignalEndEstimateAttachmentCaching();
            Close();
        }

        public void UpdateProgressDelegate(double progress)
        {
            if (Dispatcher.CheckAccess())
            {
                // Progress arrives as a fraction and the bar shows a percentage. For example, 0.25
                // becomes 25.
                _progressBar.Value = progress * 100;

                // The message text changes only on the first update.
                if (_waitingForServer)
                {
                    _waitingForServer = false;
                    _message.Text = Ixrerio.Data.Res.RS.XCI_CACHING_MESSAGE;
                }
            }
            else
            {
                // Calls from other threads post themselves back through the Dispatcher without
                // waiting.
                Dispatcher.BeginInvoke(new Action<double>(UpdateProgressDelegate), progress);
            }
        }
    }
}
