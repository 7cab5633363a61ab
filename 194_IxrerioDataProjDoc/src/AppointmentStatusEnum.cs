/*
 * Lists appointment states; Unknown is zero, so a default-initialized value reads as Unknown.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum AppointmentStatusEnum
	{
		Unknown = 0,
		Scheduled = 1,
		Canceled = 2
	}
}
