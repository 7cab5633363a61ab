/*
 * Adapts a ScheduleTask to a two-column smart-list row, exposing its Name as the Task column and
 * its Type as the Type column; both also serve as key columns. Reads and writes go straight to the
 * wrapped task, and a write raises a change notification only when the value changes. Equality and
 * hashing follow the wrapped ScheduleTask, not the row.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.ProjMan.Model
{
	public class ScheduleTaskRow : SmartListRow, IEquatable<ScheduleTaskRow>
	{
		#region Constants
		#region Internal
		internal const string SCHEDULE_TASK_COL = "Task";
		internal const string SCHEDULE_TYPE_COL = "Type";
		#endregion
		#region Private
		private static readonly string[] _keyColumns = new[]
		                                               {
			                                               SCHEDULE_TASK_COL,
														   SCHEDULE_TYPE_COL
		                                               };
		#endregion
		#endregion

		#region Instance Properties & Fields
		#region Public

		[NotNull]
		public String Task
		{
			get
			{
				return ScheduleTask.Name;
			}
			set
			{
				// Skipping equal values means a no-op edit raises no notification; the new name is
				// written into the wrapped ScheduleTask itself.
				if (value != ScheduleTask.Name)
				{
					ScheduleTask.Name = value;
					OnChange(SCHEDULE_TASK_COL);
				}
			}
		}

		[NotNull]
		public String Type
		{
			get
			{
				return ScheduleTask.Type;
			}
			set
			{
				if (value != ScheduleTask.Type)
				{
					ScheduleTask.Type = value;
					OnChange(SCHEDULE_TYPE_COL);
				}
			}
		}

		#endregion
		#region Private

		private ScheduleTask _scheduleTask;

		#endregion

		public ScheduleTask ScheduleTask
		{
			[NotNull]
			get
			{
				return _scheduleTask;
			}

			[NotNull]
			private set
			{
				_scheduleTask = value;
			}
		}

		#endregion

		#region Instance Methods
		#region Public

		public override object GetColVal(String columnName)
		{
			switch (columnName)
			{
				case SCHEDULE_TASK_COL:
					return Task;
				case SCHEDULE_TYPE_COL:
					return Type;
			}

			throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
		}
		#endregion
		#region Protected

		public override string[] ColumnKeys
		{
			get
			{
				return _keyColumns;
			}
		}

		public override bool Equals([CanBeNull] Object obj)
		{
			return Equals(obj as ScheduleTaskRow);
		}

		public bool Equals([CanBeNull] ScheduleTaskRow other)
		{
			if(ReferenceEquals(null, other))
			{
				return false;
			}
			
			if(ReferenceEquals(this, other))
			{
				return true;
			}
			
			// Two distinct rows are equal when their ScheduleTask objects are equal by
			// object.Equals, so two rows built from the same task match.
			return Equals(other.ScheduleTask, ScheduleTask);
		}

		public override int GetHashCode()
		{
			// Hashes the wrapped task so the hash agrees with Equals; a null task hashes to 0.
			return ScheduleTask == null ? 0 : ScheduleTask.GetHashCode();
		}
		#endregion
		#region Constructors & Destructor

		public ScheduleTaskRow([NotNull] ScheduleTask scheduleTask)
		{
			ScheduleTask = scheduleTask;
		}
		#endregion 
		#endregion
	}
}
