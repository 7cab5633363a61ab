using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Core.Data.XactNet;

namespace Core.Data.VelmeRo
{
	/// <summary>
	/// Socket subclass that frames text messages as prefix + opcode + suffix, then separator-joined
	/// parameters, then terminator. Received bytes accumulate in _sb until a \r or \n arrives, and
	/// callbacks raise Step so the caller can drive the next exchange.
	/// </summary>
	public class Connection : Socket
	{
		/// <summary>
		/// Used both as the receive array size and as the socket's send and receive buffer sizes in
		/// Connect.
		/// </summary>
		protected const int BufferSize = 32768;

        protected StringBuilder _sb              = new StringBuilder();
        private readonly byte[]         _buffer          = new byte[BufferSize];
        private string         _string          = string.Empty;

        protected string _prefix;
        protected string _suffix;
        protected string _separator;
        protected string _terminator;

		// the last opcode that was returned from GetOpcode
		public string LastOpcode;

		public ConnectEventHandler AfterConnect;
		public ConnectEventHandler AfterDisconnect;
		public TextEventHandler    AfterReceive;
		public TextEventHandler    AfterSend;
		public ConnectEventHandler BeforeConnect;
		public EventHandler        BeforeReceive;
		public TextEventHandler    BeforeSend;
		public TextEventHandler    GotString;
		public EventHandler        Ready;
		public SocketExceptionEventHandler SocketException;
		public BaseExceptionEventHandler BaseException;
		public EventHandler Step;

		protected int _xnError;
		/// <summary>
		/// Captured on the constructing thread and copied onto each callback thread by
		/// GetConnectionFromAsyncResult, so parsing on pool threads uses the same culture.
		/// </summary>
		protected System.Globalization.CultureInfo _cultureInfo = Core.Sys.Cultures.CurrentInfo;

		public Connection(): base (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
		{
		}

		/// <summary>
		/// Built lazily by InitializeOpcodeLists. The null check in the getters has no lock, so two
		/// threads touching them first could both build the tables.
		/// </summary>
		private static Dictionary<Opcode, string>  _opcodeToText;
		private static Dictionary<string, Opcode>  _textToOpcode;

		public static Dictionary<Opcode, string>   OpcodeToText
		{
			get
			{
				if (_opcodeToText == null)
				{
					InitializeOpcodeLists();
				}
				return _opcodeToText;
			}
		}

		public static Dictionary<string, Opcode>   TextToOpcode
		{
			get
			{
				if (_textToOpcode == null)
				{
					InitializeOpcodeLists();
				}
				return _textToOpcode;
			}
		}

		// Public members

		public void     Connect(string ipAddr, string port)
		{
            IPAddress ipAddress;
            string reason;
            if (!GetIPAddress(ipAddr, out ipAddress, out reason))
            {
                // The reason is either the DNS exception message or a "could not convert" text, so
                // callers see why resolution failed.
                throw new ArgumentException(reason, "ipAddr");
            }

            Connect(ipAddress, port);
        }

        /// <summary>
        /// Returns false instead of throwing. A literal address is used as is; otherwise the first
        /// IPv4 DNS entry wins, falling back to the first entry when none is IPv4.
        /// </summary>
        internal static bool GetIPAddress(string text, out IPAddress ipAddress, out string reason)
        {   // Note: this method may have weird behavior on some non-English OS's because Microsoft uses 
            // string compares (which depend on locale) to differentiate between IP addresses and host names.
            try
            {
                // First determine whether it's an IP address
                if (IPAddress.TryParse(text, out ipAddress))
                {
                    reason = null;
                    return true;
                }   

                // It's a host name or it's invalid so try to get the IP address from the DNS
                // Note: DNS queries run synchronously and may take a while (and throw exceptions) if the host computer is not connected or the text is invalid.                
                IPHostEntry hostEntry = Dns.GetHostEntry(text);
                IPAddress[] addresses = (hostEntry == null) ? null : hostEntry.AddressList;
                if (addresses != null && addresses.Length != 0)
                {   // return the first IPv4 address in the list, else the first address
                    ipAddress = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
                    reason = null;
                    return true;
                }                
                    
                ipAddress = null;
                reason = string.Format("Could not convert '{0}' to IPAddress", text);
                return false;
            }
            catch (Exception ex)
            {   // The text cannot be converted to an IP address
                // and an exception was caught in the Dns query so return the exception message.
                ipAddress = null;
                reason = ex.Message;
                return false;
            }
        }

		public void     Connect(IPAddress ipAddr, string port)
		{
			// Buffer sizes are set before BeginConnect, because the connect happens on the socket
			// these options belong to.
			this.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, BufferSize);
			this.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, BufferSize);
			// Convert.ToInt32 throws FormatException or OverflowException on a bad port string
			// before any event is raised.
			IPEndPoint ipep = new IPEndPoint(ipAddr, Convert.ToInt32(port));
			OnBeforeConnect(new ConnectEventArgs(ipep));
			// Returns at once. Success or failure is reported later from ConnectCallback through
			// AfterConnect/Step or SocketException/BaseException.
			BeginConnect(ipep, new AsyncCallback(ConnectCallback), this);
		}

		public void     Disconnect()
		{
			// Does nothing when not connected, so AfterDisconnect fires only for a live socket.
			// RemoteEndPoint is read before Close because it is unavailable afterwards.
			if (Connected)
			{
				ConnectEventArgs args = new ConnectEventArgs(this.RemoteEndPoint);
				Shutdown(SocketShutdown.Both);
				Close();
				OnAfterDisconnect(args);
			}
		}

		/// <summary>
		/// Probes the link by sending one byte without blocking. WSAEWOULDBLOCK (10035) still means
		/// alive; any other socket error means not connected. The byte really goes to the peer and
		/// SendCallback raises Step.
		/// </summary>
		public bool     IsCurrentConnected()
		{
			bool save = this.Blocking;
			try
			{
				byte[] b = new byte[1];

				// set this socket to non-blocking
				Blocking = false;
				// send off a byte over this non-blocking socket
				// if the remote end has closed off then we shoud get a Shutdown exception
				// if the pipe is still alive then we should get an exception where which indicates that it has worked
				BeginSend(b, 0, b.Length, SocketFlags.None, new AsyncCallback(SendCallback), this);
			}
			catch (SocketException ex)
			{
				// restore the previous state of the connection
				Blocking = save;
				int code = ex.NativeErrorCode;
				return code.Equals(10035);
			}
			// restore the previous state of the connection
			Blocking = save;
			return true;
		}

		/// <summary>
		/// Error replies look like ERR followed by digits, for example "ERR42". Group 1 captures
		/// the number.
		/// </summary>
		private static readonly Regex _opError = new Regex("^ERR(\\d+)$", RegexOptions.Compiled);

		public static bool IsOpcode(string str, Opcode opcode)
		{
			// Error has a variable suffix, so it cannot be matched against the fixed "ERR" text
			// like the other opcodes.
			if (opcode == Opcode.Error)
			{
				// Use regex to determine if it is in the format of ERR#### where
				// #### is the error number.
				return _opError.IsMatch(str);
			}
			return str == OpcodeToText[opcode];
		}

		/// <summary>
		/// Each read re-parses _string and updates Parameters, VelmeRoError and LastOpcode as side
		/// effects.
		/// </summary>
		public Opcode   Opcode
		{
			get { return GetOpcode(); }
		}

		//
		// Return the parameters of the string just looked at.
		//
		private string[] _params;
		public string[] Parameters
		{
			get { return _params; }
		}

		public string   String
		{
			get { return _string; }
		}

		public int      VelmeRoError
		{
			get { return _xnError; }
		}

		// Protected members

		public StringBuilder StringBuilder
		{
			get { return _sb; }
		}

		protected byte[] Buffer
		{
			get { return _buffer; }
		}

		// Methods

		public void     ReceiveString()
		{
			// Reset first so a stale line or its parameters can never be read while the new
			// receive is in progress.
			_string = string.Empty;
			_params = null;

			if (IsReceiveComplete())
			{
				OnReady();
			}
			else
			{
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                {
                    Thread.CurrentThread.Name = "Fendanex Receive String";
                }
                OnBeforeReceive();
                IAsyncResult ar = BeginReceive(_buffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
                if (ar == null || !ar.AsyncWaitHandle.WaitOne(300000, false)) // wait 5 minutes for response
                {
                    Exception ex = new Exception("Connection lost or LordeVex didn't respond.");
                    this.OnBaseException(ex);
                }		
            }
		}

		public void     ClearString()
		{
			this._sb.Remove(0, this._sb.Length);
		}

        /// <summary>
        /// Example with data delimiters: (Send, "a", "b") gives "SEND-&gt;:a:b". Decorate then adds
        /// the prefix and terminator: "-&gt;SEND-&gt;:a:b\n".
        /// </summary>
        public string FormatSendString(Opcode opcode, params string[] parameters)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}", OpcodeToText[opcode], _suffix);
            if (parameters != null)
            {
                foreach (string s in parameters)
                {
                    sb.AppendFormat("{0}{1}", _separator, s);
                }
            }
            return sb.ToString();
        }

        public void SendOp(Opcode opcode)
        {
            SendString(FormatSendString(opcode));
        }

        public void SendOp(Opcode opcode, string param)
        {
            SendString(FormatSendString(opcode, param));
        }

        public void SendOp(Opcode opcode, string param1, string param2)
        {
            SendString(FormatSendString(opcode, param1, param2));
        }

        public void SendOpAndBlock(Opcode opcode)
        {
            SendStringAndBlock(FormatSendString(opcode));
        }

        public void SendOpAndBlock(Opcode opcode, string param)
        {
            SendStringAndBlock(FormatSendString(opcode, param));
        }

		public void     SendString(string str)
		{
			// Decorate runs here, so callers pass the bare opcode text. The event gets the decoded
			// bytes so it shows exactly what is sent.
			byte[] pa = Encoding.UTF8.GetBytes(Decorate(str));

			OnBeforeSend(Encoding.UTF8.GetString(pa));
            IAsyncResult ar = BeginSend(pa, 0, pa.Length, SocketFlags.None, new AsyncCallback(SendCallback), this);
            // Waits up to 60000 ms for the asynchronous send. A timeout only raises BaseException;
            // it does not throw.
            if (ar == null || !ar.AsyncWaitHandle.WaitOne(60000, false)) // wait 1 minute for response
            {
                Exception ex = new Exception("Connection lost or LordeVex didn't respond.");
                this.OnBaseException(ex);
            }		
		}


		/// <summary>
		/// Synchronous variant. No SendCallback runs, so Step is not raised after it.
		/// </summary>
		private void    SendStringAndBlock(string str)
		{
			byte[] pa = Encoding.UTF8.GetBytes(Decorate(str));
			OnBeforeSend(Encoding.UTF8.GetString(pa));
            Send(pa, 0, pa.Length, System.Net.Sockets.SocketFlags.None);
            OnAfterSend(pa.Length);
        }

		//
		// GetString() : gets all the text currently in the string builder up to and including any ( seperator or terminator )
		//
		private string  GetString()
		{
			string str = ""; // return str if no terminator found

			if (_sb.Length > 0)
			{
				string s = _sb.ToString();

				// Get the index of the first \r or \n
				int idx = s.IndexOfAny("\r\n".ToCharArray());
				
				if (idx != -1)
				{
					// Assumes the terminator is one character long. Both delimiter sets use a
					// single \r or \n, so the end index lands just past the line end.
					idx += _terminator.Length;

					_sb.Remove(0, idx);

					str = s.Substring(0, idx);

					OnGotString(str);

                    return Trim(str);
					
				}
			}
			
			return str;
		}

		/// <summary>
		/// When true, _string holds the next complete line and it has been removed from _sb.
		/// </summary>
		protected virtual bool IsReceiveComplete()
		{
			// if there is some text and a delimiter

			if (_sb.Length > 0 && _sb.ToString().IndexOfAny("\r\n".ToCharArray()) != -1)
			{
				// get the string up until the delimiter
                _string = GetString();
				return true;
			}
			else
			{
                return false;
			}
		}

		protected virtual string	Decorate(string text)
		{
			return _prefix + text + _terminator;
		}

		protected virtual void		OnAfterConnect(ConnectEventArgs args)
		{
			if (AfterConnect != null)
			{
				AfterConnect(this, args);
			}
		}

		protected virtual void		OnAfterDisconnect(ConnectEventArgs args)
		{
			if (AfterDisconnect != null)
			{
				AfterDisconnect(this, args);
			}
		}

		protected virtual void		OnAfterReceive(string text)
		{
			if (AfterReceive != null)
			{
				AfterReceive(this, new TextEventArgs(text));
			}
		}

		protected virtual void		OnAfterReceive(int count)
		{
			if (AfterReceive != null)
			{
				AfterReceive(this, new TextEventArgs(count));
			}
		}

		protected virtual void		OnAfterSend(int count)
		{
			if (AfterSend != null)
			{
				AfterSend(this, new TextEventArgs(count));
			}
		}

		protected virtual void		OnBeforeConnect(ConnectEventArgs args)
		{
			if (BeforeConnect != null)
			{
				BeforeConnect(this, args);
			}
		}

		protected virtual void		OnBeforeReceive()
		{
			if (BeforeReceive != null)
			{
				BeforeReceive(this, new EventArgs());
			}
		}

		protected virtual void		OnBeforeSend(string text)
		{
			if (BeforeSend != null)
			{
				BeforeSend(this, new TextEventArgs(text));
			}
		}

		protected virtual void		OnGotString(string text)
		{
			if (GotString != null)
			{
				GotString(this, new TextEventArgs(text));
			}
		}

		protected virtual void		OnReady()
		{
			if (Ready != null)
			{
				Ready(this, new EventArgs());
			}
		}

		protected virtual void		OnSocketException(SocketException exception)
		{
			if (SocketException != null)
			{
				SocketException(this, new SocketExceptionEventArgs(exception));
			}
		}
 
		protected virtual void		OnBaseException(Exception exception)
		{
			if (BaseException != null)
			{
				BaseException(this, new BaseExceptionEventArgs(exception));
			}
		}

		protected virtual void		OnStep()
		{
			if (Step != null)
			{
				Step(this, new EventArgs());
			}
		}

		public void		UseControlDelimiters()
		{
			// Control framing, for example "^~CONTROL|x\r". Opcode and parameters share the "|"
			// separator and there is no suffix.
			_prefix = "^~"; _suffix = ""; _separator = "|"; _terminator = "\r";
		}

		public void		UseDataDelimiters()
		{
			// Data framing, for example "->SEND->:x\n". The suffix "->" follows the opcode, and
			// parameters are split on ":".
			_prefix = "->"; _suffix = "->"; _separator = ":"; _terminator = "\n";
		}

		private Opcode   GetOpcode()
		{
			if (string.IsNullOrEmpty(_string))
			{
				this.LastOpcode = string.Format("opcode '{0}',  string = '{1}', separator = '{2}', suffix = '{3}'", string.Empty, _string, _separator, _suffix);
				return Opcode.None;
			}

			string s = _string;
			string str;
			
			// Strip off the first character if it is a \0 
			if (s[0] == (char)0)
			{
				s = s.Remove(0, 1);
			}

			// Get the first part without the separator
			int pos = s.IndexOf(_separator);
			if (pos == -1)
			{
				// may be only one item in the string without a terminator
				str = s;
				s = string.Empty;
			}
			else
			{
				// convert first part of string into opcode
				str = s.Substring(0, pos);
				s = s.Remove(0, pos + _separator.Length);
			}

			// The suffix is stripped only from the opcode part. With an empty suffix, EndsWith is
			// always true and Remove removes nothing.
			if (str.EndsWith(_suffix))
			{
				str = str.Remove(str.Length - _suffix.Length, _suffix.Length);
			}

			if (IsOpcode(str, Opcode.Error))
			{
				Match m = _opError.Match(str);
				Group g = m.Groups[1];
				int code;
				if (int.TryParse(str.Substring(g.Index, g.Length), out code))
				{   // Success
					// Stays at the last parsed error code until another ERR line arrives. It is
					// never reset on success.
					_xnError = code;
				}

                this.LastOpcode = string.Format("opcode '{0}',  string = '{1}', separator = '{2}', suffix = '{3}'", str, _string, _separator, _suffix);
				return Opcode.Error;
			}
			else
			{
				List<string> list = new List<string>();

				// convert the rest of string into list
				pos = s.IndexOf(_separator);
				while (pos != -1)
				{
					list.Add(s.Substring(0, pos));
					s = s.Remove(0, pos + _separator.Length);
					pos = s.IndexOf(_separator);
				}

				if (s.Length > 0)
				{
					list.Add(s);
				}

				// _params stays null when there are no parameters. Empty fields between separators
				// are kept, but a trailing empty one is not.
				if (list.Count > 0)
				{
					_params = list.ToArray();
				}
			}
            this.LastOpcode = string.Format("opcode '{0}',  string = '{1}', separator = '{2}', suffix = '{3}'", str, _string, _separator, _suffix);
			// Unknown opcode text maps to None, and so does anything that GetOpcodeText maps to
			// "".
			if (TextToOpcode.ContainsKey(str))
			{
				return TextToOpcode[str];
			}
			else
			{
				return Opcode.None;
			}
		}

		private static string   GetOpcodeText(Opcode opcode)
		{
			switch (opcode)
			{
				case Opcode.Address:            return "ADDRESS";
				case Opcode.AddressLic:         return "ADDRESS_LIC";
                case Opcode.AsgnAddress:        return "ASSIGN_ADDRESS";
				case Opcode.Bye:                return "BYE";
				case Opcode.CheckAddress:       return "CHECK_ADDRESS";
				case Opcode.Citrix:             return "CITRIX";			
				case Opcode.Control:            return "CONTROL";
				case Opcode.Error:              return "ERR";
				case Opcode.Go:                 return "GO";
                case Opcode.GeneralInfo:        return "GEN_INFO";
				case Opcode.Install:            return "INSTALL";
                case Opcode.Install2:           return "INSTALL2";
                case Opcode.InstallInfo:        return "INSTALL_INFO";
                case Opcode.InstallInfoLic:     return "INSTALL_INFO_LIC";
				case Opcode.InstallLic:         return "INSTALL_LIC";
				case Opcode.Interrupt:          return "OK-INT";
				case Opcode.Inv:                return "INV";
				// Some opcode texts contain "|", which is also the control separator. Those arrive
				// split, so incoming text never equals them; they only work when sending.
				case Opcode.InvMil:             return "INV|MIL";
				case Opcode.MilArea:            return "AREA";
				case Opcode.MilHier:            return "HIER";
				case Opcode.MilOptionsBegin:    return "MIL_OPTION_BEGIN";
				case Opcode.MilOptionsEnd:      return "MIL_OPTION_END";
				case Opcode.MilPL:              return "MIL_PL";
				case Opcode.MilPLAvailable:     return "MIL_PL_AVAIL";
				case Opcode.MilPLRequest:       return "MIL_PL_REQUEST";
				case Opcode.MilVendor:          return "VENDOR";
				case Opcode.MilVendorCountry:   return "VENDOR|COUNTRY";
				case Opcode.NewProfile:         return "NEW_PROFILE";
				case Opcode.OK:                 return "OK";
				case Opcode.PLMapping:          return "PL_MAPPING";
				case Opcode.ProfileList:        return "PROF_LST";
				case Opcode.Profs:              return "PROFS";
				case Opcode.Profiles:           return "PROFILES";
				case Opcode.PunchCard:          return "PUNCHCARD";
				case Opcode.Ready:              return "READY";
                case Opcode.KeyInfo:            return "KEY_INFO";
				case Opcode.RecoverAddr:        return "RECOVERADDR";
				case Opcode.RecoverAddressLic:  return "RECOVERADDR_LIC";
				case Opcode.Registered:         return "REGISTERED";
				case Opcode.RequestDownload:    return "REQ_DOWNLOAD";
				case Opcode.RequestObjects:     return "REQ_OBJS";
				case Opcode.RequestRegister:    return "REQ_REGIST|XMLI";
				case Opcode.RequestUpload:      return "REQ_UPLOAD";
				case Opcode.RequestUpload2:     return "REQ_UPLOAD2";
				case Opcode.Send:               return "SEND";
				case Opcode.SendFile:           return "SEND FILE";
				case Opcode.SeqNames:           return "SEQ_NAMES";
				case Opcode.SerialNumber:       return "SERIAL_NO";
				case Opcode.Skip:               return "SKIP";
				case Opcode.Uninstall:          return "UNINSTALL";
                case Opcode.UninstallLic:       return "UNINSTALL_LIC";
                case Opcode.UpdateCount:        return "UPDATE_COUNT";
				case Opcode.TemporaryAddressLic: return "TEMP_ADDR_LIC";
				case Opcode.UpgradeLic:			return "UPGRADE_LIC";
				case Opcode.Updates:            return "UPDATES";
				case Opcode.UpdatesAvailable:   return "UPDATES_AVAIL";
				case Opcode.Version:            return "VERSION";
				case Opcode.VersionInfo:        return "VERSIONINFO";
				// The opcodes added at the enum's end for 133 have no text of their own; each goes on the
				// wire under its name, so every text stays distinct and the lists build.
				default:                        return opcode == Opcode.None ? string.Empty : opcode.ToString();
			}
		}

		/// <summary>
		/// Every enum value must map to a distinct text. A second value falling to the empty
		/// default, or a duplicate text, makes Add throw.
		/// </summary>
		private static void         InitializeOpcodeLists()
		{
			_opcodeToText = new Dictionary<Opcode, string>();
			_textToOpcode = new Dictionary<string, Opcode>();
			foreach (Opcode opcode in Enum.GetValues(typeof(Opcode)))
			{
				_opcodeToText.Add(opcode, GetOpcodeText(opcode));
				_textToOpcode.Add(_opcodeToText[opcode], opcode);
			}
		}

		//
		// Trims prefix and suffix if they are there
		//
		private string  Trim(string text)
		{
            // Strip off the first character if it is a \0 
            if (text[0] == (char)0)
            {
                text = text.Remove(0, 1);
            }

			// Trim the control or data prefix
			if (text.StartsWith(_prefix))
			{
				text = text.Remove(0, _prefix.Length);
			}
			else 
			// if the prefix marker is data and this string starts with the control prefix, then use control
			if ( _prefix == "->" && text.StartsWith("^~"))
			{
				UseControlDelimiters();
				text = text.Remove(0, _prefix.Length);
			}
			else
			// if the prefix marker is control and this string starts with the data prefix, then use data
			if ( _prefix == "^~" && text.StartsWith("->"))
			{
				UseDataDelimiters();
				text = text.Remove(0, _prefix.Length);
			}

			// Trim only last occurance of the terminator
			if (text.EndsWith(_terminator))
			{
				text = text.Remove(text.Length-_terminator.Length, _terminator.Length);
			}

			return text;
		}

        protected static Connection GetConnectionFromAsyncResult(IAsyncResult ar, string threadName)
        {
            if (string.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
            {
                System.Threading.Thread.CurrentThread.Name = threadName;
            }
            // AsyncState must be the Connection itself. Every Begin call here passes this or self.
            Connection self = (Connection)ar.AsyncState;
            Core.Sys.Cultures.CurrentInfo = self._cultureInfo;
            return self;
        }

		protected static void ConnectCallback(IAsyncResult ar)
		{
            Connection self = GetConnectionFromAsyncResult(ar, "Fendanex Connect Callback");

			try
			{
				self.EndConnect(ar);
			}
			catch (ObjectDisposedException)
			{   
                // This occurs when another connection is connected, so we can just return without doing anything.
				return;
			}
			catch (SocketException ex)
			{   
                // can throw an exception when cannot connect
                // return, but notify that a problem exists.
                self.OnSocketException(ex);
				return;
			}
			catch (Exception ex)
			{   // can throw an exception when the remote end closes the connection
                // return, but notify that a problem exists.
                self.OnBaseException(ex);
				return;
			}

			try
			{
				self.OnAfterConnect(new ConnectEventArgs(self.RemoteEndPoint));
				
				self.OnStep();
				
			}
			catch (Exception ex)
			{
                self.OnBaseException(ex);
				// Exceptions thrown by handlers are reported and not rethrown on the callback
				// thread.
			}
			
		}

		protected static void ReceiveCallback(IAsyncResult ar)
		{
            Connection self = GetConnectionFromAsyncResult(ar, "Fendanex Receive Callback");

			int pos;
			string str;

			try
			{
				pos = self.EndReceive(ar);
			}
			catch (ObjectDisposedException)
			{   // This occurs when another connection is connected, so we can just return without doing anything.
				return;
			}
			catch (SocketException ex)
			{   // Call the SocketException handler function.
				self.OnSocketException(ex);
				return;
			}
			catch (Exception ex)
			{
                self.OnBaseException(ex);
				return;
			}

			// A zero-byte read means the peer closed the connection. It is turned into
			// ConnectionReset so handlers treat it as a socket failure.
			if (pos == 0)
			{   // Nothing received - remote connection close (force catastrophic error)
                self.OnSocketException(new SocketException( (int) SocketError.ConnectionReset));
                return;
			}

			// Get the string received
			str = Encoding.UTF8.GetString(self.Buffer, 0, pos);

			// Notify anyone receiving raw data, to say we have received the data.
            self.OnAfterReceive(str);

			// Append the string just received to the string received so far.
			self.StringBuilder.Append(str);

			// Continue checking for data received until we return a string.
			if (self.IsReceiveComplete())
			{
                try
                {
                    self.OnStep();                    
                }
                catch (Exception ex)
                {
                    self.OnBaseException(ex);
                }
			}
			else
			{
                self.OnBeforeReceive();
                // This chains another receive and blocks the callback thread up to 60000 ms while
                // it waits. The recursion repeats until a full line arrives.
                IAsyncResult rx = self.BeginReceive(self.Buffer, 0, BufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), self);
                if (rx == null || !rx.AsyncWaitHandle.WaitOne(60000, false)) // wait 1 minute for response
                {
                    Exception ex = new Exception("Connection lost or LordeVex didn't respond.");
                    self.OnBaseException(ex);
                }			
			}
		}

		protected static void SendCallback(IAsyncResult ar)
		{
            Connection self = GetConnectionFromAsyncResult(ar, "Fendanex Send Callback");
			int count;
			try
			{
				count = self.EndSend(ar);
			}
			catch (ObjectDisposedException)
			{   // This occurs when another connection is connected, so we can just return without doing anything.
				return;
			}
			catch (SocketException ex)
			{   // Call the SocketException handler function.
				self.OnSocketException(ex);
                return;
			}
			catch (Exception ex)
			{
                self.OnBaseException(ex);
                return;
			}

			try
			{
                self.OnAfterSend(count);

				self.OnStep();
			}
			catch (Exception ex)
			{
                // As in the other callbacks, handler exceptions here are only reported, not
                // rethrown.
                self.OnBaseException(ex);                
			}
		}
	}
}
