/*
 * Sends the CD key for uninstall and receives a reply that the manager turns into product codes.
 * It then sends each code on its own step, followed by the client-uninstall opcode and the
 * encrypted activation code.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.VelmeRo;

namespace Core.Busi.VelmeRo
{
	class UninstallProtocol : Protocol
	{
		private readonly string _keyCode;
		private readonly List<string> _upCodes = new List<string>();

		internal UninstallProtocol(ProtocolManager manager) : base(manager)
		{
			_keyCode = manager.GetCDKey();
		}

		internal override void DoStep()
		{
			switch(_step++)
			{
				default:
					return;
				case 0:
					_mgr.CallSendReceive(Opcode.UninstallProduct, _keyCode, Opcode.ReceivedOK, ExceptionType.Keycode);
					return;
				case 1:
					CtrlConn.ReceiveString();
					return;
				case 2:
					string productCodes;
					if(_mgr.OnUninstallProducts(CtrlConn.String, out productCodes))
					{
						if(!String.IsNullOrEmpty(productCodes))
							_upCodes.AddRange(productCodes.TrimEnd(new[] {'\n'}).Split(new[] {'\n'}));
						_mgr.Ready();
					}
					else
						_mgr.Return(18);
					return;
				case 3:
					if(_upCodes.Count == 0)
						_mgr.CallSendReceive(Opcode.ClientUninstall, Opcode.ReceivedOK, ExceptionType.Uninstall);
					else {
						string uninstallCode = _upCodes[0];
						_upCodes.RemoveAt(0);
						// Undoing the increment repeats step 3 for the next queued code; only an
						// empty queue moves on to ClientUninstall.
						--_step;
						CtrlConn.SendString(uninstallCode);
					}
					break;
				case 4:
					CtrlConn.SendString(_mgr.SecureInstallData.EncryptActivationCode());
					_mgr.UninstallSucceeded = true;
					// Outside an application uninstall, the license style is set to Latch and the
					// protocol returns with 12.
					if(!ApplicationData.Uninstalling)
					{
						_mgr.ProtocolParams = _mgr.ProtocolParams.WithLicenseStyle(LicenseStyleEnum.Latch);
						_mgr.Return(12);
						return;
					}
					_mgr.Return();
					return;
			}
		}
	}
}
