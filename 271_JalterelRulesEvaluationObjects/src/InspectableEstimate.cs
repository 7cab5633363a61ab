/*
 * Bundles an estimate identifier with its estimate-level InspectableFields and its list of
 * InspectableGroup objects; the constructor stores all three references as given, and the setters
 * are private.
 */
using System.Collections.Generic;

namespace Jalterel.Rules.EvaluationObjects
{
    public class InspectableEstimate
    {
        public string EstimateId { get; private set; }
        public InspectableFields InspectableFields { get; private set; }
        public List<InspectableGroup> InspectableGroups { get; private set; }
        
        public InspectableEstimate(string estimateId, InspectableFields inspectableFields, List<InspectableGroup> inspectableGroups)
        {
            EstimateId = estimateId;
            InspectableFields = inspectableFields;
            InspectableGroups = inspectableGroups;
        }
    }
}
