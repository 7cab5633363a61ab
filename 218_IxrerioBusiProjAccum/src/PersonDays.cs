using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Counts person-days per coverage in two ways: by the number of items with labor, or by
    /// distinct dates under each tag value.
    /// </summary>
    [ClassCertified( NoMonetaryCalculations=true )]
    public class PersonDays
    {
        /// <summary>
        /// Nested as coverage, then tag name, then tag value, then the distinct dates that value
        /// was seen on.
        /// </summary>
        private readonly SysSortedList<int/*covid*/, Dictionary<string/*tag name*/, Dictionary<object/*tag value*/, List<DateTime>>>> _tagInfoByCov;
        private readonly SysSortedList<int/*covid*/, int> _numLabItemsByCov;

        public PersonDays()
        {
            _tagInfoByCov = new SysSortedList<int, Dictionary<string, Dictionary<object, List<DateTime>>>>();
            _numLabItemsByCov = new SysSortedList<int, int>();
        }

        /// <summary>
        /// Only items with positive RCV labor for the coverage are counted or have their tags
        /// recorded.
        /// </summary>
        public void AddItem(ActivityBreakdown itemActBD, int covID, TagCollection itemTags)
        {
            var sumValues = new ActBDCalcSumValues
            {
                act = null,
                vType = ValueType.RCV,
                epType = ExtPriceType.Labor,
                CoveragesAndSublimits = new CoverageAndSublimitCollection( 1 )
            };
            sumValues.CoveragesAndSublimits.Add( covID, null );

            // consider multi-part.
            double labAmt = itemActBD.CalculateSum(sumValues);
            if (SysMath.CompareDoubles(labAmt, 0) > 0)
            {
                // 25.1.4 bugfix: if an item has zero labor, don't count it as a person day since its actual attributable cost
                //  is zero, and its labor is confusing. 
                int unitsOfWork;
                if (_numLabItemsByCov.TryGetValue(covID, out unitsOfWork))
                {
                    _numLabItemsByCov[covID] = unitsOfWork + 1;
                }
                else
                {
                    // don't save units based on tagged dates unless a tags section
                    // has actually been filled out.
                    _numLabItemsByCov.Add(covID, 1);
                }

                // get date tag from item
                XWDateTime val;
                // Items with no date tag are filed under a default XWDateTime, so all such items
                // share one date.
                if( !itemTags.GetDateTagValue( out val ) )
                    val = new XWDateTime();
                foreach (Tag tag in itemTags)
                {
                    // add cov-specific values
                    AddTag(val.DateTime, tag, covID);
                }
            }
        }

        /// <summary>
        /// Used in PD calc sheet templates - thus public
        /// </summary>
        public int GetPersonDaysByCov(string tagName, int covID)
        {
            // With no tag name, the result is the count of labor items for the coverage, not a
            // count of dates.
            if (string.IsNullOrEmpty(tagName))
            {
                // if the days tag is unspecified on the pd calc sheet then the number
                //  of personal days is calculated by counting the number of tv items.
                //  it's still an input because we don't know how many human work items
                //  an uber-item is worth, nor do we know everybody's schedule during that time.
                int unitsOfWork;
                if (!_numLabItemsByCov.TryGetValue(covID, out unitsOfWork))
                    return 0;
                return unitsOfWork;
            }

            Dictionary<string, Dictionary<object, List<DateTime>>> allThisCovTags;
            if (!_tagInfoByCov.TryGetValue(covID, out allThisCovTags))
                return 0;

            if (!allThisCovTags.TryGetValue(tagName, out Dictionary<object, List<DateTime>> tagStats))
                return 0;

            // The result is the number of distinct (tag value, date) pairs. For example, value A
            // on two dates plus value B on one date gives 3.
            int numTimePeriods = 0;
            foreach( List<DateTime> day in tagStats.Values )
                numTimePeriods += day.Count;
            return numTimePeriods;
        }



        private void AddTag(DateTime dateTagValue, Tag tag, int covID)
        {
            // data for the pd calc sheet
            string tagName = tag.Name;
            // Tags with no name are ignored.
            if( string.IsNullOrEmpty( tagName ) )
                return;
            object key = tag.GetValue();

            // Kludge to get around some caching issues with the xwDateTime type - convert to
            // a plain C# value as a key - the dual DateTime key thing appears just to record
            // the time when the tag was tweaked, a time portion we're not interested in here.
            XWDateTime xwDT = key as XWDateTime;
            // Date-valued tags are keyed by their plain DateTime so that equal dates match as
            // dictionary keys.
            if (xwDT != null )
                key = xwDT.DateTime;

            // Stats are covID.tag name.tag value.List of times tag was tweaked
            Dictionary<string, Dictionary<object, List<DateTime>>> allThisCovTags;
            if (!_tagInfoByCov.TryGetValue(covID, out allThisCovTags))
            {
                allThisCovTags = new Dictionary<string, Dictionary<object, List<DateTime>>>();
                _tagInfoByCov.Add(covID, allThisCovTags);
            }

            if (!allThisCovTags.TryGetValue(tagName, out Dictionary<object, List<DateTime>> tagStats))
            {
                // first occurrence of this tag.
                tagStats = new Dictionary<object, List<DateTime>>
                    {
                        {key, new List<DateTime> {dateTagValue}}
                    };
                allThisCovTags.Add(tagName, tagStats);

            }
            else
            {
                if (!tagStats.TryGetValue(key, out List<DateTime> days))
                {
                    // first occurrence of this tag value.
                    days = new List<DateTime> {dateTagValue};
                    tagStats.Add(key, days);

                }
                else if( !days.Contains(dateTagValue) )
                {
                    // each time period only counts once, even if multi-tagged multiple times in that day.
                    days.Add(dateTagValue);
                }
            }
        }

    }
}
