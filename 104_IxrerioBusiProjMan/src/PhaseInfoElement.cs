/*
 * Holds one schedule phase for the Gantt chart: its name, start date and delayed finish date, read
 * once from the SchedulePhaseDoc, plus the task elements listed under it.
 */
namespace Ixrerio.Busi.ProjMan
{
    using System.Collections.Generic;

    using Core.Sys;

    using Ixrerio.Data;

    public class PhaseInfoElement
    {
        #region Constructors and Destructors

        public PhaseInfoElement([NotNull] SchedulePhaseDoc phaseDoc)
        {
            Name = phaseDoc.Name;
            PhaseDoc = phaseDoc;
            StartDateTime = phaseDoc.GetStartDate();
            EndDateTime = phaseDoc.GetFinishDateWithDelay();
            TaskElements = new List<TaskInfoElement>();
        }

        #endregion

        #region Public Properties

        [NotNull]
        public SchedulePhaseDoc PhaseDoc { get; private set; }

        [NotNull]
        public string Name { get; set; }

        /// <summary>
        /// False until set. GenerateChartElements then draws a plus sign on the phase and gives its
        /// tasks no rows.
        /// </summary>
        public bool IsExpanded { get; set; }

        [NotNull]
        public List<TaskInfoElement> TaskElements { get; set; }

        [NotNull]
        public XWDateTime StartDateTime { get; set; }

        [NotNull]
        public XWDateTime EndDateTime { get; set; }

        #endregion
    }
}
