using System;

namespace Core.Sys
{
	public enum XactDocErrorType
	{
		None,
		CRCError,				//--Zip block contains CRC error
		UnsupportedVersion,		//--Zip block contains unknown version specifier
		NotEncrypted,			//--Zip block header indicates file is not encrypted
		InvalidZip,				//--Decrypted block is not a valid Zip block, CRC passed (bad password)
		InvalidXml,				//--Decrypted block is a valid Zip block, CRC passed, but caused exception in XML parser (bad XML code)
		ConversionError,        //Error while converting to another format
		FileNotFound,	        //Error while reading file
		Exception,              //General exception
		LoadCancelled,          //Loading Cancelled
	}

	public delegate void YesNoQuestionDelegate(string message, Action<bool> onQuestionAnswered);
	public delegate void YesNoQuestionWithDefaultButtonDelegate(string message, Action<bool> onQuestionAnswered, bool defaultButtonSelected = true);
	public delegate void YesNoQuestionWithShowAgainDelegate(string message, string showAgainText, Action<bool, bool> onQuestionAnswered);
}
