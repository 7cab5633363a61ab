/*
 * Narrows the single-assignment check: true only when the one selected row is an assignment whose
 * project status is InProgress.
 */
using System.Collections;

using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Global.ViewModel
{
    public class SingleInProgressAssignmentEvaluator : SingleAssignmentEvaluator
    {
        public override bool Evaluate(ICollection collection)
        {
            var assignment = GetSingleRow(collection);
            return IsAssignment(assignment) && assignment.Item.ProjectStatus == ProjectStatus.InProgress;
        }
    }
}
