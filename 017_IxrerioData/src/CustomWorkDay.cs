/*
 * Describes one per-day override of a task's schedule as an XML element. Its date, start time and
 * length in hours are all held as attributes of that element, and CustomWorkDaysDoc holds a list
 * of these under a task.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data
{
	public class CustomWorkDay : XactDocContained
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_WORK_DAY");
		static readonly XMLTag ATTR_DAY = XMLTagStrings.GetTag("day");
		static readonly XMLTag ATTR_HOURS = XMLTagStrings.GetTag("hours");
		static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("start");

		public CustomWorkDay() : base(TAG_NAME) { }
		public CustomWorkDay([NotNull] CustomWorkDay peer) : base(peer) { }

		public void Assign([NotNull] CustomWorkDay peer)
		{
			base.Assign(peer);
		}

		protected override XMLTag EleTag => TAG_NAME;
		public XWDateTime Day { get => ReadDateTime(ATTR_DAY); set => Write(ATTR_DAY, value); }
		public XWDateTime Start { get => ReadDateTime(ATTR_START); set => Write(ATTR_START, value); }
		/// <summary>
		/// Stored as a tick count, so 8 hours round-trips as 288000000000 ticks.
		/// </summary>
		public TimeSpan Hours { get => new TimeSpan(ReadLong(ATTR_HOURS)); set => Write(ATTR_HOURS, value.Ticks); }
	}
}
