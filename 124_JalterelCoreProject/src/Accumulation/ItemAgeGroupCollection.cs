/*
 * Sorts line items into ten fixed age buckets by floored age: one bucket for each age from 0 to 5,
 * then 6–9, 10–19, 20–99 and 100 or more. Each bucket sums its items' activity breakdowns for RCV
 * and ACV totals and keeps their IDs in insertion order. Callers walk the non-empty buckets with
 * the first/next index methods, and each bucket's IDs with GetFirstItemID and GetNextItemID.
 * ItemCollection pairs items with their groupings, including the notes, images and sounds that
 * follow them, and is walked the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
  /// <summary>
  /// This class is used to group line items by age (each year below 6, 6 to 9, 10 to 19, 20 to 99, 100 and above)
  /// </summary>
  public class ItemAgeGroupCollection
  {
    /// <summary>
    /// Filling every slot here means the indexer never returns null for 0 to 9, and each bucket's
    /// ID equals its index.
    /// </summary>
    public ItemAgeGroupCollection()
    {
      for (int i = 0; i < _itemAgeGroups.Length; i++)
      {
        _itemAgeGroups[i] = new ItemAgeGroup(i);
      } 
    }

    public void Add(ActivityBreakdown actBD, int itemID, Busi.Transfer.ITransferItemDoc trItem)
    {
      if (trItem != null)
      {
        // Flooring puts age 5.9 in bucket 5 and 9.99 in the 6-to-9 bucket. A negative age or a
        // null item is dropped.
        double age = Math.Floor(trItem.Age);
        if (age >= 0.0)
        {
          if (age < 6.0)
          {
            _itemAgeGroups[(int) age].Add(actBD, itemID); // 6 separate groups for 0, 1, 2, 3, 4, 5...
          }
          else if (age < 10.0)
          {
            _itemAgeGroups[GROUP_AGE_6_TO_9].Add(actBD, itemID);
          }
          else if (age < 20.0)
          {
            _itemAgeGroups[GROUP_AGE_10_TO_19].Add(actBD, itemID);
          }
          else if (age < 100.0)
          {
            _itemAgeGroups[GROUP_AGE_20_TO_99].Add(actBD, itemID);
          }
          else // age is >= 100
          {
            _itemAgeGroups[GROUP_AGE_100_AND_ABOVE].Add(actBD, itemID);
          }
        }
      }
    }

    public int GetFirstNonEmptyAgeGroupIndex() // returns -1 if there are none...
    {
      return GetNextNonEmptyAgeGroupIndex(-1);
    }

    /// <summary>
    /// Starts at current + 1, clamped to 0 so that -1 begins at the first bucket. Returns -1 when
    /// no later bucket has items. Example: with buckets 2 and 7 non-empty, current 2 gives 7 and
    /// current 7 gives -1.
    /// </summary>
    public int GetNextNonEmptyAgeGroupIndex(int current)
    {
      int nextNonEmptyAgeGroupIndex = -1;
      for (int i = Math.Max(0, current + 1); i < GROUP_AGE_COUNT; i++)
      {
        if (_itemAgeGroups[i].Count > 0)
        {
          nextNonEmptyAgeGroupIndex = i;
          break;
        }
      }

      return nextNonEmptyAgeGroupIndex;
    }

    /// <summary>
    /// Indexes 0 to 5 are the single-year buckets, so the ranged buckets take 6 to 9.
    /// </summary>
    const int GROUP_AGE_6_TO_9 = 6;
    const int GROUP_AGE_10_TO_19 = 7;
    const int GROUP_AGE_20_TO_99 = 8;
    const int GROUP_AGE_100_AND_ABOVE = 9;
    const int GROUP_AGE_COUNT = 10; // 6 for 0-5, 6-9, 10-19, 20-99, 100 and above

    private readonly ItemAgeGroup[] _itemAgeGroups = new ItemAgeGroup[GROUP_AGE_COUNT];

    public ItemAgeGroup this[int index]
    {
      get { return _itemAgeGroups[index]; }
    }

    /// <summary>
    /// Always ten, the number of buckets, not the number of items; each bucket's Count gives its
    /// items.
    /// </summary>
    public int Count
    {
      get { return GROUP_AGE_COUNT; }
    }

    public class ItemAgeGroup
    {
      public ItemAgeGroup(int id)
      {
        ID = id;
      }

      /// <summary>
      /// An ID added twice is stored twice, and its breakdown is added twice.
      /// </summary>
      public void Add(ActivityBreakdown actBD, int id)
      {
        _groupActBD.Add(actBD);
        _itemIDs.Add(id);
      }

      public int Count
      {
        get { return _itemIDs.Count; }
      }

      public int GetFirstItemID(out bool success) // returns -1 if unsuccessful...
      {
        int itemID = -1;
        success = false;
        if (_itemIDs.Count > 0)
        {
          success = true;
          itemID = _itemIDs[0];
        }
        return itemID;
      }

      /// <summary>
      /// Finds the first position holding currentID, never checking the last entry, and returns the
      /// ID after it. A last, absent or lone ID gives -1 with success false. Example: IDs [3, 5, 9]
      /// with current 5 give 9, and current 9 gives -1.
      /// </summary>
      public int GetNextItemID(int currentID, out bool success) // returns -1 if unsuccessful...
      {
        int nextItemID = -1;
        success = false;

        if (_itemIDs.Count > 1)
        {
          for (int i = _itemIDs.Count - 1, other = 0; other < i; other++)
          {
            if (_itemIDs[other] == currentID)
            {
              nextItemID = _itemIDs[other + 1];
              success = true;
              break;
            }
          }
        }

        return nextItemID;
      }

      /// <summary>
      /// ID indexes DESCRIPTIONS directly, and its ten entries follow bucket order.
      /// </summary>
      public string Description
      {
        get { return DESCRIPTIONS[ID]; }
      }

      public double GetRCV()
      {
        ActBDCalcSumValues vals = new ActBDCalcSumValues();
        vals.vType = ValueType.RCV;
        vals.epType = ExtPriceType.Total;
        return _groupActBD.CalculateSum(vals);  
      }

      public double GetACV()
      {
        ActBDCalcSumValues vals = new ActBDCalcSumValues();
        vals.vType = ValueType.ACV;
        vals.epType = ExtPriceType.Total;
        return _groupActBD.CalculateSum(vals); 
      }

      public readonly int ID;

      private readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
      private readonly List<int> _itemIDs = new List<int>();

      private static readonly string[] DESCRIPTIONS = 
      {
        Jalterel.Core.ResourceStrings.Data.RS.LESS_THAN_1_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.FIRST_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.SECOND_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.THIRD_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.FOURTH_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.FIFTH_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.SIXTH_TO_NINTH_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.TENTH_TO_NINETEENTH_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.TWENTIETH_TO_NINETY_NINTH_YEAR
        , Jalterel.Core.ResourceStrings.Data.RS.HUNDRED_YRS_PLUS
      };
    }
  }

  /// <summary>
  /// Collects line items with their groupings, together with the note, image and sound items that directly follow them.
  /// </summary>
  public class ItemCollection
  {
    /// <summary>
    /// After the item, appends each following entry of the group's list while it is an image, note
    /// or sound, stopping at the first other type or a null entry. group must be non-null. If the
    /// item is not in the list, IndexOf gives -1, so scanning starts at the first entry.
    /// </summary>
    public void Add(IItemDoc item, IGroupingDoc group, ActivityBreakdown activityBreakdown)
    {
      if (item != null)
      {
        _groupActBD.Add(activityBreakdown);
        _itemGroupPairs.Add(Tuple.Create(item, group));

        // retrieve all consecutive note, image and sound items from group list
        int idx = group.Items.Items.IndexOf(item) + 1;
        foreach (IItemDoc lineItem in group.Items.Items.Skip(idx))
        {
          if (lineItem == null)
          {
            return;
          }

          if (!(lineItem.Type == ItemDocType.Image || lineItem.Type == ItemDocType.Note ||
                lineItem.Type == ItemDocType.Sound))
          {
            break;
          }

          // not worried about skipping miscellaneous because the user won't be able to add them after a line item and you have to click a line item
          // before you can use notes, images or sounds...
          _itemGroupPairs.Add(Tuple.Create(lineItem, group));
        }
      }
    }

    public bool GetFirstItem(out IItemDoc item, out IGroupingDoc group)
    {
      bool foundItem = false;
      item = null;
      group = null;
      if (_itemGroupPairs.Count > 0)
      {
        var firstPair = _itemGroupPairs[0];
        item = firstPair.Item1;
        group = firstPair.Item2;
        foundItem = true;
      }

      return foundItem;
    }

    /// <summary>
    /// Matches the first pair whose item ID equals currentItemID, skipping null pairs. Returns
    /// false when that pair is last or no pair matches.
    /// </summary>
    public bool GetNextItem(int currentItemID, out IItemDoc nextItem, out IGroupingDoc group)
    {
      bool result = false;
      nextItem = null;
      group = null;
      bool foundExpected = false;
      foreach (var pair in _itemGroupPairs)
      {
        if (pair == null)
        {
          continue;
        }
        
        if (foundExpected)
        {
          nextItem = pair.Item1;
          group = pair.Item2;
          result = true;
          break;
        }

        if (pair.Item1.ID == currentItemID)
        {
          foundExpected = true;
        }
      }

      return result;
    }

    private readonly ActivityBreakdown _groupActBD = new ActivityBreakdown();
    private readonly List<Tuple<IItemDoc, IGroupingDoc>> _itemGroupPairs = 
      new List<Tuple<IItemDoc, IGroupingDoc>>();
  }
}
