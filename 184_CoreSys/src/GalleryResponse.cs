namespace Core.Sys
{
    /// <summary>
    /// Different responses for the gallery api.
    /// </summary>
    public enum GalleryResponse
    {
        /// <summary>
        /// Success
        /// </summary>
        SUCCESS,

        /// <summary>
        /// Invalid
        /// </summary>
        INVALID_REQUEST,

        /// <summary>
        /// Invalid user
        /// </summary>
        INVALID_USER_PASS_COMBO,

        /// <summary>
        /// Bad xml
        /// </summary>
        INVALID_XML,

        /// <summary>
        /// Unkown version
        /// </summary>
        UNKOWN_VERSION,

        /// <summary>
        /// Invalid key
        /// </summary>
        INVALID_KEY,
    }
}
