namespace Core.Sys
{
	/// <summary>
	/// Constants shared across the program. Written from its caller (Ixrerio.Busi.ProjMan's AdjustSchedule):
	/// NEW_XID is the id of a record not yet given one, 0, as a schedule task's ResourceID of 0 means
	/// no resource (ScheduleTask.GetResourceTag).
	/// </summary>
	public static class SysConstants
	{
		public const long NEW_XID = 0;
	}
}
