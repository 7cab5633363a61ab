namespace Ixrerio.MP.ProjMan.Model
{
    using System.Collections.Generic;

    using Core.Sys;
    using Interface.ITables;
    using Busi.ProjMan;

    /// <summary>
    /// A model for Gantt chart
    /// </summary>
    public class GanttChartModel : IModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GanttChartModel"/> class.
        /// </summary>
        /// <param name="state">
        /// The session state.
        /// </param>
        public GanttChartModel([NotNull] IXm8State state)
        {
            // Every collection and document is created empty, so consumers can use them before any
            // data is loaded.
            this.Data = new GanttChartData();
            this.Data.Xm8State = state;
            this.Data.ScheduleDocs = new List<Data.ScheduleDoc>();
            this.Data.ResourceDocs = new List<Data.SchedulableResourceDoc>();
            this.Data.PhasesDocs = new List<Data.SchedulePhaseDoc>();
            this.Data.SchedulableResourcesDoc = new Data.SchedulableResourcesDoc();
            this.Data.SchedulableDaysDoc = new Data.SchedulableDaysDoc();           
        }

        [NotNull]
        private GanttChartData _data;
        /// <summary>
        /// Gets or sets the schedule data.
        /// </summary>
        [NotNull]
        public GanttChartData Data
        {
            get
            {
                return this._data;
            }

            set
            {
                this._data = value;
            }
        }
    }
}
