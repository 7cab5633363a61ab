namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Request for a single data file inside a profile; Description and Data are read only on
    /// upload.
    /// </summary>
    public class ProfileDataRequest
    {
        /// <summary>
        /// The code of the profile containing the requested data file.
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// Type is a 3 char constant that matches the 'FT' in _RecordType.
        /// The three char constant is used as the File Name (Code) for name based pricelists.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Code is the file name of the data file requested
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Description is only used when pushing new repository records using ProfileDataUpload.
        /// Ignored otherwise
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Data is the file data i.e. the byte array of the blocked report.
        /// This field is only used when pushing new repository records to the Cloud using ProfileDataUpload.
        /// Ignored otherwise
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// InstanceId and Xid scope the request to an instance and a user.
        /// </summary>
        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
