/*
 * Builds one CovData for each coverage, and each additional coverage, that has worksheet rows,
 * keyed by coverage ID, and picks the coverage passed to WorksheetAmounts as _louCov. The
 * WorksheetAmounts instance is created lazily. AccumulateAll replaces it, clears each CovData's
 * cached reference, accumulates the new instance and can regenerate every coverage's rows.
 * Coverages are chosen once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTAmounts
    {
        private readonly PTInfo _ptInfo;
        private WorksheetAmounts _wsAmounts;
        private readonly bool _affd;
        private readonly SysSortedList<int, CovData> _covDataList;
        private readonly CoverageIDList _usedCovs;
        /// <summary>
        /// Static, so AccumulateAll calls are serialized across all PTAmounts instances, not just
        /// within one.
        /// </summary>
        private static readonly object AccumulateLockObject = new object();
        /// <summary>
        /// This is still null while the constructor runs SetupCoverages, so the initial CovData
        /// objects are built with no category filter.
        /// </summary>
        private List<string> _catFilter;

        /// <summary>
        /// Stays -1 until a coverage is added; it is then the first added coverage. After setup,
        /// the first structural coverage with rows replaces it.
        /// </summary>
        internal int LOUCov { get { return _louCov; } }
        private int _louCov = -1;

        public PTAmounts(PTInfo ptInfo, bool affd)
        {
            _ptInfo = ptInfo;
            _affd = affd;
            _covDataList = new SysSortedList<int, CovData>();
            _usedCovs = new CoverageIDList();
            SetupCoverages();
        }

        /// <summary>
        /// Walks every non-null coverage and its additional coverages, adding only those with at
        /// least one worksheet row. If none qualify, the first coverage in the list is added
        /// anyway, so a non-empty list always yields a CovData.
        /// </summary>
        private void SetupCoverages()
        {
            var adm = _ptInfo.EstData.Estimate.Adm;
            var lossInfo = adm.CoverageLossInfo;
            var cov = lossInfo.Coverages;
            int covPos = 0;
            int firstStructuralCovID = -1;

            var covList = cov.GetList(false);

            foreach (var covDoc in covList)
            {
                if (covDoc != null)
                {
                    int covID = covDoc.ID;
                    AddCovData(lossInfo, covDoc, covDoc.ID, ref covPos, ref firstStructuralCovID, false);
                    var additionalCovList = cov.GetListOfAdditionalCoverages(true, covID);
                    foreach (var addnCovDoc in additionalCovList)
                    {
                        AddCovData(lossInfo, addnCovDoc, addnCovDoc.ID, ref covPos, ref firstStructuralCovID, false);
                    }
                }
            }
            // A structural coverage with rows takes precedence over the first added coverage.
            if (firstStructuralCovID >= 0)
            {
                _louCov = firstStructuralCovID;
            }
            if (covPos == 0)
            {
                ICoverageDoc firstCovDoc;
                if ((firstCovDoc = covList.FirstOrDefault()) != null)
                {
                    AddCovData(lossInfo, firstCovDoc, firstCovDoc.ID, ref covPos, ref firstStructuralCovID, true);
                }
            }
        }

        /// <summary>
        /// Builds the CovData first and, unless force is set, drops a coverage with no rows before
        /// touching any state. pos counts the coverages actually added.
        /// </summary>
        private void AddCovData(ICovLossInfoDoc covInfo, ICoverageDoc cov, int covID, ref int pos, ref int firstStructuralCovWithItems, bool force)
        {
            var covName = cov.Name;
            covName = _ptInfo.EstData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(covName);
            var covData = new CovData(covInfo.Claim, covInfo.Policy, covName, _ptInfo, covID, _catFilter);
            if (!force && covData.WSData.Count == 0)
                return;
            if (cov.Type == CovBaseType.Structural && firstStructuralCovWithItems < 0)
            {
                firstStructuralCovWithItems = cov.ID;
            }
            if (_louCov < 0)
            {
                _louCov = cov.ID;
            }
            _covDataList[cov.ID] = covData;
            _usedCovs.Add(cov.ID);
            ++pos;
        }

        /// <summary>
        /// Both steps are needed: the new WorksheetAmounts replaces the old one, and clearing each
        /// CovData's cache stops it from reading the earlier instance.
        /// </summary>
        private void ResetAllValues()
        {
            CreateNewWorksheetAmounts();

            foreach (var covData in _covDataList.Values)
            {
                covData.ResetWSAmounts();
            }
        }

        private void CreateNewWorksheetAmounts()
        {
            _wsAmounts = new WorksheetAmounts(_ptInfo.EstData, _ptInfo.PaymentTracker, _affd, _louCov, false, _ptInfo.IsBraveBex, _ptInfo.IsSolveLio);
        }

        public CoverageIDList UsedCovs => _usedCovs;

        public SysSortedList<int, CovData> CovDataList => _covDataList;

        public List<string> CatFilter
        {
            get { return _catFilter; }
            set { _catFilter = value; }
        }

        /// <summary>
        /// Created on first read if AccumulateAll has not already created it.
        /// </summary>
        public WorksheetAmounts WSAmounts
        {
            get
            {
                if (_wsAmounts == null)
                {
                    CreateNewWorksheetAmounts();
                }
                return _wsAmounts;
            }
        }

        /// <summary>
        /// Under the static lock, this builds a fresh WorksheetAmounts, accumulates it, and, when
        /// genItems is true, regenerates every coverage's rows with the current CatFilter. The
        /// reset must come first, because Accumulate is called on the _wsAmounts field directly and
        /// ResetAllValues is what makes it non-null.
        /// </summary>
        public void AccumulateAll(bool genItems)
        {
            lock (AccumulateLockObject)
            {
                ResetAllValues();

                _wsAmounts.Accumulate();

                // if we need to generate items as well, do so now
                if (genItems)
                {
                    foreach (var covID in _covDataList.Keys)
                        GenWSData(covID);
                }
            }
        }

        /// <summary>
        /// IDs without a CovData are ignored.
        /// </summary>
        private void GenWSData(int covID)
        {
            if (_covDataList.ContainsKey(covID))
                _covDataList[covID].GenWSData(_catFilter);
        }
    }
}
