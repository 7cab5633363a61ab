/*
 * Water info window whose constructor only loads its XAML-defined content.
 */
namespace Ixrerio.UI.ClaimManager
{
    using MP.ClaimManager.Presenter;

    public partial class WaterInfoView : WaterInfoViewWrapper
    {
        public WaterInfoView()
        {
            this.InitializeComponent();
        }
    }
}
