namespace Ixrerio.MP.ProjMan.Model
{
    using System;
    using Core.Sys;
    using Core.Data;

    /// <summary>
    /// Grid row pairing an assignment with a profile.
    /// </summary>
    public class AssignmentRow : SmartListRow
    {
        #region Columns

        public const string COL_ASSIGNMENT = "Assignment";
        public const string COL_PROFILE = "Profile";

        #endregion

        /// <summary>
        /// The _Assignment.
        /// </summary>
        [NotNull]
        private string _assignment;

        /// <summary>
        /// The _Profile.
        /// </summary>
        [NotNull]
        private string _profile;
        /// <summary>
        /// Initializes a new instance of the <see cref="AssignmentRow"/> class.
        /// </summary>
        /// <param name="assignment">
        /// The assignment.
        /// </param>
        /// <param name="profile">
        /// The profile.
        /// </param>
        public AssignmentRow([NotNull]string assignment, [NotNull]string profile)
        {
            // The constructor writes the fields directly, so no change notification is raised.
            this._assignment = assignment;
            this._profile = profile;
        }

        #region Properties

        /// <summary>
        /// Gets or sets Assignment.
        /// </summary>
        [NotNull]
        public string Assignment
        {
            get
            {
                return this._assignment;
            }

            set
            {
                // OnChange is raised only when the value actually differs.
                if (value != this._assignment)
                {
                    this._assignment = value;
                    this.OnChange(COL_ASSIGNMENT);
                }
            }
        }
        /// <summary>
        /// Gets or sets Profile.
        /// </summary>
        [NotNull]
        public string Profile
        {
            get
            {
                return this._profile;
            }

            set
            {
                if (value != this._profile)
                {
                    this._profile = value;
                    this.OnChange(COL_PROFILE);
                }
            }
        }
        /// <summary>
        /// Gets the col val.
        /// </summary>
        /// <param name="columnName">
        /// The column name.
        /// </param>
        /// <returns>
        /// The System.Object.
        /// </returns>
        /// <exception cref="ArgumentException">ArgumentException
        /// </exception>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_ASSIGNMENT:
                    return this.Assignment;
                case COL_PROFILE:
                    return this.Profile;
            }

            // Any name other than the two column constants throws.
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }
        /// <summary>
        /// Gets the column keys.
        /// </summary>
        public override string[] ColumnKeys
        {
            get
            {
                // The same shared array is returned to every caller.
                return _keyColumns;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// The _key columns.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { COL_ASSIGNMENT, COL_PROFILE };

        #endregion
    }
}
