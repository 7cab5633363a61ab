/*
 * Gives each grid cell a newly built style whose single setter paints the cell background with the
 * color held by its QrResultsRow. Items of any other type fall back to the base StyleSelector.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.UI.QualityReviewWizard
{
    /// <summary>
    /// StyleSelector that returns a style which controls the background color for a 
    /// GridViewCell
    /// </summary>
    public class BackgroundColorCellStyleSelector : StyleSelector
    {       
        public override Style SelectStyle(object item, DependencyObject container)
        {
            QrResultsRow row = item as QrResultsRow;

            if (row != null)
            {
                // A fresh Style is created on every call, so each row's own BackgroundColor is
                // used and no style is shared between cells.
                Style style = new Style { TargetType = typeof(GridViewCell) };
                
                style.Setters.Add(new Setter(Control.BackgroundProperty, row.BackgroundColor));

                return style;
            }

            return base.SelectStyle(item, container);
        }
    }
}
