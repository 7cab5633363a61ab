/*
 * The matched rule of a phrase. Its Name and Confidence are copied into each result, and the
 * confidence is cast by number to an enum that shares the values -1, 0 and 1.
 */
namespace SpeechLib
{
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("A7BFE112-A4A0-48D9-B602-C313843F6964")]
	[System.Runtime.InteropServices.TypeIdentifier()]
	public interface ISpeechPhraseRule
	{

		string Name
		{
			[System.Runtime.InteropServices.DispId(1)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}

		SpeechLib.SpeechEngineConfidence Confidence
		{
			[System.Runtime.InteropServices.DispId(7)]
			get;
		}
	}
}
