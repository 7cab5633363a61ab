namespace Ixrerio.UI.DataTransfer.XfrSelectionViews
{
    using Core.UI;

    /// <summary>
    /// Selection view for a single project.
    /// </summary>
    public partial class ProjectSingleSelectionView : ControlBase
    {
        public ProjectSingleSelectionView()
        {
            // Only loads the XAML-defined list. This view has no cleanup override.
            InitializeComponent();
        }
    }
}
