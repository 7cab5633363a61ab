/*
 * Code-behind for the instructions page; it only loads its XAML content.
 */
using System.Windows;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class InstructionsView {
        #region Construction
        
        public InstructionsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
