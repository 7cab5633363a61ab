namespace Ixrerio.MP.ProjMan.Model
{
    using System.ComponentModel;
    using Core.Sys;

    /// <summary>
    ///     Container class for Capabilities (Tasks).
    /// </summary>
    public class CapabilitiesTask : INotifyPropertyChanged
    {
        private bool _isQualified;

        private bool _isMultipleJobs;

        private int _adjustment;

        /// <summary>
        ///     Gets or sets the TaskName.
        /// </summary>
        [NotNull]
        public string TaskName
        {
            get
            {
                return this._taskName;
            }

            set
            {
                this._taskName = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Task's display name.
        /// </summary>
        public string TaskDisplayName { get; internal set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is qualified.
        /// </summary>
        public bool IsQualified
        {
            get
            {
                return this._isQualified;
            }

            set
            {
                this._isQualified = value;
                this.OnChange("IsQualified");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is multiple jobs.
        /// </summary>
        public bool IsMultipleJobs
        {
            get
            {
                return this._isMultipleJobs;
            }

            set
            {
                this._isMultipleJobs = value;
                this.OnChange("IsMultipleJobs");
            }
        }

        /// <summary>
        ///     Gets or sets the Adjustment.
        /// </summary>
        public int Adjustment
        {
            get
            {
                return this._adjustment;
            }

            set
            {
                // The value is stored even when it is outside the -50 to 50 range.
                this._adjustment = value;

                // A non-zero adjustment within the range, such as 10, also marks the task
                // qualified. An adjustment of 0 or 60 leaves IsQualified as it is, and
                // qualification is never cleared here.
                if (this._adjustment <= this.CapabilitiesPercentageMaxValue && this._adjustment >= this.CapabilitiesPercentageMinValue)
                {
                    if (this._adjustment != 0)
                    {
                        this.IsQualified = true;
                    }
                }

                this.OnChange("Adjustment");
            }
        }

        /// <summary>
        ///     Gets the percentage max value.
        /// </summary>
        public int CapabilitiesPercentageMaxValue
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        ///     Gets the percentage min value.
        /// </summary>
        public int CapabilitiesPercentageMinValue
        {
            get
            {
                return -50;
            }
        }

        /// <summary>
        ///     The on change.
        /// </summary>
        /// 
        /// <param name="propertyName">
        ///     The property name.
        /// </param>
        private void OnChange([NotNull] string propertyName)
        {
            // The handler is copied to a local first so a subscriber that detaches between the
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler propertyChangedEvent = this.PropertyChanged;
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Event for Property Changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     The task name.
        /// </summary>
        [NotNull] private string _taskName;
    }
}
