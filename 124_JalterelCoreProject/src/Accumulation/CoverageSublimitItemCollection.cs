using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Container for ItemCollection objects. Stores the reference to
    /// ItemCollection objects via a key containing a Coverage ID and a
    /// Sublimit ID (linked via -). The order in which the ItemCollection
    /// is ordered via an index built when inserting ItemCollection in to
    /// the container. The order goes from lowest coverageID to highest. If
    /// the coverageID is the same, its is ordered by its sublimit ID. The index
    /// can be accessed with any of the four methods marked with
    /// "coverageSublimitIndex" as a param.
    /// </summary>
    public class CoverageSublimitItemCollection
    {
        /// <summary>
        /// Also returned by the parsers when a key has no separator or a part is not a number.
        /// </summary>
        public const int INVALID_ID = -1;

        private const char COV_SUB_ID_SEPARATOR = '-';

        /// <summary>
        /// Keys kept sorted by coverage ID, then sublimit ID; this gives the order for the
        /// index-based members.
        /// </summary>
        private readonly List<string> _coverageSublimitIndexToIDMap = new List<string>();
        private readonly Dictionary<string, ItemCollection> _coverageSublimitItemGroups = new Dictionary<string, ItemCollection>();

        /// <summary>
        /// Returns ItemCollection using the index starting at 0
        /// </summary>
        /// <param name="coverageSublimitIndex">Index from zero up to, but not including, Count</param>
        public ItemCollection this[int coverageSublimitIndex]
        {
            get
            {
                ItemCollection itemCollection = null;

                // An index out of range returns null instead of throwing.
                if ((coverageSublimitIndex > -1) && (coverageSublimitIndex < _coverageSublimitIndexToIDMap.Count))
                {
                    //
                    // Get the key from our index
                    //
                    string coverageSublimitKey = _coverageSublimitIndexToIDMap[coverageSublimitIndex];

                    //
                    // Use the key to get an ItemCollection from
                    // our lookup.
                    //
                    if (!string.IsNullOrEmpty(coverageSublimitKey))
                    {
                        itemCollection = _coverageSublimitItemGroups[coverageSublimitKey];
                    }
                }

                return itemCollection;
            }
        }

        /// <summary>
        /// Returns the count of ItemCollections that are stored
        /// in the container
        /// </summary>
        public int Count => _coverageSublimitIndexToIDMap.Count;

        /// <summary>
        /// Adds an item to the ItemCollection which is referenced
        /// via the coverageID and sublimitID. If the ItemCollection is
        /// not in the container with a reference to coverageID and sublimitID,
        /// the ItemCollection will be created, the coverageID and sublimitID will
        /// be combined into key, and then inserted into the ItemCollection container.
        /// </summary>
        /// <param name="item">the item to be accumulated.</param>
        /// <param name="group">the group to be accumulated.</param>
        public void Add(IItemDoc item, IGroupingDoc group, int coverageID, int sublimitID, ActivityBreakdown activityBreakdown)
        {
            // The key is "coverage-sublimit", for example 3 and 12 give "3-12". The text is never
            // empty, so the check below always passes.
            string key = CreateCoverageSublimitKey(coverageID, sublimitID);

            //
            // Insures that we have an id to reference
            //
            if (!string.IsNullOrEmpty(key))
            {
                // The ordered list is touched only for a new key, so it holds each pair once and
                // stays the same length as the dictionary.
                if (!_coverageSublimitItemGroups.ContainsKey(key))
                {
                    _coverageSublimitItemGroups[key] = new ItemCollection();
                    InsertCoverageSublimitInOrder(coverageID, sublimitID, key);
                }

                _coverageSublimitItemGroups[key].Add(item, group, activityBreakdown);
            }
        }

        /// <summary>
        /// Inserts key into the _coverageSublimitIndexToIDMap container in an ordered fashion.
        /// </summary>
        private void InsertCoverageSublimitInOrder(int coverageID, int sublimitID, string key)
        {
            //
            // Find the spot where we should insert the coverageSublimit in the _coverageSublimitIndexToIDMap list
            // based on the last time we inserted the coverageSublimit in to the Map.
            //

            bool isInserted = false;

            // The loop always ends: either a slot is found or the index reaches the list end and
            // the key is appended.
            for (int index = 0; !isInserted; ++index)
            {
                if (index < _coverageSublimitIndexToIDMap.Count)
                {
                    // IDs are compared as parsed numbers, not as text, so "10-1" sorts after "9-5"
                    // even though it sorts before it as a string.
                    int listCoverageID = ParseCoverageIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[index]);

                    if (coverageID < listCoverageID)
                    {
                        //
                        // Insertion in middle or at first, but we have not
                        // seen this coverageID before
                        //
                        _coverageSublimitIndexToIDMap.Insert(index, key);
                        isInserted = true;
                    }
                    else if (coverageID == listCoverageID)
                    {
                        int listSublimitID = ParseSublimitIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[index]);

                        // Sublimits of one coverage are ordered among themselves, for example 3-1,
                        // 3-4, 3-12.
                        if (sublimitID < listSublimitID)
                        {
                            //
                            // Inserting in the middle, or at the beginning
                            // and this is a new sublimit for a seen coverage
                            //
                            _coverageSublimitIndexToIDMap.Insert(index, key);
                            isInserted = true;
                        }
                        else if (sublimitID == listSublimitID)
                        {
                            //
                            // Already have this coverageID - sublimitID
                            // key, so just move along
                            //
                            isInserted = true;
                        }

                        //
                        // Else continue on because sublimitID > listSublimitID
                        //
                    }

                    // else (IE: coverageID > listCoverageID) continue on
                }
                else
                {
                    //
                    // Add the key to the list, because we have no keys
                    // in this ordered list, OR we have read through the whole
                    // list and coverageID > any coverageID in the list
                    //
                    _coverageSublimitIndexToIDMap.Insert(index, key);
                    isInserted = true;
                }
            }
        }

        /// <summary>
        /// A negative ID puts a second '-' in the key, for example -1 and 2 give "-1-2"; the
        /// parsers split at the first '-', so such keys do not read back correctly.
        /// </summary>
        private static string CreateCoverageSublimitKey(int coverageID, int sublimitID) => $"{coverageID}{COV_SUB_ID_SEPARATOR}{sublimitID}";

        /// <summary>
        /// No range check; an out-of-range index throws from the list.
        /// </summary>
        public int ConvertCoverageSublimitIndexToCoverageID(int coverageSublimitIndex) => ParseCoverageIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[coverageSublimitIndex]);

        public int ConvertCoverageSublimitIndexToSublimitID(int coverageSublimitIndex) => ParseSublimitIDFromCoverageSublimitID(_coverageSublimitIndexToIDMap[coverageSublimitIndex]);

        private static int ParseCoverageIDFromCoverageSublimitID(string covSubID)
        {
            int coverageID = INVALID_ID;

            if (!string.IsNullOrEmpty(covSubID))
            {
                int idx = covSubID.IndexOf(COV_SUB_ID_SEPARATOR);
                if (idx > -1 && !int.TryParse(covSubID.Substring(0, idx), out coverageID))
                {
                    coverageID = INVALID_ID;
                }
            }

            return coverageID;
        }

        private static int ParseSublimitIDFromCoverageSublimitID(string covSubID)
        {
            int sublimitID = INVALID_ID;

            if (!string.IsNullOrEmpty(covSubID))
            {
                int idxSeparator = covSubID.IndexOf(COV_SUB_ID_SEPARATOR);
                int idxSublimit = idxSeparator + 1;

                // An empty sublimit part, as in "3-", leaves the result at INVALID_ID.
                if (idxSeparator > -1 && idxSublimit < covSubID.Length && !int.TryParse(covSubID.Substring(idxSublimit), out sublimitID))
                {
                    sublimitID = INVALID_ID;
                }
            }

            return sublimitID;
        }
    }
}
