/*
 * Models a schedulable resource as an XML-backed document. Scalar attributes (name, email, id,
 * crew size) go through the base Read/Write helpers, keyed by the XMLTag constants. Capabilities,
 * unavailabilities, schedule tasks and tag info are child documents, each built on first access
 * with the resource as parent. Setting a child property keeps the cached child and hands the value
 * to its Assign, and DestroySubElements drops all four caches. Keys come from the tag info, and
 * ComposeKey and CompareKeys let callers build and order such keys without a resource instance.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data
{
    public class SchedulableResourceDoc : XactDocContained
    {
        /// <summary>
        /// Element name for a resource; each XMLTag below names the attribute one property reads
        /// and writes.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AVAIL_RESOURCE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_CREW_SIZE = XMLTagStrings.GetTag("crewSize");

        /// <summary>
        /// Child documents are cached here. Each stays null until its getter first runs, and
        /// DestroySubElements sets it back to null.
        /// </summary>
        private CapabilitiesDoc _capabilities;
        private VacationsDoc _vacations;
        private ScheduleTasksDoc _scheduleTasks;
        private TagDoc _tagDoc;

        public SchedulableResourceDoc()
            : base(TAG_NAME)
        {
            // A new resource starts with a crew of one; the peer constructor does not set CrewSize
            // and leaves it to base(peer).
            CrewSize = 1;
        }

        public SchedulableResourceDoc([NotNull]SchedulableResourceDoc peer)
            : base(peer)
        {
        }

        public override string GetKey()
        {
            // The key is the text form of the tag info's Tag, so calling GetKey creates the
            // TagInfo child if it does not exist yet.
            return TagInfo.Tag.ToString();
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string Email
        {
            get { return ReadString(ATTR_EMAIL); }
            set { Write(ATTR_EMAIL, value); }
        }

        public long ID
        {
            get { return ReadLong(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        public int CrewSize
        {
            get { return ReadInt(ATTR_CREW_SIZE); }
            set { Write(ATTR_CREW_SIZE, value); }
        }

        [NotNull]
        public CapabilitiesDoc Capabilities
        {
            get
            {
                // The first read creates the child with this resource as parent, which keeps the
                // [NotNull] promise even on a fresh document.
                if (_capabilities == null)
                {
                    _capabilities = new CapabilitiesDoc(this);
                }

                return _capabilities;
            }
            // The setter never replaces _capabilities: reading Capabilities makes sure the child
            // exists, then value goes to its Assign. Vacations, ScheduleTasks and TagInfo follow
            // the same pattern.
            set { Capabilities.Assign(value); }
        }

        [NotNull]
        public VacationsDoc Vacations
        {
            get
            {
                if (_vacations == null)
                {
                    _vacations = new VacationsDoc(this);
                }

                return _vacations;
            }
            set { Vacations.Assign(value); }
        }

        [NotNull]
        public ScheduleTasksDoc ScheduleTasks
        {
            get
            {
                if (_scheduleTasks == null)
                {
                    _scheduleTasks = new ScheduleTasksDoc(this);
                }

                return _scheduleTasks;
            }
            set { ScheduleTasks.Assign(value); }
        }

        [NotNull]
        public TagDoc TagInfo
        {
            get
            {
                if (_tagDoc == null)
                {
                    _tagDoc = new TagDoc(this);
                }

                return _tagDoc;
            }
            set { TagInfo.Assign(value); }
        }

        /// <summary>
        /// Uses Tag.ToString, as GetKey does, so a key built here from a type, name and value has
        /// the same form as one read from a resource's tag info.
        /// </summary>
        public static string ComposeKey(TagTypeEnum type, [NotNull]string name, Object value)
        {
            var tag = new Tag {Type = type, Name = name,};
            tag.SetValue(value);

            return tag.ToString();
        }

        public static int CompareKeys(string key1, string key2)
        {
            // Compares with the current culture and ignores case, so "Crew" and "crew" give 0.
            // Otherwise the sign follows String.Compare.
            return String.Compare(key1, key2, StringComparison.CurrentCultureIgnoreCase);
        }

        protected override void DestroySubElements()
        {
            // Clearing the caches makes each lazy getter build a new child document the next time
            // it is read.
            _capabilities = null;
            _vacations = null;
            _scheduleTasks = null;
            _tagDoc = null;
        }
    }

    public class ScheduleTasksDoc : XactDocContainer<ScheduleTask>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE_TASKS");

        public ScheduleTasksDoc()
            : base(TAG_NAME)
        {
        }

        public ScheduleTasksDoc([NotNull] ScheduleTasksDoc peer)
            : base(peer)
        {
        }

        public ScheduleTasksDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Add([NotNull] ScheduleTask childDoc)
        {
            // The task is appended after any existing children.
            AppendChild(childDoc);
        }

        public string TagName
        {
            get { return ReadString(TAG_NAME); }
        }
    }

    public class CapabilitiesDoc : XactDocContainer<CapabilityDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAPABILITIES");

        public CapabilitiesDoc()
            : base(TAG_NAME)
        {
        }

        public CapabilitiesDoc([NotNull] CapabilitiesDoc peer)
            : base(peer)
        {
        }

        public CapabilitiesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Assign([NotNull]CapabilitiesDoc peer)
        {
            base.Assign(peer);
        }

        public void Add([NotNull] CapabilityDoc childDoc)
        {
            AppendChild(childDoc);
        }

        /// <summary>
        /// Get receives the task string, and CapabilityDoc.GetKey returns Task. If nothing matches,
        /// the method returns without change. The inner Remove takes a CapabilityDoc, so it binds
        /// to the container's element overload rather than calling this method again.
        /// </summary>
        public void Remove(string task)
        {
            CapabilityDoc capability;
            if (Get(task, out capability))
            {
                Remove(capability);
            }
        }
    }

    public class CapabilityDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAPABILITY");
        private static readonly XMLTag ATTR_TASK = XMLTagStrings.GetTag("task");
        private static readonly XMLTag ATTR_ADJUST = XMLTagStrings.GetTag("adjustment");
        private static readonly XMLTag ATTR_MULTIJOB = XMLTagStrings.GetTag("multipleJobDay");

        public CapabilityDoc()
            : base(TAG_NAME)
        {
        }

        public CapabilityDoc([NotNull]CapabilityDoc peer)
            : base(peer)
        {
        }

        public void Assign([NotNull]CapabilityDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Reports the element tag for this document type, the same value the constructor passes to
        /// base.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Task
        {
            get { return ReadString(ATTR_TASK); }
            set { Write(ATTR_TASK, value); }
        }

        public int Adjustment
        {
            get { return ReadInt(ATTR_ADJUST); }
            set { Write(ATTR_ADJUST, value); }
        }

        public bool MultipleJobDay
        {
            get { return ReadBool(ATTR_MULTIJOB); }
            set { Write(ATTR_MULTIJOB, value); }
        }

        /// <summary>
        /// Capabilities are keyed by Task, so two capabilities with the same task text share one
        /// key.
        /// </summary>
        public override string GetKey()
        {
            return Task;
        }
    }

    public class VacationsDoc : XactDocContainer<VacationDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNAVAILABILITIES");

        public VacationsDoc()
            : base(TAG_NAME)
        {
        }

        public VacationsDoc([NotNull]VacationsDoc peer)
            : base(peer)
        {
        }

        public VacationsDoc([NotNull]XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Assign([NotNull]VacationsDoc peer)
        {
            base.Assign(peer);
        }
    }

    public class VacationDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNAVAILABILITY");
        private static readonly XMLTag UNAVAILABLE_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("start");
        private static readonly XMLTag ATTR_STOP = XMLTagStrings.GetTag("stop");
        private static readonly XMLTag ATTR_ALL_DAY = XMLTagStrings.GetTag("allDay");

        public VacationDoc()
            : base(TAG_NAME)
        {
        }

        public VacationDoc([NotNull]VacationDoc peer)
            : base(peer)
        {
        }

        public void Assign([NotNull]VacationDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Description
        {
            get { return ReadString(UNAVAILABLE_DESC); }
            set { Write(UNAVAILABLE_DESC, value); }
        }

        public XWDateTime Start
        {
            get { return ReadDateTime(ATTR_START); }
            set { Write(ATTR_START, value); }
        }

        public XWDateTime Stop
        {
            get { return ReadDateTime(ATTR_STOP); }
            set { Write(ATTR_STOP, value); }
        }

        public bool AllDay
        {
            get { return ReadBool(ATTR_ALL_DAY); }
            set { Write(ATTR_ALL_DAY, value); }
        }
    }
}
