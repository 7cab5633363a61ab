using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Key of a user's profile data request.
    /// </summary>
    public class UserProfileDataKeyItem
    {
        public   string               ProfileCode { get; set; }
        /// <summary>
        /// The user is required for the key. ProfileCode may be empty.
        /// </summary>
        [NotNull]
        public   string               User        { get; set; }
        public   UserProfileDataType  Type        { get; set; }
    }
    
    /// <summary>
    /// Entry in a selection list of user profile data.
    /// </summary>
    public class UserProfileDataSelectionItem
    {
        public   string               ProfileCode { get; set; }
        public   string               User        { get; set; }
        public   UserProfileDataType  Type        { get; set; }
        public   string               Code        { get; set; }
        public   string               Desc        { get; set; }
    }
}
