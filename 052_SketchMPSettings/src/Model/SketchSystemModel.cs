/*
 * Presents a user's sketch system preferences as properties that read and write the
 * UserPreferences object passed to the constructor. These are edit handle size, rotate mode, Disto
 * integration, voice confidence and tablet mode. Each setter raises the matching flag in
 * ChangeFlags when the new value differs, so a caller can tell which settings moved. The
 * constructor fills the rotate and confidence lists and the handle size bounds. LoadSkData copies
 * another preferences object in through the setters, and SaveSkData copies the model's values back
 * out, reporting whether anything differed.
 */
using System.Collections.ObjectModel;
using Core.Interface;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Data;
using Sketch.Data.Res;
using Sketch.Interface;
using Core.Data;
using static Core.Data.PreferenceChanges;


namespace Sketch.MP.Settings.Model
{
    public class SketchSystemModel : SketchOptionsCtrlModel
    {
        public SketchSystemModel(bool readOnly, UserPreferences userPreferences, SketchGeneralSystemChangeFlags changeFlags)
        {
            ReadOnly = readOnly;
            ChangeFlags = changeFlags;
            _userPreferences = userPreferences;
            SetLists();
            SetBounds();
        }

        private void SetLists()
        {
            // The order of adding gives each mode its position, from 0 for 22.5 to 3 for free
            // rotation.
            ObservableCollection<string> rotateModes = new ObservableCollection<string>();
            rotateModes.Add(RC.GetStr("ROTATE_22_5"));
            rotateModes.Add(RC.GetStr("ROTATE_45"));
            rotateModes.Add(RC.GetStr("ROTATE_90"));
            rotateModes.Add(RC.GetStr("ROTATE_FREE"));

            RotateModes = rotateModes;

            // Low, normal and high take positions 0, 1 and 2, with text from each confidence
            // value's description attribute.
            ObservableCollection<string> confidences = new ObservableCollection<string>();
            confidences.Add(DescriptionRCCoreAttribute.GetDescription(Speech.SpeechInterface.SpeechEngineConfidence.EcLow));
            confidences.Add(DescriptionRCCoreAttribute.GetDescription(Speech.SpeechInterface.SpeechEngineConfidence.EcNormal));
            confidences.Add(DescriptionRCCoreAttribute.GetDescription(Speech.SpeechInterface.SpeechEngineConfidence.EcHigh));
            Confidences = confidences;
        }

        private void SetBounds()
        {
            MinHandleSize = 1;
            MaxHandleSize = 100;
        }

        #region SketchOptionsCtrlModel Members

        /// <summary>
        /// Each option is written to prefs only when Changed reports a difference. dirty is passed
        /// by reference to every check, and its final value is returned.
        /// </summary>
        public bool SaveSkData([NotNull] Preferences prefs)
        {
            // The argument must be a UserPreferences, since it is cast directly.
            UserPreferences userPreferences = (UserPreferences)prefs;
            bool dirty = false;
            if (Changed(userPreferences.EditHandleSize, HandleSize, ref dirty))
            {
                userPreferences.EditHandleSize = HandleSize;
            }
			
            if (Changed(userPreferences.RotateMode, SelectedRotateMode, ref dirty))
            {
                userPreferences.RotateMode = SelectedRotateMode;
            }
            if (Changed(userPreferences.DistoIntegration, EnableDistoSketchIntegration, ref dirty))
            {
                userPreferences.DistoIntegration = EnableDistoSketchIntegration;
            }
            if (Changed(userPreferences.VoiceConfidence, SelectedConfidence, ref dirty))
            {
                userPreferences.VoiceConfidence = SelectedConfidence;
            }
            if (Changed(userPreferences.TabletMode, EnableTabletPC, ref dirty))
            {
                userPreferences.TabletMode = EnableTabletPC;
            }
            return dirty;
        }

        /// <summary>
        /// Assigns through the setters, so every value that differs from the current preferences
        /// also raises its flag. For example, loading a RotateMode of 2 over 0 sets
        /// SelectedRotateModeChanged.
        /// </summary>
        public void LoadSkData([NotNull] Preferences prefs)
        {
            UserPreferences userPreferences = (UserPreferences)prefs;
            HandleSize = userPreferences.EditHandleSize;
            SelectedRotateMode = userPreferences.RotateMode;
            EnableDistoSketchIntegration = userPreferences.DistoIntegration;
            SelectedConfidence = userPreferences.VoiceConfidence;
            EnableTabletPC = userPreferences.TabletMode;
        }

        #endregion

        public ICoreState CoreState
        {
            get { return _coreState; }
            set { _coreState = value; }
        }

        /// <summary>
        /// May be null; each setter checks for that before raising a flag.
        /// </summary>
        public SketchGeneralSystemChangeFlags ChangeFlags { get; private set; }

        public bool ReadOnly { get; private set; }

        public int HandleSize
        {
            get { return _userPreferences.EditHandleSize; }
            set
            {
                // A flag is raised only when ChangeFlags was given and the value differs. Flags
                // are never cleared here, so a change stays flagged even if the old value is set
                // back. The other setters follow the same pattern.
                if (ChangeFlags != null)
                {
                    if (_userPreferences.EditHandleSize != value)
                    {
                        ChangeFlags.EditHandleSizeChanged = true;
                    }
                }
                // The value is stored even when no flag is raised, with no clamp to MinHandleSize
                // or MaxHandleSize.
                _userPreferences.EditHandleSize = value;
            }
        }

        public int MinHandleSize { get; private set; }

        public int MaxHandleSize { get; private set; }

        public ObservableCollection<string> RotateModes { get; set; }

        public int SelectedRotateMode
        {
            get { return _userPreferences.RotateMode; }
            set 
            {
                if (ChangeFlags != null)
                {
                    if(_userPreferences.RotateMode != value)
                    {
                        ChangeFlags.SelectedRotateModeChanged = true;
                    }
                }
                _userPreferences.RotateMode = value; 
            }
        }

        public bool EnableDistoSketchIntegration
        {
            get { return _userPreferences.DistoIntegration; }
            set
            {
                if (ChangeFlags != null)
                {
                    if (_userPreferences.DistoIntegration != value)
                    {
                        ChangeFlags.EnableDistoIntegrationChanged = true;
                    }
                }
                _userPreferences.DistoIntegration = value;
            }
        }

        public ObservableCollection<string> Confidences { get; set; }

        public int SelectedConfidence
        {
            get { return _userPreferences.VoiceConfidence; }
            set 
            {
                if (ChangeFlags != null)
                {
                    if (_userPreferences.VoiceConfidence != value)
                    {
                        ChangeFlags.SelectedConfidenceChanged = true;
                    }
                }
                _userPreferences.VoiceConfidence = value;
            }
        }

        public bool EnableTabletPC
        {
            get { return _userPreferences.TabletMode; }
            set
            {
                if (ChangeFlags != null)
                {
                    if (_userPreferences.TabletMode != value)
                    {
                        ChangeFlags.EnableTabletModeChanged = true;
                    }
                }
                _userPreferences.TabletMode = value;
            }
        }

        /// <summary>
        /// Every property uses this object: getters read it and setters write it, so the
        /// preferences object given to the constructor is changed in place.
        /// </summary>
        private UserPreferences _userPreferences;
    }
}
