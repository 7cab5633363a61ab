using System;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Model for the schedule edit dialog. It carries the mode, read-only flag and names, and the
    /// dialog reads DialogResult afterwards.
    /// </summary>
    public class ScheduleEditModel : ResourcesBaseModel
    {
        private string _scheduleNameProvided;
        private bool _dialogResult;
        private string _scheduleDescription;
        private ScheduleMode _mode;
        private string _scheduleName;
        private string _codeName;
        private string _templateDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleEditModel"/> class.
        /// </summary>
        /// <param name="xm8State">State of the Ixrerio.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="readOnly">if set to <c>true</c> [readOnly].</param>
        /// <param name="codeName">Name of the code.</param>
        public ScheduleEditModel([NotNull] IXm8State xm8State, ScheduleMode mode, bool readOnly, string codeName)
        {
            // Nothing here checks the code name, so null or empty is passed on unchanged.
            Xm8State = xm8State;
            ReadOnly = readOnly;
            ModeSchedule = mode;
            CodeName = codeName;
        }

        /// <summary>
        /// Gets or sets the name of the schedule.
        /// </summary>
        /// <value>The name of the schedule.</value>
        [NotNull]
        public string ScheduleName
        {
            // Plain fields with no change notification and no validation; null may be stored
            // despite the attributes.
            get { return _scheduleName; }
            set { _scheduleName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [dialog result].
        /// </summary>
        /// <value><c>true</c> if [dialog result]; otherwise, <c>false</c>.</value>
        public bool DialogResult
        {
            // Set by the dialog so the caller can tell whether the edit was confirmed.
            get { return _dialogResult;}
            set { _dialogResult = value;}
        }

        /// <summary>
        /// Gets or sets the name of the schedule provided.
        /// </summary>
        /// <value>The name of the schedule provided.</value>
        [NotNull]
        public string ScheduleNameProvided
        {
            get { return _scheduleNameProvided; }
            set { _scheduleNameProvided = value; }
        }

        /// <summary>
        /// Gets or sets the schedule description.
        /// </summary>
        /// <value>The schedule description.</value>
        [NotNull]
        public string ScheduleDescription
        {
            get
            {
                // The description is never null on read; an unset or null value becomes an empty
                // string and is stored.
                if (_scheduleDescription == null)
                {
                    _scheduleDescription = String.Empty;
                }
                return _scheduleDescription;
            }
            set { _scheduleDescription = value; }
        }

        /// <summary>
        /// Gets or sets the mode schedule.
        /// </summary>
        /// <value>The mode schedule.</value>
        public ScheduleMode ModeSchedule
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Gets or sets the name of the code.
        /// </summary>
        /// <value>The name of the code.</value>
        [NotNull]
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; }
        }

        /// <summary>
        /// Gets or sets the description of the template.
        /// </summary>
        /// <value>The description of the template.</value>
        [NotNull]
        public string TemplateDescription
        {
            get { return _templateDescription; }
            set { _templateDescription = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        public bool IsBusy { get; set; }
    }
}
