using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Class to simulate tracked changes breakages to be able to debug under those circumstances
    /// without actually causing breakages
    /// </summary>
    public static class SimulateBreakage
    {
        /// <summary>
        /// Duplicate a category
        /// </summary>
        public static void DuplicateCategory(EstData estData, string catCode)
        {
            var categories = estData.EmbeddedPL.Categories;
            CategoryDoc cat;
            if (categories.Get(catCode, out cat))
            {
                // The copy is added under a temporary code, catCode + "Z". Its code is then reset
                // to the original, so the collection ends up holding two categories with the same
                // code.
                var newCat = new CategoryDoc(cat);
                newCat.Code = catCode + "Z";

                categories.Add(newCat);

                // The code changes after the Add, so any lookup that was keyed when the item was
                // added still uses the temporary code.
                newCat.Code = catCode;
            }
        }
    }
}
