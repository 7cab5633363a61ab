namespace Core.Busi.VelmeRo
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using Core.Data;
	using Core.Data.VelmeRo;
	using Core.Busi.SmartObjects;
	using Core.Sys;

	// =================================================================================================================

	/// <summary>
	/// Manages the protocol for sending a smart object and it's attached files to VelmeRo.
	/// </summary>
	internal class FileSendProtocol : Protocol
	{
		#region Fields

		/// <summary>
		/// The data port.
		/// </summary>
		private readonly string _dataPort = string.Empty;

		/// <summary>
		/// The conn id.
		/// </summary>
		private readonly string _connID = string.Empty;

		/// <summary>
		/// The smart obj.
		/// </summary>
		private readonly SmartObject _smartObj = null;

		/// <summary>
		/// The header.
		/// </summary>
		private byte[] _header = null;

		/// <summary>
		/// The index into Smart Object's attached files.
		/// </summary>
		private int _fileIdx = -1;

		/// <summary>
		/// These two steps are the loop boundaries over the attached files, and they are also the
		/// targets of the jumps in DoStep.
		/// </summary>
		private const int StepHeader = 5;
		private const int StepTrailer = 7;

		#endregion // Fields

		// -----------------------------------------------------------------------------------------

		#region Construction & Destruction

		/// <summary> Create an instance of the class. Uses ProtocolManager.SendFile </summary>
		/// <param name="manager">         The manager. </param>
		/// <param name="smartObject">     The smart object. </param>
		/// <param name="dataPort">        The data port. </param>
		/// <param name="connID">          Identifier for the connection. </param>
		internal FileSendProtocol(ProtocolManager manager, SmartObject smartObject, string dataPort, string connID) : base(manager)
		{
			_dataPort   = dataPort;
			_connID     = connID;
			_smartObj   = smartObject;

			// Instantiate the _header field
			CreateHeader();

			DebugDump();

		} // FileSendProtocol()

		#endregion

		// -----------------------------------------------------------------------------------------

		#region Impl. of abstract members: Protocol

		/// <summary> Step through protocol to send one SmartObject and its AttachedFiles. </summary>
		internal override void DoStep()
		{
			var step = _step++;
			switch (step)
			{
				case 0: // Start data connection
					DataConn.Connect(((IPEndPoint)CtrlConn.RemoteEndPoint).Address, _dataPort);
					break;

				case 1: // Identify request
					DataConn.SendOp(Opcode.Identify, _connID);
					break;

				case 2: // Send the transmission header
					Header header = VelmeRoUtils.BuildTransmissionHeader(_smartObj, _header);
					// An unknown object has no header bytes (_header stays null), so steps 3 and 4
					// are skipped and the sequence goes straight to the file loop.
					if (_smartObj.IsReallyUnknown)
						_step += 2;

					DataConn.SendTransmissionHeader(header);

					break;

				case 3: // Build the file header and send it
					DataConn.SendFileHeader(VelmeRoUtils.BuildFileHeader(_smartObj, _header));
					break;

				case 4: // Send the data (I know this is the header, but its now really a byte[])
					DataConn.SendFile(_header);
					break;

				case StepHeader:	// Top of the loop for getting multiple attached files.
					// _fileIdx runs from 0 to Files.Count. When it equals Count every file has
					// been sent, which also covers an object with no files.
					if (_fileIdx == _smartObj.Files.Count)		// Any attached files left?
					{
						// Ready is called because no I/O was started here, so without it the next
						// step would not run.
						_step = StepTrailer;					// No, send the trailer.
						_mgr.Ready();
					}
					else
					{
						DataConn.SendFileHeader(VelmeRoUtils.BuildFileHeader(_smartObj, _smartObj.Files[_fileIdx]));
					}
					break;

				case 6:	// Send now builds the header from the smart object. The _fileIdx serves as a pointer.
					// Step 6 returns to StepHeader after every file, and the post-increment moves
					// on to the next file.
					_step = StepHeader;		// Return to the top of the loop for getting multiple files. 
					DataConn.SendFile(_smartObj.Files[_fileIdx++].GetContent(false));
					break;

				case StepTrailer:
					DataConn.SendTransmissionTrailer();
					break;

				// The server's completion reply is read here and its opcode is checked in step 9.
				case 8:
					// Receive Transmission Complete
					DataConn.ReceiveString();
					break;

				case 9:
					Opcode op = DataConn.Opcode;
					if (op == Opcode.ReceiveTransmissionComplete)
					{
						DataConn.Disconnect();
						_mgr.Return();
					}
					else
					{
						throw UnexpectedOpcodeError(DataConn);
					}
					break;
			}
		} // DoStep()

		#endregion // Impl. of abstract members: Protocol

		// -----------------------------------------------------------------------------------------

		#region Private and Internal methods

		/// <summary> If dumping of smart objects is on, then dump out the SmartObject
		/// for debug purposes. </summary>
		private void DebugDump()
		{
			if (DebugMode.DumpSmartObjects)
			{
				// A failed debug dump is ignored so that it cannot stop the send.
				try
				{
					string dumpPath = Path.Combine(Paths.TempPath, "Sent");
					SysFile.CreateDirectoryIfNotExist(dumpPath, false);
					_smartObj.DumpAndRestore(dumpPath, _mgr.CoreState.CoreTables, false);
				}
				catch { }
			}
		}

		/// <summary> If the header wasn't assigned in the constructor we must build it before we call DoStep() for the first time </summary>
		private void CreateHeader()
		{
			if (!_smartObj.IsReallyUnknown)
				_header = _smartObj.DumpHeader();

			// The index starts at the first attached file; the header bytes themselves are sent
			// separately in steps 3 and 4.
			_fileIdx = 0; // Start at the 1st file in the list
		} // CreateHeader()

		#endregion // Private and Internal methods
	} // FileSendProtocol
}
