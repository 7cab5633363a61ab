using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
#if false // 142's InventoryGridRow holds no ItemAddedBySourceDescription; no XAML or code uses this selector.
    public class SourceTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public System.Windows.DataTemplate NormalSource { get; set; }
        public System.Windows.DataTemplate ItemAddedSource { get; set; }

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            var row = item as InventoryGridRow;
            // An item that is not an InventoryGridRow, or is null, falls back to the normal source
            // template.
            if (HasItemAddedSource(row))
            {
                return ItemAddedSource;
            }

            return NormalSource;
        }

        private static bool HasItemAddedSource([CanBeNull] InventoryGridRow row)
        {
            if (row == null)
            {
                return false;
            }

            // Only a non-empty added-by-source description selects the item-added template.
            return !row.ItemAddedBySourceDescription.IsNullOrEmpty();
        }
    }
#endif
}
