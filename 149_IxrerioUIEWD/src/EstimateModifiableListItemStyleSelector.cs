/*
 * Chooses a style for each row: EstimateModifiableListItem rows flagged Modified get
 * ModifiedRowStyle, and every other item, including null and other types, gets PlainRowStyle.
 */
using Ixrerio.MP.EWD.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ixrerio.UI.EWD
{
    public class EstimateModifiableListItemStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            var itemAsEstModItem = item as EstimateModifiableListItem;
            if (itemAsEstModItem != null && itemAsEstModItem.Modified)
                return ModifiedRowStyle;

            return PlainRowStyle;
        }

        public Style ModifiedRowStyle { get; set; }
        public Style PlainRowStyle { get; set; }
    }

}
