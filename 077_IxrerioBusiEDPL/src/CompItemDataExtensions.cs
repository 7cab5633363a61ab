/*
 * Turns an item's code, category and description into display strings through an ITranslator, then
 * splits the displayed code into a category part and a selection remainder. If the item has no
 * category, the division's default category from DivType is shown instead.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Pricelist.Calculations;

namespace Ixrerio.Busi.EDPL
{
    public static class CompItemDataExtensions
    {
        /// <summary>
        /// Gets the disp codes.
        /// </summary>
        /// <param name="itemData">The item data.</param>
        /// <param name="translator">The translator.</param>
        /// <param name="nonEnglishBasePL">if set to <c>true</c> [non english based pl].</param>
        /// <param name="dispCat">The disp cat.</param>
        /// <param name="dispSel">The disp sel.</param>
        /// <param name="dispDesc">The disp desc.</param>
        /// <returns></returns>
        public static bool GetDispCodes(this CompItemData itemData, ITranslator translator, bool nonEnglishBasePL, out string dispCat, out string dispSel, out string dispDesc)
        {
            // With no code, all three outputs are set to empty and false is returned, so no
            // translator call is made.
            if (string.IsNullOrEmpty(itemData.Code))
            {
                dispCat = string.Empty;
                dispSel = string.Empty;
                dispDesc = string.Empty;
                return false;
            }
            dispDesc = translator.CmpDescToDisplay(itemData.Div, itemData.Code, itemData.Description, nonEnglishBasePL);
            var code = translator.CmpCodeToDisplay(itemData.Div, itemData.Code, nonEnglishBasePL);
            // Without a category, the selection is the whole displayed code, not stripped of any
            // prefix.
            if (string.IsNullOrEmpty(itemData.Cat))
            {
                dispCat = translator.CatCodeToDisplay(DivType.GetDefCatForCmpItems(itemData.Div), nonEnglishBasePL);
                dispSel = code;
            }
            else
            {
                dispCat = translator.CatCodeToDisplay(itemData.Cat, nonEnglishBasePL);
                // The category prefix is removed only when present. For example, code "AB123" with
                // category "AB" gives selection "123", while "XY123" stays whole.
                if (code.StartsWith(dispCat))
                {
                    dispSel = code.Remove(0, dispCat.Length);
                }
                else
                {
                    dispSel = code;
                }
            }
            return true;
        }
    }
}
