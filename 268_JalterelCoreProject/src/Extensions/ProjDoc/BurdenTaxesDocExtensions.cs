using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class BurdenTaxesDocExtensions
    {
        /// <summary>
        /// Calculates the sum of the percentage attributes of the objects in Items.
        /// </summary>
        /// <returns>
        /// Sum of the percentage attributes of the objects in Items.
        /// </returns>
        public static double CalculateAccumulatedRate(this IBurdenTaxesDoc taxes)
        {
            // Percents are stored as whole percentages. For example, 5 and 2.5 give 0.075.
            return taxes.Items.Sum(x => x.Percent) * 0.01;
        }
        public static void CopyTo(
            this IBurdenTaxesDoc source,
            IBurdenTaxesDoc dest)
        {
            // The destination is replaced, not merged. Each item is a new item from
            // dest.CreateItem with its fields copied.
            dest.Items.Clear();
            foreach (var taxItem in source.Items)
            {
                var newItem = dest.CreateItem();
                taxItem.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
