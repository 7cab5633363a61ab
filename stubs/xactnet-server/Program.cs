// A plain stand-in for the XactNet server (the product's data exchange hub), for this project; the real one is not here.
// It speaks the steps that Core.Busi.VelmeRo's ProtocolManager (133) writes, in Core.Data.VelmeRo.Connection's framing:
// control lines "^~OPCODE|p1|p2\r", data lines "->OPCODE->:p1:p2\n", and 48-byte Core.Data.XactNet.Header blocks on
// the data connection. Opcodes go by their texts in Connection.GetOpcodeText (READY, BYE, ERR...; the ones added for
// 133 by their enum names). Usage: xactnet-server.exe PORT FOLDER. It listens on 127.0.0.1 at PORT (control) and PORT+1
// (data). What a client sends (SEND_OBJECT / SEND_WAITING_OBJECT) is kept in FOLDER/received/N-NAME/, its files as
// they came, in the order of FOLDER/received/N-NAME/.order; the objects in FOLDER/inbox/ (folders of the same form) are
// handed out on SendAll and then moved to FOLDER/inbox/handed-out/. Every licence, registration and latch request is
// refused ("ERR1"). Each line received is added to FOLDER/xactnet-server.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace XactNetServer
{
	class Program
	{
		const string Refusal = "ERR1";
		static readonly string[] Refused = {
			"INSTALL", "INSTALL2", "INSTALL_LIC", "INSTALL_INFO", "INSTALL_INFO_LIC", "ADDRESS_LIC", "RECOVERADDR_LIC",
			"TEMP_ADDR_LIC", "UPGRADE_LIC", "UNINSTALL_LIC", "UPDATE_COUNT", "REQ_REGIST", "REGISTERED", "KEY_INFO",
			"Latch", "LatchUpdates", "NewKeyCode", "NewProducts", "FileTransferSendNext", "CorrectedCDKey",
			"OP_REQ_REGISTER", "OP_CS_REGISTER", "OP_CSTA_REQUEST_ADDRESS", "OP_CSTA_VALIDATE_ADDRESS", "Waiver" };
		static string _folder;
		static int _dataPort, _objects;
		static readonly object _lock = new object();
		// Data connections wait here for the transfer their Identify line names.
		static readonly Dictionary<string, Action<Stream>> _pending = new Dictionary<string, Action<Stream>>();

		static int Main(string[] args)
		{
			int port;
			if (args.Length < 2 || !int.TryParse(args[0], out port)) {
				Console.Error.WriteLine("Usage: xactnet-server.exe PORT FOLDER");
				return 1;
			}
			_folder = Path.GetFullPath(args[1]);
			_dataPort = port + 1;
			Directory.CreateDirectory(Path.Combine(_folder, "received"));
			Directory.CreateDirectory(Path.Combine(_folder, "inbox"));
			var control = new TcpListener(IPAddress.Loopback, port);
			var data = new TcpListener(IPAddress.Loopback, _dataPort);
			control.Start(); data.Start();
			new Thread(() => { while (true) { var c = data.AcceptTcpClient(); new Thread(() => DataSession(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
			Console.WriteLine("xactnet-server: control 127.0.0.1:{0}, data {1}, folder {2}", port, _dataPort, _folder);
			while (true) {
				var c = control.AcceptTcpClient();
				new Thread(() => ControlSession(c)) { IsBackground = true }.Start();
			}
		}

		static void Log(string text)
		{
			lock (_lock) File.AppendAllText(Path.Combine(_folder, "xactnet-server.log"), text + "\n");
			Console.WriteLine(text);
		}

		static void SendControl(Stream s, string text)
		{
			byte[] b = Encoding.UTF8.GetBytes("^~" + text + "\r");
			s.Write(b, 0, b.Length); s.Flush();
			Log("  sent " + text);
		}

		static void SendData(Stream s, string opcode, params string[] parms)
		{
			string text = "->" + opcode + "->" + string.Concat(parms.Select(p => ":" + p)) + "\n";
			byte[] b = Encoding.UTF8.GetBytes(text);
			s.Write(b, 0, b.Length); s.Flush();
			Log("  sent " + text.TrimEnd());
		}

		// One line, without its framing: the prefix ("^~" or "->"), the opcode suffix "->" and the terminator.
		static string ReadLine(Stream s)
		{
			var sb = new List<byte>();
			int c;
			while ((c = s.ReadByte()) != -1) {
				if (c == '\r' || c == '\n') { if (sb.Count > 0) break; continue; }
				if (c != 0) sb.Add((byte)c);
			}
			if (c == -1 && sb.Count == 0) return null;
			string line = Encoding.UTF8.GetString(sb.ToArray());
			if (line.StartsWith("^~") || line.StartsWith("->")) line = line.Substring(2);
			return line;
		}

		static string Opcode(string line, out string[] parms)
		{
			char sep = line.Contains("->") ? ':' : '|';
			string[] parts = line.Replace("->", "").Split(sep);
			parms = parts.Skip(1).ToArray();
			return parts[0];
		}

		static void ControlSession(TcpClient client)
		{
			using (client) {
				Stream s = client.GetStream();
				Log("session from " + client.Client.RemoteEndPoint);
				SendControl(s, ((DateTime.Now.Ticks / 10000) % 1000000).ToString());   // the handshake stamp
				int answers = 0;
				string line;
				while ((line = ReadLine(s)) != null) {
					Log("got " + line);
					string[] parms;
					string op = Opcode(line, out parms);
					if (answers < 2) {
						// The converted stamp, then the serial number.
						SendControl(s, answers++ == 0 ? "ReceiveTransmissionComplete" : "FileTransferGoodbye");
					} else if (op == "BYE") {
						break;
					} else if (Refused.Contains(op)) {
						SendControl(s, Refusal);
					} else if (op == "PermGeneralInfo") {
						SendControl(s, "ReceiveTransmissionComplete");
					} else if (op == "TestAddress") {
						SendControl(s, "FileTransferGoodbye");
					} else if (op == "rqInventory") {
						SendControl(s, "Inventory|" + Inbox().Count);
					} else if (op == "SEND_OBJECT" || op == "SEND_WAITING_OBJECT") {
						Receive(s, parms.Length > 0 ? parms[0] : "object");
					} else if (op == "SendAll" || op == "READY") {
						HandOut(s);
					} else if (op == "ReceiptNotification") {
						// a notification: no answer
					} else {
						SendControl(s, Refusal);
					}
				}
				Log("session ended");
			}
		}

		static List<string> Inbox()
		{
			return Directory.GetDirectories(Path.Combine(_folder, "inbox")).Where(d => Path.GetFileName(d) != "handed-out").OrderBy(d => d).ToList();
		}

		static string NewID()
		{
			lock (_lock) return (++_objects).ToString();
		}

		// Upload: the client is told where to send; the files of the transmission are kept, then the sent notification.
		static void Receive(Stream control, string name)
		{
			string id = NewID();
			string dir = Path.Combine(_folder, "received", id + "-" + name.Replace("*", "").TrimEnd('.'));
			var done = new ManualResetEvent(false);
			lock (_lock) _pending[id] = data => {
				var order = new List<string>();
				ReadHeader(data);                                   // the transmission header
				Directory.CreateDirectory(dir);
				while (true) {
					var h = ReadHeader(data);
					if (h == null || h.Item2 == 0) break;               // the trailer (file count 0)
					byte[] content = ReadBytes(data, h.Item3);
					File.WriteAllBytes(Path.Combine(dir, h.Item1), content);
					order.Add(h.Item1);
					Log("  kept " + h.Item1 + " (" + content.Length + " bytes)");
				}
				File.WriteAllLines(Path.Combine(dir, ".order"), order);
				SendData(data, "ReceiveTransmissionComplete");
				done.Set();
			};
			SendControl(control, "REQUEST_UPLOAD_DATA");
			Thread.Sleep(100);
			SendData(control, "READY", _dataPort.ToString(), id);
			done.WaitOne(60000);
			SendControl(control, "SENT_NOTIFICATION_WITH_MFN|MFN" + id);
		}

		// Download: the next inbox object goes out over a data connection; none left ends the list.
		static void HandOut(Stream control)
		{
			var inbox = Inbox();
			if (inbox.Count == 0) { SendControl(control, "Abort"); return; }
			string dir = inbox[0];
			string id = NewID();
			lock (_lock) _pending[id] = data => {
				string orderFile = Path.Combine(dir, ".order");
				var names = File.Exists(orderFile) ? File.ReadAllLines(orderFile).ToList()
					: Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToList();
				var files = names.Select(n => File.ReadAllBytes(Path.Combine(dir, n))).ToList();
				data.Write(Header("", (ushort)files.Count, files.Sum(f => f.Length)), 0, 48);
				for (int i = 0; i < files.Count; i++) {
					data.Write(Header(names[i], 1, files[i].Length), 0, 48);
					data.Write(files[i], 0, files[i].Length);
					Log("  handed out " + names[i] + " (" + files[i].Length + " bytes)");
				}
				data.Write(Header("", 0, 0), 0, 48);
				data.Flush();
				Log("  client: " + ReadLine(data));
				string outDir = Path.Combine(_folder, "inbox", "handed-out");
				Directory.CreateDirectory(outDir);
				Directory.Move(dir, Path.Combine(outDir, Path.GetFileName(dir)));
			};
			SendControl(control, "FileTypeNext|" + _dataPort + "|" + id);
		}

		static void DataSession(TcpClient client)
		{
			using (client) {
				Stream s = client.GetStream();
				string line = ReadLine(s);
				Log("data: got " + line);
				string[] parms;
				if (line == null || Opcode(line, out parms) != "Identify" || parms.Length == 0) return;
				Action<Stream> job;
				lock (_lock) { if (!_pending.TryGetValue(parms[0], out job)) return; _pending.Remove(parms[0]); }
				job(s);
			}
		}

		// Core.Data.XactNet.Header's 48 bytes: name (14), count (2), three FILETIMEs (24), 4 zero bytes, size (4).
		static byte[] Header(string name, ushort count, int size)
		{
			var b = new byte[48];
			for (int i = 0; i < Math.Min(name.Length, 14); i++) b[i] = (byte)name[i];
			BitConverter.GetBytes(count).CopyTo(b, 14);
			long now = DateTime.Now.ToFileTime();
			for (int t = 0; t < 3; t++) BitConverter.GetBytes(now).CopyTo(b, 16 + 8 * t);
			BitConverter.GetBytes(size).CopyTo(b, 44);
			return b;
		}

		static Tuple<string, ushort, int> ReadHeader(Stream s)
		{
			byte[] b = ReadBytes(s, 48);
			if (b.Length < 48) return null;
			int n = 0;
			while (n < 14 && b[n] != 0) n++;
			return Tuple.Create(Encoding.UTF8.GetString(b, 0, n), BitConverter.ToUInt16(b, 14), BitConverter.ToInt32(b, 44));
		}

		static byte[] ReadBytes(Stream s, int count)
		{
			var b = new byte[count];
			int got = 0, r;
			while (got < count && (r = s.Read(b, got, count - got)) > 0) got += r;
			return got == count ? b : b.Take(got).ToArray();
		}
	}
}
