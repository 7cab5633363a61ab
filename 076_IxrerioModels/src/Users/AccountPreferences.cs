namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Represents all of the settings/preferences for a certain XID account.
    /// </summary>
    public class AccountPreferences
    {
        #region Properties
        /// <summary>
        /// Gets or sets the user's chosen language.
        /// </summary>
        public string Culture
        {
            // A free-form string. CodeToLanguage matches only bare codes like "de" and falls back
            // to English.
            get;
            set;
        }
        #endregion
    }
}
