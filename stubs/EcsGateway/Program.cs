// A stand-in for the ECS gateway web service (ECSWSGatewayService, "https://.../ccs/services/ECSWSGateway"),
// for this project. It serves the one SOAP 1.1 call that ECSClient (078) makes through its proxy: SOAPAction
// "execute", body <execute xmlns="http://ws.pf.ccs.framework.solvelio"><xmlin>request</xmlin></execute>, answered
// by <executeResponse><executeReturn>answer</executeReturn></executeResponse> in the same namespace. It listens on
// localhost at the port given, any path, and answers from the admin files in the folder given:
//   usage: EcsGateway PORT ADMIN_FOLDER
// The request (xmlin) is an admin download request, <Message><Header><ServiceName>xm_JalterelAdminDownload
// </ServiceName></Header><Body><ClaimNumber>..</ClaimNumber>...</Body></Message>. For each claim number, in the
// request's order, the answer's Body holds every <JalterelAdminInfoVO> element whose <ClaimNumber> equals it
// (both trimmed, exact case) found in the folder's *.xml files (read on each request, at any depth in a file:
// one entry a file, or several, e.g. a saved answer). A claim with no entry is left out, as the client then
// reports it not found. Another service name or a request that is not XML gets <ReturnMessage> with
// <ReturnCode>8</ReturnCode> and the reason in <DetailMessage><ErrorMessage>; a missing folder gets code 12.
// The client turns its document bytes into the string char by char (Latin-1), so the stand-in reads and writes
// xmlin and executeReturn the same way. Each request is added to EcsGateway.log (in STUBS_LOG_DIR, else beside
// itself).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace EcsGateway
{
	public class EcsGatewayServer
	{
		const string ServiceNamespace = "http://ws.pf.ccs.framework.solvelio";
		const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		const string AdminDownloadService = "xm_JalterelAdminDownload";
		static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

		readonly HttpListener _listener = new HttpListener();
		readonly string _adminFolder;

		public EcsGatewayServer(int port, string adminFolder)
		{
			_adminFolder = adminFolder;
			_listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
			_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		}

		static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port)) {
				Console.Error.WriteLine("Usage: EcsGateway PORT ADMIN_FOLDER");
				return 1;
			}
			var server = new EcsGatewayServer(port, args[1]);
			server.Start();
			Console.WriteLine("ECS gateway stand-in on http://localhost:{0}/, admin files from {1}", port, Path.GetFullPath(args[1]));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public void Start()
		{
			_listener.Start();
			new Thread(() => {
				while (_listener.IsListening) {
					HttpListenerContext context;
					try {
						context = _listener.GetContext();
					}
					catch (Exception) {
						return;
					}
					Serve(context);
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			_listener.Close();
		}

		void Serve(HttpListenerContext context)
		{
			int status = 200;
			string envelope;
			try {
				string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
				XDocument request;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					request = XDocument.Parse(reader.ReadToEnd());
				var call = request.Root.Element(XName.Get("Body", SoapNamespace)).Elements().FirstOrDefault();
				if (action != "execute" || call == null || call.Name != XName.Get("execute", ServiceNamespace))
					throw new InvalidOperationException("Unknown operation '" + action + "'");
				var xmlin = call.Elements().FirstOrDefault(e => e.Name.LocalName == "xmlin");
				string answer = Execute(xmlin == null ? string.Empty : xmlin.Value);
				envelope = new XDocument(new XElement(XName.Get("Envelope", SoapNamespace),
					new XAttribute(XNamespace.Xmlns + "soapenv", SoapNamespace),
					new XElement(XName.Get("Body", SoapNamespace),
						new XElement(XName.Get("executeResponse", ServiceNamespace),
							new XElement("executeReturn", answer))))).ToString(SaveOptions.DisableFormatting);
			}
			catch (Exception ex) {
				status = 500;
				Log("fault: " + ex.Message);
				envelope = new XDocument(new XElement(XName.Get("Envelope", SoapNamespace),
					new XAttribute(XNamespace.Xmlns + "soapenv", SoapNamespace),
					new XElement(XName.Get("Body", SoapNamespace),
						new XElement(XName.Get("Fault", SoapNamespace),
							new XElement("faultcode", "soapenv:Client"),
							new XElement("faultstring", ex.Message))))).ToString(SaveOptions.DisableFormatting);
			}
			byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		/// <summary>Answers one admin download request (xmlin) with the answer document's text.</summary>
		public string Execute(string xmlin)
		{
			XDocument request;
			try {
				using (var stream = new MemoryStream(Latin1.GetBytes(xmlin)))
					request = XDocument.Load(stream);
			}
			catch (Exception ex) {
				Log("request is not XML: " + ex.Message);
				return Answer(Failure(8, "Request is not XML: " + ex.Message));
			}
			var header = request.Root.Element("Header");
			string service = header == null ? null : (string)header.Element("ServiceName");
			if (request.Root.Name != "Message" || service != AdminDownloadService) {
				Log("unknown service: " + service);
				return Answer(Failure(8, "Unknown service '" + service + "'"));
			}
			if (!Directory.Exists(_adminFolder)) {
				Log("no admin folder: " + _adminFolder);
				return Answer(Failure(12, "Admin folder not found"));
			}

			var entries = new List<XElement>();
			foreach (var file in Directory.GetFiles(_adminFolder, "*.xml").OrderBy(f => f, StringComparer.Ordinal)) {
				try {
					entries.AddRange(XDocument.Load(file).Descendants("JalterelAdminInfoVO"));
				}
				catch (Exception ex) {
					Log("skipped " + Path.GetFileName(file) + ": " + ex.Message);
				}
			}
			var claims = request.Root.Elements("Body").Elements("ClaimNumber").Select(c => c.Value.Trim()).ToList();
			var body = new XElement("Body");
			foreach (var claim in claims)
				body.Add(entries.Where(e => ((string)e.Element("ClaimNumber") ?? string.Empty).Trim() == claim));
			Log(string.Format("asked {0}; answered {1} entries", string.Join(",", claims), body.Elements().Count()));
			return Answer(new XElement("Message", new XElement(header), body));
		}

		static XElement Failure(int code, string message)
		{
			return new XElement("Message",
				new XElement("ReturnMessage",
					new XElement("ReturnCode", code),
					new XElement("DetailMessage", new XElement("ErrorMessage", message))));
		}

		static string Answer(XElement message)
		{
			var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" + message);
			return Latin1.GetString(bytes);
		}

		static void Log(string line)
		{
			var dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = AppDomain.CurrentDomain.BaseDirectory;
			lock (Latin1)
				File.AppendAllText(Path.Combine(dir, "EcsGateway.log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
		}
	}
}
