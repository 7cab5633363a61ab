/*
 * Runs an inspection over an estimate held in an EDPL and keeps the filtered outcome for a view.
 * The constructor builds the inspection manager once. InspectAsync replaces RequiredFields,
 * RequiredFieldsForProfile, Violations and Success, and the count and lookup members read those
 * results. Ignoring a violation writes the explanation both onto the Violation and into the
 * estimate's inspection audit, except for the GCOP rule, whose ignored state is a single
 * LastNoOPAction value on the estimate document. Until an inspection completes, the collections
 * are empty and Success is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RulesEngine.Interfaces;
using Shared.Interfaces;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using static Ixrerio.Busi.ProjMasterInspectDataNew;

namespace Shared.Models
{
    /// <summary>
    /// A model for the inspection view
    /// </summary>
    public class InspectionModel
    {
        public InspectionResults InspectionResults { get; private set; }

        public bool Success { get; private set; }

        private IInspectionManager InspectionManager { get; }

        /// <summary>
        /// Counts violations without a bypass note plus required fields whose input status is not
        /// OK. Ignored violations with a note drop out of this count.
        /// </summary>
        public int NumberOfItemsThatNeedAttention =>
            Violations.Where(v => string.IsNullOrEmpty(v.IgnoredExplanationForViolation)).Count()
            + RequiredFields.Where(@field => @field.InputStatus != Ixrerio.Busi.EstimateData.RequiredInputStatus.OK).Count();

        public IEnumerable<RequiredFieldStatus> RequiredFields { get; private set; } = new RequiredFieldStatus[0];

        public Dictionary<RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; private set; }
            = new Dictionary<RequiredInfoSections, List<string>>();

        public List<Violation> Violations { get; private set; } = new List<Violation>();

        public EDPL EDPL { get; }

        public InspectionModel(EDPL edpl, IPreferences preferences)
        {
            EDPL = edpl;
            InspectionManager = InspectionUtil.CreateInspectionManager(edpl, preferences);
        }

        /// <summary>
        /// Counts every required field and every kept violation, ignored or not, unlike
        /// NumberOfItemsThatNeedAttention.
        /// </summary>
        public int CurrentViolationAndRequiredCount => RequiredFields.Count() + Violations.Count;

        /// <summary>
        /// Any index outside the list, negative ones included, returns null instead of throwing.
        /// </summary>
        public Violation GetViolationAt(int index)
        {
            if (index < 0 || index >= Violations.Count)
            {
                return null;
            }

            return Violations[index];
        }

        public async Task InspectAsync(CancellationToken cancellationToken)
        {
            // Cleared first, so a run that is cancelled or throws leaves Success false while the
            // previous lists stay in place.
            Success = false;
            var results = await InspectionUtil.InspectAsync(InspectionManager, EDPL, cancellationToken);
            // Checked after the await, so a cancellation that arrives late still throws before any
            // result is stored.
            cancellationToken.ThrowIfCancellationRequested();
            RequiredFieldsForProfile = results.RequiredFieldsForProfile;
            // The NumberOfActiveAssignments field is never kept as a required field.
            RequiredFields = results.RequiredFields.Where(x => x.Field != RequiredField.NumberOfActiveAssignments).ToList();
            // A violation is dropped only if it is both ignorable and already ignored, so a
            // non-ignorable violation with a note stays. Warnings are also dropped, and so are
            // violations that carry a RequiredFieldStatus.
            Violations = results.Violations
                .Where(x => !IsViolationIgnoreable(x) || !IsViolationIgnored(x))
                .Where(x => !x.TreatAsWarning)
                .Where(x => x.RequiredFieldStatus == null)
                .ToList();
            // Success requires both an error-free run and a status other than Failed from
            // GetInspectionStatus(true).
            Success = results.InspectionCompletedWithoutError && results.GetInspectionStatus(true) != InspectionStatus.Failed;
        }
        
        /// <summary>
        /// For the GCOP rule, only the document's LastNoOPAction is set to Ignore; ignoreText is
        /// discarded and the violation itself is not changed.
        /// </summary>
        public void IgnoreViolation(Violation violation, string ignoreText)
        {
            if (IsGCOPRule(violation))
            {
                EDPL.ED.EstimateDoc.Prm.LastNoOPAction = Ixrerio.Data.ProjDoc.NoOPAction.Ignore;
                return;
            }
            // As the manager's SetAdvisoryBypassNote does, through the desktop's estimate document (not an IEstimateDoc).
            violation.IgnoredExplanationForViolation = ignoreText;
            EDPL.ED.InspectionAudit.InspectEstimate.SetExplanationInViolation(violation.GrpId, violation.RuleName, ignoreText);
        }

        /// <summary>
        /// Uses RS.IGNORE as the explanation text, passed through the same path as an explanation
        /// typed by the user.
        /// </summary>
        public void IgnoreViolationWithoutExplanation(Violation violation)
        {
            IgnoreViolation(violation, RS.IGNORE);
        }

        /// <summary>
        /// Mirrors IgnoreViolation: the GCOP rule is read from LastNoOPAction, and every other
        /// violation from its explanation text.
        /// </summary>
        public bool IsViolationIgnored(Violation violation)
        {
            if (IsGCOPRule(violation))
            {
                return EDPL.ED.EstimateDoc.Prm.LastNoOPAction.Equals(Ixrerio.Data.ProjDoc.NoOPAction.Ignore);
            }

            return !string.IsNullOrEmpty(violation.IgnoredExplanationForViolation);
        }

        public bool IsViolationIgnoreable(Violation violation)
        {
            return InspectionManager.IsViolationIgnorable(violation);
        }

        /// <summary>
        /// Only the rules matched by IsGCOPRule or IsAutoHipRoofWasteRule may be ignored without an
        /// explanation.
        /// </summary>
        public bool IsViolationIgnoreableWithoutExplanation(Violation violation)
        {
            return IsGCOPRule(violation) || IsAutoHipRoofWasteRule(violation);
        }

        private bool IsGCOPRule(Violation violation)
        {
            return violation.RuleName == InspectionUtil.Inspect_General_Contractor_OP;
        }

        private bool IsAutoHipRoofWasteRule(Violation violation)
        {
            return violation.RuleName == InspectionUtil.INSPECT_AUTO_HIP_ROOF_WASTE;
        }
    }
}
