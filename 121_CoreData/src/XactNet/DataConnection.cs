/*
 * Carries binary file transfers over a text-command socket connection by switching between plain
 * command mode and raw header or file modes. Each transfer is framed by 48-byte headers.
 * ReceiveHeaderAndBlock reads one header, stores its size and raises a file-header,
 * transmission-header or trailer event; ReceiveFileAndBlock then reads exactly that many bytes
 * into a temp file or a memory stream. Sends are asynchronous: headers and in-memory files go out
 * in one BeginSend, while files on disk go in chunks, each read only after the previous send's
 * callback ends. The two mode fields steer IsReceiveComplete, and SendOp resets them to Normal.
 */
using System;
using Core.Data.VelmeRo;
using System.IO;
using System.Net.Sockets;
using Core.Sys;

namespace Core.Data.XactNet
{
    public class DataConnection : Connection
    {
        /// <summary>
        /// Mode for incoming data; IsReceiveComplete uses it to choose between the text-command
        /// completion check and a byte-count check.
        /// </summary>
        TransferMode _recvMode;
        TransferMode _sendMode;
        /// <summary>
        /// Number of bytes the current binary receive expects; only ReceiveFileAndBlock sets it,
        /// and it is compared with BinaryStream.Length both to judge completion and to size each
        /// request.
        /// </summary>
        int _capacity;
        /// <summary>
        /// Size taken from the most recently received header; ReceiveFileAndBlock relies on it, so
        /// a header must be read first.
        /// </summary>
        int _fileSize;

        /// <summary>
        /// These are public delegate fields rather than events, so assigning one with = replaces
        /// any handlers already attached, and a null field means nothing is raised.
        /// </summary>
        public FileTransferEventHandler AfterReceiveFileHeader;
        public FileTransferEventHandler AfterReceiveTransmissionHeader;
        public EventHandler AfterReceiveTransmissionTrailer;
        public FileTransferEventHandler BeforeSendFileHeader;
        public FileTransferEventHandler BeforeSendTransmissionHeader;
        public EventHandler BeforeSendTransmissionTrailer;

        /// <summary>
        /// Holds the payload of the last file receive; each call to ReceiveFileAndBlock replaces it
        /// with a new stream, which is left positioned at its end after the writes.
        /// </summary>
        public Stream BinaryStream { get; private set; }

        public int Capacity
        {
            get { return _capacity; }
        }

        public TransferMode ReceiveMode
        {
            get { return _recvMode; }
        }

        public TransferMode SendMode
        {
            get { return _sendMode; }
        }

        protected int FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        public DataConnection()
        {
            UseDataDelimiters();
        }

        /// <summary>
        /// Pass true for isFileSysSize to spool the payload into a new temp file instead of memory.
        /// Reads until _fileSize bytes arrive, at most 32768 per request: for a 70000-byte file
        /// with full receives, the requests are 32768, 32768 and then 4464. A size of 0 skips the
        /// loop and leaves an empty stream, and a connection closed mid-file throws
        /// EndOfStreamException.
        /// </summary>
        public void ReceiveFileAndBlock(bool isFileSysSize)
        {
            // The size comes straight from the header's four size bytes, so a set high bit there
            // decodes as negative and is rejected here.
            if (_fileSize < 0)
            {
                throw new InvalidDataException("Received file size is negative.");
            }

            _recvMode = TransferMode.File;
            // GetNumberOfBytesToRequest subtracts the stream length from this value to size each
            // read.
            _capacity = _fileSize;   // for IsComplete

            if (isFileSysSize)
            {
                this.BinaryStream = new FileStream(Paths.GetTempFilename(), FileMode.CreateNew, 
                    FileAccess.ReadWrite, FileShare.ReadWrite);
            }
            else
            {
                this.BinaryStream = new MemoryStream();
            }

            OnBeforeReceive();

            int bytesReceived = 0;

            while (bytesReceived < _fileSize)
            {
                // The request shrinks to the bytes still missing, so the loop never reads past the
                // file into whatever follows on the socket.
                int bytesReceivedThisTime = Receive(base.Buffer, 0, GetNumberOfBytesToRequest(),
                    SocketFlags.None);
                if (bytesReceivedThisTime == 0)
                {
                    throw new EndOfStreamException("Connection closed before the file was received.");
                }
                OnAfterReceive(bytesReceivedThisTime);

                // base.Buffer is reused for every chunk, so its bytes are copied into BinaryStream
                // before the next Receive overwrites them.
                this.BinaryStream.Write(base.Buffer, 0, bytesReceivedThisTime);
                bytesReceived += bytesReceivedThisTime;
            }

            ApplicationData.Collect = true;
        }

        /// <summary>
        /// Reads exactly Header.StructSize (48) bytes, adding each partial receive at the next
        /// offset in data; for example, receives of 30 and then 18 bytes fill offsets 0–29 and then
        /// 30–47. It then decodes the header, keeps its size for the following ReceiveFileAndBlock
        /// and raises one of three events.
        /// </summary>
        public void ReceiveHeaderAndBlock(out Header header)
        {
            _recvMode = TransferMode.Header;
            byte[] data = new byte[Header.StructSize];

            OnBeforeReceive();

            int bytesReceived = 0;

            while (bytesReceived < Header.StructSize)
            {
                int bytesReceivedThisTime = Receive(data, bytesReceived,
                    Header.StructSize - bytesReceived, 0);
                if (bytesReceivedThisTime == 0)
                {
                    throw new EndOfStreamException("Connection closed before the header was received.");
                }
                OnAfterReceive(bytesReceivedThisTime);

                bytesReceived += bytesReceivedThisTime;
            }

            header = Header.FromByteArray(data);
            // Stored so the next ReceiveFileAndBlock knows how many payload bytes to read.
            _fileSize = header.Size;

            // Any filename marks a file header. No filename with a positive size marks a
            // transmission header carrying count and size. No filename with a size of zero or less
            // is the trailer, which is what SendTransmissionTrailer produces from a default
            // Header.
            if (header.Filename.Length != 0)
            {
                OnAfterReceiveFileHeader(header.Filename, header.Size);
            }
            else if (header.Size > 0)
            {
                OnAfterReceiveTransmissionHeader(header.Count, header.Size);
            }
            else
            {
                OnAfterReceiveTransmissionTrailer();
            }
        }

        /// <summary>
        /// Sends the whole array in one asynchronous call; SendCallback handles completion, with
        /// this connection as its state.
        /// </summary>
        public void SendFile(byte[] file)
        {
            _sendMode = TransferMode.File;

            BeginSend(file, 0, file.Length, 0, new AsyncCallback(SendCallback), this);
        }

        /// <summary>
        /// If the file cannot be opened, the exception goes to OnBaseException and nothing is sent.
        /// Otherwise the file is streamed in 81920-byte chunks through SendPartialStream and
        /// SendPartialCallback.
        /// </summary>
        public void SendFileFromFileSystem(string filename)
        {
            _sendMode = TransferMode.File;

            SendPartialData data = new SendPartialData();

            try
            {
                data.Stream = File.OpenRead(filename);
            }
            catch (Exception ex)
            {
                OnBaseException(ex);
                return;
            }

            data.Connection = this;
            // One buffer serves every chunk; it can be reused because the next read happens only
            // after EndSend has completed the previous chunk.
            data.Buffer = new byte[81920];

            SendPartialStream(data);
        }

        /// <summary>
        /// State passed through the chunked send as the async state object: the connection, the
        /// open source stream and the reusable chunk buffer.
        /// </summary>
        protected class SendPartialData
        {
            public DataConnection Connection { get; set; }
            public Stream         Stream     { get; set; }
            public byte[]         Buffer     { get; set; }
        }

        /// <summary>
        /// Runs on the callback thread. It names the thread only if it is unnamed, because a
        /// thread's name can be set just once, and it applies the connection's culture so handlers
        /// on that thread format and parse as the connection does.
        /// </summary>
        protected static SendPartialData GetPartialDataFromAsyncResult(IAsyncResult ar, string threadName)
        {
            // Ensure that the current thread has an appropriate name.
            // This will aid debugging, as there could be several active threads.

            if (String.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
            {
                System.Threading.Thread.CurrentThread.Name = threadName;
            }

            // Seconds, retrieve the asynchronous state and set the thread's
            // default culture info to be that from the connection:
            SendPartialData data = (SendPartialData)ar.AsyncState;
            Core.Sys.Cultures.CurrentInfo = data.Connection._cultureInfo;

            return data;
        }

        /// <summary>
        /// One step of the chunked send: it finishes the pending send, reports the byte count, then
        /// reads and sends the next chunk. For a 200000-byte file the sends are 81920, 81920 and
        /// 36160 bytes; after that the read returns 0 and the transfer completes. Every failure
        /// path disposes the source stream, and a disposed socket ends the transfer without raising
        /// anything.
        /// </summary>
        protected static void SendPartialCallback(IAsyncResult ar)
        {
            SendPartialData data = GetPartialDataFromAsyncResult(ar,
                "Fendanex Send Partial Callback");

            DataConnection connection = data.Connection;

            int bytesSent;
            try
            {
                bytesSent = connection.EndSend(ar);
            }
            catch (ObjectDisposedException)
            {
                data.Stream.Dispose();
                return;
            }
            catch (SocketException e)
            {
                data.Stream.Dispose();
                connection.OnSocketException(e);
                return;
            }
            catch (Exception e)
            {
                data.Stream.Dispose();
                connection.OnBaseException(e);
                return;
            }

            // Exceptions from OnAfterSend handlers or from reading the next chunk also stop the
            // transfer and are reported.
            try
            {
                connection.OnAfterSend(bytesSent);

                connection.SendPartialStream(data);
            }
            catch (Exception e)
            {
                data.Stream.Dispose();
                connection.OnBaseException(e);
            }
        }

        /// <summary>
        /// Closes the source stream and raises OnStep to mark the end of a chunked send.
        /// </summary>
        protected static void SendStreamCompleted(SendPartialData data)
        {
            data.Stream.Dispose();
            data.Connection.OnStep();
        }

        /// <summary>
        /// Reading first and sending afterwards keeps only one send outstanding at a time; a read
        /// of 0 means the stream has ended.
        /// </summary>
        protected void SendPartialStream(SendPartialData data)
        {
            int readCount = data.Stream.Read(data.Buffer, 0, data.Buffer.Length);

            if (readCount > 0)
            {
                BeginSend(data.Buffer, 0, readCount, SocketFlags.None, new AsyncCallback(SendPartialCallback),
                    data);
            }
            else
            {
                SendStreamCompleted(data);
            }
        }

        /// <summary>
        /// Reads the rest of the stream, from its current position, into one array and sends it in
        /// a single call.
        /// </summary>
        public void SendFile(Stream smObjHdr)
        {
            _sendMode = TransferMode.File;

            // The whole remainder is held in memory before sending, so a large stream costs its
            // full size in RAM.
            byte[] data = SysFile.ReadToEnd(smObjHdr);

            BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), this);
        }

        /// <summary>
        /// BeforeSendFileHeader fires before the header is serialized and sent, and its handlers
        /// receive only the filename and size.
        /// </summary>
        public void SendFileHeader(Header header)
        {
            _sendMode = TransferMode.Header;

            OnBeforeSendFileHeader(header.Filename, header.Size);

            byte[] data = header.ToByteArray();

            BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), this);
        }

        /// <summary>
        /// Hides the base method rather than overriding it, so the mode reset happens only when it
        /// is called through a DataConnection reference. The reset puts both receive and send back
        /// into text-command mode.
        /// </summary>
        public new void SendOp(Opcode opcode)
        {
            _recvMode = TransferMode.Normal;
            _sendMode = TransferMode.Normal;

            base.SendOp(opcode);
        }

        public void SendTransmissionHeader(Header header)
        {
            _sendMode = TransferMode.Header;

            OnBeforeSendTransmissionHeader(header.Count, header.Size);

            byte[] data = header.ToByteArray();

            BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), this);
        }

        public void SendTransmissionTrailer()
        {
            _sendMode = TransferMode.Header;

            OnBeforeSendTransmissionTrailer();

            // A default Header has an empty filename, count 0 and size 0, which the receiver
            // classifies as the trailer.
            Header trailer = new Header();

            byte[] data = trailer.ToByteArray();

            BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), this);
        }

        /// <summary>
        /// Framing for outgoing command text: Control commands get a leading NUL character plus
        /// prefix and terminator, OK replies get the prefix only, and everything else gets prefix
        /// and terminator.
        /// </summary>
        protected override string Decorate(string text)
        {
            if (text.StartsWith(OpcodeToText[Opcode.Control]))
            {
                return '\0' + _prefix + text + _terminator;
            }
            else if (text.StartsWith(OpcodeToText[Opcode.OK]))
            {
                return _prefix + text;
            }
            else
            {
                return _prefix + text + _terminator;
            }
        }

        protected override bool IsReceiveComplete()
        {
            switch (_recvMode)
            {
                case TransferMode.Normal:
                    // An OK reply is sent without a terminator. When the buffer holds exactly the
                    // prefix, OK text and suffix, a terminator is appended so the base check
                    // treats the reply as complete.
                    if (_sb.ToString() == _prefix + OpcodeToText[Opcode.OK] + _suffix)
                    {
                        _sb.Append(_terminator);
                    }
                    return base.IsReceiveComplete();
                case TransferMode.File:
                // Binary modes count as complete once the stream holds exactly the expected number
                // of bytes.
                case TransferMode.Header:
                    //If this is last block then return true
                    return this.BinaryStream.Length == _capacity;
                default:
                    return false;
            }
        }

        protected virtual void OnAfterReceiveFileHeader(string filename, int size)
        {
            if (AfterReceiveFileHeader != null)
            {
                AfterReceiveFileHeader(this, new FileTransferEventArgs(filename, size));
            }
        }

        protected virtual void OnAfterReceiveTransmissionHeader(int count, int size)
        {
            if (AfterReceiveTransmissionHeader != null)
            {
                AfterReceiveTransmissionHeader(this, new FileTransferEventArgs(count, size));
            }
        }

        protected virtual void OnAfterReceiveTransmissionTrailer()
        {
            if (AfterReceiveTransmissionTrailer != null)
            {
                AfterReceiveTransmissionTrailer(this, new EventArgs());
            }
        }

        protected virtual void OnBeforeSendFileHeader(string filename, int size)
        {
            if (BeforeSendFileHeader != null)
            {
                BeforeSendFileHeader(this, new FileTransferEventArgs(filename, size));
            }
        }

        protected virtual void OnBeforeSendTransmissionHeader(int count, int size)
        {
            if (BeforeSendTransmissionHeader != null)
            {
                BeforeSendTransmissionHeader(this, new FileTransferEventArgs(count, size));
            }
        }

        protected virtual void OnBeforeSendTransmissionTrailer()
        {
            if (BeforeSendTransmissionTrailer != null)
            {
                BeforeSendTransmissionTrailer(this, new EventArgs());
            }
        }

        private int GetNumberOfBytesToRequest()
        {
            // The remaining byte count is capped at 32768, so the cast to int cannot overflow.
            int result = (int)Math.Min(Capacity - BinaryStream.Length, 32768);

            return result;
        }

        /// <summary>
        /// Used by callbacks whose async state is the connection itself, as in the single-call
        /// sends; for any other state, such as SendPartialData, the cast throws
        /// InvalidCastException.
        /// </summary>
        protected static DataConnection GetDataConnectionFromAsyncResult(IAsyncResult ar)
        {
            DataConnection connection = (DataConnection)ar.AsyncState;

            Core.Sys.Cultures.CurrentInfo = connection._cultureInfo;

            return connection;
        }
    }
}
