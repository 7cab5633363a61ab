namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Values for the SecurityTier fields; 0 means not set and is not serialized on users.
    /// </summary>
    public static class XidSecurityTier
    {
        /// <summary>
        /// Default security tier
        /// </summary>
        public const long Default = 100;
        /// <summary>
        /// Default security tier plus
        /// </summary>
        public const long DefaultPlus = 150;
        /// <summary>
        /// Elevated security tier
        /// </summary>
        public const long Elevated = 200;
    }
}
