// A stand-in for the XactContents query host (Core.Data.Urls' "XC Web Services URL", read from core/data.ini's
// [System Settings] in the data folder), for this project. It answers the requests that the XCDownload service's
// update manager (172's XCMilUpdateMgr through 121's XCMilDownloadWebRequest and 184's HttpUtils.GetFile) makes:
//   GET /xcrequest/?operation=getxcmildownloaddepartments&country=USA
//       -> <XCMIL_UPDATE_DEPARTMENTS Country InstanceID ...> with one <XCMIL_UPDATE_DEPARTMENT> a department file
//          (ID, Name, IsXCDefault, IsHierarchy, FileLength, URL)
//   GET /xcrequest/?operation=getxcmilalldownloadabledepartments&deptReqType=Downloadable (or Online)
//       -> <XCMIL_LOCAL_UI_DEPARTMENTS> with one <XCMIL_DEPARTMENTS Country InstanceID> a country, listing its
//          departments other than the hierarchy (which the client never lists there)
//   GET /files/USA/NAME.zip with "Range: bytes=N-" -> the file's bytes from N (206), 416 past the end
// Each department is a file in FOLDER/COUNTRY/ (COUNTRY the three-letter code the client sends: USA, CAN, ...),
// read on each request; its ID and name are the file name without extension, "Hierarchy" is the hierarchy
// department, every department is an XC default (so a new client queues it). A country's InstanceID is the
// newest write time of its files (yyyyMMddHHmmss), so a changed file makes a new instance to download. An
// unknown country or operation gets 404 with "Invalid ..." (the client drops replies holding "Invalid").
// Each request is added to XCDownloadServer.log (in STUBS_LOG_DIR, else beside itself).
//   usage: XCDownloadServer PORT FOLDER
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace XCDownloadServer
{
	public class XCDownloadServer
	{
		readonly HttpListener _listener = new HttpListener();
		readonly string _folder;
		readonly int _port;

		public XCDownloadServer(int port, string folder)
		{
			_port = port;
			_folder = folder;
			_listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
			_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		}

		static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port)) {
				Console.Error.WriteLine("Usage: XCDownloadServer PORT FOLDER");
				return 1;
			}
			var server = new XCDownloadServer(port, args[1]);
			server.Start();
			Console.WriteLine("XactContents query host stand-in on http://localhost:{0}/, departments from {1}", port, Path.GetFullPath(args[1]));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public void Start()
		{
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			_listener.Close();
		}

		void Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = _listener.GetContext();
				}
				catch (Exception) {
					return; // stopped
				}
				try {
					Answer(context);
				}
				catch (Exception e) {
					Log("error: " + e.Message);
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			var request = context.Request;
			var response = context.Response;
			string path = request.Url.AbsolutePath;
			string range = request.Headers["Range"];
			Log(request.HttpMethod + " " + request.Url.PathAndQuery + (range != null ? " Range: " + range : ""));
			if (path.TrimEnd('/') == "/xcrequest") {
				string operation = request.QueryString["operation"];
				if (operation == "getxcmildownloaddepartments") {
					var country = CountryFolder(request.QueryString["country"]);
					if (country == null) {
						Reply(response, 404, "text/plain", "Invalid country");
						return;
					}
					var doc = Departments("XCMIL_UPDATE_DEPARTMENTS", country, true);
					Reply(response, 200, "text/xml", doc.ToString(SaveOptions.DisableFormatting));
				}
				else if (operation == "getxcmilalldownloadabledepartments") {
					var all = new XElement("XCMIL_LOCAL_UI_DEPARTMENTS");
					if (Directory.Exists(_folder))
						foreach (var country in Directory.GetDirectories(_folder).OrderBy(d => Path.GetFileName(d), StringComparer.Ordinal))
							all.Add(Departments("XCMIL_DEPARTMENTS", new DirectoryInfo(country), false));
					Reply(response, 200, "text/xml", all.ToString(SaveOptions.DisableFormatting));
				}
				else
					Reply(response, 404, "text/plain", "Invalid operation");
			}
			else if (path.StartsWith("/files/")) {
				var parts = path.Substring("/files/".Length).Split('/');
				var country = parts.Length == 2 ? CountryFolder(parts[0]) : null;
				var file = country == null ? null : new FileInfo(Path.Combine(country.FullName, Uri.UnescapeDataString(parts[1])));
				if (file == null || !file.Exists || file.Directory.FullName != country.FullName) {
					Reply(response, 404, "text/plain", "Invalid file");
					return;
				}
				SendFile(response, file, range);
			}
			else
				Reply(response, 404, "text/plain", "Invalid request");
		}

		DirectoryInfo CountryFolder(string code)
		{
			if (string.IsNullOrEmpty(code) || code.IndexOfAny(new[] { '/', '\\', '.' }) >= 0)
				return null;
			var dir = new DirectoryInfo(Path.Combine(_folder, code));
			return dir.Exists ? dir : null;
		}

		XElement Departments(string tag, DirectoryInfo country, bool withHierarchyAndUrls)
		{
			var files = country.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).ToList();
			var newest = files.Count == 0 ? DateTime.MinValue : files.Max(f => f.LastWriteTimeUtc);
			var doc = new XElement(tag,
				new XAttribute("Country", country.Name),
				new XAttribute("InstanceID", newest.ToString("yyyyMMddHHmmss")),
				new XAttribute("LargeThreshold", 103809024),
				new XAttribute("VeryLargeThreshold", 313524224));
			foreach (var file in files) {
				string id = Path.GetFileNameWithoutExtension(file.Name);
				bool isHierarchy = string.Equals(id, "Hierarchy", StringComparison.OrdinalIgnoreCase);
				if (isHierarchy && !withHierarchyAndUrls)
					continue;
				var dept = new XElement(withHierarchyAndUrls ? "XCMIL_UPDATE_DEPARTMENT" : "XCMIL_DEPARTMENT",
					new XAttribute("ID", id),
					new XAttribute("Name", id),
					new XAttribute("IsXCDefault", "1"),
					new XAttribute("IsHierarchy", isHierarchy ? "1" : "0"),
					new XAttribute("FileLength", file.Length));
				if (withHierarchyAndUrls)
					dept.Add(new XAttribute("URL", string.Format("http://localhost:{0}/files/{1}/{2}", _port, country.Name, Uri.EscapeDataString(file.Name))));
				doc.Add(dept);
			}
			return doc;
		}

		static void SendFile(HttpListenerResponse response, FileInfo file, string range)
		{
			long start = 0;
			if (range != null && range.StartsWith("bytes=")) {
				var from = range.Substring(6).Split('-')[0];
				long.TryParse(from, out start);
			}
			if (start >= file.Length && start > 0) {
				response.AddHeader("Content-Range", "bytes */" + file.Length);
				Reply(response, 416, "text/plain", "Range not satisfiable");
				return;
			}
			response.StatusCode = range != null ? 206 : 200;
			if (range != null)
				response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, file.Length - 1, file.Length));
			response.ContentType = "application/octet-stream";
			response.ContentLength64 = file.Length - start;
			using (var stream = file.OpenRead()) {
				stream.Seek(start, SeekOrigin.Begin);
				stream.CopyTo(response.OutputStream);
			}
			response.Close();
		}

		static void Reply(HttpListenerResponse response, int status, string type, string text)
		{
			byte[] body = Encoding.UTF8.GetBytes(text);
			response.StatusCode = status;
			response.ContentType = type + "; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		static readonly object LogLock = new object();

		static void Log(string line)
		{
			var dir = Environment.GetEnvironmentVariable("STUBS_LOG_DIR");
			if (string.IsNullOrEmpty(dir))
				dir = AppDomain.CurrentDomain.BaseDirectory;
			lock (LogLock)
				File.AppendAllText(Path.Combine(dir, "XCDownloadServer.log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
		}
	}
}
