namespace Ixrerio.Busi.Search.AmazonPa5
{
	/// <summary>
	/// The HTTP method a signed request is made with (AwsV4Auth turns it into GET, PUT or POST).
	/// </summary>
	public enum HttpMethodType
	{
		Get,
		Put,
		Post
	}
}
