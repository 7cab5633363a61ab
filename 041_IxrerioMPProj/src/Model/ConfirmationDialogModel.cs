/*
 * Carries the details, question and estimate identity for a confirmation dialog, and can release
 * the estimate's lock through the Xm8State tables.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
	public class ConfirmationDialogModel : Core.Sys.IModel
	{
		public string Details { get; private set; }
		public string Question { get; private set; }
		public Ixrerio.Interface.ITables.IXm8State Xm8State { get; private set; }
		public string ProfileCode { get; private set; }
		public string ProjectName { get; private set; }

		public ConfirmationDialogModel(string details, string question, Ixrerio.Interface.ITables.IXm8State xm8State, string profileCode, string projectName)
		{
			Details = details;
			Question = question;
			Xm8State = xm8State;
			ProfileCode = profileCode;
			ProjectName = projectName;
		}

		public void UnlockEstimate()
		{
			// The profile code and project name given at construction pick which estimate is
			// unlocked.
			Xm8State.Xm8Tables.Estimate.Unlock(ProfileCode, ProjectName);
		}
	}
}
