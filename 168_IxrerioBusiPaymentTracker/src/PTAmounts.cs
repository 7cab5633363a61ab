/*
 * Builds one CovData per estimate coverage that has worksheet rows, keyed by coverage ID, and
 * records each ID it uses. The constructor fills that list at once and picks the coverage ID that
 * every WorksheetAmounts built later receives. AccumulateAll replaces the worksheet totals with a
 * fresh WorksheetAmounts, resets every CovData and accumulates. When asked, it then regenerates
 * each coverage's worksheet rows with the current category filter.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core.Interface.ITables;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Core.Sys;

namespace Ixrerio.Busi.PaymentTracker
{
	public class PTAmounts
	{
		[NotNull]
		private readonly PTInfo _ptInfo;
		private WorksheetAmounts _wsAmounts;
		private readonly bool _affd;
		[NotNull]
		private readonly SysSortedList<int, CovData> _covDataList;
		[NotNull]
		private readonly CoverageIDList _usedCovs;
		private List<string> _catFilter;
		/// <summary>
		/// -1 means no coverage has been chosen yet. SetupCoverages replaces it with the
		/// loss-of-use coverage ID, or else the first coverage's ID.
		/// </summary>
		private int _louCov = -1;

		public PTAmounts([NotNull] PTInfo ptInfo, bool affd)
		{
			_ptInfo = ptInfo;
			_affd = affd;
			_covDataList = new SysSortedList<int, CovData>();
			_usedCovs = new CoverageIDList();
			SetupCoverages();
		}

		/// <summary>
		/// Walks each coverage and then its additional coverages, in order. Because this runs in
		/// the constructor before CatFilter can be set, every CovData built here receives a null
		/// filter. A filter set later reaches them only through GenWSData.
		/// </summary>
		void SetupCoverages()
		{
			CovLossInfoDoc covInfo = _ptInfo.EstData.Adm.CoverageLossInfo;
			CoveragesDoc coverages = covInfo.Coverages;
			CoverageDoc cov;
			if (coverages.GetFirst(CovBaseType.LossOfUse, false, out cov))
			{
				_louCov = cov.ID;		// if there is no accum state, _louCov gets set in the loop below...
			}
			int pos = 0;
			CoverageDoc addlCov = null;
			if (coverages.GetFirst(false, out cov))
			{
				if (_louCov < 0)
					_louCov = cov.ID;		// _louCov isn't set if old estimate (not even "All Risk", which gets added by default for new ones...)
				do
				{
					if (cov != null)
					{
						AddCovData(covInfo, cov, cov.ID, ref pos, false);
						if (coverages.GetFirstAdditionalCoverage (cov.ID, out addlCov))
						{
							do
							{
								if (addlCov != null)
								{
									AddCovData(covInfo, addlCov, addlCov.ID, ref pos, false);
								}
							}
							while (coverages.GetNextAdditionalCoverage(cov.ID, ref addlCov));
						}
					}
				}
				while (coverages.GetNext(false, ref cov));
				// Forces in the first coverage whatever its data, so CovDataList is non-empty
				// whenever GetFirst finds a non-null coverage.
				if (pos == 0)	// if worksheet is empty, let's try other coverages 'til we find one with data
				{
					if (coverages.GetFirst(false, out cov))
					{
						if (cov != null)
							AddCovData(covInfo, cov, cov.ID, ref pos, true);
					}
				}
			}
		}

        /// <summary>
        /// Translates the coverage name for display and builds the coverage's CovData. The entry is
        /// kept only if it has worksheet rows or force is true, and a kept entry replaces any
        /// earlier one with the same ID. pos rises only for kept entries and is checked, so an
        /// overflow throws.
        /// </summary>
        private void AddCovData([NotNull] CovLossInfoDoc covInfo, [NotNull] CoverageDoc cov, int covID, ref int pos, bool force)
        {
            string newName = cov.Name;
            newName = _ptInfo.EstData.Translator.CoverageDescToDisplay(newName);
            CovData covData = new CovData(covInfo.Claim, covInfo.Policy, newName, _ptInfo, covID, _catFilter);
            if (!force && covData.WSData.Count == 0)
            {
                return;
            }
            _covDataList[cov.ID] = covData;
            _usedCovs.Add(cov.ID);
            pos = checked(pos + 1);
        }
		private void ResetAllValues()
		{
			// Replaces the previous WorksheetAmounts, so references obtained from WSAmounts before
			// this call keep the old totals.
			CreateNewWorksheetAmounts();
			foreach (var covData in _covDataList.Values)
			{
                covData.ResetWSAmounts();
            }
		}

		private void CreateNewWorksheetAmounts()
		{
			_wsAmounts = new WorksheetAmounts(_ptInfo.EstData, _ptInfo.PaymentTracker, _affd, _louCov, false, _ptInfo.IsBraveBex);
		}

        [NotNull]
        public CoverageIDList UsedCovs
		{
			get { return _usedCovs; }
		}

        [NotNull]
        public SysSortedList<int, CovData> CovDataList
		{
			get { return _covDataList; }
		}

        public List<string> CatFilter
        {
            get { return _catFilter; }
            set { _catFilter = value; }
        }

        [NotNull]
		public WorksheetAmounts WSAmounts
		{
			// The WorksheetAmounts is created lazily on the first read when AccumulateAll has not
			// yet built one.
			get
			{
				if (_wsAmounts == null)
				{
					CreateNewWorksheetAmounts();
				}
                Debug.Assert(_wsAmounts != null, "_wsAmounts != null");
                return _wsAmounts;
			}
		}

        public void AccumulateAll(bool genItems)
        {
            // Must run first, because it creates the WorksheetAmounts that Accumulate is then
            // called on.
            ResetAllValues();
            _wsAmounts.Accumulate();
            if (genItems)
            {
				foreach (int key in _covDataList.Keys)
				{
					GenWSData(key);
				}
            }
        }


		private void GenWSData(int covID)
		{
			// Keys taken from CovDataList always pass this check; it only matters for IDs that are
			// not in the list.
			if (_covDataList.ContainsKey(covID))
			{
				_covDataList[covID].GenWSData(_catFilter);
			}
		}
	}
}
