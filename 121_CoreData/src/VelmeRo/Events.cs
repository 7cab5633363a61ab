/*
 * Delegates and argument types for the hooks Connection raises. ConnectEventArgs carries the
 * endpoint for connect and disconnect. TextEventArgs carries either text or a count for sends and
 * receives. The two exception wrappers let failures caught on socket callback threads reach the
 * owner as events.
 */
#region Using Directives

using System;
using System.Net;
using System.Net.Sockets;

#endregion

namespace Core.Data.VelmeRo
{

	#region Delegates

	public delegate void		ConnectEventHandler(object sender, ConnectEventArgs args);
	public delegate void		TextEventHandler(object sender, TextEventArgs e);
    public delegate void        SocketExceptionEventHandler(object sender, SocketExceptionEventArgs e);
    public delegate void        BaseExceptionEventHandler(object sender, BaseExceptionEventArgs e);

	#endregion

	#region Event Argument Classes

	public class TextEventArgs : EventArgs
	{
		#region Constructor

		/// <summary>
		/// Count becomes the text's character length, and a null text fails here because its Length
		/// is read. For non-ASCII UTF-8 this character count differs from the byte count that the
		/// send path reports.
		/// </summary>
		public TextEventArgs(string text)
		{
			_text = text;
			_count = text.Length;
		}

        /// <summary>
        /// Connection uses this form for byte counts after a send, so Text is left empty rather
        /// than null.
        /// </summary>
        public TextEventArgs(int count)
		{
			_text = string.Empty;
			_count = count;
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		#endregion

		#region Private Fields

        private string           _text;
		private int              _count;

		#endregion
	}

    /// <summary>
    /// Connection raises this for anything that isn't a SocketException. That includes its own
    /// "didn't respond" timeouts and exceptions thrown by handlers.
    /// </summary>
    public class BaseExceptionEventArgs : EventArgs
    {
        #region Constructor

        public BaseExceptionEventArgs(Exception exception)
        {
            _exception = exception;
        }

        #endregion

        #region Properties

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        #endregion

        #region Private Fields

        private Exception       _exception;

        #endregion
    }

    /// <summary>
    /// Connection raises this for socket failures in its callbacks. A zero-byte receive also
    /// arrives here, as a ConnectionReset error.
    /// </summary>
    public class SocketExceptionEventArgs : EventArgs
    {
        #region Constructor

        public SocketExceptionEventArgs(SocketException exception)
        {
            _exception = exception;
        }

        #endregion

        #region Properties

        public SocketException Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        #endregion

        #region Private Fields

        private SocketException _exception;

        #endregion
    }

    public class FileTransferEventArgs : EventArgs
	{
		#region Constructors

        public FileTransferEventArgs(int count, int size)
		{
			_filename = string.Empty;
			_count = count;
			_size = size;
		}

        /// <summary>
        /// Naming a single file implies a count of one.
        /// </summary>
        public FileTransferEventArgs(string filename, int size)
		{
			_filename = filename;
			_count = 1;
			_size = size;
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}

		public string Filename
		{
			get { return _filename; }
			set { _filename = value; }
		}

		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}

		#endregion

		#region Private Fields

		private string           _filename;
		private int              _count;
		private int              _size;

		#endregion
	}

	public class ConnectEventArgs : EventArgs
	{
		#region Constructor

		/// <summary>
		/// Only an IPEndPoint fills in the address and port. A null or other endpoint type leaves
		/// Address null and Port zero, for example a Disconnect whose RemoteEndPoint isn't an
		/// IPEndPoint.
		/// </summary>
		public ConnectEventArgs(EndPoint ep)
		{
			IPEndPoint ipep = ep as IPEndPoint;

			if (ipep != null)
			{
				this._address = ipep.Address;
				this._port = ipep.Port;
			}
		}

		#endregion

		#region Properties

		public IPAddress Address
		{
			get { return _address; }
			set { _address = value; }
		}

		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}

		#endregion

		#region Private Fields

		private IPAddress       _address;
		private int             _port;

		#endregion
	}

	#endregion

}
