/*
 * Code-behind for the reinspection questions page; it only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class ReinspectionQuestionsView {
        #region Constructors
        public ReinspectionQuestionsView() {
            InitializeComponent();
        }
        #endregion    
    }
}
