/*
 * Grid column whose cells show a row-indicator image button for selected inventory rows and an
 * empty text block for every other item.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    public class RowIndicator : GridViewDataColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var gridRow = dataItem as InventoryGridRow;
            if (gridRow != null && gridRow.IsSelected)
            {
                // Existing cell content of the right type is reused and keeps its own Source; only
                // a new button gets the packed RowIndicator.png resource.
                var image = cell.Content as ImageButton 
                            ?? new ImageButton
                            {
                               Source = ImageSource
                            };

                return image;
            }
            var textBlock = cell.Content as TextBlock ?? new TextBlock();

            return textBlock;
        }

        private static readonly Uri ImageSource = new Uri("pack://application:,,,/Ixrerio.UI.EWD;component/Resources/RowIndicator.png");
    }
}
