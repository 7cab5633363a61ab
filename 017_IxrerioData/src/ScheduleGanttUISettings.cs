/*
 * Stores Gantt view settings as one element. A start date, a duration, a row-checked flag and a
 * view name are its attributes, and its children are SchedulePhaseNameAndState entries holding
 * per-phase state.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	public class ScheduleGanttUISettings : XactDocContainer<SchedulePhaseNameAndState>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GANTTSETTINGS");
		static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("startDate");
		static readonly XMLTag ATTR_DURATION = XMLTagStrings.GetTag("duration");
		static readonly XMLTag ATTR_SCHEDULE_ROW_CHECKED = XMLTagStrings.GetTag("scheduleRowChedked");
		static readonly XMLTag ATTR_SCHEDULE_VIEW = XMLTagStrings.GetTag("scheduleView");
		public ScheduleGanttUISettings() : base(TAG_NAME) { }
		public ScheduleGanttUISettings([NotNull] ScheduleGanttUISettings peer) : base(peer) { }
		public ScheduleGanttUISettings([NotNull] XactDoc parent) : base(parent,TAG_NAME) { }

		/// <summary>
		/// Reads an attribute named by the element's own tag rather than one of the attribute tags
		/// above.
		/// </summary>
		public string TagName => ReadString(TAG_NAME);
		public XWDateTime StartDate { get => ReadDateTime(ATTR_START); set => Write(ATTR_START, value); }
		/// <summary>
		/// Held as a plain int; its unit is not set here.
		/// </summary>
		public int Duration { get => ReadInt(ATTR_DURATION); set => Write(ATTR_DURATION, value); }
		public bool ScheduleRowChecked { get => ReadBool(ATTR_SCHEDULE_ROW_CHECKED); set => Write(ATTR_SCHEDULE_ROW_CHECKED, value); }
		public string ScheduleView { get => ReadString(ATTR_SCHEDULE_VIEW); set => Write(ATTR_SCHEDULE_VIEW, value); }
	}
}
