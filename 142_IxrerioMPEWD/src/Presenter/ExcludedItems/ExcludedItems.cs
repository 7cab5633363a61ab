/*
 * Hides items whose availability is Excluded unless the estimate UI is set to show excluded items.
 * One method filters a whole item list, and the other tests a single transfer item for display.
 */
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.EWD.Presenter.ExcludedItems
{
    public class ExcludedItems
    {
        public static ItemsDoc RemoveExcluded(EstimateUIDoc estimateUIDoc, ItemsDoc items)
        {
            if (estimateUIDoc.ShowExcluded)
            {
                // When excluded items are shown, the input object itself is returned. Otherwise a
                // new ItemsDoc holds the kept items in their original order.
                return items;
            }

            var retVal = new ItemsDoc();
            foreach (ItemDoc item in items.Items)
            {
                if (item.Availability != Core.Data.Estimation.ItemAvailabilityType.Excluded)
                {
                    retVal.Add(item);
                }
            }

            return retVal;
        }

        public static bool CheckExcludeFromDisplay(EstimateUIDoc estimateUIDoc, TransferItemDoc trItem)
        {
            if (estimateUIDoc.ShowExcluded)
            {
                return false;
            }

            return trItem.Availability == Core.Data.Estimation.ItemAvailabilityType.Excluded;
        }
    }
}
