/*
 * Holds an item's price components and splits their extended amounts into the five non-PWI/PWI
 * totals inherited from ItemComponentTotalAmts. The constructor starts the list with one
 * component, and callers may append more through ComponentInfos. The totals stay unset until
 * AccumulateTotals runs, and each run rebuilds them from the current list. CompareTo orders
 * instances by DateTagValue.
 */
using Jalterel.Core.Project.ProjDoc;
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Accumulation
{
    public class ItemComponentInfo : ItemComponentTotalAmts, IComparable
    {
        int _itemID;
        public int ItemID { set { _itemID = value; } }
        public bool IsFee { get; set; }
        public List<ComponentInfo> ComponentInfos { get; private set; }

        public ItemComponentInfo(int itemID, bool isFee, ComponentInfo cmpInfo, DateTime dateTagValue)
        {
            ComponentInfos = new List<ComponentInfo>();
            ItemID = itemID;
            IsFee = isFee;
            ComponentInfos.Add(cmpInfo);
            DateTagValue = dateTagValue;
        }

        public DateTime DateTagValue { get; private set; }

        public void AccumulateTotals()
        {
            // Replaces the totals with fresh objects, so repeated calls recompute from zero
            // instead of adding onto the previous run.
            Initialize();

            for (int i = 0, iCnt = ComponentInfos.Count; i < iCnt; ++i)
            {
                var CmpInfo = ComponentInfos[i];
               
                // The two calls differ only in which of the second and third flags is set, and
                // each result goes into the matching false or true slot of a total.
                double nonPwiAmount = CmpInfo.GetExtendedAmount(-1, true, false, false);
                double pwiAmount = CmpInfo.GetExtendedAmount(-1, false, true, false);
                // IsFee wins over the division code, and any code other than L, H or M, null
                // included, counts as equipment.
                if (IsFee)
                {
                    FeeTotal.Add(nonPwiAmount, false);
                    FeeTotal.Add(pwiAmount, true);
                }
                else if (CmpInfo.Div == "L")
                {
                    RetLaborTotal.Add(nonPwiAmount, false);
                    RetLaborTotal.Add(pwiAmount, true);
                }
                else if (CmpInfo.Div == "H")
                {
                    HOLaborTotal.Add(nonPwiAmount, false);
                    HOLaborTotal.Add(pwiAmount, true);
                }
                else if (CmpInfo.Div == "M")
                {
                    MaterialTotal.Add(nonPwiAmount, false);
                    MaterialTotal.Add(pwiAmount, true);
                }
                else
                {
                    EquipmentTotal.Add(nonPwiAmount, false);
                    EquipmentTotal.Add(pwiAmount, true);
                }
            }
        }

        public int CompareTo(object obj)
        {
            var other  = obj as ItemComponentInfo;
            if (other == null)
            {
                // A null or foreign object makes this instance compare as greater.
                return 1;
            }

            return DateTagValue.CompareToIgnoreTimeIfNotEntered(other.DateTagValue);
        }
    }
}
