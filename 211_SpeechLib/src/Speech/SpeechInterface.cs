using Core.Data;
using System;
using System.Collections.Generic;

namespace Speech
{
    /// <summary>
    /// Wraps one voice, one shared recognition context and one grammar. Each member is a null check
    /// away from doing nothing, so calls made before the engine objects exist are silently ignored.
    /// </summary>
    public class SpeechInterface : IDisposable
    {
        // These are the events that will be fired by the speech recognition engine
        // Delegates prototype for event handling
        public delegate void HypothesisDelegate(Result result);
        public delegate void RecognitionDelegate(Result result);
        public delegate void FalseRecognitionDelegate(Result result);
        public delegate void InterferenceDelegate(SpeechInterference interference);
        public delegate void SoundStartDelegate(int streamNumber, object streamPosition);
        public delegate void SoundEndDelegate(int streamNumber, object streamPosition);

        // Speech recognition properties of our interest
        public enum SpeechEngineConfidence
        {
            /// <summary>
            /// Values match SpeechLib.SpeechEngineConfidence one for one, because results are
            /// converted by a plain cast rather than a lookup.
            /// </summary>
            [DescriptionRCCore("CONFIDENCE_LOW")]EcLow = -1,
            [DescriptionRCCore("CONFIDENCE_NORMAL")]EcNormal = 0,
            [DescriptionRCCore("CONFIDENCE_HIGH")]EcHigh = 1
        }

        // Speech interference
        public enum SpeechInterference
        {
            /// <summary>
            /// Numbers mirror SpeechLib.SpeechInterference in value, not in declaration order; the
            /// event handler casts between the two, so each value must stay paired with its
            /// SpeechLib counterpart.
            /// </summary>
            SINone = 0,
            SINoSignal = 2,
            SITooFast = 5,
            SITooQuiet = 4,
            SINoise = 1,
            SITooLoud = 3,
            SITooSlow = 6
        }

        // Enumeration for SpeakFlags
        [Flags]
        public enum SpeechVoiceSpeakFlags
        {
            /// <summary>
            /// Values are passed to SpVoice.Speak by a direct cast, so they must equal SpeechLib's
            /// own flag values bit for bit.
            /// </summary>
            SVSFDefault = 0,
            SVSFIsFilename = 4,
            SVSFIsNotXML = 16,
            SVSFIsXML = 8,
            SVSFlagsAsync = 1,
            SVSFNLPMask = 64,
            /// <summary>
            /// Shares bit 64 with SVSFNLPMask, so testing for one flag also matches the other.
            /// </summary>
            SVSFNLPSpeakPunc = 64,
            SVSFPersistXML = 32,
            SVSFPurgeBeforeSpeak = 2,
            SVSFUnusedFlags = -512,
            SVSFVoiceMask = 511
        }

        // Enumeration for grammar rule state. They can be active or inactive
        public enum SpeechRuleState
        {
            /// <summary>
            /// Values line up with SpeechLib.SpeechRuleState, which has the same numbers for these
            /// three states.
            /// </summary>
            SGDSActive = 1,
            SGDSActiveWithAutoPause = 3,
            SGDSInactive = 0
        }

        public struct PhraseProperty
        {
            public int id;
            public string propName;
        };

        // Speech results
        public struct Result
        {
            public string text;
            public string ruleName;
            public SpeechEngineConfidence confidence;
            /// <summary>
            /// Null when the engine reports no properties, an empty list when it reports zero of
            /// them; callers must tell the two apart.
            /// </summary>
            public List<PhraseProperty> properties;
        }

        // Callbacks for hypothesis, recognition, false recognition, interference events
        // These are the functions we register with speech interface to fire off
        // events such as when a hypothesis or recognition has occured.
        public event HypothesisDelegate HypothesisEvent;

        public event RecognitionDelegate RecognitionEvent;

        public event FalseRecognitionDelegate FalseRecognitionEvent;

        public event InterferenceDelegate InterferenceEvent;

        public event SoundStartDelegate SoundStartEvent;

        public event SoundEndDelegate SoundEndEvent;

     
        // Our Speech interface uses the Microsoft Speech (SAPI) API

        private SpeechLib.SpVoice _voice;                      // Voice object
        private SpeechLib.SpSharedRecoContext _recognizer;     // Recognition context
        private SpeechLib.ISpRecoGrammar2 _grammar;            // Recognition grammar object
        private bool _voiceCreated;
        private bool _recoCreated;

        // Finalizer which called by the Garbage Collector
        // Calls Dispose to free memory

        ~SpeechInterface()
        {
            Dispose(false);
        }

        public void Dispose() 
        {
            Dispose(true);
        }
        
        
        /// <summary>
        /// Only the managed branch releases COM objects; a finalizer run from another thread must
        /// not touch runtime callable wrappers, so Dispose(false) does nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of our managed object references
                if (_voice != null)
                {
                    // Releases our reference now instead of waiting for garbage collection.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_voice);
                    _voice = null;
                    _voiceCreated = false;
                }
                if (_recognizer != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_recognizer);
                    _recognizer = null;
                    _recoCreated = false;
                }
                if (_grammar != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_grammar);
                    _grammar = null;
                }
            }

        } //  End of Dispose

        


        // Public methods and properties

        public bool VoiceCreated
        {
            get
            {
                return _voiceCreated;
            }
        }

        public bool RecognitionCreated
        {
            get
            {
                return _recoCreated;
            }
        }

        public void Speak(string text, SpeechVoiceSpeakFlags flags)
        {
            if (_voice != null)
                _voice.Speak(text, (SpeechLib.SpeechVoiceSpeakFlags)flags);
        }
        public void WaitUntilDone(int waitTime)
        {
            if (_voice != null)
                _voice.WaitUntilDone(waitTime);
        }

        public bool CreateGrammar(string fileName)
        {
            if (_recognizer == null) 
                return false;
            
            if (_grammar == null)
            {
                // Created once and reused; later calls load another file into the same grammar
                // object.
                _grammar = (SpeechLib.ISpRecoGrammar2)_recognizer.CreateGrammar(0);
            }
           
            // CreateGrammar's result is cast to ISpRecoGrammar2, and the load is skipped if that
            // leaves the field null.
            if(_grammar != null)
            {
                try
                {
                    // Load the grammar file
                    _grammar.LoadCmdFromFile(fileName, SpeechLib.SPLOADOPTIONS.SPLO_DYNAMIC);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    string sErrorMessage = "Unable to load grammar file\n";
                    sErrorMessage += "Error code: " + e.ErrorCode + "\n";
                    sErrorMessage += "Additional Information: " + e.Message;
                    Log.WriteLog(LogLevel.Error, sErrorMessage);
                    // Reports failure only for a load error; any other exception type propagates
                    // to the caller.
                    return false;
                }
            }
           
            return true;
        }

        public void CommitGrammarRules()
        {

            if (_recognizer == null || _grammar == null)
                return;

            // A failed commit is only logged, and recognition below is still switched on with
            // whatever rules the engine last accepted.
            try
            {
                // Commit the grammar to the recognizer
                _grammar.Commit(0);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                string sErrorMessage = "Unable to commit grammar\n";
                sErrorMessage += "Error code: " + e.ErrorCode + "\n";
                sErrorMessage += "Additional Information: " + e.Message;
                Log.WriteLog(LogLevel.Error, sErrorMessage);
            }

            // Can kind of be misleading. This is what turns recognition on
            _recognizer.State = SpeechLib.SpeechRecoContextState.SRCS_Enabled;
        }

        public void SetRuleState(string ruleName, SpeechLib.SPRULESTATE ruleState)
        {
            try
            {
                if (_recognizer == null || _grammar == null)
                    return;
                // Enable the grammar rule
                _grammar.SetRuleState(ruleName, System.IntPtr.Zero, ruleState);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                string sErrorMessage = "Unable to set rule state\n";
                sErrorMessage += "Error code: " +e.ErrorCode + "\n";
                sErrorMessage += "Additional Information: " +  e.Message;
                Log.WriteLog(LogLevel.Error, sErrorMessage);
                // Marks recognition as unusable after a failed rule change, so callers checking
                // RecognitionCreated can tell the grammar is in an unknown state.
                _recoCreated = false;
            }
        }

        public void SetRulePriority(string ruleName, int priority)
        {
            // Unlike the other rule methods this has no COM error handling, so a failure reaches
            // the caller.
            if (_grammar != null)
                _grammar.SetRulePriority(ruleName, 0, priority);
        }

        public void SetRule(string ruleName, string[] words)
        {
            try
            {

                if (_recognizer == null || _grammar == null)
                    return;

                System.IntPtr hRule = new System.IntPtr();
                // Looks up the rule by name and creates it if missing; flag 32 sets the rule's
                // attributes on creation.
                _grammar.GetRule(ruleName, 0, 32, 1, out hRule);
                // Clears the old words first so repeated calls replace the word list rather than
                // append to it.
                _grammar.ClearRule(hRule);
                // A null word array throws NullReferenceException, which is not caught here.
                for (int i = 0; i < words.Length; ++i)
                {
                    SpeechLib.SPPROPERTYINFO pProp = new SpeechLib.SPPROPERTYINFO();
                    // Each word's property id is its index, so word 0 gets id 0, word 1 id 1;
                    // recognition results report these ids in PhraseProperty.id.
                    pProp.ulId = (uint)i;
                    pProp.pszName = words[i];
                    pProp.pszValue = "";


                    // Every word is a separate one-word path from the rule's start to its end,
                    // weight 1.
                    _grammar.AddWordTransition(hRule, System.IntPtr.Zero, words[i], null, SpeechLib.SPGRAMMARWORDTYPE.SPWT_LEXICAL, 1, ref pProp);
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                string sErrorMessage = "Unable to set rule\n";
                sErrorMessage += "Error code: " + e.ErrorCode + "\n";
                sErrorMessage += "Additional Information: " + e.Message;
                Log.WriteLog(LogLevel.Error, sErrorMessage);
                _recoCreated = false;
            }
	    }

        // Handlers for voice events. They are called
        // when an event occurs on our speech object
        // and we propagate these messages by raising events

        // Takes the speech result from microsoft sapi and transforms it into our representation.
        // Populate the speech info object
        private static SpeechInterface.Result GetSpeechInterfaceResult(SpeechLib.ISpeechRecoResult Result)
        {
            Result result = new Result();
            
            // Elements -1 means the whole phrase from element 0, with replacement text applied.
            result.text = Result.PhraseInfo.GetText(0, -1, true);
            result.confidence = (SpeechEngineConfidence)Result.PhraseInfo.Rule.Confidence;
            result.ruleName = Result.PhraseInfo.Rule.Name;
            result.properties = null;
            if(Result.PhraseInfo.Properties != null)
            {
                result.properties = new List<PhraseProperty>();
                for (int i = 0; i < Result.PhraseInfo.Properties.Count; ++i)
                {
                    SpeechLib.ISpeechPhraseProperty prop = Result.PhraseInfo.Properties.Item(i);
                    PhraseProperty property = new PhraseProperty();
                    property.id = prop.Id;
                    // When a property has children, the first child's name is used instead of the
                    // parent's.
                    if(prop.Children !=null && prop.Children.Count > 0)
                        property.propName = prop.Children.Item(0).Name;
                    else
                    {
                        property.propName = prop.Name;
                    }
                    result.properties.Add(property);
                }
            }
            return result;
        }

        // This event fires when the engine has finished playing a sound file
        void VoiceSoundEndEvent(int StreamNumber, object StreamPosition)
        {
            // Events with no subscribers are skipped; the engine event is simply dropped.
            if (SoundEndEvent != null)
                SoundEndEvent(StreamNumber, StreamPosition);
        }

        // This event fires when a sound file is played
        void VoiceSoundStartEvent(int StreamNumber, object StreamPosition)
        {
            if (SoundStartEvent != null)
                SoundStartEvent(StreamNumber, StreamPosition);
        }

        // This event fires when interference is detected
        void VoiceInterferenceEvent(int StreamNumber, object StreamPosition, SpeechLib.SpeechInterference Interference)
        {
            if (InterferenceEvent != null)
                InterferenceEvent((SpeechInterference)Interference);
        }

        // This event fires when the engine has recognized a phrase
        void VoiceRecognitionEvent(int StreamNumber, object StreamPosition, SpeechLib.SpeechRecognitionType RecognitionType, SpeechLib.ISpeechRecoResult Result)
        {
            if( RecognitionEvent != null)	
                RecognitionEvent(GetSpeechInterfaceResult(Result));
        }

        // This event fires if the audio signal appears to be speech.
        // Each of the Recognition and FalseRecognition events is preceded by a Hypothesis event. 
        // Useful if you find the performance of the speech engine slow, 
        // and you might want the UI to indicate that the engine is working on the recognition.
        void VoiceHypothesisEvent(int StreamNumber, object StreamPosition, SpeechLib.ISpeechRecoResult Result)
        {
            if(HypothesisEvent != null)
                HypothesisEvent(GetSpeechInterfaceResult(Result));
        }

        // This event fires if the recognition engine determines that the audio signal appears to be speech, 
        // but the recognition engine cannot determine what words were spoken.
        void VoiceFalseRecognitionEvent(int StreamNumber, object StreamPosition, SpeechLib.ISpeechRecoResult Result)
		{
            if(FalseRecognitionEvent != null)
                FalseRecognitionEvent(GetSpeechInterfaceResult(Result));
        }

    } // End of class SpeechInterface

} // End of namespace Speech
