/*
 * Inspection submission naming a profile code and a run mode string, together with the Jalterel
 * InspectableEstimate to evaluate.
 */
using Jalterel.Rules.EvaluationObjects;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class InspectionRequest
    {
        public string ProfileCode { get; set; }
        public string RunMode { get; set; }
        public InspectableEstimate InspectableEstimate { get; set; }
    }
}
