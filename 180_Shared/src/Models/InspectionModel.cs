/*
 * Holds the outcome of inspecting an estimate: required fields, violations, warnings, a success
 * flag and the inspection data. Inspect passes this model and its EDPL to InspectionUtil.Inspect,
 * then reads Success and the list counts, so their values are whatever that call leaves. An ignore
 * decision is stored in one of two places. The Inspect_General_Contractor_OP rule sets a
 * project-level action on the estimate document. Every other rule gets its explanation written to
 * both the violation and Inspection. IsViolationIgnored reads back from the same place.
 */
using System.Linq;
using Core.Data;
using Core.Sys;
using Shared.Res;
using Shared.Util;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using System.Collections.Generic;

namespace Shared.Models
{
    public class InspectionModel
    {
        public bool Success { get; set; }
        public ProjMasterInspectDataNew Inspection { get; set; }

        /// <summary>
        /// Counts violations with no ignore explanation plus required fields not yet Changed;
        /// warnings are not counted. With three violations, one of them explained, and two required
        /// fields, one of them Changed, the result is 2 + 1 = 3.
        /// </summary>
        public int NumberOfItemsThatNeedAttention
        {
            get
            {
                var ignorableItems = Violations.Where(v => string.IsNullOrEmpty(v.IgnoredExplanationForViolation)).Count();
                var unchangedNecessaryItems = RequiredFields.Where(field => field.InputStatus != RequiredFieldStatus.StatusType.Changed).Count();
                return ignorableItems + unchangedNecessaryItems;
            }
        }

        public EDPL EDPL { get; }
        #region Members
        public List<RequiredFieldStatus> RequiredFields { get; } = new List<RequiredFieldStatus>();
        public List<Violation> Violations { get; } = new List<Violation>();
        public List<Violation> Warnings { get; } = new List<Violation>();
        #endregion
        #region Constructors
        public InspectionModel(EDPL edpl)
        {
            EDPL = edpl;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Counts every required field and violation, ignored or not, unlike
        /// NumberOfItemsThatNeedAttention.
        /// </summary>
        public int CurrentViolationAndRequiredCount
        {
            get
            {
                return RequiredFields.Count + Violations.Count;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// An out-of-range index gives null instead of throwing.
        /// </summary>
        public Violation GetViolationAt(int index)
        {
            if (index < 0 || index >= Violations.Count)
            {
                return null;
            }

            return Violations[index];
        }

        /// <summary>
        /// Success and Inspection keep their values.
        /// </summary>
        public void Clear()
        {
            RequiredFields.Clear();
            Violations.Clear();
            Warnings.Clear();
        }

        public bool Inspect(out int count, List<Violation> additionalViolations = null)
        {
            InspectionUtil.Inspect(this, EDPL, null, additionalViolations);

            count = CurrentViolationAndRequiredCount;
            return Success;
        }

        public bool Inspect(List<Violation> additionalViolations = null)
        {
            int count;
            return Inspect(out count, additionalViolations);
        }

        #region Convenience methods (to check whether the inspection rule can be ignored and if so, set the correct explanation string)
        public void IgnoreViolation(Violation violation, string ignoreText)
        {
            if (IsGCOPRule(violation))
            {
                // For this rule ignoreText is not used, and the violation itself is left
                // unchanged.
                EDPL.ED.EstimateDoc.Prm.LastNoOPAction = Jalterel.Core.Project.NoOPAction.CompanyPolicy;
            }
            else
            {
                violation.IgnoredExplanationForViolation = ignoreText;
                // Needs Inspection to be set, since the explanation is also stored there by group
                // id and rule name.
                Inspection.SetExplanationInViolation(violation.GrpId, violation.RuleName, ignoreText);
            }
        }

        public void IgnoreViolationWithoutExplanation(Violation violation)
        {
            IgnoreViolation(violation, RS.IGNORE);
        }

        public bool IsViolationIgnored(Violation violation)
        {
            return IsGCOPRule(violation) ? EDPL.ED.EstimateDoc.Prm.LastNoOPAction == Jalterel.Core.Project.NoOPAction.CompanyPolicy : !string.IsNullOrEmpty(violation.IgnoredExplanationForViolation);
        }

        public bool IsViolationIgnoreable(Violation violation)
        {
            // Other rules count as ignorable when their Editable setting is false.
            return IsGCOPRule(violation) ? true : !Inspection.InspectionSettings.GetBoolValue(violation.RuleName, InspSettingsEnum.Editable);
        }

        public bool IsViolationIgnoreableWithoutExplanation(Violation violation)
        {
            return IsGCOPRule(violation) || IsAutoHipRoofWasteRule(violation);
        }

        private bool IsGCOPRule(Violation violation)
        {
            return violation.RuleName == "Inspect_General_Contractor_OP";
        }

        private bool IsAutoHipRoofWasteRule(Violation violation)
        {
            return violation.RuleName == "INSPECT_AUTO_HIP_ROOF_WASTE";
        }
        #endregion
        #endregion
    }
}
