/*
 * Carries the outcome of rejecting an assignment: whether it succeeded and the reason text.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    public class RejectAssignmentResult
    {
        public string Reason { get; set; }
        public bool Successful { get; set; }

        public RejectAssignmentResult(string reason, bool successful)
        {
            Reason = reason;
            Successful = successful;
        }

        public RejectAssignmentResult()
        {

        }
    }
}
