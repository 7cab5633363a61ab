using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;

namespace RulesEngine.Interfaces
{
    /// <summary>
    /// <para>An interface that defines the methods needed to carry out an inspection on an estimate.</para>
    /// </summary>
    public interface IInspectionManager
    {
        /// <summary>
        /// Runs a custom inspection check on an estimate 
        /// </summary>
        /// <param name="edpl">The EDPL used during inspection</param>
        /// <param name="inspectionRunMode">The run mode used during inspection</param>
        /// <param name="cancellationToken">The cancellation token used during inspection</param>
        /// <returns>An <see cref="InspectionResults"/> with the results of the inspection.</returns>
        Task<InspectionResults> InspectEstimateAsync(EDPL edpl, InspectionRunMode inspectionRunMode, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Sets a bypass note for a given estimate and its advisory level
        /// </summary>
        /// <param name="estimateDoc">The estimate that is having a note set for an advisory violation</param>
        /// <param name="violation">The advisory violation the bypass note will apply to</param>
        /// <param name="explanation">The details of the bypass note</param>
        void SetAdvisoryBypassNote(IEstimateDoc estimateDoc, Violation violation, string explanation);

        /// <summary>
        /// Returns whether the given violation is advisory and eligible to be bypassed
        /// </summary>
        /// <param name="violation">The violation in question</param>
        /// <returns>True, if violation has an inspection level of <see cref="InspectionLevel.Advisory"/> and <see cref="Violation.CantBypass"/> is <see langword="false"/></returns>
        bool IsViolationIgnorable(Violation violation);
    }
}
