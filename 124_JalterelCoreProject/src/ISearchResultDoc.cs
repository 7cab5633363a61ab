/*
 * Describes search result items with decimal IDs, depreciation values, descriptive and replacement
 * text, prices with optional shipping, category and selector codes, source, attributes, image
 * links and stock state. The collection adds a total count.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface ISearchResultItem
    {
        decimal ItemID { get; set; }
        bool IsPLItem { get; set; }
        bool IsMILItemInfo { get; set; }
        DrillDownEnum DrillDownType { get; set; }
        decimal DrillDownItemID { get; set; }
        decimal VendorID { get; set; }
        decimal GroupID { get; set; }
        string DepartmentName { get; set; }
        decimal DepreciationCap { get; set; }
        decimal DepreciationFactor { get; set; }
        decimal LifeExpectancy { get; set; }
        string Type { get; set; }
        string Manufacturer { get; set; }
        string Vendor { get; set; }
        string Description { get; set; }
        string Sku { get; set; }
        string Model { get; set; }
        /// <summary>
        /// These are independent bools, so one item may be marked both lowest and median.
        /// </summary>
        bool IsLowestPrice { get; set; }
        bool IsMedianPrice { get; set; }
        double Price { get; set; }
        double PriceHigh { get; set; }
        System.DateTime PriceDate { get; set; }
        /// <summary>
        /// HasShippingRate lets a zero rate be told apart from no rate.
        /// </summary>
        double ShippingRate { get; set; }
        bool HasShippingRate { get; set; }
        bool IncludeShippingInPrice { get; set; }
        string Category { get; set; }
        string Selector { get; set; }
        bool IsReplacement { get; set; }
        string ComponentCode { get; set; }
        string URL { get; set; }
        string City { get; set; }
        string ReplacementModel { get; set; }
        string ReplacementManufacturer { get; set; }
        string ReplacementDescription { get; set; }
        SourceEnum Source { get; set; }
        /// <summary>
        /// Get-only, so callers add to the attribute collection instead of replacing it.
        /// </summary>
        IItemAttrs Attributes { get; }

        string ImageURL { get; set; }
        string ImageThumbnailURL { get; set; }
        bool IsInStock { get; set; }
    }

    public interface ISearchResultItems : ICollectionDoc<ISearchResultItem>
    {
        /// <summary>
        /// Settable on its own, so nothing here ties it to the number of items held.
        /// </summary>
        int TotalCount { get; set; }
    }
}
