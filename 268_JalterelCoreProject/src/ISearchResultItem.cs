/*
 * Search result row for an item lookup: identifiers and drill-down target, department and
 * depreciation values, product description, pricing with optional shipping, replacement product
 * details, attributes, image links, stock and source.
 */
namespace Jalterel.Core.Project
{
    using System;

    public interface ISearchResultItem
    {
        /// <summary>
        /// IDs are decimal, as are VendorID, GroupID and DrillDownItemID.
        /// </summary>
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
        bool IsLowestPrice { get; set; }
        bool IsMedianPrice { get; set; }
        /// <summary>
        /// Price and PriceHigh are double, unlike the decimal ID and depreciation fields.
        /// </summary>
        double Price { get; set; }
        double PriceHigh { get; set; }
        DateTime PriceDate { get; set; }
        double ShippingRate { get; set; }
        bool HasShippingRate { get; set; }
        /// <summary>
        /// Paired with HasShippingRate and ShippingRate; all three are set independently here.
        /// </summary>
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

        /// <summary>
        /// The only get-only member here; every other property is settable.
        /// </summary>
        IItemAttrs Attributes { get; }

        string ImageURL { get; set; }
        string ImageThumbnailURL { get; set; }
        bool IsInStock { get; set; }
        SourceEnum Source { get; set; }
    }
}
