/*
 * Records the state of one named phase within a named schedule as an XML element;
 * ScheduleGanttUISettings holds these as its children.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data
{
    public class SchedulePhaseNameAndState : XactDocContained
    {
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULE_PHASE_NAME_AND_STATE");
        static readonly XMLTag ATTR_PARENT_SCHEDULE_NAME = XMLTagStrings.GetTag("parentScheduleName");
		static readonly XMLTag ATTR_PHASE_NAME = XMLTagStrings.GetTag("phaseName");
        static readonly XMLTag ATTR_PHASE_STATE = XMLTagStrings.GetTag("phaseState");

		public SchedulePhaseNameAndState() : base(TAG_NAME) { }
        /// <summary>
        /// Creates the element and writes all three attributes in one step.
        /// </summary>
        public SchedulePhaseNameAndState(string parentScheduleName, string phaseName, int state) : base(TAG_NAME)
        {
            ParentScheduleName = parentScheduleName;
            PhaseName = phaseName;
            PhaseState = state;
        }
		/// <summary>
		/// Builds the element from a ScheduleTask through the base copy constructor, not from
		/// another instance of this class.
		/// </summary>
		public SchedulePhaseNameAndState([NotNull]ScheduleTask peer) : base(peer) { }

        public string TagName => ReadString(TAG_NAME);
		public string PhaseName { get => ReadString(ATTR_PHASE_NAME); set => Write(ATTR_PHASE_NAME, value); }
        public string ParentScheduleName { get => ReadString(ATTR_PARENT_SCHEDULE_NAME); set => Write(ATTR_PARENT_SCHEDULE_NAME, value); }
        public int PhaseState { get => ReadInt(ATTR_PHASE_STATE); set => Write(ATTR_PHASE_STATE, value); }
    }
}
