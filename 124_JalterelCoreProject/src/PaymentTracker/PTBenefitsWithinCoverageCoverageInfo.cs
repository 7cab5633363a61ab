/*
 * Holds one coverage's policy limit and its single and aggregate limits per subcoverage ID.
 * PTBenefitsWithinCoverage builds these from its coverage list and reads them when capping pending
 * payments. SublimitInfos is created on first read if it was never set.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTBenefitsWithinCoverageCoverageInfo
    {
        private int _id;
        private double _policyLimit;
        private Dictionary<int, PTBenefitsWithinCoverageSublimitInfo> _sublimitInfos;

        public int ID { get { return _id; } set { _id = value; } }
        public double PolicyLimit { get { return _policyLimit; } set { _policyLimit = value; } }

        public Dictionary<int, PTBenefitsWithinCoverageSublimitInfo> SublimitInfos
        {
            get
            {
                if (_sublimitInfos == null)
                    _sublimitInfos = new Dictionary<int, PTBenefitsWithinCoverageSublimitInfo>();
                return _sublimitInfos;
            }
            set { _sublimitInfos = value; }
        }
    }
}
