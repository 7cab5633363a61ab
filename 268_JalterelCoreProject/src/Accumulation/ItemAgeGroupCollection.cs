/*
 * Sorts items into ten fixed age groups, and each group sums its items' activity breakdowns and
 * records their IDs. The constructor fills every slot so that a group's ID equals its array index.
 * Add floors the transfer item's age and routes the item by range. An item with a null transfer
 * document or a negative age is dropped.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Accumulation
{
	public class ItemAgeGroupCollection 
	{
		readonly ItemAgeGroup[] _itemAgeGroups = new ItemAgeGroup[10];

		public ItemAgeGroupCollection()
		{
			for (int i = 0; i < _itemAgeGroups.Length; ++i)
			{
                _itemAgeGroups[i] = new ItemAgeGroup(i);
			}
		}

		public void Add(ActivityBreakdown actBD, int itemID, ITransferItemDoc trItem)
        {
            if (trItem != null)
            {
		        var age = Math.Floor(trItem.Age);
		        if (age >= 0)
		        {
			        // Floored ages 0 to 5 get their own group, and later ranges share a slot: age
			        // 7.9 floors to 7 and goes to group 6, age 19 to group 7, and age 150 to group
			        // 9.
			        if (age < 6)
				        _itemAgeGroups[(int)age].Add(actBD, itemID);
			        else if (age < 10)
				        _itemAgeGroups[6].Add(actBD, itemID);
			        else if (age < 20)
				        _itemAgeGroups[7].Add(actBD, itemID);
			        else if (age < 100)
                        _itemAgeGroups[8].Add(actBD, itemID);
 		            else
                        _itemAgeGroups[9].Add(actBD, itemID);
		        }
            }
		}

		public class ItemAgeGroup 
		{
			public readonly int ID;
			readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
			readonly List<int> _itemIDs = new List<int>();

            /// <summary>
            /// Labels are listed in group ID order, so index 0 to 9 matches the ten slots above.
            /// </summary>
            static readonly string[] DESCRIPTIONS = { RS.LESS_THAN_1_YEAR,
                                                        RS.FIRST_YEAR,
                                                        RS.SECOND_YEAR,
                                                        RS.THIRD_YEAR,
                                                        RS.FOURTH_YEAR,
                                                        RS.FIFTH_YEAR,
                                                        RS.SIXTH_TO_NINTH_YEAR,
                                                        RS.TENTH_TO_NINETEENTH_YEAR,
                                                        RS.TWENTIETH_TO_NINETY_NINTH_YEAR,
                                                        RS.HUNDRED_YRS_PLUS };

			public ItemAgeGroup(int id)
			{
				ID = id;
			}

			public void Add(ActivityBreakdown actBD, int id)
			{
				// The ID list keeps duplicates, so adding the same item twice records its ID
				// twice.
				_groupActBD.Add(actBD);
				_itemIDs.Add(id);
			}
		}
	}
}
