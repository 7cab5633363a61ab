/*
 * Refreshes a sidebar header's total, title and summary-button handler, and each argument left
 * null keeps what is shown now.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Shared.Res;

namespace Ixrerio.UI.EW.Menu
{
    public partial class EstimateSidebarHeader
    {
        private RoutedEventHandler _oldClickHandler;

        public EstimateSidebarHeader()
        {
            InitializeComponent();
        }

        public void RefreshControls(double? grandTotal = null, string title = null, RoutedEventHandler viewSummary = null)
        {
            if (grandTotal != null)
                _total.Text = RS.LBL_TOTAL + " " + ((double)grandTotal).ToString("c2");
            if(title != null)
                _title.Text = title;
            if (viewSummary != null)
            {
                _summaryButtonText.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(RS.VIEW_SUMMARY.ToLower());
                // The previous handler is removed first, so repeated calls leave only the latest
                // handler attached.
                if (_oldClickHandler != null)
                    _summaryButton.Click -= _oldClickHandler;
                _summaryButton.Click += viewSummary;
                _oldClickHandler = viewSummary;
            }

        }
    }
}
