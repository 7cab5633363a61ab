/*
 * Picks the localized status label for a project from its status and its assignment flags. A
 * progress lock overrides the status entirely. For assigned projects the flags are tested in a
 * fixed order, so the first true flag decides the label.
 */
using Jalterel.Core.Project;
using Shared.Res;

namespace Shared.Util
{
	public static class ProjectStatusUtil
	{
		public static string ProjectStatusString(ProjectStatus sts, bool isAsgn, bool isField, bool isQR, bool isCollaborate, bool progressLock)
		{
			// Lock wins over every status; in this branch isField is ignored and QR is tested
			// before collaborate.
			if (progressLock)
			{
				if (isAsgn)
				{
					if (isQR)
						return RS.LOCKED_QR;
					if (isCollaborate)
						return RS.LOCKED_C;
					return RS.LOCKED_A;
				}
				return RS.LOCKED;
			}

			switch (sts)
			{
				case ProjectStatus.InProgress:
				case ProjectStatus.InProgressLocked:
				case ProjectStatus.InProgress_primary_updating:
					// Order is field, then QR, then collaborate, so isField and isQR both true
					// gives the field label.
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
				case ProjectStatus.InProgress_update:
					return RS.PR_ST_X_PROG;
				case ProjectStatus.Pending:
					if (isAsgn)
						return RS.PR_ST_A_PEND;
					return RS.PR_ST_PEND;
				case ProjectStatus.Completing:// completing, but not yet verify.
					// Completing ignores isAsgn and isField: QR gets the QR progress label,
					// anything else the assigned progress label.
					if (isQR)
						return RS.PR_ST_QR_PROG;
					return RS.PR_ST_A_PROG;
				case ProjectStatus.Reassign_Pending:
					return RS.PR_ST_REASGN;
				case ProjectStatus.Review_Pending:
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
				case ProjectStatus.Downloading:
					// Downloading has no field label; a field project falls through to QR,
					// collaborate or the assigned label.
					if (isAsgn)
					{
						if (isQR)
							return RS.PR_ST_QR_DOWN;
						if (isCollaborate)
							return RS.PR_ST_C_DOWN;
						return RS.PR_ST_A_DOWN;
					}
					return RS.PR_ST_DOWN;
				case ProjectStatus.Uploading:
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
				case ProjectStatus.UpdatingCollab:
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
					// An unassigned project here gets C_OUT, while an assigned collaborate project
					// gets CL_OUT.
					return RS.PR_ST_C_OUT;
				case ProjectStatus.NoneApplicable:
					return RS.PR_ST_NO_STAT;
				case ProjectStatus.Closed:
					return RS.PR_ST_CLOSED;
				case ProjectStatus.LockBroken:
					return RS.PR_ST_LOCKBROKEN;
				case ProjectStatus.NotFound:
					// Taken from the resource class in the Ixrerio data namespace, not the shared
					// one.
					return Ixrerio.Data.Res.RS.MOBILE_PROJ_NOT_FOUND;
				case ProjectStatus.Cloned:
					return RS.SUPPLEMENT_OR_CORRECTION;
				default:
					// Any status not handled above, new or unlisted, gets the new label.
					return RS.PR_ST_NEW;
			}
		}
	}
}
