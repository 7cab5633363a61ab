/*
 * Posts a string body to a URL in the background through a chain of HttpWebRequest async
 * callbacks. The private instance made by SendData carries the message and the request as async
 * state into WriteData, which writes the body. It then passes them into TransmitionCallback, which
 * closes the response and clears both fields.
 */
using System;
using System.IO;
using System.Net;

namespace Ixrerio.Busi.EstimateData
{
	public class FeedbackClient
	{
		private FeedbackClient() { }
		string _message;
		HttpWebRequest _request;

		public static void SendData(string message, string uri, string messageType)
		{
			Busi.EstimateData.FeedbackClient fc = new FeedbackClient();
			fc._message = message;
			fc._request = (HttpWebRequest)WebRequest.Create( new Uri(uri) );
			fc._request.Method = "POST";
			fc._request.ContentType = messageType;
			fc._request.BeginGetRequestStream( WriteData, fc );
		}

		public static void WriteData( IAsyncResult result)
		{
			FeedbackClient fc = result.AsyncState as FeedbackClient;

			try
			{
				Stream requestStream = fc._request.EndGetRequestStream( result );
			
				if( requestStream != null )
				{
					// The message is encoded into a memory buffer first so its bytes reach the
					// request stream in a single write.
					using(var memoryStream = new MemoryStream())
					{
						using (var writer = new StreamWriter(memoryStream))
						{
							var message = fc._message;

							writer.Write( message );
							writer.Flush();
							var buffer = memoryStream.ToArray();
							requestStream.Write(buffer, 0, buffer.Length);
						}
					}

					requestStream.Flush();
					// The body has to be closed before BeginGetResponse is called.
					requestStream.Close();
			
					fc._request.BeginGetResponse( TransmitionCallback, fc );
				}
			}
			catch
			{}
		}

		public static void TransmitionCallback( IAsyncResult result)
		{
			FeedbackClient fc = result.AsyncState as FeedbackClient;

			try
			{
				HttpWebResponse response = (HttpWebResponse)fc._request.EndGetResponse( result );
				response.Close();
			}
			catch
			{}

			fc._message = null;
			fc._request = null;
		}
	}
}
