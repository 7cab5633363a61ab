using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

// No caller; written against another version of FloodCoverageRow (ICoverageDoc, isStructural, a protected
// _isReadOnly, lambda OnChange), which this tree does not hold.
#if false
namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// An ICC coverage row. It is forced read-only when coverage 1 has a policy limit of zero or
    /// less.
    /// </summary>
    public class ICCCoverageRow : FloodCoverageRow
    {
        public ICCCoverageRow(ICoverageDoc coverageDoc, FloodCoverageDoc floodCoverageDoc, CombinedCoverageDoc combinedCoverageDoc, EstData estData, bool isInspectionMode, bool isReadOnly, bool isStructural, bool suppressChanges = false) 
            : base(coverageDoc, floodCoverageDoc, combinedCoverageDoc, estData, isInspectionMode, isReadOnly, isStructural, suppressChanges)

        {
            // GetByID(1) is dereferenced directly, so coverage 1 must exist. CompareDoubles with 0
            // treats a limit at or below zero as "none".
            if (ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetByID(1).PolicyLimit.CompareDoubles(0) <= 0)
            {
                PolicyLimitAmount = 0;
                IsReadyOnly = true;
            }

            if (isReadOnly)
            {
                IsReadyOnly = true;
            }

            // These are set explicitly because the IsReadyOnly setter only updates them when the
            // value actually changes.
            IsPolicyLimitEnabled = !IsReadyOnly;
            IsDeductibleEnabled = !IsReadyOnly;
            IsReserveEnabled = !IsReadyOnly;
        }

        /// <summary>
        /// Keeps the three edit-enabled flags the inverse of read-only on every change.
        /// </summary>
        public override bool IsReadyOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    OnChange(() => IsReadyOnly);
                    IsPolicyLimitEnabled = !_isReadOnly;
                    IsDeductibleEnabled = !_isReadOnly;
                    IsReserveEnabled = !_isReadOnly;
                }
            }
        }

        private bool _isPolicyLimitEnabled;
        public bool IsPolicyLimitEnabled
        {
            get { return _isPolicyLimitEnabled; }
            set
            {
                if (value != _isPolicyLimitEnabled)
                {
                    _isPolicyLimitEnabled = value;
                    OnChange(() => IsPolicyLimitEnabled);
                }
            }
        }


        private bool _isDeductibleEnabled;
        public bool IsDeductibleEnabled
        {
            get { return _isDeductibleEnabled; }
            set
            {
                if (value != _isDeductibleEnabled)
                {
                    _isDeductibleEnabled = value;
                    OnChange(() => IsDeductibleEnabled);
                }
            }
        }

        private bool _isReserveEnabled;
        public bool IsReserveEnabled
        {
            get { return _isReserveEnabled; }
            set
            {
                if (value != _isReserveEnabled)
                {
                    _isReserveEnabled = value;
                    OnChange(() => IsReserveEnabled);
                }
            }
        }

    }
}
#endif
