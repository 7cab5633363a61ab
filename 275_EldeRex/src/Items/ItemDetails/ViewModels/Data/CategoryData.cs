/*
 * Plain holder pairing a category string with an enabled flag.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class CategoryData : ICategoryData
    {
        public string Category { get; set; }
        public bool IsEnabled { get; set; }
    }
}
