/*
 * Holds a project-lock break's outcome: a handled flag, reason text and two failure flags.
 */
namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class BreakProjectLockResult
    {
        public bool Handled { get; set; }
        public string Reason { get; set; }
        public bool BreakLockFailed { get; set; }
        public bool FailedFromOffline { get; set; }
    }
}
