/*
 * Sketch square footage window whose constructor only loads its XAML-defined content.
 */
namespace Ixrerio.UI.ClaimManager
{
    using MP.ClaimManager.Presenter;

    public partial class SketchSquareFootageView : SketchSquareFootageViewWrapper
    {
        public SketchSquareFootageView()
        {
            this.InitializeComponent();
        }
    }
}
