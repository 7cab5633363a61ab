/*
 * Code-behind whose constructor loads the view's generated markup through InitializeComponent.
 */
namespace Ixrerio.UI.ClaimManager
{
    public partial class PreliminaryDamageAssessmentView : PreliminaryDamageAssessmentViewWrapper
    {
        public PreliminaryDamageAssessmentView()
        {
            InitializeComponent();
        }
    }
}
