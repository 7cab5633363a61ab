using System;

namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Represents a user on IXRERIO -- in other words, a V1 user account on
    /// XactExchange.
    /// </summary>
    public class XidUser : XidUserMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the preferences for a given XID user.
        /// </summary>
        public AccountPreferences Preferences
        {
            // Culture is a plain string. QueryLanguageExtensions.CodeToLanguage turns codes such
            // as "fr" into a QueryLanguage.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last date/time the user logged in.
        /// </summary>
        public DateTime? LastLogin
        {
            // Nullable, unlike Created and Updated, which fall back to DateTime.MinValue when
            // unset.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the user account was created.
        /// </summary>
        public DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the user account was last updated.
        /// </summary>
        public DateTime Updated
        {
            get;
            set;
        }
        #endregion
    }
}
