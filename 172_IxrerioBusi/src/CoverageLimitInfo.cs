using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Holds the information for coverage limits, subllimits, and additional coverages.
    /// </summary>
    public class CoverageLimitInfo
    {
        private readonly EstData _estData;
        private readonly Dictionary<int, CovInfo> _covInfos;
        private readonly Dictionary<string, int> _warnedCovs;

        public CoverageLimitInfo(EstData estData)
        {
            _estData = estData;
            _covInfos = new Dictionary<int, CovInfo>();
            _warnedCovs = new Dictionary<string, int>();
            // Built with no projection amounts, so CovInfos lists limits with no ACV, RCV or
            // overage until the method is called again with amounts.
            SetCoverageLimitInfo(null);
        }

        /// <summary>
        /// Gets the value indicating whether there are coverages which are over their limit.
        /// </summary>
        /// <value>True if there's one or more; false otherwise.</value>
        public bool OverLimit { get; private set; }

        /// <summary>
        /// Gets the coverage information, including sublimits and additional coverages.
        /// </summary>
        /// <value>The coverage information.</value>
        public Dictionary<int, CovInfo> CovInfos
        {
            get { return _covInfos; }
        }

        /// <summary>
        /// Gets the value indicating whether to warn the appraiser about
        /// the coverage limits.
        /// </summary>
        /// <value><c>true</c> if a warning should appear; otherwise, <c>false</c>.</value>
        public bool ShouldWarn { get; private set; }

        /// <summary>
        /// Sets the coverage limit info.
        /// </summary>
        /// <param name="projAmts">The projection amounts.</param>
        public void SetCoverageLimitInfo([CanBeNull] ProjAmounts projAmts)
        {
            // Everything is recomputed from scratch on each call. _warnedCovs is never cleared,
            // though, so a coverage already warned about does not set ShouldWarn again on a later
            // call.
            CovInfos.Clear();
            OverLimit = false;
            ShouldWarn = false;

            bool ignoreLimits = _estData.IgnoreLimits;

            // Order the coverages by sort order.
            CoveragesDoc coveragesDoc = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            if (coveragesDoc.GetFirst(false, out covDoc) && covDoc != null)
            {
                do
                {
                    double policyLimit = _estData.GetPolicyLimitAmount(covDoc);
                    string sharedCovName = null;

                    // A coverage is listed only if it has its own positive limit, borrows a
                    // positive limit from a shared coverage, or limits are ignored. With
                    // ignoreLimits and no limit, policyLimit stays at the value the check left
                    // behind, which is 0.
                    if (policyLimit > 0 || CovSharesPolicyLimit(covDoc, out policyLimit, out sharedCovName) || ignoreLimits)
                    {
                        ProcessCoverage(covDoc, policyLimit, sharedCovName, projAmts);
                    }
                }
                while (coveragesDoc.GetNext(false, ref covDoc) && covDoc != null);
            }
        }

        /// <summary>
        /// Determines whether the coverage shares a policy limit and gets the policy limit if it does.
        /// </summary>
        /// <param name="cov">The coverage.</param>
        /// <param name="sharedPolicyLimit">The shared policy limit.</param>
        /// <param name="sharedCovName">Name of the shared coverage.</param>
        /// <returns>True if the cov shares a policy limit; otherwise, false.</returns>
        private bool CovSharesPolicyLimit(CoverageDoc cov, out double sharedPolicyLimit, out string sharedCovName)
        {
            CoverageDoc sharedCov;
            // Only one level of sharing is followed. If the referenced coverage's own limit is 0,
            // it is not followed further and sharing fails.
            if (cov.SharedLimitRefID > 0 && _estData.Get(cov.SharedLimitRefID, out sharedCov))
            {
                double policyLimit = _estData.GetPolicyLimitAmount(sharedCov);
                if (policyLimit > 0)
                {
                    sharedPolicyLimit = policyLimit;
                    sharedCovName = sharedCov.Name;
                    return true;
                }
            }
            sharedPolicyLimit = 0;
            sharedCovName = null;
            return false;
        }

        /// <summary>
        /// Processes the coverage and populates the Dictionary<int, CovInfo>, which is bound
        /// to the datagrid for the coverages.
        /// </summary>
        /// <param name="cov">The coverage.</param>
        /// <param name="policyLimit">The policy limit.</param>
        /// <param name="sharedCovName">Name of the shared coverage.</param>
        /// <param name="projAmts">The projection amounts.</param>
        private void ProcessCoverage(CoverageDoc cov, double policyLimit, string sharedCovName, ProjAmounts projAmts)
        {
            CovInfo covInfo = new CovInfo(cov.Name, policyLimit, 0) { SharedPolicyLimitCovName = sharedCovName };
            // Dictionary.Add throws if the same coverage ID is processed twice in one pass.
            CovInfos.Add(cov.ID, covInfo);

            LimitInfo li = null;
            if (projAmts != null)
            {
                projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(cov.ID, out li);
            }

            if (li != null)
            {
                covInfo.ACV = li.GetACVAmount(true);
                covInfo.RCV = li.GetRCAmount(true);

                // The flag passed in (RC overage) is true unless the coverage applies to ACV.
                // The same rule, taken from the parent coverage, is used for sublimits and
                // additional coverages below.
                double overage = li.GetOverageAmount(cov.GetApplyTo() != CovApplyTo.ACV, true, null);
                // IsZeroOrNegative is used so that small negative results count as no overage.
                // Only positive overages raise a warning and set Overage, which otherwise stays 0.
                if (!Jalterel.Core.Calculations.SysMath.IsZeroOrNegative(overage))
                {
                    // Warning keys are coverage IDs as text, while sublimit keys are
                    // "covID,sublimID" (for example "7,3"), so the two kinds of key can never
                    // clash.
                    AddWarning(cov.ID.ToString(), cov.ID);
                    OverLimit = true;
                    covInfo.Overage = overage;
                }
            }

            ProcessSublimits(cov, covInfo, li);
            ProcessAdditionalCoverages(cov, covInfo, projAmts);
        }

        /// <summary>
        /// Processes the sublimits and populates the SubLimits Dictionary in the covInfo.
        /// </summary>
        /// <param name="cov">The cov.</param>
        /// <param name="covInfo">The cov info.</param>
        /// <param name="li">The LimitInfo.</param>
        private void ProcessSublimits(CoverageDoc cov, CovInfo covInfo, LimitInfo li)
        {
            SubLimitDoc sublim;
            if (cov.SubLimits.GetFirst(out sublim))
            {
                do
                {
                    SingleAndAggLimitInfo sublimInfo;
                    // A sublimit appears in the grid only when the projection has an entry for it.
                    // With no projection amounts, no sublimits are listed, unlike additional
                    // coverages.
                    if (li != null && li.Sublimits.TryGetValue(sublim.ID, out sublimInfo))
                    {
                        SubLimitOrAddlCovInfo subInfo = new SubLimitOrAddlCovInfo(sublim.Feature, sublim.SingleAmount, sublim.AggregateAmount, 0);
                        covInfo.AddSubLimit(sublim.ID, subInfo);

                        if (sublimInfo != null)
                        {
                            subInfo.ACV = sublimInfo.ACV;
                            subInfo.RCV = sublimInfo.RCV;

                            double overage = sublimInfo.GetOverageAmount(cov.GetApplyTo() != CovApplyTo.ACV);
                            if (!Jalterel.Core.Calculations.SysMath.IsZeroOrNegative(overage))
                            {
                                // The sublimit key is made unique per coverage; a sublimit ID
                                // alone could repeat across coverages.
                                string key = string.Format("{0},{1}", cov.ID, sublim.ID);
                                AddWarning(key, sublim.ID);
                                subInfo.Overage = overage;
                                OverLimit = true;
                            }
                        }
                    }
                }
                while (cov.SubLimits.GetNext(ref sublim));
            }
        }

        /// <summary>
        /// Processes the additional coverages and populates the AdditionalCoverages Dictionary in the covInfo.
        /// </summary>
        /// <param name="cov">The cov.</param>
        /// <param name="covInfo">The cov info.</param>
        /// <param name="projAmts">The projection amounts.</param>
        private void ProcessAdditionalCoverages(CoverageDoc cov, CovInfo covInfo, ProjAmounts projAmts)
        {
            int covID = cov.ID;
            CoveragesDoc coveragesDoc = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc addlCov;
            if (coveragesDoc.GetFirstAdditionalCoverage(covID, out addlCov))
            {
                do
                {
                    int addlCovID = addlCov.ID;
                    // For additional coverages, the single-item limit goes in as SingleLimit and
                    // the policy limit amount as AggLimit.
                    SubLimitOrAddlCovInfo addlCovInfo = new SubLimitOrAddlCovInfo(
                        addlCov.Name,
                        addlCov.AdditionalCoverageSingleItemLimit,
                        _estData.GetPolicyLimitAmount(addlCov), 0);
                    covInfo.AddAdditionalCov(addlCovID, addlCovInfo);

                    LimitInfo li = null;
                    if (projAmts != null)
                    {
                        projAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(addlCovID, out li); 
                    }

                    if (li != null)
                    {
                        // false is passed here while the main coverage passes true to the same
                        // getters; this selects a different figure for additional coverages.
                        addlCovInfo.ACV = li.GetACVAmount(false);
                        addlCovInfo.RCV = li.GetRCAmount(false);

                        double overage = li.GetOverageAmount(cov.GetApplyTo() != CovApplyTo.ACV, false, null);
                        if (!Jalterel.Core.Calculations.SysMath.IsZeroOrNegative(overage))
                        {
                            // An additional coverage's ID is used as a plain warning key, the same
                            // form a main coverage uses.
                            AddWarning(addlCovID.ToString(), addlCovID);
                            OverLimit = true;
                            addlCovInfo.Overage = overage;
                        }
                    }
                }
                while (coveragesDoc.GetNextAdditionalCoverage(covID, ref addlCov));
            }
        }

        /// <summary>
        /// Adds a warning to the warned coverages dictionary.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="id">The ID.</param>
        private void AddWarning(string key, int id)
        {
            // Only the first warning per key counts; an empty or null key never warns.
            if (!string.IsNullOrEmpty(key) && !_warnedCovs.ContainsKey(key))
            {
                ShouldWarn = true;
                _warnedCovs.Add(key, id);
            }
        }
    }

    public class CovInfo
    {
        private string _name;
        private double _limit;
        private double _overage;
        private double _acv;
        private double _rcv;

        /// <summary>
        /// Initializes a new instance of the <see cref="CovInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="limit">The limit.</param>
        /// <param name="overage">The overage.</param>
        public CovInfo(string name, double limit, double overage)
        {
            _name = name;
            _limit = limit;
            _overage = overage;
            SubLimits = new Dictionary<int, SubLimitOrAddlCovInfo>();
            AdditionalCovs = new Dictionary<int, SubLimitOrAddlCovInfo>();
        }

        /// <summary>
        /// Gets or sets the name of the coverage.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Name of the coverage this coverage shares a policy limit with.  Can
        /// be null.
        /// </summary>
        /// <value>The name of the shared policy limit coverage.</value>
        [CanBeNull]
        public string SharedPolicyLimitCovName { get; set; }

        /// <summary>
        /// Gets or sets the limit.
        /// </summary>
        /// <value>The limit.</value>
        public double Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
        
        /// <summary>
        /// Gets or sets the overage.
        /// </summary>
        /// <value>The overage.</value>
        public double Overage
        {
            get { return _overage; }
            set { _overage = value; }
        }

        /// <summary>
        /// Gets or sets the ACV.
        /// </summary>
        /// <value>The ACV.</value>
        public double ACV
        {
            get { return _acv; }
            set { _acv = value; }
        }

        /// <summary>
        /// Gets or sets the RCV.
        /// </summary>
        /// <value>The RCV.</value>
        public double RCV
        {
            get { return _rcv; }
            set { _rcv = value; }
        }

        /// <summary>
        /// Adds the sub limit to the SubLimits dictionary.
        /// </summary>
        /// <param name="id">The sublimit ID.</param>
        /// <param name="sub">The sublimit.</param>
        public void AddSubLimit(int id, SubLimitOrAddlCovInfo sub)
        {
            // If an ID is added twice, the first entry is kept and later ones are dropped without
            // error.
            if (!SubLimits.ContainsKey(id))
            {
                SubLimits.Add(id, sub);
            }
        }

        /// <summary>
        /// Adds the additional coverage to the AdditionalCovs dictionary.
        /// </summary>
        /// <param name="id">The additional coverage ID.</param>
        /// <param name="addlCovInfo">The additional cov info.</param>
        public void AddAdditionalCov(int id, SubLimitOrAddlCovInfo addlCovInfo)
        {
            if (!AdditionalCovs.ContainsKey(id))
            {
                AdditionalCovs.Add(id, addlCovInfo);
            }
        }

        /// <summary>
        /// dictionary of sublimits associated with this coverage. The key is the sublimit ID.
        /// </summary>
        /// <value>The sub limits dictionary.</value>
        public Dictionary<int, SubLimitOrAddlCovInfo> SubLimits { get; private set; }

        /// <summary>
        /// dictionary of additional covs associated with this coverage. The key is the addle cov ID.
        /// </summary>
        /// <value>The additional covs dictionary.</value>
        public Dictionary<int, SubLimitOrAddlCovInfo> AdditionalCovs { get; private set; }
    }

    public class SubLimitOrAddlCovInfo
    {
        private string _name;
        private double _singleLimit;
        private double _aggLimit;
        private double _overage;
        private double _acv;
        private double _rcv;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubLimitOrAddlCovInfo"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="singleLimit">The single limit.</param>
        /// <param name="aggLimit">The agg limit.</param>
        /// <param name="overage">The overage.</param>
        public SubLimitOrAddlCovInfo(string name, double singleLimit, double aggLimit, double overage)
        {
            _name = name;
            _singleLimit = singleLimit;
            _aggLimit = aggLimit;
            _overage = overage;
        }

        /// <summary>
        /// Gets the name of the sublimit or additional coverage.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the single limit of the sublimit or additional coverage.
        /// </summary>
        /// <value>The single limit.</value>
        public double SingleLimit
        {
            get { return _singleLimit; }
            set { _singleLimit = value; }
        }
        
        /// <summary>
        /// Gets the aggregate limit of the sublimit or additional coverage.
        /// </summary>
        /// <value>The aggregate limit.</value>
        public double AggLimit
        {
            get { return _aggLimit; }
            set { _aggLimit = value; }
        }

        /// <summary>
        /// Gets the overage of the sublimit or additional coverage.
        /// </summary>
        /// <value>The overage.</value>
        public double Overage
        {
            get { return _overage; }
            set { _overage = value; }
        }

        /// <summary>
        /// Gets the ACV.
        /// </summary>
        /// <value>The ACV.</value>
        public double ACV
        {
            get { return _acv; }
            set { _acv = value; }
        }

        /// <summary>
        /// Gets the RCV.
        /// </summary>
        /// <value>The RCV.</value>
        public double RCV
        {
            get { return _rcv; }
            set { _rcv = value; }
        }
    }
}
