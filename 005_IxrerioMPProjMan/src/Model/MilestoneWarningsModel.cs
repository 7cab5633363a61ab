using Ixrerio.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Core.Sys.ButtonControllers;
using Core.MP.Model;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Model for the MilestoneWarning conrol in the Resource Dialog
    /// </summary>
    public class MilestoneWarningsModel : ResourcesBaseModel
    {
        /// <summary>
        /// Model for the milestone-warnings control. It holds the phases, schedule and resource
        /// documents the control edits.
        /// </summary>
        private SchedulePhasesDoc _milestoneWarningsPhases;
        private ScheduleDoc _scheduleDoc;
        private SchedulableResourcesDoc _schedulableResourcesDoc;

        /// <summary>
        /// Initializes a new instance of the <see cref="MilestoneWarningsModel"/> class.
        /// </summary>
        public MilestoneWarningsModel([NotNull]SchedulePhasesDoc milestoneWarningsPhases, [NotNull]ScheduleDoc scheduleDoc, [NotNull]SchedulableResourcesDoc schedulableResources)
        {
            MilestoneWarningsPhases = milestoneWarningsPhases;
            ScheduleDoc = scheduleDoc;
            SchedulableResourcesDoc = schedulableResources;
        }

        /// <summary>
        /// Gets or sets the milestone warnings phases.
        /// </summary>
        /// <value>The milestone warnings phases.</value>
        [NotNull]
        public SchedulePhasesDoc MilestoneWarningsPhases
        {
            get
            {
                // A null field, whether from the constructor or a later set, is replaced on read
                // with a new empty document, so these getters never return null.
                if (_milestoneWarningsPhases == null)
                {
                    _milestoneWarningsPhases = new SchedulePhasesDoc();
                }
                return _milestoneWarningsPhases;
            }
            set { _milestoneWarningsPhases = value; }
        }

        /// <summary>
        /// Gets or sets the schedule doc.
        /// </summary>
        /// <value>The schedule doc.</value>
        [NotNull]
        public ScheduleDoc ScheduleDoc
        {
            get
            {
                if (_scheduleDoc == null)
                {
                    // The fallback document is fresh and not tied to any caller's data, so edits
                    // made to it reach no one else.
                    _scheduleDoc = new ScheduleDoc();
                }
                return _scheduleDoc;
            }
            set { _scheduleDoc = value; }
        }

        /// <summary>
        /// Gets or sets the schedulable resources doc.
        /// </summary>
        /// <value>The schedulable resources doc.</value>
        [NotNull]
        public SchedulableResourcesDoc SchedulableResourcesDoc
        {
            get
            {
                if (_schedulableResourcesDoc == null)
                {
                    _schedulableResourcesDoc = new SchedulableResourcesDoc();
                }
                return _schedulableResourcesDoc;
            }
            set { _schedulableResourcesDoc = value; }
        }
    }
}
