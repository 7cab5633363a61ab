/*
 * Builds the choice lists for the labor minimums grid from the loaded price list. The constructor
 * first creates every collection empty and then calls UpdatePLMinimums, which can be called again
 * later to rebuild the choices. That method clears the categories and selectors and walks the
 * price list's minimums. It groups them by category code into CategoryCollection, with each
 * category's selectors in CategorySelectors under that same CategoryInfo object. It then refills
 * the coverages through LinActions. The LaborMinimums rows are created here but never changed by
 * the update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Data of the labor minimums grid: the rows, and the categories, selectors and coverages a row
    /// can pick from. The choices come from the labor minimums of the loaded price list.
    /// </summary>
    public class LaborMinimumsModel : IModel
    {
        public LaborMinimumsModel([NotNull] EDPL estDataPriceList)
        {
            EstDataPriceList = estDataPriceList;
            LaborMinimums = new ObservableCollection<LaborMinimumsRow>();
            CategoryCollection = new ObservableCollection<CategoryInfo>();
            CategorySelectors = new Dictionary<CategoryInfo, List<SelectorInfo>>();
            CoverageCollection = new ObservableCollection<Ixrerio.Data.CoverageDataRow>();
            // Runs last, because UpdatePLMinimums clears and fills the collections created just
            // above.
            UpdatePLMinimums();
        }

        public EDPL EstDataPriceList { get; private set; }

        public EstData EstData
        {
            get { return EstDataPriceList.ED; }
        }

        public ObservableCollection<LaborMinimumsRow> LaborMinimums { get; set; }

        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }

        public Dictionary<CategoryInfo, List<SelectorInfo>> CategorySelectors { get; private set; }

        public ObservableCollection<Ixrerio.Data.CoverageDataRow> CoverageCollection { get; private set; }

        /// <summary>
        /// Fills the category, selector and coverage choices again from the price list's labor
        /// minimums and the estimate's coverages.
        /// </summary>
        public void UpdatePLMinimums()
        {
            // Both are cleared together, so every category in the list always has a selector list
            // under it. Grid rows are left untouched.
            CategoryCollection.Clear();
            CategorySelectors.Clear();

            var translator = EstData.Translator;
            // With no price list, the category and selector choices stay empty, but the coverages
            // below are still refilled.
            if (EstDataPriceList.PL != null)
            {
                foreach (PlMinimumDoc minimum in EstDataPriceList.PL.PLDoc.Minimums)
                {
                    // This is a linear search by code, so the first minimum of a code fixes its
                    // description. For example, three minimums with one category code give one
                    // CategoryInfo whose list holds three selectors, in price list order.
                    var category = CategoryCollection.FirstOrDefault(c => c.Code == minimum.Category);
                    if (category == null)
                    {
                        category = new CategoryInfo
                        {
                            Code = minimum.Category,
                            Desc = minimum.Description,
                            DisplayCode = translator.CatCodeToDisplay(minimum.Category),
                            DisplayDesc = translator.CatDescToDisplay(minimum.Category, minimum.Description)
                        };
                        CategoryCollection.Add(category);
                        // The list is registered as soon as the category is added, so the indexer
                        // below always finds it.
                        CategorySelectors[category] = new List<SelectorInfo>();
                    }

                    CategorySelectors[category].Add(new SelectorInfo(
                        translator.SelCodeToDisplay(minimum.Category, minimum.Selector),
                        translator.ItemDescToDisplay(minimum.Category, minimum.Selector, minimum.Description),
                        minimum.Amount));
                }
            }

            LinActions.SetCoverageCollection(CoverageCollection, EstData,
                Core.Data.Estimation.ItemAvailabilityType.Standard, false, false);
        }
    }
}
