/*
 * Describes a recognized phrase: SpeechInterface takes the matched rule from Rule, the semantic
 * properties from Properties and the spoken words from GetText, and copies all three into its own
 * Result.
 */
namespace SpeechLib
{    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("961559CF-4E67-4662-8BF0-D93F1FCD61B3")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface ISpeechPhraseInfo
    {
        
        SpeechLib.ISpeechPhraseRule Rule
        {
            [System.Runtime.InteropServices.DispId(8)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        SpeechLib.ISpeechPhraseProperties Properties
        {
            [System.Runtime.InteropServices.DispId(9)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// These defaults are the same values SpeechInterface passes explicitly, so the text starts
        /// at element 0 and has replacements applied.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetText([System.Runtime.InteropServices.In()] int StartElement = 0, [System.Runtime.InteropServices.In()] int Elements = -1, [System.Runtime.InteropServices.In()] bool UseReplacements = true);
    }
}
