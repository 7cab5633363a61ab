/*
 * Exposes only PhraseInfo of a recognition result. The hypothesis, recognition and
 * false-recognition handlers read the text, rule and properties through it.
 */
namespace SpeechLib
{
    
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("ED2879CF-CED9-4EE6-A534-DE0191D5468D")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ISpeechRecoResult
    {
        
        SpeechLib.ISpeechPhraseInfo PhraseInfo
        {
            [System.Runtime.InteropServices.DispId(4)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
