/*
 * Counts labor items and tag-date combinations per coverage so that person days can be read per
 * tag. AddItem ignores items whose labor RCV for the coverage is not positive. For each counted
 * item it increments the coverage's labor item count and files the item's date under every named
 * tag's name and value. A repeated date for the same name and value is stored once.
 * GetPersonDaysByCov returns the labor item count when no tag name is given. Otherwise it returns
 * the number of distinct dates summed over all values of that tag.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;

namespace Jalterel.Core.Project.Accumulation
{
    public class PersonDays
    {
        /// <summary>
        /// Nesting is coverage ID, then tag name, then tag value, then the distinct dates seen for
        /// that value.
        /// </summary>
        private readonly SysSortedList<int, Dictionary<string, Dictionary<object, List<DateTime>>>> _tagInfoByCov;
        /// <summary>
        /// Number of items with positive labor per coverage, returned when no tag name is asked
        /// for.
        /// </summary>
        private readonly SysSortedList<int, int> _numLabItemsByCov;


        public PersonDays()
        {
            _tagInfoByCov =
                new SysSortedList<int, Dictionary<string, Dictionary<object, List<DateTime>>>>();
            _numLabItemsByCov = new SysSortedList<int, int>();
        }

        public void AddItem(ActivityBreakdown itemActBD, int covID, Jalterel.Core.Collections.IReadOnlyList<Tag> itemTags)
        {
            ActBDCalcSumValues calcVal = new ActBDCalcSumValues
            {
                act = null,
                vType = ValueType.RCV,
                epType = ExtPriceType.Labor,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { covID, null } }
            };
            // CompareDoubles greater than zero means zero or negative labor items add neither a
            // count nor any tag dates.
            if (SysMath.CompareDoubles(itemActBD.CalculateSum(calcVal), 0) > 0)
            {
                int count;
                if (_numLabItemsByCov.TryGetValue(covID, out count))
                {
                    // The compound assignment increments the local and stores the result in one
                    // step.
                    _numLabItemsByCov[covID] = count += 1;
                }
                else
                {
                    _numLabItemsByCov.Add(covID, 1);
                }

                DateTime dateVal;
                // Items without a date tag all use the default DateTime, so undated items sharing
                // a tag value collapse into one date. For example, two undated items tagged Crew =
                // A count as one person day.
                if (!itemTags.GetDateTagValue(out dateVal))
                {
                    dateVal = new DateTime();
                }
                foreach (Tag itemTag in itemTags)
                {
                    AddTag(dateVal, itemTag, covID);
                }
            }
        }

        public int GetPersonDaysByCov(string tagName, int covID)
        {
            Dictionary<string, Dictionary<object, List<DateTime>>> tagInfo;
            Dictionary<object, List<DateTime>> tagValueDatesInfo;

            if (String.IsNullOrEmpty(tagName))
            {
                int labItems;
                return !_numLabItemsByCov.TryGetValue(covID, out labItems) ? 0 : labItems;
            }
            if (!_tagInfoByCov.TryGetValue(covID, out tagInfo))
            {
                return 0;
            }
            if (!tagInfo.TryGetValue(tagName, out tagValueDatesInfo))
            {
                return 0;
            }
            int count = 0;
            // Example: tag Crew has value A with dates {d1, d2} and value B with {d1}, which gives
            // 2 + 1 = 3.
            foreach (List<DateTime> temp in tagValueDatesInfo.Values)
            {
                count += temp.Count;
            }
            return count;
        }

        private void AddTag(DateTime dateTagValue, Tag tag, int covID)
        {
            string tagName = tag.Name;
            // Tags with a null or empty name are not recorded.
            if (!String.IsNullOrEmpty(tagName))
            {
                object tagValue = tag.GetValue();

                Dictionary<string, Dictionary<object, List<DateTime>>> tagInfoByName;
                if (!_tagInfoByCov.TryGetValue(covID, out tagInfoByName))
                {
                    tagInfoByName = new Dictionary<string, Dictionary<object, List<DateTime>>>();
                    _tagInfoByCov.Add(covID, tagInfoByName);
                }

                Dictionary<object, List<DateTime>> tagInfoByValue;
                // The first sighting of a name creates both inner maps holding this one date, then
                // returns.
                if (!tagInfoByName.TryGetValue(tagName, out tagInfoByValue))
                {
                    List<DateTime> list = new List<DateTime> { dateTagValue };
                    tagInfoByValue = new Dictionary<object, List<DateTime>> { { tagValue, list } };
                    tagInfoByName.Add(tagName, tagInfoByValue);
                    return;
                }

                List<DateTime> datesOfTagValue;
                if (!tagInfoByValue.TryGetValue(tagValue, out datesOfTagValue))
                {
                    List<DateTime> list = new List<DateTime> { dateTagValue };
                    tagInfoByValue.Add(tagValue, list);
                    return;
                }
                // The duplicate check keeps each list a set of distinct dates, which is what makes
                // the count person days rather than items.
                if (!datesOfTagValue.Contains(dateTagValue))
                {
                    datesOfTagValue.Add(dateTagValue);
                }
            }
        }
    }
}
