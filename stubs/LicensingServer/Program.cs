// A stand-in for the licensing server (the XactNet product-key service), for this project. It
// listens on 127.0.0.1 at the port given (default 18710) and speaks the framing the clients
// parse: each message is "^~" + text + '\r'. On a connection it sends a challenge stamp (a
// number), then answers every message it gets with the refusal "ERR1"; it never accepts a key
// and never sends product data. "BYE" or a closed connection ends the session. Each line received
// is added to LicensingServer.log (in the folder named by STUBS_LOG_DIR, else beside itself).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LicensingServer
{
	class Program
	{
		const string Prefix = "^~";
		const char EndOfText = '\r';
		const string Refusal = "ERR1";

		static int Main(string[] args)
		{
			int port = 18710;
			if (args.Length > 0 && !int.TryParse(args[0], out port)) {
				Console.Error.WriteLine("Usage: LicensingServer [port]");
				return 1;
			}
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("Licensing server stand-in on 127.0.0.1:{0}; every request is refused.", ((IPEndPoint)listener.LocalEndpoint).Port);
			var random = new Random();
			while (true) {
				using (var client = listener.AcceptTcpClient()) {
					try {
						Serve(client.GetStream(), random.Next(10000000, 99999999).ToString());
					}
					catch (IOException) {
					}
				}
			}
		}

		static void Serve(NetworkStream stream, string stamp)
		{
			Send(stream, stamp);
			var received = new StringBuilder();
			var buffer = new byte[4096];
			while (true) {
				int read = stream.Read(buffer, 0, buffer.Length);
				if (read == 0)
					return;
				received.Append(Encoding.UTF8.GetString(buffer, 0, read));
				int end;
				while ((end = received.ToString().IndexOf(EndOfText)) >= 0) {
					var message = received.ToString(0, end);
					received.Remove(0, end + 1);
					Log(message);
					if (message == Prefix + "BYE")
						return;
					Send(stream, Refusal);
				}
			}
		}

		static void Send(NetworkStream stream, string text)
		{
			var data = Encoding.UTF8.GetBytes(Prefix + text + EndOfText);
			stream.Write(data, 0, data.Length);
		}

		static void Log(string line)
		{
			string dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (String.IsNullOrEmpty(dir)) dir = AppDomain.CurrentDomain.BaseDirectory;
			File.AppendAllText(Path.Combine(dir, "LicensingServer.log"), String.Format("[{0:u}] <- {1}{2}", DateTime.Now, line, Environment.NewLine));
		}
	}
}
