/*
 * Recognition context members that set which events are raised, whether the context listens, and
 * how grammars are made from it.
 */
namespace SpeechLib
{
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("580AA49D-7E1E-4809-B8E2-57DA806104B8")]
	[System.Runtime.InteropServices.TypeIdentifier()]
	public interface ISpeechRecoContext
	{

		SpeechLib.SpeechRecoEvents EventInterests
		{
			[System.Runtime.InteropServices.DispId(7)]
			get;

			[System.Runtime.InteropServices.DispId(7)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}

		/// <summary>
		/// Setting this to SRCS_Enabled after the grammar rules are committed is what turns
		/// recognition on.
		/// </summary>
		SpeechLib.SpeechRecoContextState State
		{
			[System.Runtime.InteropServices.DispId(9)]
			get;

			[System.Runtime.InteropServices.DispId(9)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}

		/// <summary>
		/// GrammarId is an optional VARIANT that defaults to 0, the same value SpeechInterface
		/// passes when it creates its grammar.
		/// </summary>
		[System.Runtime.InteropServices.DispId(14)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		SpeechLib.ISpeechRecoGrammar CreateGrammar([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.DefaultParameterValue(0), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object GrammarId);
	}
}
