using System;
using Core.Sys;
using Core.Sys.Windows;
using Core.Busi;
using Core.Data;

using Shared.Logging;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.MP.Low;

namespace Ixrerio.MP.ControlCenter.Model
{
    /// <summary>
    /// This is a grid row for a claim assignment. It raises change notification only for
    /// CheckboxText, because the other properties are set once when the row is created.
    /// </summary>
    public class AssignmentGridRow : NotifyingData
    {
        #region Public Properties

        /// <summary>
        /// Project name of assignment.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Owner of the assignment.
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// Profile name of assignment. PLEASE NOTE IF YOU ARE LOOKING FOR AA ALPHA
        /// PROFILE NAME THIS IS NOT IT!
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// Profile code of assignment.
        /// </summary>
        public string ProfileCode { get; set; }

        /// <summary>
        /// Claim rep code of assignment.
        /// </summary>
        public string ClaimRepCode { get; set; }

        /// <summary>
        /// Managment file number (or company transactiond id) of assignment.
        /// This is the instance of the assignment.
        /// </summary>
        public string Mfn { get; set; }

        /// <summary>
        /// Dataset of the assignment. This is the generation of the instance.
        /// </summary>
        public string DataSet { get; set; }

        /// <summary>
        /// Returns whether this is checked out or not.
        /// </summary>
        public bool IsCheckedOut { get; }

        /// <summary>
        /// Status of assignment.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Total of project.
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// Guid of project.
        /// </summary>
        public string ProjectGUID { get; set; }

        /// <summary>
        /// Insured name of assignment.
        /// </summary>
        public string InsuredName { get; set; }

        /// <summary>
        /// Company xactnet address of assignment.
        /// </summary>
        public string UserXactNetAddress { get; set; }

        /// <summary>
        /// Relevant date to display with tooltip check box.
        /// </summary>
        public string RelevantDate { get; set; }

        /// <summary>
        /// Checkbox text to descript what relevant date to use
        /// </summary>
        public string CheckboxText 
        {
            get
            {
                return _checkboxText;
            }
            set
            {
                _checkboxText = value;
                // The checkbox label can change after the row is shown, so the grid is notified
                // when it does.
                OnChange(nameof(CheckboxText));
            }
        }
        private string _checkboxText = "";

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Constructor for assignment grid row.
        /// </summary>
        /// <param name="owner">Owner of assignment. Virtual name name.</param>
        /// <param name="profileCode">Profile code of assignment.</param>
        /// <param name="claimRepCode">Claim rep code of assignment.</param>
        /// <param name="dataSet">Dataset of assignment.</param>
        /// <param name="statusEnum">Status of assignment in an enum format.</param>
        /// <param name="status">Status of assignment in a string format.</param>
        /// <param name="mfn">Managment file number (PROID) of assignment.</param>
        /// <param name="total">Total of assignment.</param>
        public AssignmentGridRow(string owner, string profileCode, string claimRepCode, string dataSet, ProjectStatus statusEnum, string status, string mfn, decimal total)
        {
            Owner = owner;
            // The profile shows the translated display name, while ProfileCode keeps the raw code
            // for lookups.
            Profile = Language.GetTranslatedProfileName(profileCode);
            ProfileCode = profileCode;
            ClaimRepCode = claimRepCode;
            DataSet = dataSet;
            // Checked-out state is fixed at construction and is true only for the Assigned status.
            IsCheckedOut = statusEnum == ProjectStatus.Assigned;
            Status = status;
            Mfn = mfn;
            Total = total;
        }

        /// <summary>
        /// Constuctor for thean assignment grid row.
        /// </summary>
        /// <param name="profileCode">The profile code of the assignment.</param>
        /// <param name="assignmentChoice">The assignment choice to initialize with.</param>
        public AssignmentGridRow(string profileCode, AssignmentChoicesResult assignmentChoice)
            : this(assignmentChoice.UsersName, profileCode, assignmentChoice.ClaimRepCode, 
                 assignmentChoice.DataSet, ProjectStatus.All, 
                 assignmentChoice.AssignmentStatus, assignmentChoice.TransactionId, 
                 assignmentChoice.GrossEstimate)
        {
            // These two values are set only by this constructor. The other constructor leaves them
            // null.
            UserXactNetAddress = assignmentChoice.XnAddress;
            InsuredName = assignmentChoice.InsuredName;
        }

        #endregion Constructor

        #region Public methods

        #region To String

        /// <summary>
        /// This gives a short identifying text for logs and debugging, built from owner, profile,
        /// claim rep code and dataset.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Owner: {0} - Profile: {1} - ClaimRepCode: {2} - DataSet: {3}",
                Owner, Profile, ClaimRepCode, DataSet);
        }

        #endregion To String

        #endregion Public methods
    }
}
