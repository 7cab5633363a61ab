
/*
 * Field-by-field helpers for search result items. CopyTo overwrites a destination item with the
 * source's values and hands the attribute collection to that collection's own CopyTo.
 * TrimStringFields strips leading and trailing whitespace from the item's text properties in
 * place.
 */
namespace Jalterel.Core.Project.Extensions
{
    public static class SearchResultItemExtensions
    {
        /// <summary>
        /// Copies source data to the destination.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="dest">The destination.</param>
        public static void CopyTo(this ISearchResultItem source, ISearchResultItem dest)
        {
            // Plain assignments that never read the destination, so their order does not matter.
            // Reference values such as strings are shared between the two items, not cloned.
            dest.ItemID = source.ItemID;
            dest.IsInStock = source.IsInStock;
            dest.IsPLItem = source.IsPLItem;
            dest.IsMILItemInfo = source.IsMILItemInfo;
            dest.DrillDownType = source.DrillDownType;
            dest.DrillDownItemID = source.DrillDownItemID;
            dest.VendorID = source.VendorID;
            dest.GroupID = source.GroupID;
            dest.DepartmentName = source.DepartmentName;
            dest.DepreciationCap = source.DepreciationCap;
            dest.DepreciationFactor = source.DepreciationFactor;
            dest.LifeExpectancy = source.LifeExpectancy;
            dest.Type = source.Type;
            dest.Manufacturer = source.Manufacturer;
            dest.Vendor = source.Vendor;
            dest.Description = source.Description;
            dest.Sku = source.Sku;
            dest.Model = source.Model;
            dest.IsLowestPrice = source.IsLowestPrice;
            dest.IsMedianPrice = source.IsMedianPrice;
            dest.Price = source.Price;
            dest.PriceHigh = source.PriceHigh;
            dest.PriceDate = source.PriceDate;
            dest.ShippingRate = source.ShippingRate;
            dest.HasShippingRate = source.HasShippingRate;
            dest.IncludeShippingInPrice = source.IncludeShippingInPrice;
            dest.Category = source.Category;
            dest.Selector = source.Selector;
            dest.IsReplacement = source.IsReplacement;
            dest.ComponentCode = source.ComponentCode;
            dest.URL = source.URL;
            dest.City = source.City;
            dest.ReplacementModel = source.ReplacementModel;
            dest.ReplacementManufacturer = source.ReplacementManufacturer;
            dest.ReplacementDescription = source.ReplacementDescription;
            dest.Source = source.Source;

            // The destination keeps its own Attributes object. Only its contents come from the
            // source, through that collection's CopyTo.
            source.Attributes.CopyTo(dest.Attributes);
            dest.ImageURL = source.ImageURL;
            dest.ImageThumbnailURL = source.ImageThumbnailURL;
        }

        /// <summary>
        /// Mutates the item in place, for example a Model of "  X200 " becomes "X200". Every
        /// property listed must be non-null beforehand, because Trim is called on each one without
        /// a check.
        /// </summary>
        public static void TrimStringFields(this ISearchResultItem self)
        {
            self.Category = self.Category.Trim();
            self.City = self.City.Trim();
            self.ComponentCode = self.ComponentCode.Trim();
            self.DepartmentName = self.DepartmentName.Trim();
            self.Description = self.Description.Trim();
            self.ImageURL = self.ImageURL.Trim();
            self.ImageThumbnailURL = self.ImageThumbnailURL.Trim();
            self.Manufacturer = self.Manufacturer.Trim();
            self.Model = self.Model.Trim();
            self.ReplacementDescription = self.ReplacementDescription.Trim();
            self.ReplacementManufacturer = self.ReplacementManufacturer.Trim();
            self.ReplacementModel = self.ReplacementModel.Trim();
            self.Selector = self.Selector.Trim();
            self.Sku = self.Sku.Trim();
            self.Type = self.Type.Trim();
            self.URL = self.URL.Trim();
            self.Vendor = self.Vendor.Trim();
        }
    }
}
