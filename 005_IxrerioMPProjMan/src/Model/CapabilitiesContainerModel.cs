namespace Ixrerio.MP.ProjMan.Model
{
    using System.Collections.ObjectModel;

    using Core.Data;
    using Core.Sys;
    using Core.Interface.ITables;
    using Interface.ITables;
    using Data;

    /// <summary>
    /// Container for Capabilities
    /// </summary>
    public class CapabilitiesContainerModel : ResourcesBaseModel
    {
        // Backing members
        [NotNull] private CapabilitiesDoc _capabilityDocument;
        [NotNull]
        private ObservableCollection<CapabilitiesTask> _tasks;
        /// <summary>
        /// Task names start as an empty collection, while CapabilitiesTasksCollection stays null
        /// until it is assigned.
        /// </summary>
        [NotNull]
        private ObservableCollection<string> _taskNames = new ObservableCollection<string>();
        private bool _isBusy;

        /// <summary>
        /// Gets or sets the capability document.
        /// </summary>
        [NotNull]
        public CapabilitiesDoc CapabilityDocument
        {
            get
            {
                return this._capabilityDocument;
            }

            set
            {
                this._capabilityDocument = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Task Names.
        /// </summary>
        [NotNull]
        public ObservableCollection<string> TaskNames
        {
            get
            {
                return this._taskNames;
            }

            set
            {
                this._taskNames = value;
            }
        }

        /// <summary>
        ///     Gets or sets the list of tasks.
        /// </summary>
        [NotNull]
        public ObservableCollection<CapabilitiesTask> CapabilitiesTasksCollection
        {
            get
            {
                return this._tasks;
            }

            set
            {
                this._tasks = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            set
            {
                this._isBusy = value;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CapabilitiesContainerModel"/> class.
        /// </summary>
        /// <param name="xm8State">
        ///     The state.
        /// </param>
        /// <param name="capabilities">
        ///     The capabilities.
        /// </param>
        /// <param name="readOnly">
        /// The read Only.
        /// </param>
        public CapabilitiesContainerModel([NotNull] IXm8State xm8State, [NotNull] CapabilitiesDoc capabilities, bool readOnly)
        {
            // Only the state, the read-only flag and the document are set here; the other base
            // documents are left unset.
            this.Xm8State = xm8State;
            this.ReadOnly = readOnly;
            this.CapabilityDocument = capabilities;
        }
    }
}
