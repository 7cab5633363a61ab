/*
 * Exception carrying a message and optional inner exception; ErrorMessage simply returns the base
 * Message.
 */
using System;

namespace Core.Busi.SmartObjects
{
	[Serializable()]
	public class XCMILSmartObjectException : Exception
	{
		public XCMILSmartObjectException(string errorMessage) : base(errorMessage) { }
		public XCMILSmartObjectException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx) { }
		public string ErrorMessage
		{
			get { return base.Message; }
		}
	}
}
