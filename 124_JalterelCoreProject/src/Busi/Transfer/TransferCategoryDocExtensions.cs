/*
 * Moves category fields between transfer category records, price-list categories and project
 * categories, and compares or checks them. CopyTo, FillProjCat and FillFromProjCat copy the same
 * twelve properties. FillFromPLCat maps the price-list percent fields and leaves FromMIL
 * untouched, while FillFromMIL sets only the MIL-specific fields. IsInvalid is the test the
 * collection helpers use to decide that a stored record must be rebuilt.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferCategoryDocExtensions
    {
        /// <summary>
        /// Copies all twelve properties, CatId included, which AreEqual does not compare.
        /// </summary>
        public static void CopyTo(this ITransferCategoryDoc source, ITransferCategoryDoc dest)
        {
            dest.CatId = source.CatId;
            dest.Code = source.Code;
            dest.Desc = source.Desc;
            dest.LabDist = source.LabDist;
            dest.MatDist = source.MatDist;
            dest.EquDist = source.EquDist;
            dest.OPable = source.OPable;
            dest.Taxable = source.Taxable;
            dest.ShowPrefix = source.ShowPrefix;
            dest.FromMIL = source.FromMIL;
            dest.IsContents = source.IsContents;
            dest.MiscCovType = source.MiscCovType;
        }

        /// <summary>
        /// Two nulls count as equal and a single null as unequal; otherwise eleven properties are
        /// compared without CatId, so records that differ only in CatId are equal.
        /// </summary>
        public static bool AreEqual(this ITransferCategoryDoc doc, ITransferCategoryDoc peer)
        {
            if (doc != null && peer != null)
            {
                if (doc.Code == peer.Code &&
                    doc.Desc == peer.Desc &&
                    doc.LabDist == peer.LabDist &&
                    doc.MatDist == peer.MatDist &&
                    doc.EquDist == peer.EquDist &&
                    doc.OPable == peer.OPable &&
                    doc.Taxable == peer.Taxable &&
                    doc.ShowPrefix == peer.ShowPrefix &&
                    doc.FromMIL == peer.FromMIL &&
                    doc.IsContents == peer.IsContents &&
                    doc.MiscCovType == peer.MiscCovType)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return doc == null && peer == null;
            }
        }

        /// <summary>
        /// True when EquDist, LabDist and MatDist are all zero, e.g. 0, 0, 0 is invalid while 0,
        /// 100, 0 is not.
        /// </summary>
        public static bool IsInvalid(this ITransferCategoryDoc doc)
        {
            return doc.EquDist == 0 && doc.LabDist == 0 && doc.MatDist == 0;
        }

        /// <summary>
        /// Fills this record from a price-list category, taking its distribution percentages as
        /// they are; FromMIL keeps whatever value it had.
        /// </summary>
        public static void FillFromPLCat(this ITransferCategoryDoc source, Jalterel.Core.Pricelist.ICategoryDoc category)
        {
            source.CatId = category.Id;
            source.Code = category.Code;
            source.Desc = category.Desc;
            source.LabDist = category.LabDistPercent;
            source.MatDist = category.MatDistPercent;
            source.EquDist = category.EquDistPercent;
            source.Taxable = category.Taxable;
            source.OPable = category.OPable;
            source.ShowPrefix = category.ShowPrefix;
            source.IsContents = category.IsContents();
            source.MiscCovType = category.MiscCovType;
        }

        /// <summary>
        /// Writes this transfer record's values into the project category cat, the reverse
        /// direction of FillFromProjCat.
        /// </summary>
        public static void FillProjCat(this ITransferCategoryDoc doc, ICategoryDoc cat)
        {
            cat.CatId = doc.CatId;
            cat.Code = doc.Code;
            cat.Desc = doc.Desc;
            cat.LabDist = doc.LabDist;
            cat.MatDist = doc.MatDist;
            cat.EquDist = doc.EquDist;
            cat.OPable = doc.OPable;
            cat.Taxable = doc.Taxable;
            cat.ShowPrefix = doc.ShowPrefix;
            cat.FromMIL = doc.FromMIL;
            cat.IsContents = doc.IsContents;
            cat.MiscCovType = doc.MiscCovType;
        }

        public static void FillFromProjCat(this ITransferCategoryDoc doc, ICategoryDoc cat)
        {
            doc.CatId = cat.CatId;
            doc.Code = cat.Code;
            doc.Desc = cat.Desc;
            doc.LabDist = cat.LabDist;
            doc.MatDist = cat.MatDist;
            doc.EquDist = cat.EquDist;
            doc.Taxable = cat.Taxable;
            doc.OPable = cat.OPable;
            doc.ShowPrefix = cat.ShowPrefix;
            doc.FromMIL = cat.FromMIL;
            doc.IsContents = cat.IsContents;
            doc.MiscCovType = cat.MiscCovType;
        }

        /// <summary>
        /// Code, Desc, FromMIL and IsContents are always set; MatDist, Taxable and OPable change
        /// only when group equals the USA contents group id, and otherwise keep their earlier
        /// values.
        /// </summary>
        public static void FillFromMIL(this ITransferCategoryDoc doc, decimal group, string code, string desc)
        {
            doc.Code = code;
            doc.Desc = desc;
            doc.FromMIL = true;
            doc.IsContents = true;

            if (group == ContentsConstants.GetContentsGroupId(CountryType.USA))
            {
                doc.MatDist = 100;
                doc.Taxable = true;
                doc.OPable = false;
            }
        }
    }
}
