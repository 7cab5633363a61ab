/*
 * Sums line item prices for groupings by price type, using the GroupInfo entries in
 * ProjAmounts.GroupList. A single grouping's total comes from its own room totals. A tree total
 * adds the grouping's room totals and its group totals, both summed on the RCV value type. Each
 * public method only picks the ExtPriceType and hands off to one of two private routines.
 * LineItemTotal instead reads the report-wide item total without PWI.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators
{
    public class GroupingTotalCalculator
    {
        private readonly ProjAmounts _projAmounts;
        public GroupingTotalCalculator(ProjAmounts projAmounts)
        {
            _projAmounts = projAmounts;
        }

        public double LaborTotalForGrouping(int groupingId)
        {
            return CalculateRoomTotal(ExtPriceType.Labor, groupingId);
        }

        public double MaterialTotalForGrouping(int groupingId)
        {
            return CalculateRoomTotal(ExtPriceType.Material, groupingId);
        }

        public double EquipmentTotalForGrouping(int groupingId)
        {
            return CalculateRoomTotal(ExtPriceType.Equipment, groupingId);
        }

        public double MarketTotalForGrouping(int groupingId)
        {
            return CalculateRoomTotal(ExtPriceType.MarketConditions, groupingId);
        }

        /// <summary>
        /// The Total price type gives the full line item total for the grouping.
        /// </summary>
        public double LineItemTotalForGrouping(int groupingId)
        {
            return CalculateRoomTotal(ExtPriceType.Total, groupingId);
        }

        public double LaborTotalForGroupingTree(int rootGroupingId)
        {
            return CalculateTreeTotal(ExtPriceType.Labor, rootGroupingId);
        }

        public double MaterialTotalForGroupingTree(int rootGroupingId)
        {
            return CalculateTreeTotal(ExtPriceType.Material, rootGroupingId);
        }

        public double EquipmentTotalForGroupingTree(int rootGroupingId)
        {
            return CalculateTreeTotal(ExtPriceType.Equipment, rootGroupingId);
        }

        public double MarketTotalForGroupingTree(int rootGroupingId)
        {
            return CalculateTreeTotal(ExtPriceType.MarketConditions, rootGroupingId);
        }

        public double LineItemTotalForGroupingTree(int rootGroupingId)
        {
            return CalculateTreeTotal(ExtPriceType.Total, rootGroupingId);
        }

        public double LineItemTotal
        {
            get
            {
                // Report-wide rather than per grouping; it does not consult GroupList.
                return _projAmounts.ReportTots.ItemTotalNoPWI;
            }
        }

        private double CalculateRoomTotal(ExtPriceType priceType, int groupingId)
        {
            GroupInfo groupInfo;

            // A missing grouping is not an error: both single and tree totals return 0, so a
            // caller cannot tell an absent id from an empty grouping.
            if (!_projAmounts.GroupList.TryGetValue(groupingId, out groupInfo))
            {
                return 0;
            }

            return CalculateRoomTotal(priceType, groupInfo);
        }

        private double CalculateRoomTotal(ExtPriceType priceType, GroupInfo groupInfo)
        {
            // CValues builds a new settings object on each access, so setting epType here cannot
            // change what another call sees.
            ActBDCalcSumValues calculations = CValues;
            calculations.epType = priceType;

            return groupInfo.RoomTotals.RoomTotals.CalculateSum(calculations);
        }

        private double CalculateTreeTotal(ExtPriceType priceType, int rootGroupId)
        {
            GroupInfo groupInfo;

            if (!_projAmounts.GroupList.TryGetValue(rootGroupId, out groupInfo))
            {
                return 0;
            }

            // This instance serves only the GroupTotals sum; the room sum below builds its own.
            ActBDCalcSumValues calculations = CValues;
            calculations.epType = priceType;

            // Reuses the single-grouping sum for the root, then adds its GroupTotals; for example,
            // room labor 120 plus group labor 80 gives 200.
            var roomTotals = CalculateRoomTotal(priceType, groupInfo);
            var groupTotals = groupInfo.GroupTotals.RoomTotals.CalculateSum(calculations);

            return roomTotals + groupTotals;
        }

        private ActBDCalcSumValues CValues
        {
            get
            {
                return new ActBDCalcSumValues
                {
                    vType = ValueType.RCV
                };
            }
        }
    }
}
