/*
 * Progress data for an HTTP transfer, keyed by a fixed Tag and Url. The constructor starts with
 * status NoContent, zeroed counters and the given offset as the next download offset, while
 * FileLength stays 0 until set.
 */
using System;
using System.Net;

namespace Core.Sys
{
	public class HttpProgressEventArgs : EventArgs
	{
		public HttpProgressEventArgs(object tag, string url, long downloadStartOffset)
		{
			StatusCode = HttpStatusCode.NoContent;
			Tag = tag;
			Url = url;
			NextDownloadOffset = downloadStartOffset;
			BytesToDownload = 0;
			BytesRead = 0;
			ElapsedMilliSeconds = 0;
		}

		public object Tag { get; private set; }
		public string Url { get; private set; }
		public long NextDownloadOffset { get; set; }
		public long BytesToDownload { get; set; }
		public long FileLength { get; set; }
		public HttpStatusCode StatusCode { get; set; }
		public double BytesRead { get; set; }
		public double ElapsedMilliSeconds { get; set; }
	}
}
