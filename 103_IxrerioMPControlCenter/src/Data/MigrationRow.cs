using Ixrerio.MP.ControlCenter.Model;
using Core.Sys.Extensions;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Jalterel.Core.Calculations;

namespace Ixrerio.MP.ControlCenter.Data
{
    /// <summary>
    /// Data for presenting a MigrationRow in the Local grid
    /// </summary>
    public class MigrationRow : NotifyingData
    {
        #region Fields
        /// <summary>
        /// May be null or empty; Name then falls back to ProjectCode.
        /// </summary>
        private readonly string _insuredName;
        private bool _isIndeter;
        private bool _isSyncing;
        private double _progress;
        private ProjectStatus _status;
        private int _destination;
        #endregion

        #region Properties
        /// <summary>Gets the Claim number</summary>
        public string ClaimNumber { get; }

        /// <summary>
        /// Returns the display status for the row
        /// </summary> 
        public string DisplayStatus => ProjectStatusData.ConvertStatusToDisplayString(
            false, _status, StatusAffix.None, _isSyncing ? ActionStatus.Syncing : ActionStatus.None);

        /// <summary>Gets the Project Guid</summary>
        public string Guid { get; }

        /// <summary>Gets or sets a value that determines whether to show indeterminate progress bar</summary>
        public bool IsIndeterminate
        {
            get { return _isIndeter; }
            set
            {
                _isIndeter = value;
                OnChange("IsIndeterminate");
            }
        }

        /// <summary>Gets or sets a value that determines whether to show indeterminate progress text as Syncing</summary>
        public bool IsSyncing
        {
            get { return _isSyncing; }
            set
            {
                _isSyncing = value;
                OnChange("IsSyncing");
            }
        }
        /// <summary>Gets the Insured name or when empty uses project code</summary>
        public string Name => _insuredName.IsNullOrEmpty() ? ProjectCode : _insuredName;
        /// <summary>Gets the Profile Code</summary>
        public string ProfileCode { get; }

        /// <summary>Gets or sets the Profile display</summary>
        public string ProfileDisplay { get; set; }

        /// <summary>Gets or sets the migration progress</summary>
        public double Progress
        {
            get { return _progress; }
            set
            {
                // Progress only moves forward, except that setting 0 resets it. For example, 40
                // followed by 30 stays at 40, while 40 followed by 0 becomes 0.
                if (value > _progress || SysMath.CompareDoubles(value, 0) == 0)
                {
                    _progress = value;
                    OnChange("Progress");
                }
            }
        }

        /// <summary>Gets Project code</summary>
        public string ProjectCode { get; }

        /// <summary>Gets or sets the project status</summary>
        public ProjectStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnChange("Status");
            }
        }

        /// <summary>
        /// Gets or sets the Destination
        /// </summary>
        public int Destination
        {
            get { return _destination; }
            set
            {
                _destination = value;
                OnChange("Destination");
            }
        }

        /// <summary>
        /// Gets and sets if the XSS has finished
        /// </summary>
        public bool XssFinished { get; set; }
        /// <summary>
        /// Set after construction and raises no change notification.
        /// </summary>
        public string RenamedProjectCode { get; set; }
        public string ProjectOwner { get; }
        #endregion

        #region Constructors
        /// <summary>Instantiates a new instance of the <see cref="MigrationRow"/> class.</summary>
        /// <param name="guid">GUID of project.</param>
        /// <param name="iName">Insured name</param>
        /// <param name="projCode">Project Code of project.</param>
        /// <param name="cNum">Claim number of project.</param>
        /// <param name="profileCode">Project Profile Code</param>
        /// <param name="profileDisplay">Project Profile Display</param>
        /// <param name="projectOwner">Project Owner</param>
        public MigrationRow(string guid, string iName, string projCode, string cNum, string profileCode, string profileDisplay, string projectOwner)
        {
            Guid = guid;
            _insuredName = iName;
            ProjectCode = projCode;
            ClaimNumber = cNum;
            ProfileCode = profileCode;
            ProfileDisplay = profileDisplay;
            ProjectOwner = projectOwner;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the information about the <see cref="MigrationRow"/> data type
        /// </summary>
        /// <returns>
        /// Info about MigrationRow, including the Guid, Name, Claim Number, and Profile Display
        /// </returns>
        public override string ToString()
        {
            // Used for logging rows; Name already includes the project code fallback.
            return string.Format(
                "Guid:'{0}' Name:'{1}' Claim Number:'{2}' Profile Display:'{3}'", Guid, Name, ClaimNumber, ProfileDisplay);
        }
        #endregion

    }

}
