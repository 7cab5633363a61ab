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
		InspectionViolation,
		// Named by 130 (Ixrerio.MP.Global's project list), which no version of the enum held; added at the end, no number moved.
		LockedFor311
	}
}
