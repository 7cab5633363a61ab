using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;

namespace Xss.Busi
{
    /// <summary>
    ///     Encapsulates response data from requests for key ID and base64 encoded key
    /// </summary>
    [DataContract(Namespace = "")]
    public class XssCredentials
    {
        ///     Id for base64Key (that will be used in the signature digest calculation)
        [DataMember]
        public string KeyId { get; set; }

        // base64 encoded key
        [DataMember]
        public string Base64Key { get; set; }

        /// <summary>
        /// The result includes the key id only and leaves out the Base64Key.
        /// </summary>
        public override string ToString()
        {
            return string.Format("KeyId={0}", KeyId);
        }
    }

    /// <summary>
    ///     Encapsulates response data from List Buckets
    /// </summary>
    [DataContract(Namespace = "")]
    public class Bucket
    {
        [DataMember] public string Name { get; set; }
    }

    /// <summary>
    /// Namespace is empty so the collection and its items serialize without an XML namespace,
    /// matching the other contracts here.
    /// </summary>
    [CollectionDataContract(Namespace = "")]
    public class BucketCollection : List<Bucket>
    {
        public BucketCollection()
        {
        }

        /// <summary>
        /// Copies the given items into a new list; later changes to the source sequence are not
        /// reflected.
        /// </summary>
        public BucketCollection(IEnumerable<Bucket> collection) : base(collection)
        {
        }
    }

    /// <summary>
    /// Every response derives from this, so callers check Success before reading any other member;
    /// Error holds the reason otherwise.
    /// </summary>
    [DataContract(Namespace = "")]
    public class BaseXssResponse
    {
        /// <summary>
        ///     true if the call was successful
        /// </summary>
        [DataMember]
        public bool Success { get; set; }

        /// <summary>
        ///     Failure message if Success is false
        /// </summary>
        [DataMember]
        public string Error { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from DeleteFile call
    /// </summary>
    [DataContract(Namespace = "")]
    public class DeleteFileResponse : BaseXssResponse
    {
    }

    /// <summary>
    ///     Encapsulates response data from GetFileLength call
    /// </summary>
    [DataContract(Namespace = "")]
    public class GetFileLengthResponse : BaseXssResponse
    {
        /// <summary>
        ///     length of the file if call was sucecssful
        /// </summary>
        [DataMember]
        public long FileLength { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from RequestNewKey
    /// </summary>
    [DataContract(Namespace = "")]
    public class RequestNewKeyResponse : BaseXssResponse
    {
        /// <summary>
        ///     New key if the call was successful
        /// </summary>
        [DataMember]
        public XssCredentials Credentials { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from RequestCredentials
    /// </summary>
    [DataContract(Namespace = "")]
    public class RequestCredentialsResponse : BaseXssResponse
    {
        /// <summary>
        /// The list starts empty rather than null, so callers can enumerate Credentials without a
        /// null check when the response carries no keys.
        /// </summary>
        public RequestCredentialsResponse()
        {
            // Deserialization does not run this constructor, so a response lacking Credentials can
            // still leave it null.
            Credentials = new List<XssCredentials>();
        }

        /// <summary>
        ///     New key(s) if the call was successful
        /// </summary>
        [DataMember]
        public List<XssCredentials> Credentials { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from changing bucket access permissions
    /// </summary>
    [DataContract(Namespace = "")]
    public class ModifyBucketAccessResponse : BaseXssResponse
    {
    }

    /// <summary>
    ///     Encapsulates response data from deleting a bucket
    /// </summary>
    [DataContract(Namespace = "")]
    public class DeleteBucketResponse : BaseXssResponse
    {
    }

    /// <summary>
    ///     Encapsulates response data from querying bucket access
    /// </summary>
    [DataContract(Namespace = "")]
    public class QueryBucketAccessResponse : BaseXssResponse
    {
        /// <summary>
        ///     AWS S3 Canonical User / XSS Key ID of bucket owner (creator of the bucket)
        /// </summary>
        [DataMember]
        public string Owner { get; set; }

        /// <summary>
        ///     List if AWS S3 Canonical Users / XSS Key IDs that have read access to the bucket.
        ///     This list does not include the bucket owner
        /// </summary>
        [DataMember]
        public List<string> Read { get; set; }

        /// <summary>
        ///     List if AWS S3 Canonical Users / XSS Key IDs that have write access to the bucket.
        ///     This list does not include the bucket owner
        /// </summary>
        [DataMember]
        public List<string> Write { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from init uploading a file
    /// </summary>
    [DataContract(Namespace = "")]
    public class InitUploadResponse : BaseXssResponse
    {
        /// <summary>
        /// ChunkSize and TotalChunks come from the server and set how the file is split, so each
        /// chunk upload must follow them rather than a local size.
        /// </summary>
        [DataMember] public int ChunkSize { get; set; }

        [DataMember] public int TotalChunks { get; set; }

        /// <summary>
        /// Token ties later chunk uploads to this upload; it is only meaningful when Success is
        /// true.
        /// </summary>
        [DataMember] public string Token { get; set; }
    }

    /// <summary>
    ///     Encapsulates response data from uploading a chunk for file
    /// </summary>
    [DataContract(Namespace = "")]
    public class UploadChunkResponse : BaseXssResponse
    {
    }

    [DataContract(Namespace = "")]
    public class UploadCompleteResponse : BaseXssResponse
    {
        [DataMember] public string Bucket { get; set; }

        [DataMember] public string Path { get; set; }
    }

    [DataContract(Namespace = "")]
    public class ListBucketsResponse : BaseXssResponse
    {
        [DataMember] public BucketCollection Buckets { get; set; }
    }

    [DataContract(Namespace = "")]
    public class RequestNewBucketResponse : BaseXssResponse
    {
        [DataMember] public string Bucket { get; set; }
    }

    [DataContract(Namespace = "")]
    public class AliveResponse : BaseXssResponse
    {
        /// <summary>
        /// Reports the two servers separately, so one can be up while the other is down.
        /// </summary>
        [DataMember] public bool AuthServerAlive { get; set; }

        [DataMember] public bool XssAlive { get; set; }
    }

    [DataContract(Namespace = "")]
    public class CopyFilesRequest
    {
        [DataMember] public List<CopyFileRequest> Files { get; set; }
    }

    /// <summary>
    /// Unlike its request, this contract keeps the default namespace, so its XML element names
    /// differ from the other contracts.
    /// </summary>
    [DataContract]
    public class CopyFilesResponse : BaseXssResponse
    {
        /// <summary>
        /// Lists only the copies that failed; an empty or missing list with Success true means
        /// every copy went through.
        /// </summary>
        [DataMember] public List<CopyFileFailure> Failures { get; set; }
    }

    [DataContract(Namespace = "")]
    public class CopyFileRequest
    {
        [DataMember] public string SourceBucket { get; set; }

        [DataMember] public string SourcePath { get; set; }

        [DataMember] public string DestinationBucket { get; set; }

        [DataMember] public string DestinationPath { get; set; }

        /// <summary>
        /// Example: bucket "a", path "x.txt" copied to bucket "b", path "y.txt" gives "a/x.txt
        /// =&gt; b/y.txt".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}/{1} => {2}/{3}", SourceBucket, SourcePath, DestinationBucket, DestinationPath);
        }
    }

    /// <summary>
    /// Inherits the four location members, so each failure names the exact copy that failed, with
    /// Reason added.
    /// </summary>
    [DataContract]
    public class CopyFileFailure : CopyFileRequest
    {
        [DataMember] public string Reason { get; set; }
    }
}
