/*
 * Code-behind for a filter item control based on the shared control base; its constructor only
 * loads the XAML-defined content.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.UI.QualityReviewWizard
{
    public partial class QRFilterItem : Core.UI.ControlBase
    {
        public QRFilterItem()
        {
            InitializeComponent();
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
