/*
 * Extension methods that move category settings between a transfer category document, a price list
 * category and a project category, plus checks for equality and validity. CopyTo, FillFromPLCat,
 * FillProjCat and FillFromProjCat each copy a fixed set of fields in one direction. FillFromMIL
 * sets up an entry from MIL data, with defaults that depend on the group. The copied sets differ
 * slightly: data from the price list carries no FromMIL value, and AreEqual leaves out
 * PriceListID.
 */
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferCategoryDocExtensions
    {
        /// <summary>
        /// Copies PriceListID and every setting that AreEqual compares, so the two documents
        /// describe the same category afterwards.
        /// </summary>
        public static void CopyTo(this ITransferCategoryDoc source, ITransferCategoryDoc dest)
        {
            dest.PriceListID = source.PriceListID;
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
        /// Not an extension method. Two nulls count as equal and one null as unequal, e.g.
        /// AreEqual(null, x) with a non-null x returns false.
        /// </summary>
        public static bool AreEqual(ITransferCategoryDoc doc, ITransferCategoryDoc peer)
        {
            if (doc == null || peer == null)
            {
                return doc == null && peer == null;
            }
            else
            {
                return doc.Code == peer.Code
                    && doc.Desc == peer.Desc
                    && doc.LabDist == peer.LabDist
                    && doc.MatDist == peer.MatDist
                    && doc.EquDist == peer.EquDist
                    && doc.OPable == peer.OPable
                    && doc.Taxable == peer.Taxable
                    && doc.ShowPrefix == peer.ShowPrefix
                    && doc.FromMIL == peer.FromMIL
                    && doc.IsContents == peer.IsContents
                    && doc.MiscCovType == peer.MiscCovType;
            }
        }

        /// <summary>
        /// A category counts as unusable only when LabDist, MatDist and EquDist are all exactly
        /// zero; a single non-zero value such as MatDist 100 makes it valid. doc must be non-null.
        /// </summary>
        public static bool IsInvalid(this ITransferCategoryDoc doc)
        {
            return doc.EquDist == 0 && doc.LabDist == 0 && doc.MatDist == 0;
        }

        /// <summary>
        /// Overwrites the transfer category from the price list category. IsContents is computed by
        /// calling IsContents() on the price list category, and FromMIL is left as it was.
        /// </summary>
        public static void FillFromPLCat(this ITransferCategoryDoc source, Pricelist.ICategoryDoc category)
        {
            source.PriceListID = category.Id;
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
        /// Writes into the project category cat, not into doc; PriceListID goes to CatId.
        /// </summary>
        public static void FillProjCat(this ITransferCategoryDoc doc, ICategoryDoc cat)
        {
            cat.CatId = doc.PriceListID;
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

        /// <summary>
        /// The reverse of FillProjCat: it reads cat and writes doc, covering the same twelve
        /// fields.
        /// </summary>
        public static void FillFromProjCat(this ITransferCategoryDoc doc, ICategoryDoc cat)
        {
            doc.PriceListID = cat.CatId;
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
        /// Always marks the entry as FromMIL and IsContents. Only for the group id that
        /// ContentsConstants returns for the USA are MatDist, Taxable and OPable set; for any other
        /// group those keep their current values.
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
