using System.Threading;
using System.Threading.Tasks;
using RulesEngine.Interfaces;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;

namespace RulesEngine.Shared.Evaluation
{
    /// <summary>
    /// Internal contract behind the public manager: it produces InspectionResults and is later
    /// called back by those same results to score their status, so results and the inspector that
    /// made them stay paired.
    /// </summary>
    internal interface IInspector
    {
        /// <summary>
        /// Asynchornously inspects an estimate using a given <see cref="EDPL"/>.
        /// </summary>
        /// <param name="edpl">The EDPL to used when inspecting.</param>
        /// <param name="runMode">The run mode to run in.</param>
        /// <param name="cancellationToken">The cancellation token to use when cancelling the inspection.</param>
        /// <returns>An <see cref="InspectionResults"/> containing the inspection results.</returns>
        Task<InspectionResults> InspectEstimateAsync(EDPL edpl, InspectionRunMode runMode, CancellationToken? cancellationToken);

        /// <summary>
        /// Gets the <see cref="InspectionStatus"/> of the current <see cref="InspectionResults"/>.
        /// </summary>
        /// <param name="inspectionResults">The results to use when determining the inspection status.</param>
        /// <param name="ignoreBypassedViolations">Indicates if bypassed violations should be ingored when determing the inspection status.</param>
        /// <returns>The <see cref="InspectionStatus"/> of the current result.</returns>
        InspectionStatus GetInspectionStatus(InspectionResults inspectionResults, bool ignoreBypassedViolations);

        /// <summary>
        /// Sets a note on the violation bypassing it.
        /// </summary>
        /// <param name="estimateDoc">The estimate containing the violation to bypass.</param>
        /// <param name="violation">The violation to bypass.</param>
        /// <param name="explanation">The explanation of why the violation is being bypassed.</param>
        void SetAdvisoryBypassNote(IEstimateDoc estimateDoc, Ixrerio.Busi.Violation violation, string explanation);

        /// <summary>
        /// Returns whether the given violation is advisory and eligible to be bypassed
        /// </summary>
        /// <param name="violation">The violation in question</param>
        /// <returns>True, if violation has an inspection level of <see cref="InspectionLevel.Advisory"/> and <see cref="Violation.CantBypass"/> is <see langword="false"/></returns>
        bool IsViolationIgnorable(Violation violation);
    }
}
