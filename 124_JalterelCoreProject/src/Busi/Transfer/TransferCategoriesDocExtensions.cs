/*
 * Builds and maintains the category records in a transfer categories document. GetByCode finds the
 * first record with a code. AddOrOverwriteByCode and AddIfNotExists use it to replace an existing
 * record or to leave it in place. GetOrCreateCatDoc ties lookup to the asynchronous CreateCatDoc,
 * which builds a record from price-list data, then from user-defined-category defaults, and
 * otherwise from the bare code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferCategoriesDocExtensions
    {
        /// <summary>
        /// Clears dest first, so its earlier items are lost, then adds one new dest.CreateItem copy
        /// per source item, keeping source order.
        /// </summary>
        public static void CopyTo(this ITransferCategoriesDoc source, ITransferCategoriesDoc dest)
        {
            dest.Items.Clear();
            foreach (ITransferCategoryDoc comp in source.Items)
            {
                ITransferCategoryDoc component = dest.CreateItem();
                TransferCategoryDocExtensions.CopyTo(comp, component);
                dest.Items.Add(component);
            }
        }

        public static ITransferCategoryDoc CreateCatDoc(this ITransferCategoriesDoc doc, string catCode)
        {
            // Only the literal code USR gets the MIL-style defaults; any other code yields a new
            // item with just Code set.
            if (catCode == "USR")
            {
                return doc.GetMILCatDoc(catCode, "USER DEFINED ITEMS");
            }
            ITransferCategoryDoc catDoc = doc.CreateItem();
            catDoc.Code = catCode;
            return catDoc;
        }

        /// <summary>
        /// Desc is upper-cased with the current culture, and a null desc throws; material takes the
        /// full 100 distribution, and the record is taxable, not OPable, from MIL and marked as
        /// contents.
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
        /// Removes only the first item with the same code, then appends docToAdd at the end, so a
        /// replaced entry moves to the last position.
        /// </summary>
        public static void AddOrOverwriteByCode(this ITransferCategoriesDoc doc, ITransferCategoryDoc docToAdd)
        {
            var existingDoc = doc.GetByCode(docToAdd.Code);
            if (existingDoc != null)
            {
                doc.Items.Remove(existingDoc);
            }
            doc.Items.Add(docToAdd);
        }

        public static void AddIfNotExists(this ITransferCategoriesDoc doc, ITransferCategoryDoc docToAdd)
        {
            if (doc.GetByCode(docToAdd.Code) == null)
            {
                doc.Items.Add(docToAdd);
            }
        }

        /// <summary>
        /// Uses case-sensitive string equality and returns null when no item matches.
        /// </summary>
        public static ITransferCategoryDoc GetByCode(this ITransferCategoriesDoc doc, string code)
        {
            return doc.Items.FirstOrDefault(c => c.Code == code);
        }

        /// <summary>
        /// An entry whose distributions are all zero is rebuilt, and the rebuilt record replaces it
        /// in the document.
        /// </summary>
        public static async Task<ITransferCategoryDoc> GetOrCreateCatDoc(this ITransferCategoriesDoc self, ITransferItemDoc item, IPriceListBaseAsync pl, ITranslator translator, bool isNonEnglishBased)
        {
            var catDoc = self.GetByCode(item.Cat);
            if (catDoc == null || catDoc.IsInvalid())
            {
                catDoc = await self.CreateCatDoc(pl, item.Cat, translator, isNonEnglishBased);
                // Overwrites rather than adds, because an invalid record with this code may
                // already be in the list.
                self.AddOrOverwriteByCode(catDoc);
            }
            return catDoc;
        }

        /// <summary>
        /// Tries three sources in order: the price-list category when pl is non-null and returns
        /// one; MIL-style defaults when catCode equals the translator's user-defined category for
        /// the language flag; otherwise a new item with only Code set.
        /// </summary>
        public static async Task<ITransferCategoryDoc> CreateCatDoc(this ITransferCategoriesDoc self, IPriceListBaseAsync pl, string catCode, ITranslator translator, bool isNonEnglishBased)
        {
            Jalterel.Core.Pricelist.ICategoryDoc plCatDoc = null;
            if (pl != null)
            {
                plCatDoc = await pl.GetCategory(catCode);
            }

            var catDoc = self.CreateItem();
            if (plCatDoc != null)
            {
                catDoc.FillFromPLCat(plCatDoc);
                return catDoc;
            }

            if (catCode == translator.GetUserDefinedCategory(isNonEnglishBased))
            {
                catDoc.Code = catCode;
                catDoc.Desc = MiscStrings.MILCategoryDesc.ToUpper();
                catDoc.MatDist = 100;
                catDoc.OPable = false;
                catDoc.FromMIL = true;
                catDoc.Taxable = true;
                catDoc.IsContents = true;
                
                return catDoc;
            }

            catDoc.Code = catCode;
            return catDoc;
        }
    }
}
