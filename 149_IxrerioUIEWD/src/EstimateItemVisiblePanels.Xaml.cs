/*
 * Code-behind for a ControlBase that only builds its XAML content.
 */
namespace Ixrerio.UI.EWD
{
	public partial class EstimateItemVisiblePanelsControl : Core.UI.ControlBase
	{
        public EstimateItemVisiblePanelsControl()
		{
			this.InitializeComponent();
		}
	}
}
