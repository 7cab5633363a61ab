/*
 * Maps a project's status and role flags to a display string, mostly taken from the RS resource
 * strings, and maps a restored material type to its resource description. A progress lock
 * overrides the status entirely and yields one of four fixed literal strings. Within each status,
 * the role flags are tested in a fixed order and the first match decides the text.
 */
using Jalterel.Core.ResourceStrings.Data;
namespace Jalterel.Core.Project.Busi
{
    public static class Translations
    {
        /// <summary>
        /// When several role flags are set, the first match wins in the order field, QR,
        /// collaborate: an assigned in-progress project that is both field and QR gets the field
        /// string.
        /// </summary>
        public static string ProjectStatusString(ProjectStatus sts, bool isAsgn, bool isField, bool isQR, bool isCollaborate, bool progressLock)
        {
            // The lock check comes first, so a locked project shows a lock label whatever its
            // status. isField plays no part in this branch.
            if (progressLock)
            {
                if (isAsgn)
                {
                    if (isQR)
                        return "QR/Locked";
                    if (isCollaborate)
                        return "C/Locked";
                    return "A/Locked";
                }
                return "Locked";
            }

            switch (sts)
            {
                case ProjectStatus.InProgress:
                case ProjectStatus.ADMDL:
                case ProjectStatus.ReassignedInProgress:
                    if (isAsgn)
                    {
                        if (isField)
                            return RS.PR_ST_F_PROG;
                        if (isQR)
                            return RS.PR_ST_QR_PROG;
                        if (isCollaborate)
                            return RS.PR_ST_C_PROG;
                        return RS.PR_ST_A_PROG;
                    }
                    return RS.PR_ST_PROG;

                case ProjectStatus.XScopeInProgress:
                    return RS.PR_ST_X_PROG;

                case ProjectStatus.Pended:
                    if (isAsgn)
                        return RS.PR_ST_A_PEND;
                    return RS.PR_ST_PEND;

                // Assigned status does not look at isAsgn or isField; only isQR changes the
                // result.
                case ProjectStatus.Assigned:
                    if (isQR)
                        return RS.PR_ST_QR_PROG;
                    return RS.PR_ST_A_PROG;

                case ProjectStatus.Reassigned:
                    return RS.PR_ST_REASGN;

                case ProjectStatus.Review:
                    return RS.PR_ST_QR_REVIEW;

                case ProjectStatus.Completed:
                    if (isAsgn)
                    {
                        if (isField)
                            return RS.PR_ST_F_COMP;
                        if (isQR)
                            return RS.PR_ST_QR_COMP;
                        if (isCollaborate)
                            return RS.PR_ST_C_COMP;
                        return RS.PR_ST_A_COMP;
                    }
                    return RS.PR_ST_COMP;

                case ProjectStatus.Downloaded:
                    if (isAsgn)
                    {
                        if (isQR)
                            return RS.PR_ST_QR_DOWN;
                        if (isCollaborate)
                            return RS.PR_ST_C_DOWN;
                        return RS.PR_ST_A_DOWN;
                    }
                    return RS.PR_ST_DOWN;

                case ProjectStatus.Uploaded:
                    if (isAsgn)
                    {
                        if (isField)
                            return RS.PR_ST_F_UP;
                        if (isQR)
                            return RS.PR_ST_QR_UP;
                        if (isCollaborate)
                            return RS.PR_ST_C_UP;
                        return RS.PR_ST_A_UP;
                    }
                    return RS.PR_ST_UP;

                // Unassigned checked-out projects use PR_ST_C_OUT, while the assigned collaborate
                // case uses the separate PR_ST_CL_OUT.
                case ProjectStatus.CheckedOut:
                    if (isAsgn)
                    {
                        if (isField)
                            return RS.PR_ST_F_OUT;
                        if (isQR)
                            return RS.PR_ST_QR_OUT;
                        if (isCollaborate)
                            return RS.PR_ST_CL_OUT;
                        return RS.PR_ST_A_OUT;
                    }
                    return RS.PR_ST_C_OUT;

                case ProjectStatus.NoStatus:
                    return RS.PR_ST_NO_STAT;

                case ProjectStatus.Closed:
                    return RS.PR_ST_CLOSED;

                case ProjectStatus.LockBroken:
                    return RS.PR_ST_LOCKBROKEN;

                case ProjectStatus.LockBrokenAndNotFound:
                    return RS.MOBILE_PROJ_NOT_FOUND;

                case ProjectStatus.SupplementalInfoNeeded:
                    return RS.SUPPLEMENT_OR_CORRECTION;

                // Any status not listed above shows as PR_ST_NEW.
                default:
                    return RS.PR_ST_NEW;
            }
        }

        public static string GetDescriptionsFromType(RestoredMaterialType type)
        {
            switch (type)
            {
                case RestoredMaterialType.Carpet:
                    return RS.RESTORED_MATERIAL_CARPET;

                case RestoredMaterialType.CeramicTile:
                    return RS.RESTORED_MATERIAL_CERAMIC_TILE;

                case RestoredMaterialType.Vinyl:
                    return RS.RESTORED_MATERIAL_VINYL;

                case RestoredMaterialType.Wood:
                    return RS.RESTORED_MATERIAL_WOOD;

                case RestoredMaterialType.Concrete:
                    return RS.RESTORED_MATERIAL_CONCRETE;

                // Unlisted types fall back to the carpet description, the same string as Carpet
                // itself.
                default:
                    return RS.RESTORED_MATERIAL_CARPET;
            }
        }
    }
}
