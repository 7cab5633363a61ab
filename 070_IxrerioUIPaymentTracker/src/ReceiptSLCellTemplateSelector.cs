using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using System.Windows;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Chooses the cell template for each receipt list row. Rows marked as excess payment get the
    /// green-text template; all other rows, and items that are not RecRow, get the normal one.
    /// </summary>
    public class ReceiptSLCellTemplateSelector : DataTemplateSelector
    {

        /// <summary>
        ///  When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {

            // Items that are not RecRow, including null, fall through to the normal template, so
            // the selector never returns null.
            if (item is Ixrerio.MP.Proj.ViewModel.PaymentTracker.RecRow)
            {
                var w = item as Ixrerio.MP.Proj.ViewModel.PaymentTracker.RecRow;

                if (w.ExcessPayment)
                {
                    return ReceiptSLCellGreenText;
                }

                return ReceiptSLCellNormal;
            }

            return ReceiptSLCellNormal;
        }

        /// <summary>
        /// Must be set in XAML like the others, but SelectTemplate never returns this template.
        /// </summary>
        [NotNull]
        public DataTemplate ReceiptSLCellNone { get; set; }

        [NotNull]
        public DataTemplate ReceiptSLCellGreenText { get; set; }

        [NotNull]
        public DataTemplate ReceiptSLCellNormal { get; set; }
    }
}
