/*
 * Result of an HTTP request: status code plus text and raw response bytes.
 */
using System;
using System.Net;

namespace Core.Sys
{
	public class HttpResponseCompleteEventArgs : EventArgs
	{
		public String Response { get; set; }
		public byte[] RawResponse { get; set; }
		public HttpStatusCode StatusCode { get; set; }
	}
}
