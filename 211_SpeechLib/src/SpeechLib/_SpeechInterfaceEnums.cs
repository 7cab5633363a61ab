/*
 * A native structure and enumerations whose numbers must match the engine's. SpeechInterface casts
 * its own enums onto them by number and passes them straight to grammar calls.
 */
namespace SpeechLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout with 8-byte packing. The LPWStr fields marshal as pointers to UTF-16
    /// strings and vValue as a VARIANT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8), TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SPPROPERTYINFO")]
    public struct SPPROPERTYINFO
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszName;
        /// <summary>
        /// SetRule sets this to the word's index, so the third word gets id 2, with pszName holding
        /// the word and pszValue empty.
        /// </summary>
        public uint ulId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszValue;
        [MarshalAs(UnmanagedType.Struct)]
        public object vValue;
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechRuleState")]
    public enum SpeechRuleState
    {
        SGDSInactive,
        SGDSActive,
        SGDSActiveWithAutoPause = 3,
        /// <summary>
        /// This is implicitly 4, one above the explicit 3.
        /// </summary>
        SGDSActiveUserDelimited,
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechEngineConfidence")]
    public enum SpeechEngineConfidence
    {
        SECLowConfidence = -1,
        SECNormalConfidence = 0,
        SECHighConfidence = 1,
    }
    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechInterference")]
    public enum SpeechInterference
    {
        /// <summary>
        /// The values run from 0 to 6 in this order. The enum in SpeechInterface lists them in a
        /// different order but with the same numbers, so the cast keeps each meaning.
        /// </summary>
        SINone,
        SINoise,
        SINoSignal,
        SITooLoud,
        SITooQuiet,
        SITooFast,
        SITooSlow,
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechRecoContextState")]
    public enum SpeechRecoContextState
    {
        SRCS_Disabled,
        SRCS_Enabled,
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechRecognitionType")]
    public enum SpeechRecognitionType
    {
        SRTStandard,
        SRTAutopause,
        SRTEmulated,
        SRTSMLTimeout = 4,
        SRTExtendableParse = 8,
        SRTReSent = 16,

    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SPRULESTATE")]
    public enum SPRULESTATE
    {
        SPRS_INACTIVE,
        SPRS_ACTIVE,
        SPRS_ACTIVE_WITH_AUTO_PAUSE = 3,
        SPRS_ACTIVE_USER_DELIMITED,
    }
    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SPGRAMMARWORDTYPE")]
    public enum SPGRAMMARWORDTYPE
    {
        SPWT_DISPLAY,
        /// <summary>
        /// SPWT_LEXICAL (1) is the word type that SetRule uses when it adds each word.
        /// </summary>
        SPWT_LEXICAL,
        SPWT_PRONUNCIATION,
        SPWT_LEXICAL_NO_SPECIAL_CHARS ,
    }

    [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SPLOADOPTIONS")]
    public enum SPLOADOPTIONS
    {
        SPLO_STATIC,
        SPLO_DYNAMIC,
    }
}
