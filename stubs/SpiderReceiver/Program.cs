// A stand-in for the QA report receiver (the SPIDER collector that Core.Data.Urls names), for this project.
// It listens on http://localhost:PORT/ (the port given) and stores the body of each POST it gets, as it came
// (the quality agent's "DOC=..." form or multipart body), as report-N.txt in the folder given, with the path
// and query it was posted to as the first line of report-N.url. It answers each stored POST with 200 and a
// short text (the agent deletes a queued report only after a non-empty reply) and anything else with 405.
// Usage: SpiderReceiver PORT FOLDER
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SpiderReceiver
{
	class Program
	{
		static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("Usage: SpiderReceiver PORT FOLDER");
				return 1;
			}
			string folder = args[1];
			Directory.CreateDirectory(folder);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			Console.WriteLine("QA report receiver on http://localhost:{0}/, storing into {1}", port, folder);
			int count = Directory.GetFiles(folder, "report-*.txt").Length;
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				HttpListenerRequest request = context.Request;
				HttpListenerResponse response = context.Response;
				string reply;
				if (request.HttpMethod == "POST")
				{
					count++;
					string name = Path.Combine(folder, "report-" + count);
					using (FileStream file = File.Create(name + ".txt"))
					{
						request.InputStream.CopyTo(file);
					}
					File.WriteAllText(name + ".url", request.Url.PathAndQuery + "\n" + request.ContentType + "\n");
					Console.WriteLine("{0} {1}: stored {2}.txt", request.HttpMethod, request.Url.PathAndQuery, name);
					reply = "Report received. Thank you.";
				}
				else
				{
					response.StatusCode = 405;
					reply = "Only POST is accepted.";
				}
				byte[] body = Encoding.UTF8.GetBytes(reply);
				response.ContentType = "text/plain; charset=utf-8";
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
				response.Close();
			}
		}
	}
}
