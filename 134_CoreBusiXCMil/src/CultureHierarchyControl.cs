/*
 * Indexes a flat set of hierarchy records three ways so lookups need no scan: by their own ID,
 * grouped by parent ID, and grouped by Cat code. Callers fill ByID directly and use the two Add
 * methods for the grouped indexes.
 */
#region

using System.Collections.Generic;
using Core.Data;

#endregion

namespace Core.Busi.XCMil
{
#region Culture Hiearchy Control
    /// <summary>
    /// Contains MIL Item library Hierarchy.csv in Dictionaries for faster searching
    /// </summary>
    internal class CultureHierarchyControl
    {
        //Dictionary for better Hierarchy lookup
        public readonly Dictionary<decimal, MILHierarchyRec> ByID = new Dictionary<decimal, MILHierarchyRec>();
        public readonly Dictionary<decimal, List<MILHierarchyRec>> ByParent = new Dictionary<decimal, List<MILHierarchyRec>>();
        public readonly Dictionary<string, List<MILHierarchyRec>> ByCode = new Dictionary<string, List<MILHierarchyRec>>();

        public void AddToParentList(MILHierarchyRec value)
        {
            AddToListDictionary(ByParent, value.ParentID, value);
        }

        public void AddToCodeList(MILHierarchyRec value)
        {
            AddToListDictionary(ByCode, value.Cat, value);
        }

        /// <summary>
        /// Creates the list the first time a key is seen, then appends. Each list therefore keeps
        /// records in the order they were added, and the later first-match searches depend on that
        /// order.
        /// </summary>
        private void AddToListDictionary<T>(Dictionary<T, List<MILHierarchyRec>> dict, T key, MILHierarchyRec value)
        {
            List<MILHierarchyRec> recs;
            if (!dict.TryGetValue(key, out recs))
            {
                recs = new List<MILHierarchyRec>();
                dict[key] = recs;
            }
            recs.Add(value);
        }
    }
#endregion
}
