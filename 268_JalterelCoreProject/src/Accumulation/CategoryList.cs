/*
 * A category list keyed by category code that builds a CategoryInfo from each item's
 * ActivityBreakdown. Add picks which activity entries of the item go where, and the "-" entry may
 * go to the estimate's remove category instead of the given one. AddPart creates or extends the
 * category entry and records the component. Unless settings ignore category T&M, it also records
 * T&M info. AdjustExtendedAmountsByCategory runs over the filled list and adjusts component
 * amounts against each category's T&M groups and totals.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Accumulation
{
    public class CategoryList : SysSortedList<string, CategoryInfo>
    {
        /// <param name="actCode">The activity code or "+", "-" or "&amp;"</param>
        public void Add(Settings settings, string catCode, string actCode, int covId, ActivityBreakdown item,
            bool minusAccumsWithCat, ITransferContainerWithItem trContainer)
        {
            ActivityInfo actInfo;
            // When the target is the remove category itself, only the item's "-" entry is added
            // and actCode plays no part. For example, actCode "+" aimed at that category adds
            // nothing.
            if (catCode == settings.EstData.Estimate.EmbeddedPL.CategoryForRemove)
            {
                // If we have a minus in the default category we add it to the default category no Matter if
                // project default "Minus with Category" is active or not
                if (item.TryGetValue("-", out actInfo))
                {
                    AddPart(settings, catCode, "-", covId, actInfo.ActTotals, trContainer);
                }
                return;
            }

            // "-" takes the "-" entry, "+" takes the "+" entry, and "&" takes both. Any other code
            // takes the entry stored under its own key.
            bool needRip = false, needAct = false, needSalvage = false;

            //If "Minus with Category" is active then add remove or both to the CATEGORY
            //If it is not active we always put it to the DEFAULT (except it is meant for a different category itself)
            if (actCode == "-")
            {
                needRip = true;
            }
            else if (actCode == "+")
            {
                needAct = true;
            }
            else if (actCode == "&")
            {
                needSalvage = true;
            }

            // Example: actCode "&" with minusAccumsWithCat false sends the "-" totals to
            // CategoryForRemove and the "+" totals to catCode.
            if ((needRip || needSalvage) && item.TryGetValue("-", out actInfo))
            {
                if (minusAccumsWithCat)
                {
                    AddPart(settings, catCode, "-", covId, actInfo.ActTotals, trContainer);
                }
                else
                {
                    AddPart(settings, settings.EstData.Estimate.EmbeddedPL.CategoryForRemove, "-", covId, actInfo.ActTotals, trContainer);
                }
            }

            if ((needAct || needSalvage) && item.TryGetValue("+", out actInfo))
            {
                AddPart(settings, catCode, "+", covId, actInfo.ActTotals, trContainer);
            }

            // For plain codes, a missing key in the item's breakdown adds nothing.
            if (!(needRip || needAct || needSalvage) && item.TryGetValue(actCode, out actInfo))
            {
                AddPart(settings, catCode, actCode, covId, actInfo.ActTotals, trContainer);
            }
        }

        /// <summary>
        /// The labor-minimum flag is derived from the item's RefLabMinID being above 0. A new
        /// category starts its coverage count at 1 for covId, while an existing one is extended
        /// through the overload that takes no covId.
        /// </summary>
        private void AddPart(Settings settings, string catCode, string actCode, int covId, RepairedByBreakdown totals,
            ITransferContainerWithItem trContainer)
        {
            var trItem = trContainer.Item;

            CategoryInfo categoryInfo;
            if (TryGetValue(catCode, out categoryInfo))
            {
                categoryInfo.Add(actCode, totals, trItem.RefLabMinID > 0);
            }
            else
            {
                categoryInfo = new CategoryInfo(catCode, actCode, totals, trItem.RefLabMinID > 0, covId);
                this[catCode] = categoryInfo;
            }

            // Add to component list
            categoryInfo.ComponentList.Add(settings, trContainer, actCode);

            // Add to category T&M List
            if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) == 0)
            {
                // Skipped under the same IgnoreCatTimeAndMaterial flag that makes
                // AdjustExtendedAmountsByCategory return early.
                categoryInfo.CategoryTandMInfo.Add(actCode, totals, settings, trContainer);
            }
        }

        /// <summary>
        /// For each non-null category, the category's component list is adjusted against the Both
        /// T&amp;M group with Type.All. Then each T&amp;M group's own component list is adjusted
        /// against that group with its matching type (OP, NonOP or All), always using CatTotals.
        /// </summary>
        public void AdjustExtendedAmountsByCategory(Settings settings)
        {
            if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) != 0)
            {
                return;
            }

            foreach (var catItem in this)
            {
                if (catItem.Value == null)
                {
                    continue;
                }

                var catInfo = catItem.Value;
                var opTandM = catInfo.CategoryTandMInfo.OandP;
                var nonOPTandM = catInfo.CategoryTandMInfo.NonOandP;
                var bothTandM = catInfo.CategoryTandMInfo.Both;
                var catTotals = catInfo.CatTotals;

                catInfo.ComponentList.AdjustExtendedAmountsByCategory(bothTandM, catTotals, OPBreakdown.Type.All);
                opTandM.CompList.AdjustExtendedAmountsByCategory(opTandM, catTotals, OPBreakdown.Type.OP);
                nonOPTandM.CompList.AdjustExtendedAmountsByCategory(nonOPTandM, catTotals, OPBreakdown.Type.NonOP);
                bothTandM.CompList.AdjustExtendedAmountsByCategory(bothTandM, catTotals, OPBreakdown.Type.All);
            }
        }
    }
}
