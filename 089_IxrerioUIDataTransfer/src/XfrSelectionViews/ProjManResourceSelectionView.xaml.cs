namespace Ixrerio.UI.DataTransfer.XfrSelectionViews
{
    using Core.UI;

    /// <summary>
    /// Selection view for project management resources.
    /// </summary>
    public partial class ProjManResourceSelectionView : ControlBase
    {
        public ProjManResourceSelectionView()
        {
            // Only loads the XAML-defined grid and search bar.
            InitializeComponent();
        }
    }
}
