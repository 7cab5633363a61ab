/*
 * Holds a task's name, number and display name. Each getter turns a null field into an empty
 * string and stores it, so no property reads as null, even after null is assigned.
 */
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Model
{
	public class TaskDescriptor
	{
		#region Instance Properties & Fields
		#region Private
		private string _taskName;
		private string _taskNumber;
		private string _taskDisplayName;
		#endregion

		[NotNull]
		public string TaskName
		{
			get
			{
				return _taskName = _taskName ?? "";
			}

			[NotNull]
			set
			{
				_taskName = value;
			}
		}

		[NotNull]
		public string TaskNumber
		{
			get
			{
				return _taskNumber = _taskNumber ?? "";	
			}

			[NotNull]
			set
			{
				_taskNumber = value;
			}
		}

		[NotNull]
		public string TaskDisplayName
		{
			get
			{
				return _taskDisplayName = _taskDisplayName ?? "";
			}

			[NotNull]
			set
			{
				_taskDisplayName = value;
			}
		}
		#endregion
	}
}
