/*
 * Fetches postal match data for the manager's postal string and stores the result on the manager.
 * Step 0 sends the request, and step 1 branches on the reply opcode. An error is logged and the
 * protocol returns. Done with a non-empty buffer is parsed into PostalMatchedPL,
 * PostalMatchedStamp and PostalMatchedJuris. Any other opcode returns and then throws.
 */
using System;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
	internal class PostalMatchedPLProtocol : Protocol
	{
		internal PostalMatchedPLProtocol(ProtocolManager manager)
			: base(manager)
		{
		}

		internal override void DoStep()
		{
			switch (_step++)
			{
				case 0: // send the PostalMatchedPL opcode
					_mgr.CallSendReceive(Opcode.PostalMatchedPL, _mgr.PostalString);
					break;
				case 1: // receive data
					switch (CtrlConn.Opcode)
					{
						// if there is an error return it to the user
						case Opcode.Error:
							_mgr.OnLogMessage(VelmeRoException.GetResourceString(44027, CtrlConn.VelmeRoError), true, LogLevel.Error);
							_mgr.Return();
							break;
						case Opcode.Done:
							if (CtrlConn.StringBuilder.Length > 0)
							{
								ProcessMatchedPL(CtrlConn.StringBuilder.ToString());
								_mgr.Return();
							}
							break;
						default:
							_mgr.Return();
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;
			}
		}

		private void ProcessMatchedPL(string str)
		{
			if (str.Length > 0)
			{
				// Replies are '\r'-separated records, each possibly prefixed with "^~". For
				// example, "^~AB|12\r^~J|3\rX\r\rY" gives PL "AB" and stamp "12". The count is 3,
				// clamped to min(3, 3), so the array holds "X" and "Y", and its third slot stays
				// null because the empty entry is skipped.
				string[] parts = str.Split('\r');

				string firstStr = parts[0];
				if(parts[0].StartsWith("^~"))
				{
					firstStr = parts[0].Remove(0, "^~".Length);
				}

				int pipeIndex = firstStr.IndexOf('|');
				if (pipeIndex != -1)
				{
					_mgr.PostalMatchedPL = firstStr.Substring(0, pipeIndex);
					_mgr.PostalMatchedStamp = firstStr.Remove(0, pipeIndex + 1);

					// handle matched juris array
					int numJuris = 0;
					// The count is whatever follows the first '|' in the second record.
					// Convert.ToInt32 throws if that text is not numeric.
					if (parts.Length > 1)
					{
						firstStr = parts[1];
						if (parts[1].StartsWith("^~"))
						{
							firstStr = parts[1].Remove(0, "^~".Length);
						}

						pipeIndex = firstStr.IndexOf('|');
						if (pipeIndex != -1)
						{
							numJuris = Convert.ToInt32(firstStr.Remove(0, pipeIndex + 1));
						}
					}

					// the count can never exceed the entries that follow it
					numJuris = Math.Min(numJuris, Math.Max(parts.Length - 2, 0));

					if (numJuris > 0)
					{
						_mgr.PostalMatchedJuris = new string[numJuris];

						int iterator = 0;
						for (int x = 2; x < parts.Length && iterator < numJuris; x++)
						{
							firstStr = parts[x];

							if (firstStr.Length > 0)
							{
								if (parts[x].StartsWith("^~"))
								{
									firstStr = parts[x].Remove(0, "^~".Length);
								}

								_mgr.PostalMatchedJuris.SetValue(firstStr, iterator);
								iterator++;
							}
						}
					}
				}

				// The buffer is cleared even when the first record has no '|', in which case no
				// manager fields were set.
				CtrlConn.ClearString();
			}
		}
	}
}
