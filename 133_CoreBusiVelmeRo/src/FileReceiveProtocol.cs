namespace Core.Busi.VelmeRo
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;

	using Core.Data;
	using Core.Data.VelmeRo;
	using Core.Busi.SmartObjects;

	// =================================================================================================================

	/// <summary> Manages the protocol for receiving files from VelmeRo </summary>
	internal class FileReceiveProtocol : Protocol
	{
		#region Fields

		/// <summary>
		/// The maximum file size (100 megabytes) that is accepted from the SAX XML parser, at the moment.
		/// </summary>
		private const int MAX_FILE_SIZE = (1024* 100) * 1000;

		/// <summary>
		/// The data port.
		/// </summary>
		private readonly string _dataPort = null;

		/// <summary>
		/// The conn id.
		/// </summary>
		private readonly string _connID = null;

		/// <summary>
		/// The smart obj.
		/// </summary>
		private readonly SmartObject _smartObj = null;

		#endregion // Fields

		// -----------------------------------------------------------------------------------------

		#region Construction & Destruction

		/// <summary> Create an instance of the class. Uses ProtocolManager.ReceiveFile. </summary>
		/// <param name="manager">         The manager. </param>
		/// <param name="smartObject">     
		/// 	The smart object. This class will add files to the object.
		/// </param>
		/// <param name="dataPort">        The data port. </param>
		/// <param name="connID">          Identifier for the connection. </param>
		internal FileReceiveProtocol(ProtocolManager manager, SmartObject smartObject, string dataPort, string connID) : base(manager)
		{
			// A null smart object is allowed; received files then go to the inbox folder instead
			// of being attached.
			_smartObj   = smartObject;
			_dataPort   = dataPort;
			_connID     = connID;
		}

		#endregion // Construction & Destruction

		// -----------------------------------------------------------------------------------------

		#region Impl. of abstract members: Protocol

		/// <summary> Step through protocol to receive one or more files </summary>
		internal override void DoStep()
		{
			// _step is advanced before the switch, so any handler that assigns _step sets the next
			// step directly, without an extra increment.
			var step = _step++;
			switch (step)
			{
				case 0: // Start data connection
					DataConn.Connect(((IPEndPoint)CtrlConn.RemoteEndPoint).Address, _dataPort);
					break;
				case 1: // Identify request
					DataConn.SendOp(Opcode.Identify, _connID);
					break;
				case 2: // Receive the header
					Header header;
					// This first header is read and then overwritten before it is used; the loop
					// below reads the header of each file.
					DataConn.ReceiveHeaderAndBlock(out header);

					// Each iteration of this loop represents receiving one file.
					while (true)
					{
						DataConn.ReceiveHeaderAndBlock(out header);

						// The trailer ends the transmission and carries no file, so it is
						// acknowledged and no file is read after it.
						if (header.IsTransmissionTrailer())
						{
							DataConn.SendOp(Opcode.ReceiveTransmissionComplete);
							break;
						}

						// This new method will allow us to enforce the max file limit at the protocol level.
						DataConn.ReceiveFileAndBlock(header.Size > MAX_FILE_SIZE);

						// The flag passed in marks a header whose size exceeds MAX_FILE_SIZE, so
						// the limit is applied by the data connection before the file is handled
						// here.
						AddFileToSmartObject(header);

					} // while (true)

					break;
				// Step 3 is reached only after step 2 has drained every file up to the trailer.
				case 3: // Disconnect
					DataConn.Disconnect();
					_mgr.Return();
					break;
			}
		} // DoStep()

		#endregion // Impl. of abstract members: Protocol

		// -----------------------------------------------------------------------------------------

		#region Private helper methods

		/// <summary> Create a smart object locally from a data stream. </summary>
		/// <param name="header"> The header. </param>
		private void AddFileToSmartObject(Header header)
		{
			string name = header.Filename;
			Stream dataStream = DataConn.BinaryStream;
			// The stream is rewound because the connection has just written into it and left its
			// position at the end.
			dataStream.Position = 0;	// Ensure file stream begins at 0; we might not have read all the bytes in yet

			if (_smartObj == null)	// Don't have a smart object. Just write it to the inbox directory
			{
				int tableSetIndex = _mgr.CoreState.Instance;
				string inboxPath = Paths.GetInboxPath(tableSetIndex);
				// The instance number is put in front of the received name, so two instances with
				// the same inbox path cannot collide on the same name.
				string pathName = Path.Combine(inboxPath, tableSetIndex + name);
				// The name comes from the remote header; a name with ".." or a rooted path could
				// resolve outside the inbox, so it is rejected before anything is written.
				if (!IsInsideFolder(inboxPath, pathName))
				{
					dataStream.Close();
					throw new VelmeRoException("Invalid file name received: " + name);
				}
				using (FileStream fileStream = new FileStream(pathName, FileMode.Create))
				{
					const int BUFFER_SIZE = 1024;
					byte[] buffer = new byte [BUFFER_SIZE];
					int count;
					while ((count = dataStream.Read(buffer, 0, BUFFER_SIZE)) > 0)
						fileStream.Write(buffer, 0, count);
				}
			}
			else
			{
				// The first file received names the smart object; later files never rename it.
				if (string.IsNullOrEmpty(_smartObj.Filename))
					_smartObj.Filename = Path.GetFileNameWithoutExtension(name);

				string ext = Path.GetExtension(name).Trim('.').ToUpper();

				// The extension is compared without its dot and in upper case, so "x.hdr" and
				// "x.HDR" both reach this branch.
				if (ext == "HDR")
				{
					_smartObj.ReadDownloadedHeader(dataStream, header.CreationTime, header.LastAccessTime, header.LastWriteTime);
				}
				else
				{
					// A file-backed stream is passed by its path and any other stream is cast to
					// MemoryStream; a stream of another type would make the cast throw.
					if (dataStream is FileStream)
					{
						FileStream fileStream = (FileStream)dataStream;

						// Added file dates, so that Update cab file works correctly.
						_smartObj.AttachDownloadedFile(fileStream.Name, ext, header.CreationTime, header.LastAccessTime, header.LastWriteTime);
					}
					else
					{
						// Added file dates, so that Update cab file works correctly.
						_smartObj.AttachDownloadedFile((MemoryStream)dataStream, ext, header.CreationTime, header.LastAccessTime, header.LastWriteTime);
					}
				}
			} // if (smartObject==null)

			// The stream is closed on every path except an exception thrown by the attach or
			// header calls above.
			dataStream.Close();
		} // AddFileToSmartObject()

		/// <summary> Determines whether a path lies within the given folder. </summary>
		/// <param name="folder"> The folder. </param>
		/// <param name="path">   The path. </param>
		/// <returns> true if the path is inside the folder. </returns>
		private static bool IsInsideFolder(string folder, string path)
		{
			// A separator is appended to the root so a sibling such as "Inbox2" does not pass the
			// prefix test for "Inbox". The comparison ignores case because Windows paths do.
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		#endregion Private helper methods
	} // FileReceiveProtocol
}
