/*
 * Holds one group's corrosion mitigation rows and running cost totals. Add stores a row under a
 * code built from its category and selector, and adds its amounts, rounded to cents, to the
 * totals. GetNthItem and NumItems read the stored rows back by index, and the derived properties
 * combine the totals.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// The corrosion mitigation rows of one group, keyed by category and selector code, with the
    /// group's totals. Totals are built only through Add, so each amount is rounded to cents
    /// before it is summed.
    /// </summary>
    public class CorrosionMitigationGrp
    {
        private readonly SysSortedList<string, CorrosionMitigationItm> _items = new SysSortedList<string, CorrosionMitigationItm>();
        private readonly string _desc;

        public CorrosionMitigationGrp(string desc)
        {
            _desc = desc;
        }

        public void Add(CorrosionMitigationItm item)
        {
            string key = Item.BuildCode(item.Category, item.Selector);
            // A second row with an existing code is not stored, but its amounts are still added to
            // the totals below.
            if (!_items.ContainsKey(key))
            {
                _items.Add(key, item);
            }

            // Each amount is rounded before it is summed. For example, 10.004 and 5.126 add up to
            // 10.00 + 5.13 = 15.13.
            CorrosionCost += SysMath.Round(item.CorrosionExtendedAmt, 2);
            CleaningCost += SysMath.Round(item.CleaningExtendedAmt, 2);
            ReplacementCost += SysMath.Round(item.ReplacementExtendedAmt, 2);
            ReplacementValue += SysMath.Round(item.ReplacementExtendedValue, 2);
        }

        public bool Exists(string cat, string sel)
        {
            return _items.ContainsKey(Item.BuildCode(cat, sel));
        }

        public bool GetNthItem(int n, out CorrosionMitigationItm item)
        {
            // An index at or past the count returns false and a null item.
            if (n >= _items.Count)
            {
                item = null;
                return false;
            }

            item = _items.Values[n];
            return true;
        }

        public int NumItems => _items.Count;

        public string Description => _desc;

        public double CorrosionCost { get; private set; }

        public double CleaningCost { get; private set; }

        public double ReplacementCost { get; private set; }

        public double TotalCost => CorrosionCost + CleaningCost + ReplacementCost;

        public double ReplacementValue { get; private set; }

        /// <summary>
        /// For example, a value of 500 and costs of 320 give 180. The result is negative when the
        /// costs exceed the value.
        /// </summary>
        public double MitigationBenefit => ReplacementValue - TotalCost;
    }
}
