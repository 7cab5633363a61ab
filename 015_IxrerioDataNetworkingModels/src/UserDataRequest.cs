namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Reads or writes one user data file.
    /// </summary>
    public class UserDataRequest
    {
        public string Description { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// The Xid of the User we are updating Favorite Rooms or Favorite Items for!
        /// This can be different from the current logged in Xid.
        /// </summary>
        public string UserCode { get; set; }
        public byte[] Bytes { get; set; }

        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
