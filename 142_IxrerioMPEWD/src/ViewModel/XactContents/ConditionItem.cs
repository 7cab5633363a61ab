/*
 * Pairs one DeprecCondition value with its name from DeprecConditionMethods.GetName, so a list can
 * show the name while keeping the value itself for selection.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class ConditionItem
    {
        public ConditionItem(DeprecCondition use)
        {
            ConditionEnum = use;
            DisplayValue = DeprecConditionMethods.GetName(use);
        }
        public DeprecCondition ConditionEnum { get; private set; }
        [NotNull]
        public string DisplayValue { get; private set; }
        /// <summary>
        /// Calls GetName again on each call instead of returning DisplayValue.
        /// </summary>
        public override string ToString()
        {
            return DeprecConditionMethods.GetName(ConditionEnum);
        }
    }
}
