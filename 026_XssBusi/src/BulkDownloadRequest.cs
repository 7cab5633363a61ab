using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Xss.Busi
{
    /// <summary>
    /// Names one bucket, so every path is read from the same bucket.
    /// </summary>
    [DataContract(Namespace = "")]
    public class BulkDownloadRequest
    {
        private List<string> _paths;

        [DataMember] public string Bucket { get; set; }

        /// <summary>
        /// Gets or sets the collection of paths to download. 
        /// </summary>
        [DataMember]
        public List<string> Paths
        {
            // Lazily creates the list, so callers never see null even when the serializer skipped
            // it.
            get { return _paths ?? (_paths = new List<string>()); }
            set { _paths = value; }
        }
    }
}
