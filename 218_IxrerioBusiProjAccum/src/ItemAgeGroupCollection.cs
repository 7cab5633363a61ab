using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Identify replaced items by their age, and grouped in a special order.
    /// Ages from 0 to 5 have an individual group, while ages 6 to 9, 10 to 19, 20 to 99 and 100+ are grouped.
    /// Use foreach (for info) and GetFirstNonEmptyAgeGroupIndex/GetNextNonEmptyAgeGroupIndex (for data) to respect the groups order.
    /// </summary>
    public class ItemAgeGroupCollection
    {
        [NotNull] private readonly ItemAgeGroup[] _itemAgeGroups = new ItemAgeGroup[GROUP_AGE_COUNT];

        // Ages from 0 to 5 have an individual group, while ages 6 to 9, 10 to 19, 20 to 99 and 100+ are grouped.
        private const int GROUP_AGE_6_TO_9 = 6;
        private const int GROUP_AGE_10_TO_19 = 7;
        private const int GROUP_AGE_20_TO_99 = 8;
        private const int GROUP_AGE_100_AND_ABOVE = 9;
        private const int GROUP_AGE_COUNT = 10;

        public ItemAgeGroupCollection()
        {
            for (int i = 0; i < _itemAgeGroups.Length; ++i)
            {
                _itemAgeGroups[i] = new ItemAgeGroup(i);
            }
        }

        /// <summary>
        /// Determines to which group this item belongs, according to its age
        /// </summary>
        /// <param name="actBD"></param>
        /// <param name="itemID"></param>
        /// <param name="trItem"></param>
        public void Add(ActivityBreakdown actBD, int itemID, TransferItemDoc trItem)
        {
            if (trItem != null)
            {
                // Fractional ages are floored, so 5.9 falls in the age 5 group and 9.5 in the 6 to
                // 9 group.
                double age = Math.Floor(trItem.Age);

                // Negative ages and null items are dropped silently, so they appear in no group.
                if (age >= 0)
                {
                    // ages from 0 to 5 have and individual group
                    if (age < 6)
                    {
                        // The cast is safe here because age is between 0 and 5, which are also the
                        // group indexes 0 to 5.
                        ItemAgeGroup itlGroup = _itemAgeGroups[(int) age];
                        itlGroup.Add(actBD, itemID);
                        return;
                    }

                    // group age 6 to 9
                    if (age < 10)
                    {
                        ItemAgeGroup itlGroup = _itemAgeGroups[GROUP_AGE_6_TO_9];
                        itlGroup.Add(actBD, itemID);
                        return;
                    }

                    // group age 10 to 19
                    if (age < 20)
                    {
                        ItemAgeGroup itlGroup = _itemAgeGroups[GROUP_AGE_10_TO_19];
                        itlGroup.Add(actBD, itemID);
                        return;
                    }

                    // group age 20 to 99
                    if (age < 100)
                    {
                        ItemAgeGroup itlGroup = _itemAgeGroups[GROUP_AGE_20_TO_99];
                        itlGroup.Add(actBD, itemID);
                        return;
                    }

                    // group age 100 and above.
                    ItemAgeGroup grpGroup = _itemAgeGroups[GROUP_AGE_100_AND_ABOVE];
                    grpGroup.Add(actBD, itemID);
                }
            }
        }

        /// <summary>
        /// The walk returns -1 when no group has items, so callers must stop on -1.
        /// </summary>
        public int GetFirstNonEmptyAgeGroupIndex()
        {
            return GetNextNonEmptyAgeGroupIndex(-1);
        }

        public int GetNextNonEmptyAgeGroupIndex(int current)
        {
            int found = -1;
            // Math.Max keeps any negative start at index 0.
            for (int i = Math.Max(0, current + 1); i < GROUP_AGE_COUNT; ++i)
            {
                ItemAgeGroup agrGroup = _itemAgeGroups[i];
                if (agrGroup.Count > 0)
                {
                    found = i;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Indexes run from 0 to GROUP_AGE_COUNT - 1; empty groups are returned too.
        /// </summary>
        public ItemAgeGroup this[int index]
        {
            get { return _itemAgeGroups[index]; }
        }

        public int Count
        {
            // Always the fixed number of age groups, not the number of items or of non-empty
            // groups.
            get { return GROUP_AGE_COUNT; }
        }

        public class ItemAgeGroup
        {
            // values that matches the ID to the Age.
            public readonly int ID;

            [NotNull] private readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
            [NotNull] private readonly List<int> _itemIDs = new List<int>();

            #region private CONSTANTS

            // person(s) in charge of implementing multilanguage: please don't change declaration order, indexes are mapped to age.
            [NotNull] private static readonly string[] DESCRIPTIONS = new string[]
            {
                RS.LESS_THAN_1_YEAR,
                RS.FIRST_YEAR,
                RS.SECOND_YEAR,
                RS.THIRD_YEAR,
                RS.FOURTH_YEAR,
                RS.FIFTH_YEAR,
                RS.SIXTH_TO_NINTH_YEAR,
                RS.TENTH_TO_NINETEENTH_YEAR,
                RS.TWENTIETH_TO_NINETY_NINTH_YEAR,
                RS.HUNDRED_YRS_PLUS
            };

            #endregion

            public ItemAgeGroup(int id)
            {
                ID = id;
            }

            public void Add(ActivityBreakdown actBD, int id)
            {
                _groupActBD.Add(actBD);
                // Duplicate IDs are stored again, and the group's breakdown sums them twice.
                _itemIDs.Add(id);
            }

            public int Count
            {
                get { return _itemIDs.Count; }
            }

            /// <summary>
            /// Returns -1 with success false when the group is empty.
            /// </summary>
            public int GetFirstItemID(out bool success)
            {
                int firstID = -1;
                success = false;
                if (_itemIDs.Count > 0)
                {
                    success = true;
                    firstID = _itemIDs[0];
                }
                return firstID;
            }

            /// <summary>
            /// Finds the first match of currentID, so with duplicate IDs the walk can loop back.
            /// The last item or an unknown ID gives -1 with success false.
            /// </summary>
            public int GetNextItemID(int currentID, out bool success)
            {
                int nextID = -1;
                success = false;
                // can't find next item in a colleciton with 0 or 1 element.
                if (_itemIDs.Count > 1)
                {
                    int last = _itemIDs.Count - 1;
                    // Stops before the last item, since the last item has no next one.
                    for (int i = 0; i < last; ++i)
                    {
                        if (_itemIDs[i] == currentID)
                        {
                            nextID = _itemIDs[i + 1];
                            success = true;
                            break;
                        }
                    }
                }
                return nextID;
            }

            public string Description
            {
                get { return DESCRIPTIONS[ID]; }
            }

            /// <summary>
            /// Returns the RCV in the ActivityBreakdown stored in this Age Group.
            /// </summary>
            /// <returns></returns>
            public double GetRCV()
            {
                ActBDCalcSumValues calcVals = new ActBDCalcSumValues()
                {
                    vType = ValueType.RCV,
                    epType = ExtPriceType.Total
                };
                return _groupActBD.CalculateSum(calcVals);
            }

            /// <summary>
            /// Returns the ACV in the ActivityBreakdown stored in this Age Group.
            /// </summary>
            /// <returns></returns>
            public double GetACV()
            {
                ActBDCalcSumValues calcVals = new ActBDCalcSumValues()
                {
                    vType = ValueType.ACV,
                    epType = ExtPriceType.Total
                };
                return _groupActBD.CalculateSum(calcVals);
            }
        }
    }
}
