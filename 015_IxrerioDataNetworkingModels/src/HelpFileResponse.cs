namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Help file bytes with success and message fields.
    /// </summary>
    public class HelpFileResponse
    {
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets any message associated with this report.  Probably only set with the request is unsuccessful
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets the timestamp of when the report was generated
        /// </summary>
        public string TimeStamp { get; set; }

        public byte[] HelpFileBytes { get; set; }

        public HelpFileDocs FileType { get; set; }
    }
}
