/*
 * Code-behind for an inspection view that selects a tab in its tab control by index and passes
 * refresh requests to its presenter to reload data.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.ClaimManager;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Global;

namespace Ixrerio.ClaimManager.Inspection
{
    public partial class FinalReportView : IInspectionView, IRefresh
    {
        public FinalReportView()
        {
            InitializeComponent();
        }

        public void SetSelectedIndex(int? index)
        {
            // A null index falls back to the first tab, index 0.
            _tcFinalReport.SelectedIndex = index.HasValue ? index.Value : 0;
        }

        public bool SetFocus([CanBeNull] object arg)
        {
            // Ignores the argument, moves no focus and always reports success.
            return true;
        }
        public void Refresh()
        {
            Presenter.ReloadData();
        }

    }
}
