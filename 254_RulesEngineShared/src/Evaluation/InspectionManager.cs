using RulesEngine.Interfaces;
using RulesEngine.Shared.Evaluation;
using System;
using System.Threading.Tasks;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project;
using System.Threading;
using Jalterel.Core.Project.Busi;

namespace RulesEngine.Shared.Evaluation
{
    /// <summary>
    /// Thin facade that forwards every call to the injected inspector.
    /// </summary>
    public class InspectionManager : IInspectionManager
    {
        private IInspector _inspector;

        internal InspectionManager(IInspector inspector)
        {
            _inspector = inspector;
        }

#if false // Its only caller, 253's InspectionManagerFactory, is out of the build; no version of the availability
          // enum holds RulesEngineIsAvailable or RulesEngineIsOn, and EstData has no IsAvailable.
        /// <summary>
        /// Both the availability and the on switch must be set for the rules engine to be used.
        /// </summary>
        internal static bool ShouldUseRulesEngine(EDPL edpl)
        {
            return edpl.ED.IsAvailable(AvailableEnum.RulesEngineIsAvailable) && edpl.ED.IsAvailable(AvailableEnum.RulesEngineIsOn);
        }
#endif

        public async Task<InspectionResults> InspectEstimateAsync(EDPL edpl, InspectionRunMode inspectionRunMode, CancellationToken? cancellationToken = null)
        {
            return await _inspector.InspectEstimateAsync(edpl, inspectionRunMode, cancellationToken);
        }

        public void SetAdvisoryBypassNote(IEstimateDoc estimateDoc, Violation violation, string explanation)
        {
            _inspector.SetAdvisoryBypassNote(estimateDoc, violation, explanation);
        }

        public bool IsViolationIgnorable(Violation violation)
        {
            return _inspector.IsViolationIgnorable(violation);
        }
    }
}
