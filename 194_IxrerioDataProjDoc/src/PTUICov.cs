/*
 * Holds coverages for a UI selection list: each group wraps a list of ID and name pairs with
 * Selected and CanSubmit flags, and renders the names as one comma-separated string or the IDs as
 * a CoverageIDList. GetSelectedCovIDs merges the ID lists of the selected groups, in group order.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public class PTUICov
    {
        public PTUICov (int covID, string covName)
        {
            CovID = covID;
            CovName = covName;
        }

        public int CovID { get; set; }
        public string CovName { get; set; }
    }

    public class PTUICovGroup
    {
        private List <PTUICov> _covs;

        public PTUICovGroup (List <PTUICov> covs, bool selected, bool canSubmit)
        {
            // Keeps the caller's list rather than a copy, so later changes to that list show up in
            // CovStr and CovIDList.
            _covs = covs;
            Selected = selected;
            CanSubmit = canSubmit;
        }

        public List <PTUICov> Covs { get { return _covs; } set { _covs = value; } }
        public string CovStr
        {
            get
            {
                // The separator goes only between names, e.g. names A, B and C give "A, B, C"; an
                // empty list gives an empty string.
                string s = String.Empty;
                foreach (PTUICov c in _covs)
                {
                    if (s.Length > 0)
                        s += ", ";
                    s += c.CovName;
                }
                return s;
            }
        }
        
        [NotNull] public CoverageIDList CovIDList
        {
            get
            {
                CoverageIDList idList = new CoverageIDList ();
                foreach (PTUICov c in _covs)
                    idList.Add (c.CovID);
                return idList;
            }
        }
        public bool Selected { get; set; }
        public bool CanSubmit { get; set; }

        [NotNull] public static CoverageIDList GetSelectedCovIDs ([CanBeNull] List <PTUICovGroup> covGroups)
        {
            CoverageIDList covIDs = new CoverageIDList ();
            // A null group list yields an empty CoverageIDList instead of throwing.
            if (covGroups != null)
            {
                foreach (PTUICovGroup c in covGroups)
                    if (c.Selected)
                        covIDs.AddRange (c.CovIDList);
            }
            return covIDs;
        }
    }
}
