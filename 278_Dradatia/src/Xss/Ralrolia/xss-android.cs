#pragma warning disable 1591

namespace Xss.Ralrolia
{
	/// <summary>
	/// XSS server credentials
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "XssCredentials", Namespace = "")]
	public class XssCredentials 
	{

		/// <summary>
		/// Key ID
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string KeyId { get; set; }

		/// <summary>
		/// Base64-encoded key
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Base64Key { get; set; }

		/// <summary>
		/// Initializes a new instance of the class
		/// </summary>
		public XssCredentials()
		{
		}

		/// <summary>
		/// Obtain a string representation of the object
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString() 
		{
			// The returned text contains the key ID only and leaves out the Base64Key. A null
			// KeyId formats as an empty string rather than throwing, so an empty credentials
			// object gives "KeyId=". This string is for display only and is not a parseable
			// serialization of the credentials.
			return string.Format("KeyId={0}", KeyId);
		}
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Bucket
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "Bucket", Namespace = "")]
	public class Bucket 
	{

		/// <summary>
		/// Bucket name
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Name { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Collection of buckets
	/// </summary>
	[System.Runtime.Serialization.CollectionDataContract(Name = "BucketCollection", Namespace = "", ItemName = "Bucket")]
	public class BucketCollection : System.Collections.Generic.List<Xss.Ralrolia.Bucket> 
	{
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Delete file response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "DeleteFileResponse", Namespace = "")]
	public class DeleteFileResponse : Xss.Ralrolia.BaseXssResponse
	{
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Get file length response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "GetFileLengthResponse", Namespace = "")]
	public class GetFileLengthResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Length of the file
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public long FileLength { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Create new key response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "RequestNewKeyResponse", Namespace = "")]
	public class RequestNewKeyResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Available credentials
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Xss.Ralrolia.XssCredentials Credentials { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// List credentials response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "RequestCredentialsResponse", Namespace = "")]
	public class RequestCredentialsResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public RequestCredentialsResponse() 
		{
			// This list is only guaranteed for instances created with new. When
			// DataContractSerializer deserializes a response, it creates the object without
			// running this constructor. If the payload has no Credentials element, the property
			// therefore stays null. If the element is present, the property is replaced by the
			// deserialized list rather than appended to this one. Callers that read Credentials
			// from a deserialized response should still handle null. Code that builds a response
			// locally can add to the list directly without allocating it first.
			this.Credentials = new System.Collections.Generic.List<Xss.Ralrolia.XssCredentials>();
		}

		/// <summary>
		/// Available credentials
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<Xss.Ralrolia.XssCredentials> Credentials { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Modify bucket access response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "ModifyBucketAccessResponse", Namespace = "")]
	public class ModifyBucketAccessResponse : Xss.Ralrolia.BaseXssResponse
	{
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Delete bucket response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "DeleteBucketResponse", Namespace = "")]
	public class DeleteBucketResponse : Xss.Ralrolia.BaseXssResponse
	{
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Query bucket access response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "QueryBucketAccessResponse", Namespace = "")]
	public class QueryBucketAccessResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Key ID of the owner
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Owner { get; set; }

		/// <summary>
		/// List of read permissions
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<string> Read { get; set; }

		/// <summary>
		/// List of write permissions
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<string> Write { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Intialize file upload token response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "InitUploadResponse", Namespace = "")]
	public class InitUploadResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Number of bytes for the chunk size
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int ChunkSize { get; set; }

		/// <summary>
		/// Total number of chunks to send
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int TotalChunks { get; set; }

		/// <summary>
		/// Token uniquely identifying this upload
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Token { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Upload chunk response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "UploadChunkResponse", Namespace = "")]
	public class UploadChunkResponse : Xss.Ralrolia.BaseXssResponse
	{
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Upload complete response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "UploadCompleteResponse", Namespace = "")]
	public class UploadCompleteResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Bucket to store the file
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Bucket { get; set; }

		/// <summary>
		/// Path of the uploaded file
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Path { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// List buckets response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "ListBucketsResponse", Namespace = "")]
	public class ListBucketsResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Collection of buckets
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Xss.Ralrolia.BucketCollection Buckets { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Create new bucket response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "RequestNewBucketResponse", Namespace = "")]
	public class RequestNewBucketResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Name of the bucket
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Bucket { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Aliveness response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "AliveResponse", Namespace = "")]
	public class AliveResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public AliveResponse() 
		{
		}

		/// <summary>
		/// True if the authorization server is alive, otherwise false
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool AuthServerAlive { get; set; }

		/// <summary>
		/// True if the XSS is alive, otherwise false
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool XssAlive { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Base XSS response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "BaseXssResponse", Namespace = "")]
	public abstract class BaseXssResponse 
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		protected BaseXssResponse() 
		{
		}

		/// <summary>
		/// True if successful, otherwise false
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool Success { get; set; }

		/// <summary>
		/// Error message
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Error { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Bulk Download Request
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "BulkDownloadRequest", Namespace = "")]
	public class BulkDownloadRequest 
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public BulkDownloadRequest() 
		{
		}

		/// <summary>
		/// Bucket containing the files/prefixes to download
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Bucket { get; set; }

		/// <summary>
		/// Paths to download
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<string> Paths { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Copy files request
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "CopyFilesRequest", Namespace = "")]
	public class CopyFilesRequest 
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public CopyFilesRequest() 
		{
		}

		/// <summary>
		/// Files to copy
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<Xss.Ralrolia.CopyFileRequest> Files { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Copy files response
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "CopyFilesResponse")]
	public class CopyFilesResponse : Xss.Ralrolia.BaseXssResponse
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public CopyFilesResponse() 
		{
		}

		/// <summary>
		/// Failures as part of the copy operation, if any
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.List<Xss.Ralrolia.CopyFileFailure> Failures { get; set; }
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Copy file request
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "CopyFileRequest", Namespace = "")]
	public class CopyFileRequest 
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public CopyFileRequest() 
		{
		}

		/// <summary>
		/// Bucket the file currently resides in
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string SourceBucket { get; set; }

		/// <summary>
		/// Path to the file in the source bucket
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string SourcePath { get; set; }

		/// <summary>
		/// Bucket the file should get copied to
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string DestinationBucket { get; set; }

		/// <summary>
		/// Path to the file in the destination bucket
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string DestinationPath { get; set; }

		/// <summary>
		/// Obtains a string representation of the object
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString() 
		{
			// This shows the copy as "source => destination", for example SourceBucket "photos"
			// and SourcePath "2020/a.jpg" copied to "backup" and "a.jpg" gives "photos/2020/a.jpg
			// => backup/a.jpg". A slash is always inserted between bucket and path, so a path that
			// already starts with a slash produces a doubled slash in the text. Null members
			// format as empty strings, giving "/ => /" for an empty request. CopyFileFailure
			// inherits this override without replacing it, so the Reason of a failure does not
			// appear in this text. Show Reason separately when reporting failures. The string is
			// meant for display and logging, not as a path the service accepts.
			return string.Format("{0}/{1} => {2}/{3}", SourceBucket, SourcePath, DestinationBucket, DestinationPath);
		}
	}
}
#pragma warning restore 1591
namespace Xss.Ralrolia
{

	/// <summary>
	/// Copy file failure
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "CopyFileFailure")]
	public class CopyFileFailure : Xss.Ralrolia.CopyFileRequest
	{

		/// <summary>
		/// Initiates the class
		/// </summary>
		public CopyFileFailure() 
		{
		}

		/// <summary>
		/// Reason for the failure
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Reason { get; set; }
	}
}
#pragma warning restore 1591
