/*
 * Chooses between two settable row styles: QrResultsRow items with IsBold get BoldRowStyle and the
 * rest get NormalRowStyle. Other items use the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.UI.QualityReviewWizard
{
    public class IsRowBoldedStyle : StyleSelector
    {
        public Style BoldRowStyle { get; set; }
        public Style NormalRowStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            QrResultsRow row = item as QrResultsRow;

            if (row != null)
            {
                // If the chosen property was never set, null is returned and the row gets no style
                // from this selector.
                return row.IsBold ? BoldRowStyle : NormalRowStyle;
            }

            return base.SelectStyle(item, container);
        }
    }
}
