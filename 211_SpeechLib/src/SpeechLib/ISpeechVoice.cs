/*
 * Text-to-speech members for speaking text and waiting for speech to end.
 */
namespace SpeechLib
{   
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("269316D8-57BD-11D2-9EEE-00C04F797396")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ISpeechVoice
    {
        /// <summary>
        /// Flags defaults to SVSFDefault, and SpeechInterface.Speak ignores the int this returns.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        int Speak([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text, [System.Runtime.InteropServices.In()] SpeechVoiceSpeakFlags Flags = SpeechVoiceSpeakFlags.SVSFDefault);
        
        /// <summary>
        /// msTimeout is a wait in milliseconds, and SpeechInterface.WaitUntilDone discards the
        /// returned bool.
        /// </summary>
        [System.Runtime.InteropServices.DispId(19)]
        bool WaitUntilDone([System.Runtime.InteropServices.In()] int msTimeout);
    }
}
