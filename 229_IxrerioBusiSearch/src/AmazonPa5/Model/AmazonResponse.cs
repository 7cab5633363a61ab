namespace Ixrerio.Busi.Search.AmazonPa5.Model
{
	/// <summary>
	/// Base of a deserialized Product Advertising API reply: the Errors the service sent, and whether the
	/// call succeeded with the error messages joined (set by AmazonPa5Request after deserializing).
	/// </summary>
	public class AmazonResponse
	{
		public ErrorData[] Errors { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public bool Successful { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public string ErrorMessage { get; set; }
	}

	/// <summary>
	/// One error of a reply.
	/// </summary>
	public class ErrorData
	{
		public string Code { get; set; }
		public string Message { get; set; }
	}
}
