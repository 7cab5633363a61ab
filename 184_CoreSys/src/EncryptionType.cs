namespace Core.Sys
{
    /// <summary>
    /// Types of Encryption
    /// </summary>
    public enum EncryptionType
    {
        /// <summary>
        /// No Encryption
        /// </summary>
        None = 0,

        /// <summary>
        /// Uses the Data Encryption Standard.  
        /// DES is not recommended and SHOULD only be used for compatibility with existing applications and data.
        /// </summary>
        DES,

        /// <summary>
        /// The Advanced Encryption Standard.  
        /// </summary>
        AES,
    }
}
