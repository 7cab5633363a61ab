using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
	/// <summary>One row of the schedule list.</summary>
	public class ScheduleRow : SmartListRow
	{
		/// <summary>
		/// These strings are the names passed to OnChange and matched in GetColVal, so renaming one
		/// changes both the change notice and the lookup key.
		/// </summary>
		public const string NAME_COL = "Name";
		public const string PROJECT_COL = "Project";
		public const string START_COL = "Start";
		public const string FINISH_COL = "Finish";
		/// <summary>
		/// Name and project together identify a row; the same array instance is returned on every
		/// call to ColumnKeys.
		/// </summary>
		private static readonly string[] _keyColumns = new[] { NAME_COL, PROJECT_COL };

		/// <summary>Reminder name</summary>
		[CanBeNull] private string _name;

		/// <summary>Project name</summary>
		[NotNull] private string _project;

		/// <summary>Reminder start date/time</summary>
		[NotNull] private string _start;

		/// <summary>Reminder finish time</summary>
		[NotNull] private string _finish;

		/// <summary>ctor.</summary>
		public ScheduleRow ([CanBeNull] string name, [NotNull]string project, [NotNull]string start, [NotNull]string finish)
		{
			_name = name;
			_project = project;
			_start = start;
			_finish = finish;
		}

		/// <summary>Create an empty instance.</summary>
		public static ScheduleRow CreateEmptyInstance ()
		{
			// Passes empty strings rather than null so the getters that return fields directly
			// never yield null on an empty row.
			return new ScheduleRow("", "", "", "");
		}

		/// <summary>Name of the reminder.</summary>
		/// <seealso cref="SmartListRow.OnChange"/>
		[DataMember]
		[NotNull]
		public string Name
		{
			// A null name is shown as an empty string, but the setter compares against the raw
			// field, so setting "" over null still raises a change.
			get { return _name ?? ""; }
			set
			{
				// Raises OnChange only on an actual change; string equality here is ordinal and
				// case-sensitive, so a case-only edit does count.
				if (value != _name)
				{
					_name = value;
					OnChange (NAME_COL);
				}
			}
		}

		/// <summary>Project for the reminder.</summary>
		/// <seealso cref="SmartListRow.OnChange"/>
		[NotNull, DataMember]
		public string Project
		{
			get { return _project; }
			set
			{
				if (value != _project)
				{
					_project = value;
					OnChange (PROJECT_COL);
				}
			}
		}

		/// <summary>Start of the reminder.</summary>
		[DataMember]
		[NotNull]
		public string Start
		{
			get { return _start; }
			set
			{
				if (value != _start)
				{
					_start = value;
					OnChange (START_COL);
				}
			}
		}

		/// <summary>Finish of the reminder.</summary>
		/// <seealso cref="SmartListRow.OnChange"/>
	    [DataMember]
		[NotNull]
        public string Finish
		{
			get { return _finish; }
			set
			{
				if (value != _finish)
				{
					_finish = value;
					OnChange (FINISH_COL);
				}
			}
		}

		/// <summary>Enable rows to be selectable.</summary>
		public override object GetColVal (string columnName)
		{
			// Unknown column names throw instead of returning null, so callers must only ask for
			// the four column constants.
			switch (columnName)
			{
				case NAME_COL:
					return Name;

				case PROJECT_COL:
					return Project;

				case START_COL:
					return Start;

				case FINISH_COL:
					return Finish;

				default:
					throw new ArgumentException (string.Format ("Invalid column name: {0}", columnName), "columnName");
			}
		}

		/// <summary>Return the name of the key columns.</summary>
		/// <returns>For derived classes use a static readonly backing field as the return value. Never construct a new array on every call.</returns>
		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
