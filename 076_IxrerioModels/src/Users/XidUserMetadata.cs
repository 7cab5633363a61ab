namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Exposes common properties of an Xact Exchange user.
    /// </summary>
    public class XidUserMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the Xid of the user.
        /// </summary>
        public long Xid
        {
            // A long. Every xid reference in these models, such as CreatedBy and the search Xids
            // sets, uses the same type.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the XIDs username.
        /// </summary>
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// The first name of the user.
        /// </summary>
        public string FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last name of the user.
        /// </summary>
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the phone number of the user.
        /// </summary>
        public string PhoneNumber
        {
            // Free text, with no format enforced here.
            get;
            set;
        }
        #endregion
    }
}
