/*
 * Holds the editable delay for one schedule task: Days and Hours are copied from the task's Delay
 * at construction and are not written back here, and the two option flags start false.
 */
using Ixrerio.Data;

namespace Ixrerio.MP.ProjMan.Model
{
	public class SetDelayModel : Core.Sys.IModel
	{
		public SetDelayModel([Core.Sys.NotNull] ScheduleTask scheduleTask, bool readOnly)
		{
			CurrentScheduleTask = scheduleTask;
			Days = scheduleTask.Delay.Days;
			Hours = scheduleTask.Delay.Hours;
			IsReadOnly = readOnly;
		}

		public ScheduleTask CurrentScheduleTask {get; set;}

		public int Days {get; set;}
		public int Hours {get; set;}
		public bool MoveAllChecked {get; set;}
		public bool ApplyToDescendants {get; set;}
		public bool IsReadOnly { get; set; }
	}
}
