using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using RulesEngine.Shared.Evaluation;

namespace RulesEngine.Interfaces
{
    /// <summary>
    /// Indicates the Inspection results.
    /// </summary>
    public class InspectionResults : IEnumerable<Violation>
    {
        /// <summary>
        /// A list of Violations, which were the results of an Inspection.
        /// </summary>
        public virtual List<Violation> Violations { get; }

        /// <summary>
        /// Gets the <see cref="InspectionRunMode"/> this <see cref="InspectionResults"/> were run in.
        /// </summary>
        public virtual InspectionRunMode InspectionRunMode { get; }

        /// <summary>
        /// Indicates if the Inspection was able to run from start to finish without throwing an error.
        /// </summary>
        public bool InspectionCompletedWithoutError { get; }

        /// <summary>
        /// A <see cref="Dictionary{TKey,TValue}"/> of the <see cref="List{T}"/> of <see cref="string"/> of  required fields for the current profile.
        /// </summary>
        public virtual Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> RequiredFieldsForProfile { get; }

        /// <summary>
        /// A <see cref="List{T}"/> of the <see cref="RequiredFieldStatus"/> resulting from the Inspection.
        /// </summary>
        public List<RequiredFieldStatus> RequiredFields
        {
            // Rebuilt from Violations on every read, so each call returns a new list and changes
            // to it never reach the results; mutating Violations changes what the next read
            // returns.
            get
            {
                // Only violations carrying a RequiredFieldStatus count, so an inspection with no
                // required-field violations yields an empty list rather than null.
                return Violations.Where(x => x.RequiredFieldStatus != null)
                    .Select(x => x.RequiredFieldStatus)
                    .ToList();
            }
        }

        /// <summary>
        /// Kept so status scoring is done by the same inspector that produced these violations,
        /// applying its own rules for bypassed and advisory levels.
        /// </summary>
        internal IInspector OriginalInspector { get; }

        /// <summary>
        /// Internal so only inspectors build results; the violations list and required-fields
        /// dictionary are stored as given, so later changes to them by the caller show through
        /// here.
        /// </summary>
        internal InspectionResults(bool inspectionCompletedWithoutError, List<Violation> violations, InspectionRunMode inspectionRunMode, IInspector originalInspector, Dictionary<ProjMasterInspectDataNew.RequiredInfoSections, List<string>> requiredFieldsForProfile)
        {
            InspectionCompletedWithoutError = inspectionCompletedWithoutError;
            Violations = violations;
            InspectionRunMode = inspectionRunMode;
            OriginalInspector = originalInspector;
            RequiredFieldsForProfile = requiredFieldsForProfile;
        }

        /// <summary>
        /// Gets the <see cref="InspectionStatus"/> of this <see cref="InspectionResults"/>
        /// </summary>
        /// <param name="ignoreBypassedViolations">Indicates if results should only be valid if all violations that are encountered aren't bypassed.</param>
        /// <returns>An <see cref="InspectionStatus"/> scoring the status of the result.</returns>
        public virtual InspectionStatus GetInspectionStatus(bool ignoreBypassedViolations)
        {
            // Throws if the results were built with a null inspector; the scoring itself lives in
            // the inspector, not here.
            return OriginalInspector.GetInspectionStatus(this, ignoreBypassedViolations);
        }

        /// <summary>
        /// Retieves <see cref="Violations"/>' <see cref="IEnumerator"/>.
        /// </summary>
        /// <returns>The <see cref="Violations"/>' <see cref="IEnumerator"/></returns>
        public IEnumerator<Violation> GetEnumerator() => Violations.GetEnumerator();

        /// <summary>
        /// Non-generic form required by IEnumerable; it enumerates the same list, so changing
        /// Violations during enumeration throws.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => Violations.GetEnumerator();
    }
}
