using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using Jalterel.Core.Project.ProjDoc;


namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// A dynamic collection class only for IItemDocs, as we need to sort components/trans items by their KnownCoverageID for some SXML outputs.
    /// Orig C++ code in DxElementPrelookupSxmlPieces.cpp
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class CoverageSublimitItemCollection
    {
        /// <summary>
        /// This holds the "cov-sub" keys sorted by coverage id and then by sublimit id, and gives
        /// the ordered view of the dictionary below.
        /// </summary>
        readonly List<string> _coverageSublimitIndexToIDMap=new List<string>();
        readonly Dictionary<string, ItemCollection> _coverageSublimitItemGroups=new Dictionary<string, ItemCollection>();

        /// <summary>
        /// Adds an item to the CoverageSublimitItemCollection using the item's coverageID and sublimitID.
        /// </summary>
        public void Add(IItemDoc item, IGroupingDoc group, int coverageID, int sublimitID, ActivityBreakdown activityBreakdown)
        {
            string covSubID = CreateCoverageSublimitKey(coverageID, sublimitID);

            // The key is built from two ints, so it is never empty, and this check never skips an
            // item.
            if (!string.IsNullOrEmpty(covSubID))
            {
                // If we don't already have this coverageID+sublimitID object
                if (!_coverageSublimitItemGroups.ContainsKey(covSubID))
                {
                    _coverageSublimitItemGroups[covSubID] = new ItemCollection();
                    // A key enters the order map only on its first Add, so later items for the
                    // same pair do not make duplicates.
                    InsertCoverageSublimitInOrder(coverageID, sublimitID, covSubID);
                }

                _coverageSublimitItemGroups[covSubID].Add(item, group, activityBreakdown);
            }

        }


        private void InsertCoverageSublimitInOrder(int coverageID, int sublimitID, string key)
        {
            var done = false;
            int i = 0;

            //Starting at the beginning, find the first point where this coverageID+sublimitID combo fits in between other things,
            //and add it there.  Note that if we're at the very end, we're just inserting it there.
            while (!done)
            {
                // Keys are compared by their parsed numbers, not as strings, so coverage 10 sorts
                // after coverage 9.
                if (i < _coverageSublimitIndexToIDMap.Count)
                {
                    //Figure out what we've got.
                    var insertCovID = ParseCoverageIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[i]);
                    if (coverageID < insertCovID)
                    {
                        //If our CoverageID is less than the current coverageID, we insert it there.
                        _coverageSublimitIndexToIDMap.Insert(i, key);
                        done = true;
                    }
                    else if (coverageID == insertCovID)
                    {
                        //If our CoverageID matches, we need to check for SublimitID.  If our SublimitID is less than the current one
                        //we insert it there.
                        var insertSubID = ParseSublimitIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[i]);
                        if (sublimitID < insertSubID)
                        {
                            _coverageSublimitIndexToIDMap.Insert(i, key);
                            done = true;
                        }
                        else if (sublimitID == insertSubID)
                        {
                            //This is very bad, we're trying to add the same thing to our map twice.
                            Debug.Assert(false, "Adding a duplicate key to the CoverageSublimit collection!");
                            done = true;
                        }
                        //Otherwise we just go to the next thing.
                    }
                    //Otherwise we just go to the next index...
                }
                else
                {
                    //When just appending at the end, we do the insert AS WELL as end the loop.
                    _coverageSublimitIndexToIDMap.Insert(i, key);
                    done = true;
                }

                ++i;
            }
        }

        private static string CreateCoverageSublimitKey(int coverageID, int sublimitID)
        {
            // A negative id puts an extra "-" into the key, and the parsers below then split at
            // the first "-" and misread it.
            return coverageID + "-" + sublimitID + "";
        }

        private static int ParseCoverageIDFromCoverageSublimitID(string covSubID)
        {
            int covID = -1;
            if (!string.IsNullOrEmpty(covSubID))
            {
                var pieces = covSubID.IndexOf('-');
                // With no '-' found, covID stays -1 because TryParse is never reached.
                if (pieces > -1 && !int.TryParse(covSubID.Substring(0, pieces), out covID))
                    covID = -1;
            }
            return covID;
        }


        private static int ParseSublimitIDFromCoverageSublimitID(string covSubID)
        {
            int subID = -1;
            if (!string.IsNullOrEmpty(covSubID))
            {
                var pieces = covSubID.IndexOf('-');
                var i = pieces + 1;
                if (pieces > -1 && i < covSubID.Length && !int.TryParse(covSubID.Substring(i), out subID))
                    subID = -1;
            }
            return subID;
        }

    }
}
