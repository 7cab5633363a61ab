/*
 * Extension methods on a transfer categories document that copy its item list, build category
 * entries, and look items up or insert them by Code. GetOrCreateCatDoc ties these together. It
 * finds the item's category with GetByCode. If there is none, or the one found has all three
 * distributions at zero, it builds a new one with CreateCatDoc and stores it with
 * AddOrOverwriteByCode. CreateCatDoc first uses the price list's category, then a fixed
 * material-only setup for the translator's user-defined code, and otherwise an entry that carries
 * only the code.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferCategoriesDocExtensions
    {
        /// <summary>
        /// Clears dest first, so dest ends with one new item for each source item, in the same
        /// order; each copy is made by dest's own CreateItem.
        /// </summary>
        public static void CopyTo(this ITransferCategoriesDoc source, ITransferCategoriesDoc dest)
        {
            dest.Items.Clear();
            foreach (ITransferCategoryDoc src in source.Items)
            {
                ITransferCategoryDoc dst = dest.CreateItem();
                src.CopyTo(dst);
                dest.Items.Add(dst);
            }
        }

        /// <summary>
        /// Builds an item but does not add it to doc; the description is upper-cased and MatDist is
        /// set to 100, while the other distributions keep whatever CreateItem gave them.
        /// </summary>
        public static ITransferCategoryDoc GetMILCatDoc(this ITransferCategoriesDoc doc, string cat, string desc)
        {
            ITransferCategoryDoc catDoc = doc.CreateItem();

            catDoc.Code = cat;
            catDoc.Desc = desc.ToUpper();
            catDoc.MatDist = 100;
            catDoc.OPable = false;
            catDoc.FromMIL = true;
            catDoc.Taxable = true;
            catDoc.IsContents = true;

            return catDoc;
        }

        /// <summary>
        /// Removes the first item with the same Code, if there is one, and then appends docToAdd,
        /// so the replacement lands at the end of the list and not in the old item's position.
        /// </summary>
        public static void AddOrOverwriteByCode(this ITransferCategoriesDoc doc, ITransferCategoryDoc docToAdd)
        {
            ITransferCategoryDoc existingCat = doc.GetByCode(docToAdd.Code);
            if (existingCat != null)
            {
                doc.Items.Remove(existingCat);
            }
            doc.Items.Add(docToAdd);
        }

        /// <summary>
        /// If an item with the same Code is already present, that item stays and docToAdd is not
        /// added.
        /// </summary>
        public static void AddIfNotExists(this ITransferCategoriesDoc doc, ITransferCategoryDoc docToAdd)
        {
            ITransferCategoryDoc existingCat = doc.GetByCode(docToAdd.Code);
            if (existingCat == null)
            {
                doc.Items.Add(docToAdd);
            }
        }

        /// <summary>
        /// Compares Code with ordinal, case-sensitive string equality and returns the first match,
        /// or null when nothing matches.
        /// </summary>
        public static ITransferCategoryDoc GetByCode(this ITransferCategoriesDoc doc, string code)
        {
            return doc.Items.FirstOrDefault(c => c.Code == code);
        }

        public static async Task<ITransferCategoryDoc> GetOrCreateCatDoc(this ITransferCategoriesDoc self,
            ITransferItemDoc item, IPriceListBaseAsync pl, ITranslator translator, bool isNonEnglishBased)
        {
            var catDoc = self.GetByCode(item.Cat);
            if (catDoc == null || catDoc.IsInvalid())
            {
                catDoc = await self.CreateCatDoc(pl, item.Cat, translator, isNonEnglishBased);
                // If an invalid category with this code is already present, AddOrOverwriteByCode
                // replaces that old item in the document with the rebuilt one.
                self.AddOrOverwriteByCode(catDoc);
            }

            return catDoc;
        }

        public static async Task<ITransferCategoryDoc> CreateCatDoc(this ITransferCategoriesDoc self, IPriceListBaseAsync pl,
            string catCode, ITranslator translator, bool isNonEnglishBased)
        {
            Pricelist.ICategoryDoc plCat = null;

            // Without a price list, plCat stays null and control falls through to the user-defined
            // or bare-code branches.
            if (pl != null)
            {
                plCat = await pl.GetCategory(catCode);
            }

            ITransferCategoryDoc catDoc = self.CreateItem();

            if (plCat != null)
            {
                catDoc.FillFromPLCat(plCat);
            }
            else if (catCode == translator.GetUserDefinedCategory(isNonEnglishBased))
            {
                // The code equals the translator's user-defined category for the chosen language
                // base, so it gets the same settings as GetMILCatDoc with the fixed MIL
                // description.
                catDoc.Code = catCode;
                catDoc.Desc = MiscStrings.MILCategoryDesc.ToUpper();
                catDoc.MatDist = 100;
                catDoc.OPable = false;
                catDoc.FromMIL = true;
                catDoc.Taxable = true;
                catDoc.IsContents = true;
            }
            else
            {
                // Other codes unknown to the price list get only their Code; if CreateItem's
                // distribution defaults are all zero, GetOrCreateCatDoc will treat this entry as
                // invalid and rebuild it on its next lookup.
                catDoc.Code = catCode;
            }

            return catDoc;
        }
    }
}
