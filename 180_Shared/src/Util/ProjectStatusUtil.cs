/*
 * Chooses the resource string that describes a project's status, given the status and flags for
 * assigned, field, quality-review and collaborate projects. A progress lock is checked first and
 * overrides the status entirely. Inside most statuses the assigned flag gates the other flags,
 * which are tried in the order field, quality review, collaborate, so the first true one decides.
 */
using Jalterel.Core.Project;
using Shared.Interfaces;
using Shared.Res;

namespace Shared.Util
{
    public static class ProjectStatusUtil
    {
        public static string ProjectStatusString(ProjectStatus sts, bool isAsgn, bool isField, bool isQR, bool isCollaborate, bool progressLock)
        {
            // With progressLock set the status is ignored, e.g. a COMPLETE assigned quality-review
            // project returns RS.LOCKED_QR.
            if (progressLock)
            {
                // The field flag is not consulted for locked projects, and an unassigned locked
                // project gets RS.LOCKED whatever the other flags are.
                if (isAsgn)
                {
                    if (isQR)
                    {
                        return RS.LOCKED_QR;
                    }

                    if (isCollaborate)
                    {
                        return RS.LOCKED_C;
                    }
                    return RS.LOCKED_A;
                }
                return RS.LOCKED;
            }

            switch (sts)
            {
                case ProjectStatus.IN_PROGRESS:
                case ProjectStatus.UPLOADED:
                case ProjectStatus.DOWNLOADED:
                    // Example: isAsgn, isField and isQR all true give PR_ST_F_PROG, because field
                    // is tested before quality review.
                    if (isAsgn)
                    {
                        if (isField)
                        {
                            return RS.PR_ST_F_PROG;
                        }
                        if (isQR)
                        {
                            return RS.PR_ST_QR_PROG;
                        }
                        if (isCollaborate)
                        {
                            return RS.PR_ST_C_PROG;
                        }
                        return RS.PR_ST_A_PROG;
                    }
                    // When not assigned, the field, quality-review and collaborate flags are
                    // ignored.
                    return RS.PR_ST_PROG;
                // An upload-with-error status returns one string regardless of every flag.
                case ProjectStatus.UPLOADED_WITH_ERROR:
                    return RS.PR_ST_X_PROG;
                case ProjectStatus.REVISED:
                    if (isAsgn)
                    {
                        return RS.PR_ST_A_PEND;
                    }
                    return RS.PR_ST_PEND;
                // REASSIGNED tests isQR without checking isAsgn, so an unassigned quality-review
                // project still gets PR_ST_QR_PROG.
                case ProjectStatus.REASSIGNED:
                    if (isQR)
                    {
                        return RS.PR_ST_QR_PROG;
                    }
                    return RS.PR_ST_A_PROG;
                // RE_ASSIGNED is a separate enum member from REASSIGNED and maps to a fixed
                // string.
                case ProjectStatus.RE_ASSIGNED:
                    return RS.PR_ST_REASGN;
                case ProjectStatus.QUALITY_REVIEW:
                    return RS.PR_ST_QR_REVIEW;
                // Completion follows the same field, quality review, collaborate precedence as the
                // in-progress statuses.
                case ProjectStatus.COMPLETE:
                    if (isAsgn)
                    {
                        if (isField)
                        {
                            return RS.PR_ST_F_COMP;
                        }
                        if (isQR)
                        {
                            return RS.PR_ST_QR_COMP;
                        }
                        if (isCollaborate)
                        {
                            return RS.PR_ST_C_COMP;
                        }
                        return RS.PR_ST_A_COMP;
                    }
                    return RS.PR_ST_COMP;
                case ProjectStatus.DOWNLOAD_ERROR:
                    // This branch has no field test, so an assigned field project falls through to
                    // the quality-review, collaborate or plain assigned string.
                    if (isAsgn)
                    {
                        if (isQR)
                        {
                            return RS.PR_ST_QR_DOWN;
                        }
                        if (isCollaborate)
                        {
                            return RS.PR_ST_C_DOWN;
                        }
                        return RS.PR_ST_A_DOWN;
                    }
                    return RS.PR_ST_DOWN;
                case ProjectStatus.UPLOAD_ERROR:
                    if (isAsgn)
                    {
                        if (isField)
                        {
                            return RS.PR_ST_F_UP;
                        }

                        if (isQR)
                        {
                            return RS.PR_ST_QR_UP;
                        }

                        if (isCollaborate)
                        {
                            return RS.PR_ST_C_UP;
                        }

                        return RS.PR_ST_A_UP;
                    }
                    return RS.PR_ST_UP;
                // Here a collaborate project uses PR_ST_CL_OUT and an unassigned one uses
                // PR_ST_C_OUT.
                case ProjectStatus.CHECKED_OUT:
                    if (isAsgn)
                    {
                        if (isField)
                        {
                            return RS.PR_ST_F_OUT;
                        }

                        if (isQR)
                        {
                            return RS.PR_ST_QR_OUT;
                        }

                        if (isCollaborate)
                        {
                            return RS.PR_ST_CL_OUT;
                        }

                        return RS.PR_ST_A_OUT;
                    }
                    return RS.PR_ST_C_OUT;
                case ProjectStatus.UNKNOWN:
                    return RS.PR_ST_NO_STAT;
                case ProjectStatus.CLOSED:
                    return RS.PR_ST_CLOSED;
                case ProjectStatus.LOCK_BROKEN:
                    return RS.PR_ST_LOCKBROKEN;
                case ProjectStatus.LOCK_BROKEN_NOT_FOUND:
                    return RS.PR_ST_LOCKBROKEN_NOT_FOUND;
                case ProjectStatus.CORRECTION:
                    return RS.SUPPLEMENT_OR_CORRECTION;
                // Any status not listed above, including values outside the named members, is
                // reported as new.
                default:
                    return RS.PR_ST_NEW;
            }
        }
    }
}
