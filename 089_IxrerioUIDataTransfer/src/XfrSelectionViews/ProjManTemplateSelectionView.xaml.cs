namespace Ixrerio.UI.DataTransfer.XfrSelectionViews
{
    using Core.UI;

    /// <summary>
    /// Selection view for project management templates.
    /// </summary>
    public partial class ProjManTemplateSelectionView : ControlBase
    {
        public ProjManTemplateSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cleans up the control and its grid.
        /// </summary>
        public override void CleanUpControl()
        {
            // The base cleanup runs first, then the selection grid releases its own resources.
            base.CleanUpControl();
            _grid.CleanUp();
        }
    }
}
