using System.Runtime.Serialization;

namespace Xss.Busi
{
    [DataContract(Namespace = "")]
    public class ListBucketsResponse : BaseXssResponse
    {
        /// <summary>
        /// Gets or sets the buckets readable/writable by the application.
        /// </summary>
        [DataMember]
        public BucketCollection Buckets { get; set; }
    }
}
