/*
 * Holds a URL together with its data string, which may be null.
 */
namespace Core.Busi
{
	public class UrlWithData
	{
		public string Url;
		public string Data;

		public UrlWithData(string url, string data)
		{
			Url = url;
			Data = data;
		}
	}
}
