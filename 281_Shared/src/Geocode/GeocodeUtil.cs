using System;
using System.IO;
using System.Net;

namespace Shared.Geocode
{
    /// <summary>
    /// HTTP helper for fetching service responses as text.
    /// </summary>
    public static class GeocodeUtil
	{
		/// <summary>
		/// Https the get json.
		/// </summary>
		/// <param name="Uri">The URI.</param>
		/// <param name="errMsg">The err MSG.</param>
		/// <returns>System.String.</returns>
		public static string HttpGetJson(string Uri, ref string errMsg)
		{
            errMsg = string.Empty;

			string jsonResult = string.Empty;
			try
			{
				jsonResult = Get(Uri);
			}
			catch (System.Exception e)
			{
				errMsg = e.ToString();
			}

			return jsonResult;
		}

		/// <summary>
		/// Gets the specified URI.
		/// </summary>
		/// <param name="uri">The URI.</param>
		/// <returns>System.String.</returns>
		private static string Get(string uri)
		{
			// The response and the reader are both disposed. An HTTP error status throws inside
			// GetResponse and ends up in errMsg.
			using (WebResponse wr = WebRequest.Create(uri).GetResponse())
			{
				using (StreamReader r = new StreamReader(wr.GetResponseStream()))
				{
					return r.ReadToEnd();
				}
			}
		}
	}
}
