/*
 * Maintains a transfer container's category list, its ID counter and a whole-container copy;
 * AddEstCatData adds each category code at most once, taking its data from the project's embedded
 * price list.
 */
using System.Linq;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferContainerDocExtensions
    {
        /// <summary>
        /// An existing code returns Success with no change. With NeedCategoryClone the category
        /// must exist in the project price list, else CatNotFound. Without it a code-only category
        /// is added, with Desc filled when a match is found, and projDoc may be null.
        /// </summary>
        public static ErrorStatus AddEstCatData(this ITransferContainerDoc doc, IProjectDoc projDoc, string catCode, ItemFlags flags)
        {
            if (doc.Categories.Items.Any(c => c.Code == catCode))
                return ErrorStatus.Success;

            if ((flags & ItemFlags.NeedCategoryClone) > 0)
            {
                ICategoryDoc projCat = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == catCode);
                if (projCat == null)
                    return ErrorStatus.CatNotFound;
                ITransferCategoryDoc newCat = doc.Categories.CreateItem();
                newCat.FillFromProjCat(projCat);
                doc.Categories.Items.Add(newCat);
            }
            else
            {
                ITransferCategoryDoc newCat = doc.Categories.CreateItem();
                newCat.Code = catCode;
                if (projDoc != null)
                {
                    ICategoryDoc projCat = projDoc.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == catCode);
                    if (projCat != null)
                        newCat.Desc = projCat.Desc;
                }
                doc.Categories.Items.Add(newCat);
            }
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Pre-increments, so a fresh container with LastUsedID 0 hands out 1, then 2.
        /// </summary>
        public static int GetNextID(this ITransferContainerDoc doc)
        {
            doc.LastUsedID++;
            return doc.LastUsedID;
        }

        public static void CopyTo(this ITransferContainerDoc source, ITransferContainerDoc dest)
        {
            source.Items.CopyTo(dest.Items);
            source.Components.CopyTo(dest.Components);
            source.SupportingEvents.CopyTo(dest.SupportingEvents);
            source.Categories.CopyTo(dest.Categories);
            source.Minimums.CopyTo(dest.Minimums);

            // Copying the counter lets dest keep numbering after the copied IDs, so later
            // additions do not reuse them.
            dest.LastUsedID = source.LastUsedID;
            dest.EstName = source.EstName;
            dest.UserName = source.UserName;
            dest.PLCode = source.PLCode;
            dest.Currency = source.Currency;
            dest.ContainsUpgradeItem = source.ContainsUpgradeItem;
            dest.LaborCostModel = source.LaborCostModel;
        }
    }
}
