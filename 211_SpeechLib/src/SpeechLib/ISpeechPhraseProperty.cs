/*
 * Holds one semantic property of a phrase. SpeechInterface keeps its Id, and takes the name from
 * the first child when Children is non-null and non-empty, otherwise from Name.
 */
namespace SpeechLib
{
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("CE563D48-961E-4732-A2E1-378A42B430BE")]
	[System.Runtime.InteropServices.TypeIdentifier()]
	public interface ISpeechPhraseProperty
	{

		string Name
		{
			[System.Runtime.InteropServices.DispId(1)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}
			
		int Id
		{
			[System.Runtime.InteropServices.DispId(2)]
			get;
		}

		SpeechLib.ISpeechPhraseProperties Children
		{
			[System.Runtime.InteropServices.DispId(9)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}
	}
}
