/*
 * Reasons a project can be closed, with ProjectClosed first so that it is the default value.
 */
namespace EldeRex.AndroidShared.Utilities.ProjectClosed 
{
    public enum ProjectClosedReason { ProjectClosed, ProjectCanceled, AssignmentCompleted }
}
