/*
 * Talks to a remote server over TCP using UTF-8 lines that start with "^~" and end with a carriage
 * return. GetCDKeyFeatures and RequestRegistrationEmail follow the same pattern: connect, answer
 * the server's opening stamp with a value made from it and the key, send the key and expect GO.
 * Each then runs its own exchange and sends BYE. Feature records are decrypted into versions and
 * allowed versions on the shared InstallWrapperBusi, and profile-name records rename its profiles.
 * Receive keeps unread bytes in _received between calls, so messages that arrive together are
 * returned one at a time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Core.Data;
using XiWrapper.Res;

namespace xiwrapper
{
	internal class XactNetConnect : IDisposable
	{
		private const string Prefix = "^~";
		private const char EndOfText = '\r'; //this is the equivalent of what is sent over the net
		/// <summary>
		/// Receive reads up to 32768 bytes per socket call into this scratch buffer.
		/// </summary>
		private readonly byte[] _buffer = new byte[32768];
		/// <summary>
		/// Holds received text not yet returned; anything after the first carriage return waits
		/// here for the next Receive.
		/// </summary>
		private readonly StringBuilder _received = new StringBuilder();
		private bool _disposed;
		private Socket _socket;
		/// <summary>
		/// When false, Send and Receive log each message as a run of x characters of the same
		/// length.
		/// </summary>
		internal bool _plainTextLogging = true;
		
		~XactNetConnect()
		{ Dispose(false); }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing) {
				if (_socket != null)
					_socket.Dispose();
			}
			_disposed = true;
		}

		/// <summary>
		/// Static, so every instance logs through the same handler; Main points it at Program.Log,
		/// and while it is null messages are dropped.
		/// </summary>
		internal static InstallWrapper.LogHandler LogFunction { get; set; }

		private static void OnLog(string text)
		{
			if (LogFunction != null)
				LogFunction(text);
		}

		internal bool GetCDKeyFeatures(InstallWrapperBusi busi, out string reason)
		{
			try {
				// Dashes are stripped, so "AB12-CD34" becomes "AB12CD34"; the same form is used in
				// every message below.
				string productKeyCode = busi.CDKey.Replace("-", "");
				OnLog(string.Format("IP: {0}", busi.IP));
				OnLog(string.Format("Port: {0}", busi.Port));
				OnLog(string.Format("Product Key Code: {0}", productKeyCode));
				// Assigning the field in the using statement lets Send and Receive share the
				// socket, and it is disposed on every exit from the block.
				using (_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
					_socket.Connect(Dns.GetHostEntry(busi.IP).AddressList[0], busi.Port);
					OnLog("Status: Connected");
					// The opening stamp and the reply built from it are masked in the log; plain
					// logging resumes once the server has answered OK.
					_plainTextLogging = false;
					string result;
					if (!Receive(out result, out reason))
						return false;
					if (!SendAndReceive(ConvertStamp(result, productKeyCode), "OK", out reason))
						return false;
					_plainTextLogging = true;
					if (!SendAndReceive(productKeyCode, "GO", out reason))
						return false;
					if (!SendAndReceive(string.Concat("INSTALL_INFO|", productKeyCode), "OK", out reason))
						return false;
					// The encrypted key gets no single expected reply; the loop below reads the
					// server's answer as a series of records.
					if (!Send(Encrypt(productKeyCode), out reason))
						return false;
					// Every message before GO is one encrypted feature record; a record that can't
					// be decrypted ends the exchange as a failure.
					while (true) {
						if (!Receive(out result, out reason))
							return false;
						if (result == "GO")
							break;
						if (!ProcessFeature(result, busi, out reason))
							return false;
					}
					if (!Send(string.Concat("SEQ_NAMES|", productKeyCode), out reason))
						return false;
					// Profile names arrive until GO or ERR9, and either one ends the list without
					// error.
					while (true) {
						if (!Receive(out result, out reason))
							return false;
						if (result == "ERR9")
							break;
						if (result == "GO")
							break;
						if (!ProcessProfileName(result, busi, out reason))
							return false;
					}
					if (!Send("BYE", out reason))
						return false;
					// Reached only after BYE has been sent successfully.
					_socket.Disconnect(false);
					OnLog("Status: Disconnected");
				}
			}
			catch (Exception exception) {
				Program.LogException(exception);
				reason = exception.Message;
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Same handshake as GetCDKeyFeatures, then sends the address with RECOVERADDR; only an OK
		/// reply counts as success.
		/// </summary>
		internal bool RequestRegistrationEmail(InstallWrapperBusi busi, out string reason)
		{
			try {
				string productKeyCode = busi.CDKey.Replace("-", "");
				OnLog(string.Format("IP: {0}", busi.IP));
				OnLog(string.Format("Port: {0}", busi.Port));
				OnLog(string.Format("Product Key Code: {0}", productKeyCode));
				OnLog(string.Format("Email Address: {0}", busi.EmailAddress));
				using (_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
					_socket.Connect(Dns.GetHostEntry(busi.IP).AddressList[0], busi.Port);
					OnLog("Status: Connected");
					_plainTextLogging = false;
					string result;
					if (!Receive(out result, out reason))
						return false;
					if (!SendAndReceive(ConvertStamp(result, productKeyCode), "OK", out reason))
						return false;
					_plainTextLogging = true;
					if (!SendAndReceive(productKeyCode, "GO", out reason))
						return false;
					if (!SendAndReceive("RECOVERADDR|" + busi.EmailAddress, "OK", out reason))
						return false;
					if (!Send("BYE", out reason))
						return false;
					_socket.Disconnect(false);
					OnLog("Status: Disconnected");
				}
			}
			catch (Exception exception) {
				Program.LogException(exception);
				reason = exception.Message;
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Sends text, reads one reply and succeeds only when that reply equals expectedResult
		/// exactly.
		/// </summary>
		private bool SendAndReceive(string text, string expectedResult, out string reason)
		{
			if (!Send(text, out reason))
				return false;
			if (!Receive(out text, out reason))
				return false;
			if (text != expectedResult) {
				int enumVal;
				// A reply such as "ERR5" is looked up as resource ERR_44205, the number plus
				// 44200; if that lookup is empty or the reply has another form, the generic
				// received-versus-expected message is used.
				if (text.StartsWith("ERR") && int.TryParse(text.Substring(3), out enumVal))
					reason = Core.Data.Res.RC.GetStr(string.Format("ERR_{0}", enumVal + 44200));
				if (string.IsNullOrEmpty(reason))
					reason = string.Format(RC.GetStr("RECEIVED_EXPECTING"), text, expectedResult);
				return false;
			}
			reason = null;
			return true;
		}

		private bool Send(string text, out string reason)
		{
			try {
				// For example "BYE" goes out as the UTF-8 bytes of "^~BYE" followed by a carriage
				// return.
				text = Prefix + text;
				OnLog(string.Format("-> {0}", _plainTextLogging ? text : new string('x', text.Length)));
				var data = Encoding.UTF8.GetBytes(text + EndOfText);
				int sent = _socket.Send(data);
				// A partial send counts as a failure and is not retried.
				if (sent != data.Length) {
					reason = string.Format(RC.GetStr("BYTES_SENT"), sent, data.Length);
					return false;
				}
			}
			catch (Exception exception) {
				Program.LogException(exception);
				reason = exception.Message;
				return false;
			}
			reason = null;
			return true;
		}

		private bool Receive(out string text, out string reason)
		{
			try {
				int endIndex = _received.ToString().IndexOf(EndOfText);
				// Buffered data from an earlier read is used first; the socket is read only while
				// no carriage return is buffered.
				while (endIndex == -1) {
					int read = _socket.Receive(_buffer);
					_received.Append(Encoding.UTF8.GetString(_buffer, 0, read));
					endIndex = _received.ToString().IndexOf(EndOfText);
				}
				text = _received.ToString().Substring(0, endIndex);
				// Removes the message and its terminator, leaving any later messages in the
				// buffer.
				endIndex++;
				_received.Remove(0, endIndex);
				// The message has already been taken from the buffer, even when this prefix check
				// fails.
				if (!text.StartsWith(Prefix)) {
					reason = string.Format(RC.GetStr("EXPECTING_STRING_STARTING_WITH"), Prefix);
					return false;
				}
				OnLog(string.Format("<- {0}", _plainTextLogging ? text : new string('x', text.Length)));
				// Callers get the text without the prefix, so "^~OK" becomes "OK".
				text = text.Remove(0, Prefix.Length);
				reason = null;
				return true;
			}
			catch (Exception exception) {
				Program.LogException(exception);
				text = null;
				reason = exception.Message;
				return false;
			}
		}

		/// <summary>
		/// Builds the handshake reply in four steps: reorder the stamp, read it as a decimal int,
		/// write that as uppercase hex and reorder again. If the key has at least four characters,
		/// its first four are put in front.
		/// </summary>
		private static string ConvertStamp(string stamp, string cdKey)
		{
			string result = SwapString(ConvertToHex(SwapString(stamp)));
			if (!string.IsNullOrEmpty(cdKey) && cdKey.Length >= 4)
				return cdKey.Substring(0, 4) + result;
			return result;
		}

		/// <summary>
		/// For example "255" gives "FF" and "-1" gives "FFFFFFFF"; non-numeric text gives null,
		/// which SwapString turns into an empty string.
		/// </summary>
		private static string ConvertToHex(string str)
		{
			int value;
			if (!int.TryParse(str, out value))
				return null;
			return Convert.ToString(value, 16).ToUpper();
		}

		private static string SwapString(string str)
		{
			if (str == null)
				return string.Empty;
			// Pads short input with its first character, so "123" becomes "12311111"; an empty
			// string throws here, and the calling method's catch turns that into a failure.
			while (str.Length < 8)
				str += str[0];
			// Takes characters 4,5,2,3,0,1,6,5,7, so the result always has nine characters and
			// anything past index 7 is ignored; "12345678" gives "563412768".
			char[] arr = { str[4], str[5], str[2], str[3], str[0], str[1], str[6], str[5], str[7] };
			return new string(arr);
		}

		private static string Encrypt(string text)
		{ return Security.Encrypt(text); }

		/// <summary>
		/// IDs listed in LicensedProductIDs are allowed only for the product being installed;
		/// unlisted IDs are allowed, except 87 and 103, which only a Remodelers install accepts.
		/// </summary>
		private static bool IsAllowedSuiteID(int id)
		{
			BuildProductEnum product;
			if (Profile.LicensedProductIDs.TryGetValue(id, out product))
				return product == Profile.InstallingProduct;
			return ((id != 87) && (id != 103)) || (Profile.InstallingProduct == BuildProductEnum.Remodelers);
		}

		/// <summary>
		/// Matches the suffix case-insensitively: "27PRM" gives "27" and None, "27RM" gives "27"
		/// and Remodelers, and "27" gives "27" and Jalterel. PRM is tested first because it also
		/// ends in RM.
		/// </summary>
		private static BuildProductEnum GetVersionProduct(string code, out string version)
		{
			BuildProductEnum vp;
			if (code.EndsWith("PRM", StringComparison.CurrentCultureIgnoreCase)) {
				version = code.Substring(0, code.Length - 3);
				vp = BuildProductEnum.None;
			}
			else if (code.EndsWith("RM", StringComparison.CurrentCultureIgnoreCase)) {
				version = code.Substring(0, code.Length - 2);
				vp = BuildProductEnum.Remodelers;
			}
			else {
				version = code;
				vp = BuildProductEnum.Jalterel;
			}
			return vp;
		}

		private static bool ProcessFeature(string text, InstallWrapperBusi busi, out string reason)
		{
			int id, maxSeats, seatsInUse, daysLeft;
			List<string> versionsOnKey;
			if (!Security.DecryptProductData(text, out id, out maxSeats, out seatsInUse, out daysLeft, out versionsOnKey)) {
				reason = RC.GetStr("COULD_NOT_DECRYPT_FEATURE");
				return false;
			}
			Profile profile;
			// A record whose ID has no known profile is skipped and still counts as success.
			if (!busi.Profiles.TryGetValue(id, out profile)) {
				reason = null;
				return true;
			}
			// Only applications 1, 15 and 18 add anything; other values are accepted and ignored.
			switch (profile.Application) {
				case 1:
					if (IsAllowedSuiteID(id)) {
						AddVersions(id, versionsOnKey, busi);
						// Only for the licensed product is the record's daysLeft value stored as
						// UnassignedLicenses on XactNetVersions.
						if (id == Profile.LicensedProductID)
							busi.XactNetVersions.UnassignedLicenses = daysLeft;
					}
					break;
				case 15: //registration data
					string version;
					// Adds Xm8Version(number, -1) from the profile code, but only when the code's
					// product matches the one being installed.
					if (GetVersionProduct(profile.Code, out version) == Profile.InstallingProduct) {
						int minor;
						if (int.TryParse(version, out minor)) { //otherwise something is wrong!
							var key = new Xm8Version(minor, -1);
							busi.AllowedVersions.Add(key.Key, key);
						}
					}
					break;
				case 18: //beds
					// Takes major and minor from the folder name, so "27.1" gives Xm8Version(27,
					// 1); folders without two leading numeric parts are skipped.
					string[] versions = profile.Folder.Split('.');
					int major;
					int minor2;
					if ((versions.Length > 1) && int.TryParse(versions[0], out major) && int.TryParse(versions[1], out minor2)) //otherwise something is wrong!
					{
						var key = new Xm8Version(major, minor2) { UnassignedLicenses = daysLeft };
						busi.AllowedVersions.Add(key.Key, key);
					}
					break;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// An unknown id does nothing. Otherwise the profile joins the XactNetVersions entry with
		/// the same key; if that entry is missing, versionToMatch itself is stored, and later
		/// profiles share that object.
		/// </summary>
		private static void AddProfileToVersion(int id, Xm8Version versionToMatch, InstallWrapperBusi busi)
		{
			Profile profile;
			if (!busi.Profiles.TryGetValue(id, out profile))
				return;
			Xm8Version version;
			if (!busi.XactNetVersions.TryGetValue(versionToMatch.Key, out version)) {
				version = versionToMatch;
				busi.XactNetVersions.Add(version.Key, version);
			}
			version.Profiles.AddOrUpdate(profile);
		}

		/// <summary>
		/// With no versions on the key, the profile goes to the largest DVD version. Otherwise it
		/// goes to the largest qualifying key version by CompareTo, and nowhere if none qualifies.
		/// A version qualifies if it parses, hasn't expired, reaches the major for 23, shares the
		/// DVD version's base minor and isn't newer than it.
		/// </summary>
		private static void AddVersions(int id, List<string> versionsOnKey, InstallWrapperBusi busi)
		{
			var dataVersion = busi.LargestDvdVersion;
			if (versionsOnKey.Count == 0) {
				AddProfileToVersion(id, dataVersion, busi);
				return;
			}
			//No vintage versions here
			int xnMajor = Xm8Version.GetXactNetMajor(23);
			Xm8Version.GetXactNetMajor(27);
			//Look for just biggest major available for this license key
			Xm8Version versionMatch = null;
			foreach (string xnVersion in versionsOnKey) {
				bool expired;
				var parsedVersion = XactNetVersionToJalterelVersion(xnVersion, out expired);
				if (!expired && parsedVersion != null && parsedVersion.XactNetMajor >= xnMajor &&
					parsedVersion.BaseMinorVersion == dataVersion.BaseMinorVersion && parsedVersion.CompareTo(dataVersion) <= 0) {
					if (parsedVersion.CompareTo(versionMatch) > 0)
						versionMatch = parsedVersion;
				}
			}
			if (versionMatch != null)
				AddProfileToVersion(id, versionMatch, busi);
		}

		/// <summary>
		/// Accepts "a:b" or "a:b:c" and returns null for other part counts. A third part of exactly
		/// eight characters is read as a four-digit year, two-digit month and two-digit day, and
		/// marks the version expired when that date is before today; third parts of other lengths
		/// are ignored.
		/// </summary>
		private static Xm8Version XactNetVersionToJalterelVersion(string xnVersion, out bool expired)
		{
			expired = false;
			string[] dateParts = xnVersion.Split(':');
			switch (dateParts.Length) {
				case 2:
					break;
				case 3:
					if (dateParts[2].Length == 8) {
						string dates = dateParts[2];
						int year, month, day;
						if (!int.TryParse(dates.Substring(0, 4), out year))
							return null;
						if (!int.TryParse(dates.Substring(4, 2), out month))
							return null;
						if (!int.TryParse(dates.Substring(6, 2), out day))
							return null;
						// An impossible date such as month 13 makes this constructor throw, which
						// fails the whole request through the caller's catch.
						var date = new DateTime(year, month, day);
						if (date < DateTime.Today) //expiration date
							expired = true;
					}
					break;
				default:
					return null;
			}
			return Xm8Version.CreateFromXactNetVersion(dateParts[0], dateParts[1]);
		}

		/// <summary>
		/// Expects "id:name": "12: Beds " renames profile 12 to "Beds", and "12:a:b" uses only "a".
		/// A numeric id with no profile still succeeds, while a missing colon or non-numeric id
		/// fails; an empty name leaves the profile unchanged.
		/// </summary>
		private static bool ProcessProfileName(string text, InstallWrapperBusi busi, out string reason)
		{
			var profiles = busi.Profiles;
			if (text != null) {
				var profile = text.Split(':');
				if (profile.Length > 1) {
					int id;
					if (int.TryParse(profile[0], out id)) {
						Profile profileObject;
						if (profiles.TryGetValue(id, out profileObject)) {
							string name = profile[1];
							if (!string.IsNullOrEmpty(name))
								profileObject.Name = name.Trim();
						}
						reason = null;
						return true;
					}
				}
			}
			reason = RC.GetStr("UNEXPECTED_DATA_FROM_XACTNET", text ?? "<null>");
			return false;
		}
	}
}
