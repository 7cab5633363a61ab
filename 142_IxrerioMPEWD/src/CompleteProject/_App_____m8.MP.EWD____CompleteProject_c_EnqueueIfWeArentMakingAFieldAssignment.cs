/*
 * Decorates another IAddToEstimateQueue, forwarding each Enqueue call unchanged only when the
 * injected predicate returns false for the project guid. When the predicate returns true, the
 * request is dropped without any signal to the caller.
 */
using Jalterel.Core.Project;

namespace Ixrerio.MP.EWD.CompleteProject
{
    public class EnqueueIfWeArentMakingAFieldAssignment
    : IAddToEstimateQueue
    {
        private readonly IAddToEstimateQueue _realQueueWrangler;

        public void Enqueue(string projectGuid, ProjectStatus status, int instance, string userCode)
        {
            if (NotMakingFieldAssignment(projectGuid))
                _realQueueWrangler.Enqueue(projectGuid, status, instance, userCode);
        }

        public EnqueueIfWeArentMakingAFieldAssignment(
            System.Func<string, bool> checkMakingFieldAssignment, 
            IAddToEstimateQueue realQueueWrangler
        )
        {
            CheckMakingFieldAssignment = checkMakingFieldAssignment;
            _realQueueWrangler = realQueueWrangler;
        }

        private System.Func<string, bool> CheckMakingFieldAssignment { get; }

        private bool NotMakingFieldAssignment(string projectGuid)
        {
            // Negating the predicate means a true result blocks forwarding and a false result lets
            // the call through.
            return !CheckMakingFieldAssignment.Invoke(projectGuid);
        }
    }
}
