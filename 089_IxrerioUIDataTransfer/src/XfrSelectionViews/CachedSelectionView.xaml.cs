namespace Ixrerio.UI.DataTransfer.XfrSelectionViews
{
    using Core.UI;

    /// <summary>
    /// Selection view for cached items.
    /// </summary>
    public partial class CachedSelectionView : ControlBase
    {
        public CachedSelectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cleans up the control and its grid.
        /// </summary>
        public override void CleanUpControl()
        {
            // The base cleanup runs first, then the grid is cleaned up. The grid is not a separate
            // object with its own cleanup call elsewhere.
            base.CleanUpControl();
            _grid.CleanUp();
        }
    }
}
