/*
 * Plain holder for a selector string with enabled, visible and new-item flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class SelectorData : ISelectorData
    {
        public string Selector { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }
        public bool IsNewItem { get; set; }
    }
}
