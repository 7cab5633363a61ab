/*
 * Represents one schedule task as an XML element whose attributes hold its schedule and phase
 * names, work hours, dates, flags and resource id. Two child documents, a resource tag and a list
 * of custom work days, are created lazily on first access and cached in fields. DestroySubElements
 * drops those caches. GetKey returns Name, and GetResourceTag resolves the resource id against a
 * SchedulableResourcesDoc into the cached resource tag.
 */
using System;

using Core;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data
{
    public class ScheduleTask : XactDocContained
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE_TASK");
        static readonly XMLTag ATTR_SCHEDULE_NAME = XMLTagStrings.GetTag("scheduleName");
		static readonly XMLTag ATTR_PHASE_NAME = XMLTagStrings.GetTag("phaseName");
        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_WORK_HOURS = XMLTagStrings.GetTag("workHours");
        static readonly XMLTag ATTR_BASELINE_WORK_HOURS = XMLTagStrings.GetTag("baselineWorkHours");
        static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("startDate");
        static readonly XMLTag ATTR_FINISH = XMLTagStrings.GetTag("finishDate");
        static readonly XMLTag ATTR_DELAY = XMLTagStrings.GetTag("delay");
        static readonly XMLTag ATTR_MANUAL_SET_START_DATE = XMLTagStrings.GetTag("manualSetStartDate");
        static readonly XMLTag ATTR_MANUAL_SET_FINISH_DATE = XMLTagStrings.GetTag("manualSetFinishDate");
        static readonly XMLTag ATTR_PREDECESSORS = XMLTagStrings.GetTag("predecessors");
        static readonly XMLTag ATTR_RESOURCE_ON_VACATION = XMLTagStrings.GetTag("resourceOnVacation");
        static readonly XMLTag ATTR_RESOURCE_DOESNT_EXIST = XMLTagStrings.GetTag("resourceDoesntExist");
        static readonly XMLTag ATTR_RESOURCE_OVERSCHEDULED = XMLTagStrings.GetTag("resourceOverscheduled");
        static readonly XMLTag ATTR_ALLOW_CONFLICT = XMLTagStrings.GetTag("allowConflict");
        static readonly XMLTag ATTR_RESOURCE_ID = XMLTagStrings.GetTag("resourceId");
        static readonly XMLTag ATTR_PERCENT_COMPLETE = XMLTagStrings.GetTag("percentComplete");
		static readonly XMLTag ATTR_MANUAL_PERCENT_COMPLETE = XMLTagStrings.GetTag("manualPercentComplete");
		static readonly XMLTag ATTR_BASE_LINE_START = XMLTagStrings.GetTag("baseLineStart");
		static readonly XMLTag ATTR_BASE_LINE_FINISH = XMLTagStrings.GetTag("baseLineFinish");

        /// <summary>
        /// Cached child documents. They stay null until first access and are reset to null whenever
        /// sub-elements are destroyed.
        /// </summary>
        TagDoc _resourceName = null;
		CustomWorkDaysDoc _customWorkDays = null;
        public ScheduleTask() : base(TAG_NAME) { }
        public ScheduleTask([NotNull]ScheduleTask peer) : base(peer) { }

        /// <summary>
        /// Clearing the caches makes the next ResourceName or CustomWorkDays access build a new
        /// child bound to this element instead of returning the old object.
        /// </summary>
        protected override void DestroySubElements()
        {
            _resourceName = null;
			_customWorkDays = null;
        }

        /// <summary>
        /// Private and reached only through GetResourceTag. The getter creates the child on first
        /// use, and the setter passes the value to Assign on that child rather than replacing the
        /// field.
        /// </summary>
        [NotNull]TagDoc ResourceName
        {
            get
            {
                if (_resourceName == null)
                    _resourceName = new TagDoc(this);
                return _resourceName;
            }
            set => ResourceName.Assign(value);
        }

        public string TagName => ReadString(TAG_NAME);
        /// <summary>
        /// Name of the schedule to which this Task belongs.
        /// </summary>
        public string ScheduleName { get => ReadString(ATTR_SCHEDULE_NAME); set => Write(ATTR_SCHEDULE_NAME, value); }
        /// <summary>
        /// Name of the Phase to which this Task belongs.
        /// </summary>
        public string PhaseName { get => ReadString(ATTR_PHASE_NAME); set => Write(ATTR_PHASE_NAME, value); }
        /// <summary>
        /// Unique name of this Task
        /// </summary>
        public string Name { get => ReadString(ATTR_NAME); set => Write(ATTR_NAME, value); }
        public string Type { get => ReadString(ATTR_TYPE); set => Write(ATTR_TYPE, value); }
        public int ID { get => ReadInt(ATTR_ID); set => Write(ATTR_ID, value); }
        /// <summary>
        /// number of hours needed to complete the task.
        /// </summary>
        public double WorkHours { get => ReadDouble(ATTR_WORK_HOURS); set => Write(ATTR_WORK_HOURS, value); }
        public double BaselineWorkHours { get => ReadDouble(ATTR_BASELINE_WORK_HOURS); set => Write(ATTR_BASELINE_WORK_HOURS, value); }
        /// <summary>
        /// true if a task has no work hours.
        /// </summary>
        public bool NoWorkHours => WorkHours.Equals(0d);
        public XWDateTime StartDate { get => ReadDateTime(ATTR_START); set => Write(ATTR_START, value); }
        public XWDateTime FinishDate { get => ReadDateTime(ATTR_FINISH); set => Write(ATTR_FINISH, value); }
        /// <summary>
        /// Kept as a tick count; a one-day delay is stored as 864000000000.
        /// </summary>
        public TimeSpan Delay { get => new TimeSpan(ReadLong(ATTR_DELAY)); set => Write(ATTR_DELAY, value.Ticks); }
        public bool ManualSetStartDate { get => ReadBool(ATTR_MANUAL_SET_START_DATE); set => Write(ATTR_MANUAL_SET_START_DATE, value); }
        public bool ManualSetFinishDate { get => ReadBool(ATTR_MANUAL_SET_FINISH_DATE); set => Write(ATTR_MANUAL_SET_FINISH_DATE, value); }
        public string Predecessors { get => ReadString(ATTR_PREDECESSORS); set => Write(ATTR_PREDECESSORS, value); }
        public bool ResourceOnVacation { get => ReadBool(ATTR_RESOURCE_ON_VACATION); set => Write(ATTR_RESOURCE_ON_VACATION, value); }
        public bool ResourceDoesntExist { get => ReadBool(ATTR_RESOURCE_DOESNT_EXIST); set => Write(ATTR_RESOURCE_DOESNT_EXIST, value); }
        public bool ResourceOverscheduled { get => ReadBool(ATTR_RESOURCE_OVERSCHEDULED); set => Write(ATTR_RESOURCE_OVERSCHEDULED, value); }
        public bool AllowConflict { get => ReadBool(ATTR_ALLOW_CONFLICT); set => Write(ATTR_ALLOW_CONFLICT, value); }
        public long ResourceID { get => ReadLong(ATTR_RESOURCE_ID); set => Write(ATTR_RESOURCE_ID, value); }
        public int PercentComplete { get => ReadInt(ATTR_PERCENT_COMPLETE); set => Write(ATTR_PERCENT_COMPLETE, value); }
		public bool ManualPercentComplete { get => ReadBool(ATTR_MANUAL_PERCENT_COMPLETE); set => Write(ATTR_MANUAL_PERCENT_COMPLETE, value); }
		public XWDateTime BaseLineStart { get => ReadDateTime(ATTR_BASE_LINE_START); set => Write(ATTR_BASE_LINE_START, value); }
		public XWDateTime BaseLineFinish { get => ReadDateTime(ATTR_BASE_LINE_FINISH); set => Write(ATTR_BASE_LINE_FINISH, value); }
		/// <summary>
		/// Created lazily as a child of this task; the setter calls Assign on that child rather
		/// than swapping the reference.
		/// </summary>
		public CustomWorkDaysDoc CustomWorkDays { get => _customWorkDays ?? (_customWorkDays = new CustomWorkDaysDoc(this)); set => CustomWorkDays.Assign(value); }

        /// <summary>
        /// Keyed by Name, so two tasks with the same Name share a key.
        /// </summary>
        public override string GetKey() => Name;

        /// <summary>
        /// Counts both end days. StartDate March 3 and FinishDate March 5 at the same time of day
        /// give March 5 minus March 2, which is 3 days. Only whole days of the difference count.
        /// </summary>
        public int GetDurationInDays() => FinishDate.Subtract(StartDate.AddDays(-1)).Days;

        /// <summary>
        /// Resolves the task's resource. An id of 0 first resets the tag to an empty TagDoc, then a
        /// match found by id in the given doc replaces it with that resource's TagInfo. When the
        /// doc is null or has no match, the tag from an earlier call is returned unchanged. The
        /// returned object is the cached child itself.
        /// </summary>
        public TagDoc GetResourceTag(SchedulableResourcesDoc schedulableResourcesDoc)
        {
            if (ResourceID == 0)
                ResourceName = new TagDoc();

            if (schedulableResourcesDoc != null)
            {
                // The lookup still runs when the id is 0, so a resource with id 0 would override
                // the empty tag.
                var resource = schedulableResourcesDoc.GetResourceById(ResourceID);
                if (resource != null)
                    ResourceName = resource.TagInfo;
            }
            return ResourceName;
        }
    }
}
