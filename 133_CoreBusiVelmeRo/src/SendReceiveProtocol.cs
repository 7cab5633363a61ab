namespace Core.Busi.VelmeRo
{
	using System.Collections.Generic;

	using Core.Data.VelmeRo;

	/// <summary>
	/// Sends a string over VelmeRo and waits for a result string.
	/// </summary>
	internal class SendReceiveProtocol : Protocol
	{
		private readonly string _sendString;
		private readonly Opcode _expectedResult;
		private readonly ExceptionType _exceptionType;
		private readonly List<int> _errorsThatSkipException;

		/// <summary> Create an instance of the class. </summary>
		/// <param name="manager">   
		/// 	The manager. As in Protocol Manager, or similar, not Data Manager.
		/// </param>
		/// <param name="sendString">  The send string. </param>
		internal SendReceiveProtocol(ProtocolManager manager, string sendString)
			: this(manager, sendString, Opcode.None, ExceptionType.GenericError, null)
		{
		}

		/// <summary> Create an instance of the class. </summary>
		/// <param name="manager">   
		/// 	The manager. As in Protocol Manager, or similar, not Data Manager.
		/// </param>
		/// <param name="sendString">            The send string. </param>
		/// <param name="expectedResult">        The expected result. </param>
		/// <param name="exceptionType">         Type of the exception. </param>
		/// <param name="errorsThatSkipException">   
		///		The error velmero errors that will enable us to avoid the Exception throwing part of excep 	
		///		type but still do the new server info reset etc that should be in all protocols.
		///	</param>
		internal SendReceiveProtocol(ProtocolManager manager, string sendString, Opcode expectedResult, ExceptionType exceptionType, List<int> errorsThatSkipException): base(manager)
		{
			_sendString = sendString;
			_expectedResult = expectedResult;
			_exceptionType = exceptionType;
			_errorsThatSkipException = errorsThatSkipException;
		}

		#region Impl. of abstract members: Protocol

		/// <summary>
		/// Step through protocol of sending string and expecting result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		internal override void DoStep()
		{
			VelmeRoException err;
            switch (_step++)
			{
				case 0:
					CtrlConn.SendString(_sendString);
					break;
				case 1:
					CtrlConn.ReceiveString();
					break;
				case 2:
					err = null;

					// Check that valid string has been returned...
					if (CtrlConn.Opcode != _expectedResult && (int)_expectedResult != -1)
					{
						err = TestForException(_exceptionType, _errorsThatSkipException);
					}

					// An address error is recorded on the manager even when the exception is
					// skipped, so later steps can react to it.
					if (CtrlConn.Opcode == Opcode.Error && ProtocolManager.IsVelmeRoAddressError(CtrlConn.VelmeRoError))
					{
						_mgr.VelmeRoAddressError = CtrlConn.VelmeRoError;
					}

					// The throw comes after the address error is recorded, so the error is kept
					// even when the reply fails the check.
					if (err != null)
					{
						throw err;
					}
					
					// otherwise
					_mgr.Return();
					break;
			}
		}

		#endregion
	}
}
