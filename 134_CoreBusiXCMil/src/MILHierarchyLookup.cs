/*
 * Keeps one CultureHierarchyControl per culture name and answers hierarchy queries against the
 * index for the given culture. Initialize must run for a culture before its lookups return
 * anything; until then every lookup yields null or an empty list. The cat/sel lookup combines the
 * code index with ID lookups to walk two parent levels up. Download flags are tracked separately,
 * also by culture name, for callers that coordinate loading the records.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Data;
using Core.Sys;

#endregion

namespace Core.Busi.XCMil
{
    /// <summary>
    /// MIL Hierarchy - Used to group a list of Items based of the Hierarchy to a Department/Category/Group selection
    /// </summary>
    public class MILHierarchyLookup
    {
        private readonly Dictionary<string, CultureHierarchyControl> _cultureHierarchys = new Dictionary<string, CultureHierarchyControl>();
        private readonly Dictionary<string, bool> _cultureDownloadInProgress = new Dictionary<string, bool>();

        //Required incase culture or office changes.
        private string _prevCultureName = "";

        public bool IsCultureInitialized(CultureInfo culture)
        {
            return _cultureHierarchys.ContainsKey(culture.Name);
        }

        public bool GetDownloadInProgress(CultureInfo culture)
        {
            return _cultureDownloadInProgress.ContainsKey(culture.Name);
        }

        /// <summary>
        /// The flag is the presence of the culture name in the dictionary; passing false removes
        /// the entry rather than storing false.
        /// </summary>
        public void SetDownloadInProgress(CultureInfo culture, bool value)
        {
            if (value)
            {
                _cultureDownloadInProgress[culture.Name] = true; //Add culture, in case it doesn't exist
            }
            else
            {
                if (_cultureDownloadInProgress.ContainsKey(culture.Name))
                {
                    _cultureDownloadInProgress.Remove(culture.Name);
                }
            }

        }

        /// <summary>
        /// Builds the index only the first time a culture is seen. Later calls for that culture
        /// ignore recs, so new records only take effect for a culture not yet initialized.
        /// </summary>
        public void Initialize([NotNull]MILHierarchyRecs recs, CultureInfo culture)
        {
            if (culture.Name != _prevCultureName)
            {
                _prevCultureName = culture.Name;
            }

            if (!IsCultureInitialized(culture))
            {
                var newHierarchy = new CultureHierarchyControl();
                foreach (MILHierarchyRec rec in recs)
                {
                    // Dictionary.Add throws if two records share a HierarchyID, and the culture
                    // then stays uninitialized because the control is stored only after the loop.
                    newHierarchy.ByID.Add(rec.HierarchyID, rec);
                    newHierarchy.AddToParentList(rec);
                    // Records with an empty Cat can only be reached by ID or by parent.
                    if (!String.IsNullOrEmpty(rec.Cat))
                    {
                        newHierarchy.AddToCodeList(rec);
                    }
                }
                _cultureHierarchys.Add(culture.Name, newHierarchy);
            }
        }

        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByID(decimal id, CultureInfo culture)
        {
            MILHierarchyRec rec;
            if (IsCultureInitialized(culture) && _cultureHierarchys[culture.Name].ByID.TryGetValue(id, out rec))
            {
                return rec;
            }
            return null;
        }

        [NotNull]
        public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID, CultureInfo culture)
        {
            List<MILHierarchyRec> recs;
            if (IsCultureInitialized(culture) && _cultureHierarchys[culture.Name].ByParent.TryGetValue(parentID, out recs))
            {
                // The stored list itself is returned, so any change a caller makes to it alters
                // the index.
                return recs;
            }
            return new List<MILHierarchyRec>();
        }

        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByCatSel([CanBeNull] string category, [CanBeNull] string selector, CultureInfo culture)
        {
            if (String.IsNullOrEmpty(category))
            {
                return null;
            }

            //Only Select option and make sure something with cat and sel is found
            if (String.IsNullOrEmpty(selector) || GetItemHierarchyByCode(selector, culture).Count == 0)
            {
                var catRecords = GetItemHierarchyByCode(category, culture);
                // Among the records whose Cat equals the category, the first with Type
                // "DEPARTMENT" wins; if there is none, the result is null.
                return GetItemHierarchyOfType(catRecords, "DEPARTMENT");
            } 
            var selRecords = GetItemHierarchyByCode(selector, culture);
            // Example: for category "C1" and selector "S1", a record with Cat "S1" whose parent's
            // parent has Cat "C1" is returned; if no such record exists, the result is null.
            return GetItemHierarchyWithGParent(selRecords, category, culture);
        }

        [NotNull]
        private List<MILHierarchyRec> GetItemHierarchyByCode([NotNull] string code, CultureInfo culture)
        {
            List<MILHierarchyRec> recs;
            if (IsCultureInitialized(culture) && _cultureHierarchys[culture.Name].ByCode.TryGetValue(code, out recs))
            {
                return recs;
            } 
            return new List<MILHierarchyRec>();
        }

        [CanBeNull]
        MILHierarchyRec GetItemHierarchyWithGParent([NotNull]List<MILHierarchyRec> recs, [NotNull] String gparent, CultureInfo culture)
        {
            foreach (var  parentRec in recs)
            {
                var rec = GetItemHierarchyByID(parentRec.ParentID, culture);
                if (rec != null)
                {
                    var rec1 = GetItemHierarchyByID(rec.ParentID, culture);
                    if (rec1 != null && rec1.Cat == gparent)
                    {
                        return parentRec;
                    }
                }
            }
            return null;
        }

        [CanBeNull]
        MILHierarchyRec GetItemHierarchyOfType([NotNull]List<MILHierarchyRec> recs, [NotNull] String type)
        {
            foreach (var  parentRec in recs)
            {
                if (parentRec.Type == type)
                {
                    return parentRec;
                }
            }
            return null;
        }
    }
}
