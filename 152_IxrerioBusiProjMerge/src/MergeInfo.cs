/*
 * Holds the options for one merge run: the source estimate, the estimates to merge in with their
 * loaded data, whether to merge into the source or into a new named estimate, a category filter
 * and two calculation flags. Callers fill it in through its properties and read it back while
 * merging. The list getters create an empty list when the field is null, so they never hand back
 * null.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjMerge
{
    public class MergeInfo
    {
        /// <summary>
        /// Starts as an instance with empty names and code, so comparisons and ToString work before
        /// a source is chosen.
        /// </summary>
        private EstNameProfName _sourceEstimate = new EstNameProfName();
        private List<EstNameProfName> _mergeEstimates;
        [CanBeNull]
        private List<EstData> _estimates;
        [CanBeNull]
        public EstData SourceProject { get; set; }
        private EstData _fullEstimate;
        /// <summary>
        /// MergeToSource defaults to true and MergeToNew to false, but this class does not keep the
        /// two flags exclusive.
        /// </summary>
        private bool _mergeToSource = true;
        private bool _mergeToNew;
        private string _newEstimateName = "";
        /// <summary>
        /// AllCats defaults to true, and CatsToMerge is kept as a separate list.
        /// </summary>
        private bool _allCats = true;
        private List<string> _catsToMerge;
        private bool _calcBSCOnMerged = true;
        private bool _calcBSCOnSub;

        public MergeInfo()
        {
            // This default is set here, while the other flags get theirs from field initializers.
            OpenEstWhenFinished = true;
        }
        
        public EstNameProfName SourceEstimate
        {
            get { return _sourceEstimate; }
            set { _sourceEstimate = value; }
        }
        
        public List<EstNameProfName> MergeEstimates
        {
            get
            {
                if (_mergeEstimates == null)
                {
                    // Created with capacity 1. Setting the property to null makes the next get
                    // build a fresh empty list.
                    _mergeEstimates = new List<EstNameProfName>(1);
                }

                return _mergeEstimates;
            }
            set { _mergeEstimates = value; }
        }

        [NotNull]
        public List<EstData> Estimates
        {
            // The same lazy creation, done through a null-coalescing assignment.
            get { return _estimates ?? (_estimates = new List<EstData>()); }
            set { _estimates = value; }
        }

        public EstData FullEstimate
        {
            get { return _fullEstimate; }
            set { _fullEstimate = value; }
        }

        public bool MergeToSource
        {
            get { return _mergeToSource; }
            set { _mergeToSource = value; }
        }

        public bool MergeToNew
        {
            get { return _mergeToNew; }
            set { _mergeToNew = value; }
        }

        public bool MergeFema { get; set; }

        public bool OpenEstWhenFinished { get; set; }

        public String NewEstimateName
        {
            get { return _newEstimateName; }
            set { _newEstimateName = value; }
        }

        public bool AllCats
        {
            get { return _allCats; }
            set { _allCats = value; }
        }

        public List<String> CatsToMerge
        {
            get
            {
                if (_catsToMerge == null)
                {
                    _catsToMerge = new List<string>(1);
                }
                return _catsToMerge;
            }
            set { _catsToMerge = value; }
        }

        public bool CalcBSCOnMerged
        {
            get { return _calcBSCOnMerged; }
            set { _calcBSCOnMerged = value; }
        }

        public bool CalcBSCOnSub
        {
            get { return _calcBSCOnSub; }
            set { _calcBSCOnSub = value; }
        }

    }
}
