namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Values are indexes from 0. The old_ members keep their slots so the later indexes do not
	/// shift.
	/// </summary>
	public enum ProjectFlagIndexes
	{
		Unopened,
		old_Collaborate,
		old_ProgressLock,
		RoofVendor,
		SentToAltaBex,
		InspectionInProgress,
		InspectionViolation
	}
}
