/*
 * Picks the row template for a price information list by the runtime type of each item, and falls
 * back to the default selection for any other item.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.WorkOrder.Model;

namespace Ixrerio.UI.WorkOrder
{
    public class PriceInfoListTemplateSelector : DataTemplateSelector
    {
        [CanBeNull]
        public DataTemplate LineRowTemplate { get; set; }
        [CanBeNull]
        public DataTemplate PriceInfoRowTemplate { get; set; }
        public override DataTemplate SelectTemplate( [CanBeNull]object item, [NotNull]DependencyObject container)
        {
            // The checks run in this order, so an item that passes both gets LineRowTemplate. A
            // null item fails both and goes to the base selector. Either property may be unset and
            // returned as null.
            if(item is PriceInfoLine)
            {
                return LineRowTemplate;
            }
            if(item is PriceInfo)
            {
                return PriceInfoRowTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
