/*
 * Runs a three-step exchange: request a serial number, fail with code 15 on an error reply, store
 * the reply in the ini record, then send it back expecting ReceivedOK.
 */
using Core.Data;
using Core.Data.VelmeRo;
using Core.Sys;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{
	class SerialNumberProtocol : Protocol
	{
		internal SerialNumberProtocol(ProtocolManager manager) : base(manager) {}

		internal override void DoStep()
		{
			// Post-increment means each call runs the current step and arms the next; calls after
			// step 2 fall to default and do nothing.
			switch(_step++)
			{
				default:
					return;
				case 0:
					_mgr.CallSendReceive(Opcode.GetSerialNumber);
					return;
				case 1:
					if(Connection.IsOpcode(CtrlConn.String, Opcode.Error))
						throw new VelmeRoException(ExceptionType.GenericError, 15);
					PutSerialNumber(CtrlConn.String);
					_mgr.CallSendReceive(CtrlConn.String, Opcode.ReceivedOK, ExceptionType.SerialNumber);
					return;
				case 2:
					_mgr.Return();
					return;
			}
		}

		private void PutSerialNumber(string serialNo)
		{
			IniFileRecord.SetSerialNumber(_mgr.CoreState.CoreTables, serialNo, 0);
		}
	}
}
