/*
 * Copies one inventory item onto another. The nested images and receipt infos are rebuilt first
 * through their own CopyTo methods, which clear the destination lists. After that each scalar
 * field is assigned: identity and line number, costs and ages, purchase details, codes, notes and
 * depreciation.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemDocExtensions
    {
        public static void CopyTo(this IItemDoc source, IItemDoc dest)
        {
            source.Images.CopyTo(dest.Images);
            source.ReceiptInfos.CopyTo(dest.ReceiptInfos);

            dest.ID = source.ID;
            dest.LineNumber = source.LineNumber;
            dest.Brand = source.Brand;
            dest.ModelNumber = source.ModelNumber;
            dest.Description = source.Description;
            dest.QuantityLost = source.QuantityLost;
            dest.AgeYears = source.AgeYears;
            dest.AgeMonths = source.AgeMonths;
            dest.CostToReplace = source.CostToReplace;
            dest.AdjusterNote = source.AdjusterNote;
            dest.VendorUrl = source.VendorUrl;
            dest.ReplacementSource = source.ReplacementSource;
            dest.OriginalCost = source.OriginalCost;
            dest.ValueAtTimeOfLoss = source.ValueAtTimeOfLoss;
            dest.PurchasedFrom = source.PurchasedFrom;
            dest.PurchaseMethod = source.PurchaseMethod;
            dest.Condition = source.Condition;
            dest.BusinessUse = source.BusinessUse;
            dest.CatCode = source.CatCode;
            dest.SelCode = source.SelCode;
            // The IsChanged and IsAdding flags travel with the copy, so the destination carries
            // the same edit-state values as the source.
            dest.IsChanged = source.IsChanged;
            dest.IsAdding = source.IsAdding;
            dest.Note = source.Note;
            dest.Depreciation = source.Depreciation;
        }
    }
}
