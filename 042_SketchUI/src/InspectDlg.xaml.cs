/*
 * Steps through the issues held by an Inspect object, one at a time, and highlights each issue's
 * object in the Workspace. Open builds the window and calls Initialize, which stores both objects
 * and shows the first issue. The Back and Next buttons each call ShowIssue, which moves
 * _currentIssue, gets that issue's texts and object id, and redraws the workspace. Closing the
 * window clears the highlight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Sketch.Busi;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    public partial class InspectDlg : Core.UI.UIWindowBase
    {
        private Workspace _wksp;
        private Inspect _inspect;
        /// <summary>
        /// Zero-based index of the issue on screen. It is -1 only between Initialize and its first
        /// ShowIssue call.
        /// </summary>
        private int _currentIssue;

        public InspectDlg()
        {
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.InitializeComponent();
        }

        private void Initialize(Workspace wksp, Inspect inspect)
        {
            _wksp = wksp;
            _inspect = inspect;
            // Starting at -1 lets the forward step in ShowIssue land on index 0.
            _currentIssue = -1;
            // Force proper initialization of Back/Next buttons
            ShowIssue();
        }

        public static InspectDlg Open(Workspace wksp, Inspect inspect)
        {
            InspectDlg dlg = new InspectDlg();
            dlg.Initialize(wksp, inspect);
            return dlg;
        }

        private void ShowIssue(bool next = true)
        {
            // Navigate to the issue
            if (next)
            {
                ++_currentIssue;
                // The index wraps at both ends. With 3 issues, going next from index 2 gives 3,
                // which resets to 0; going back from 0 gives 2.
                if (_currentIssue >= _inspect.GetIssueCount) _currentIssue = 0;
            }
            else
            {
                --_currentIssue;
                if (_currentIssue < 0) _currentIssue = _inspect.GetIssueCount - 1;
            }

            // Get issue stuff to show
            String issueText, solutionText;
            Int64 id;
            _inspect.GetIssue(_currentIssue, out issueText, out solutionText, out id);

            // Highlight the object
            _wksp.SetHighlight(id);
            // The highlight only appears once the workspace is cleared and redrawn.
            _wksp.ClearAndInvalidate();

            // Show user some info
            String groupHeader = Sketch.Data.Res.RC.GetStr("ISSUE_NUM_OF_COUNT");
            // The resource text uses {0} and {1} as placeholders, filled with the 1-based position
            // and the total, so index 1 of 3 shows as "2" of "3".
            groupHeader = groupHeader.Replace("{0}", (_currentIssue+1).ToString());
            groupHeader = groupHeader.Replace("{1}", _inspect.GetIssueCount.ToString());
            _groupBox.Header = groupHeader;
            _lblIssue.Text = issueText;
            _lblSolution.Text = solutionText;

            // Disable the back/next buttons appropriately
            _btnBack.IsEnabled = _currentIssue != 0;
            // Both buttons are disabled at the ends, so the wrap-around above is not reachable
            // through them.
            _btnNext.IsEnabled = _currentIssue < (_inspect.GetIssueCount - 1);
        }

        private void _btnBack_Click(object sender, RoutedEventArgs e)
        {
            ShowIssue(false);
        }

        private void InspectDlgCtrl_Closed(object sender, EventArgs e)
        {
            // An id of 0 is passed to remove the highlight left by the last issue shown.
            _wksp.SetHighlight(0);
            _wksp.ClearAndInvalidate();
        }

        private void _btnNext_Click(object sender, RoutedEventArgs e)
        {
            ShowIssue();
        }

        private void _btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
