namespace Ixrerio.UI.DataTransfer.XfrSelectionViews
{
    using Core.UI;

    /// <summary>
    /// Selection view for project management schedules.
    /// </summary>
    public partial class ProjManScheduleSelectionView : ControlBase
    {
        public ProjManScheduleSelectionView()
        {
            // Only loads the XAML-defined grid and search bar.
            InitializeComponent();
        }
    }
}
