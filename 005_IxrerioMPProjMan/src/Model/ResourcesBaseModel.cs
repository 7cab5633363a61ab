namespace Ixrerio.MP.ProjMan.Model
{
    using Core.Sys;
    using Core.Data;

    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    ///     Base model for all models related to Assignments and Schedule date/time periods.
    /// </summary>
    public abstract class ResourcesBaseModel : IModel
    {
        // backing members
        [NotNull] private IXm8State _xm8State;
        [NotNull] private SchedulableResourceDoc _schedResDoc;
        [NotNull] private SchedulableResourcesDoc _schedulableResourceDocuments;
        [NotNull] private SchedulableDaysDoc _scheduleDaysDoc;
        [NotNull] private ScheduleDoc _scheduleDocument;

        /// <summary>
        ///     Gets or sets the Ixrerio state.
        /// </summary>
        [NotNull]
        public IXm8State Xm8State
        {
            get
            {
                return this._xm8State;
            }

            set
            {
                this._xm8State = value;
            }
        }

        /// <summary>
        ///     Gets or sets the schedule resource document.
        /// </summary>
        [NotNull]
        public SchedulableResourceDoc SchedResDoc
        {
            get
            {
                return this._schedResDoc;
            }

            set
            {
                this._schedResDoc = value;
            }
        }

        /// <summary>
        ///     Gets or sets the schedulable resource documents.
        /// </summary>
        [NotNull]
        public SchedulableResourcesDoc SchedulableResourceDocuments
        {
            get
            {
                return this._schedulableResourceDocuments;
            }

            set
            {
                this._schedulableResourceDocuments = value;
            }
        }

        /// <summary>
        ///     Gets or sets the schedule days doc.
        /// </summary>
        [NotNull]
        public SchedulableDaysDoc ScheduleDaysDoc
        {
            get
            {
                return this._scheduleDaysDoc;
            }

            set
            {
                this._scheduleDaysDoc = value;
            }
        }

        /// <summary>
        ///     Gets or sets the schedule document.
        /// </summary>
        [NotNull]
        public ScheduleDoc ScheduleDocument
        {
            get
            {
                return this._scheduleDocument;
            }

            set
            {
                this._scheduleDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is read only.
        /// </summary>
        public bool ReadOnly { get; set; }
    }
}
