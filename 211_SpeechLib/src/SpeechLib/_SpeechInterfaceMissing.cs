// The SAPI interop declarations that SpeechInterface uses and the tree lacks, for this project:
// only the members its callers use, written from those calls. Nothing here creates a speech
// engine; the fields that hold these types stay null until one is set.
namespace SpeechLib {
    using System.Runtime.InteropServices;

    public interface SpVoice : ISpeechVoice
    {
    }

    public interface SpSharedRecoContext : ISpeechRecoContext
    {
    }

    public interface ISpeechRecoGrammar
    {
    }

    public interface ISpRecoGrammar2
    {
        void LoadCmdFromFile([MarshalAs(UnmanagedType.LPWStr)] string pszFileName, SPLOADOPTIONS Options);

        void Commit(int dwReserved);

        void SetRuleState([MarshalAs(UnmanagedType.LPWStr)] string pszName, System.IntPtr pReserved, SPRULESTATE NewState);

        void SetRulePriority([MarshalAs(UnmanagedType.LPWStr)] string pszRuleName, int ulRuleId, int nRulePriority);

        void GetRule([MarshalAs(UnmanagedType.LPWStr)] string pszRuleName, int dwRuleId, int dwAttributes, int fCreateIfNotExist, out System.IntPtr phInitialState);

        void ClearRule(System.IntPtr hState);

        void AddWordTransition(System.IntPtr hFromState, System.IntPtr hToState, [MarshalAs(UnmanagedType.LPWStr)] string psz, [MarshalAs(UnmanagedType.LPWStr)] string pszSeparators, SPGRAMMARWORDTYPE eWordType, float Weight, ref SPPROPERTYINFO pPropInfo);
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechRecoEvents")]
    public enum SpeechRecoEvents
    {
    }

    /// <summary>
    /// The wrapper casts its own SpeechVoiceSpeakFlags into this one, so any of its values passes
    /// through unchanged; only the default the interface names is declared.
    /// </summary>
    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechVoiceSpeakFlags")]
    public enum SpeechVoiceSpeakFlags
    {
        SVSFDefault = 0
    }
}
