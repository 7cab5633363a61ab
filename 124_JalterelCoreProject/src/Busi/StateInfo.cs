using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Holds the abbreviation and resource string key of a state/province.
    /// </summary>
    public class StateInfo
    {
        #region Private Members
        private readonly string _abbreviation;
        private readonly string _rcString;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StateInfo"/> class.
        /// </summary>
        /// <param name="abbreviation">The abbreviation.</param>
        /// <param name="rcString">The display string.</param>
        public StateInfo( string abbreviation, string rcString )
        {
            // No null check is made; DisplayName reads the key's Length, so a null key fails
            // there.
            _abbreviation = abbreviation;
            _rcString = rcString;
        }

        #region Public Properties

        /// <summary>
        /// Gets the abbreviation.
        /// </summary>
        /// <value>
        /// The abbreviation.
        /// </value>
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
        }

        /// <summary>
        /// Gets the display string. If no resource string RC key was
        /// associated with this state "state name", an empty string is
        /// returned.
        /// </summary>
        /// <value>
        /// The display string.
        /// </value>
        public string DisplayName
        {
            get
            {
                // An empty key skips the resource lookup and returns the empty string itself.
                return _rcString.Length > 0 ? RC.GetStr( _rcString ) : _rcString;
            }
        }

        /// <summary>Gets the RC string KEY.</summary>
        /// <value>The RC string KEY.</value>
        public string RCString
        {
            get
            {
                return _rcString;
            }
        }

        #region EmptyState
        /// <summary>
        /// Gets the empty state.
        /// </summary>
        /// <value>
        /// The empty state.
        /// </value>
        public static StateInfo EmptyState
        {
            get
            {
                // A new instance is made on each access, so callers must compare its fields, not
                // its reference.
                return new StateInfo( string.Empty, string.Empty );
            }
        }
        #endregion

        #endregion
    }
}
