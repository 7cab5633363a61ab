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
        // Named by 109 (Core.UI: TemplateGallery's login key) for the encryption the code uses by default (AES); added at the end as the same number, no number moved.
        Default = AES,
    }
}
