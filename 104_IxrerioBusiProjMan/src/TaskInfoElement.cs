/*
 * Wraps one ScheduleTask together with what GenerateChartElements builds for it: the main bar,
 * work and time-off sections, the percent-complete rectangle and an optional baseline. It also
 * keeps the predecessor links and parent phase that the connector pass reads. The constructor sets
 * only Task.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System.Collections.Generic;

    using Core.Sys;

    using Ixrerio.Data;

    public class TaskInfoElement
    {
        #region Constructors and Destructors

        public TaskInfoElement([NotNull] ScheduleTask task)
        {
            Task = task;
        }

        #endregion

        #region Public Properties

        [NotNull]
        public DrawingElement MainElement { get; set; }

        [NotNull]
        public ScheduleTask Task { get; set; }

        [NotNull]
        public List<DrawingElement> TimeOffs { get; set; }

        [NotNull]
        public List<DrawingElement> WorkSections { get; set; }

        [NotNull]
        public DrawingElement PercentComplete { get; set; }

        [NotNull]
        public DrawingElement BaseLine { get; set; }

        [NotNull]
        public List<TaskInfoElement> Predecessors { get; set; }

        [NotNull]
        public PhaseInfoElement ParentPhase { get; set; }
        #endregion
    }
}
