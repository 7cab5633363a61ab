/*
 * Builds and hosts the shared room-entry controls that the 2D and 3D room dialogs derive from. The
 * constructor loads the XAML part, then creates labels and unit spinners in code with fixed sizes,
 * ranges and defaults. Initialize must run next: it stores the host, fills the room measurement
 * properties from the host's metric or imperial defaults, and may create the speech engine.
 * SetDistoConnection and DistoCleanUp push a measuring-device connection into, or clear it from,
 * the spinners that sit directly under CustomRoot. Recognized speech phrases are routed to
 * SetFieldFocus, which subclasses override along with the other empty hooks.
 */
#region Usings

using System;
using System.Windows.Controls;
using Core.Sys;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Core.Data;
using Core.UI;
using Core.UI.Extended;
using Core.MP;
using Core.MP.Presenter.UI.Extended;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Controls;
using Speech;

#endregion

namespace Sketch.UI {
    /// <summary>
    /// Base class for the 2D and 3D room control objects.
    /// </summary>

    public partial class BaseRoomControl : UserControl, INotifyPropertyChanged {
        #region Constants

        public const int LEFT_KEY = 3;
        public const int RIGHT_KEY = 6;
        /// <summary>
        /// Shape codes run from 0 to 5. TRAY and LEFT_KEY share the value 3, so the meaning of a
        /// stored int depends on which group the caller compares it against.
        /// </summary>
        public const int FLAT = 0;
        public const int SLOPED = 1;
        public const int PEAKED = 2;
        public const int TRAY = 3;
        public const int ANGLED = 4;
        public const int L_SHAPED = 5;

        // The names of the properties.
        public const string LENGTH = "LENGTH";
        public const string WIDTH = "WIDTH";
        public const string HEIGHT = "HEIGHT";
        public const string TALL_WALL_HEIGHT = "TALL_WALL_HEIGHT";
        public const string SHORT_WALL_HEIGHT = "SHORT_WALL_HEIGHT";
        public const string PEAK_HEIGHT = "PEAK_HEIGHT";
        public const string DISTANCE_TO_PEAK = "DISTANCE_TO_PEAK";
        public const string OPENING_HEIGHT = "OPENING_HEIGHT";
        public const string DISTANCE_TO_OPENING = "DISTANCE_TO_OPENING";
        public const string DISTANCE_TO_RECESS = "DISTANCE_TO_RECESS";
        public const string SHAPE = "SHAPE";
        public const string ROOM_NAME = "ROOM_NAME";

        // The text commands that the dialog can recognize.
        public const string DONE = "DONE_COMMAND";
        public const string INSERT_COMMAND = "INSERT_COMMAND";
        public const string MEASUREMENT = "MEASUREMENT";
        public const string LASER_ON = "LASER_ON";
        public const string LASER_OFF = "LASER_OFF";
        public const string SPEECH_MUTE = "SPEECH_MUTE";
        /// <summary>
        /// SPEECH_ENABLE is the only phrase property that RecognitionEvent still handles while
        /// _mute is set, so it is the way out of the muted state.
        /// </summary>
        public const string SPEECH_ENABLE = "SPEECH_ENABLE";
        public const string NEXT_COMMAND = "NEXT_COMMAND";
        public const string PREVIOUS_COMMAND = "PREVIOUS_COMMAND";
        public const string LIST_SHAPES_COMMAND = "LIST_SHAPES_COMMAND";
        public const string LIST_ROOMS_COMMAND = "LIST_ROOMS_COMMAND";
        public const string CANCEL_COMMAND = "CANCEL_COMMAND";

        // Names of the grammar rules.
        public const string ROOM_NAME_RULE_NAME = "ROOM_NAMES";
        public const string SHAPE_TYPE_RULE_NAME = "SHAPE_TYPES";

        // Labels for the lettered sides of the room for walls, fireplace, ceiling, etc.
        protected const string A = "A";
        protected const string B = "B";
        protected const string C = "C";
        protected const string D = "D";

        #endregion

        #region Fields

#pragma warning disable 0067
        /// <summary>
        /// Raised only through NotifyPropertyChanged. The auto-properties below do not call it, so
        /// assigning them does not notify bindings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067

        /// <summary>
        /// Starts true but is overwritten from the host workspace's speech setting each time
        /// InitializeSpeechInterface runs.
        /// </summary>
        protected bool _speech = true;
       
        /// <summary>
        /// Null until Initialize runs. InitializeSpeechInterface and RecognitionEvent dereference
        /// it, so both depend on Initialize having been called first.
        /// </summary>
        protected IHost _iHost;
        /// <summary>
        /// Read by RecognitionEvent: while true, every recognized property except SPEECH_ENABLE is
        /// skipped.
        /// </summary>
        protected bool _mute;
        /// <summary>
        /// Gates SpeakValue and is set by EnableSpeech. A speech engine can exist while this is
        /// false, and then nothing is spoken.
        /// </summary>
        protected bool _speechEnabled;
        /// <summary>
        /// While true, RecognitionEvent returns at once and ignores the whole result, including any
        /// SPEECH_ENABLE phrase.
        /// </summary>
        protected bool _waitOnError;

        /// <summary>
        /// Set by SetDistoConnection and cleared by DistoCleanUp, which also copy it into the
        /// spinners under CustomRoot.
        /// </summary>
        protected DistoConnection _distoConnection;
        /// <summary>
        /// Stays null when running under terminal services or when workspace speech is off.
        /// SpeakValue checks for null before using it.
        /// </summary>
        protected SpeechInterface _speechInterface;

        #endregion

        #region Controls

        /// <summary>
        /// Labels are created in InitializeUIComponent rather than in the XAML. Each gets localized
        /// text and a fixed 182 by 30 size from Initializelabel.
        /// </summary>
        protected System.Windows.Controls.Label _lblHeight;
        protected System.Windows.Controls.Label _lblWidth;
        protected System.Windows.Controls.Label _lblLength;
        protected System.Windows.Controls.Label _lblOpeningHeight;
        protected System.Windows.Controls.Label _lblDistToOpening;
        protected System.Windows.Controls.Label _lblDistToRecess;

        protected System.Windows.Controls.Label _lblA;
        protected System.Windows.Controls.Label _lblB;
        protected System.Windows.Controls.Label _lblC;
        protected System.Windows.Controls.Label _lblD;

        protected System.Windows.Controls.Label _lblPeakHeight;
        protected System.Windows.Controls.Label _lblShortWallHeight;
        protected System.Windows.Controls.Label _lblTallWallHeight;
        protected System.Windows.Controls.Label _lblDistanceToPeak;

        /// <summary>
        /// Spinners are created in InitializeUIComponent with a fixed 100 by 20 size.
        /// SetDistoConnection reaches them only if they are direct children of CustomRoot.
        /// </summary>
        protected SketchUnitUpDown _spWidth;
        protected SketchUnitUpDown _spHeight;
        protected SketchUnitUpDown _spLength;
        protected SketchUnitUpDown _spOpeningHeight;
        protected SketchUnitUpDown _spDistToOpening;
        protected SketchUnitUpDown _spDistToRecess;

        protected SketchUnitUpDown _spA;
        protected SketchUnitUpDown _spB;
        protected SketchUnitUpDown _spC;
        protected SketchUnitUpDown _spD;

        protected SketchUnitUpDown _spPeakHeight;
        protected SketchUnitUpDown _spShortWallHeight;
        protected SketchUnitUpDown _spTallWallHeight;
        protected SketchUnitUpDown _spDistanceToPeak;

        #endregion

        #region Initialization methods

        /// <summary>
        /// Initializes the control.
        /// </summary>

        public BaseRoomControl() {
            // Loads the XAML part first, which supplies CustomRoot and _image. The code-built
            // controls come next, and LanguageReplacer.Replace is called only after both steps are
            // done.
            InitializeComponent();

            InitializeUIComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Every label's text comes from RC.GetStr. The A to D labels get no trailing colon. Every
        /// spinner steps by 127, and each default, minimum and maximum shown is a multiple of that
        /// step: 18288 is 144 × 127, 1524 is 12 × 127, and 152400 is 1200 × 127.
        /// </summary>
        private void InitializeUIComponent() {
            // LENGTH, WIDTH, HEIGHT and OPENING_HEIGHT are used here both as property names and as
            // resource keys for the label text.
            _lblLength = new System.Windows.Controls.Label() { Content = RC.GetStr(LENGTH) + ":", Name = "_lblLength" };
            Initializelabel( _lblLength );
            _lblWidth = new System.Windows.Controls.Label() { Content = RC.GetStr( WIDTH ) + ":", Name = "_lblWidth" };
            Initializelabel( _lblWidth );
            _lblHeight = new System.Windows.Controls.Label() { Content = RC.GetStr( HEIGHT ) + ":", Name = "_lblHeight" };
            Initializelabel( _lblHeight );

            // Length and width share the range 1524 to 152400 and the default 18288, which sits
            // well inside that range.
            this._spLength = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 1524,
                Value = 18288,
                Name = "_spLength"
            };
            InitializeSprinner( _spLength );

            this._spWidth = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 1524,
                Value = 18288,
                Name = "_spWidth"
            };
            InitializeSprinner( _spWidth );

            // A maximum of Int32.MaxValue leaves height effectively uncapped. The peak, short wall
            // and tall wall spinners below use the same maximum.
            this._spHeight = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = Int32.MaxValue,
                Minimum = 1524,
                Value = 12192,
                Name = "_spHeight"
            };
            InitializeSprinner( _spHeight );

            _lblOpeningHeight = new System.Windows.Controls.Label() { Content = RC.GetStr( OPENING_HEIGHT ) + ":", Name = "_lblOpeningHeight" };
            Initializelabel( _lblOpeningHeight );
            // These labels use SKPROPDEF_ resource keys instead of the property-name constants, so
            // renaming a constant does not change their text.
            _lblDistToOpening = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_DIST_TO_OPENING" ) + ":", Name = "_lblDistToOpening" };
            Initializelabel( _lblDistToOpening );
            _lblDistToRecess = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_DIST_TO_RECESS" ) + ":", Name = "_lblDistToRecess" };
            Initializelabel( _lblDistToRecess );

            this._spOpeningHeight = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 508,
                Value = 1524,
                Name = "_spOpeningHeight"
            };
            InitializeSprinner( _spOpeningHeight );

            // Distance to opening and distance to recess may be 0, unlike the size spinners, whose
            // minimum is 508 or 1524.
            this._spDistToOpening = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 0,
                Value = 1524,
                Name = "_spDistToOpening"
            };
            InitializeSprinner( _spDistToOpening );

            this._spDistToRecess = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 0,
                Value = 1524,
                Name = "_spDistToRecess"
            };
            InitializeSprinner( _spDistToRecess );

            // Side labels use descriptive resource keys and no colon; the matching spinners _spA
            // to _spD allow 508 to 152400.
            _lblA = new System.Windows.Controls.Label() { Content = RC.GetStr( "A_OPPOSITE_LONGEST" ), Name = "_lblA" };
            Initializelabel( _lblA );
            _lblB = new System.Windows.Controls.Label() { Content = RC.GetStr( "B_WIDEST_WALL" ), Name = "_lblB" };
            Initializelabel( _lblB );
            _lblC = new System.Windows.Controls.Label() { Content = RC.GetStr( "C_LONGEST_WALL" ), Name = "_lblC" };
            Initializelabel( _lblC );
            _lblD = new System.Windows.Controls.Label() { Content = RC.GetStr( "D_OPPOSITE_WIDEST" ), Name = "_lblD" };
            Initializelabel( _lblD );

            this._spA = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 508,
                Value = 1524,
                Name = "_spA"
            };
            InitializeSprinner( _spA );

            this._spB = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 508,
                Value = 1524,
                Name = "_spB"
            };
            InitializeSprinner( _spB );

            this._spC = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 508,
                Value = 1524,
                Name = "_spC"
            };
            InitializeSprinner( _spC );

            this._spD = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 152400,
                Minimum = 508,
                Value = 1524,
                Name = "_spD"
            };
            InitializeSprinner( _spD );


            _lblPeakHeight = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_PEAK_HEIGHT" ) + ":", Name = "_lblPeakHeight" };
            Initializelabel( _lblPeakHeight );
            _lblShortWallHeight = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_SHORT_WALL_HEIGHT" ) + ":", Name = "_lblShortWallHeight" };
            Initializelabel( _lblShortWallHeight );
            _lblTallWallHeight = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_TALL_WALL_HEIGHT" ) + ":", Name = "_lblTallWallHeight" };
            Initializelabel( _lblTallWallHeight );
            _lblDistanceToPeak = new System.Windows.Controls.Label() { Content = RC.GetStr( "SKPROPDEF_DIST_TO_PEAK" ) + ":", Name = "_lblDistanceToPeak" };
            Initializelabel( _lblDistanceToPeak );

            this._spPeakHeight = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = Int32.MaxValue,
                Minimum = 1524,
                Value = 19812,
                Name = "_spPeakHeight"
            };
            InitializeSprinner( _spPeakHeight );

            this._spShortWallHeight = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = Int32.MaxValue,
                Minimum = 1524,
                Value = 12192,
                Name = "_spShortWallHeight"
            };
            InitializeSprinner( _spShortWallHeight );

            this._spTallWallHeight = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = Int32.MaxValue,
                Minimum = 1524,
                Value = 18288,
                Name = "_spTallWallHeight"
            };
            InitializeSprinner( _spTallWallHeight );

            // Distance to peak is capped at 18288, the same number as the default length and width
            // value. The cap is fixed here and does not follow the room's actual length.
            this._spDistanceToPeak = new Sketch.UI.Controls.SketchUnitUpDown()
            {
                Increment = 127,
                Maximum = 18288,
                Minimum = 1524,
                Value = 9144,
                Name = "_spDistanceToPeak"
            };
            InitializeSprinner( _spDistanceToPeak );
        }

        /// <summary>
        /// Gives each label a fixed 182 by 30 size anchored top-left, so where it appears depends
        /// on the margins the host layout assigns.
        /// </summary>
        protected void Initializelabel( System.Windows.Controls.Label lbl ) {
            lbl.Width = 182;
            lbl.Height = 30;
            lbl.HorizontalAlignment = HorizontalAlignment.Left;
            lbl.VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Gives each spinner a fixed 100 by 20 size anchored top-left, the same way
        /// Initializelabel treats labels.
        /// </summary>
        protected void InitializeSprinner( Sketch.UI.Controls.SketchUnitUpDown spinner ) {
            spinner.Width = 100;
            spinner.Height = 20;
            spinner.HorizontalAlignment = HorizontalAlignment.Left;
            spinner.VerticalAlignment = VerticalAlignment.Top;

        }

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        public virtual void Initialize(IHost host) {
            // The host is stored first because InitializeSpeechInterface below reads
            // _iHost.Workspace.
            _iHost = host;

            // The host's metric feature flag selects which set of dimension defaults fills the
            // properties that follow.
            var dimDef = DimDefs.GetDimDef(host.HasFeature(ClientFeature.Metric));

            // Initialize the room parameters for the controls.
            this.RoomLength = dimDef.DefaultRoomLength;
            this.RoomWidth = dimDef.DefaultRoomWidth;
            this.RoomHeight = dimDef.DefaultCeilingHeight;
            this.RoomTallWallHeight = dimDef.DefaultRoomTallWall;
            this.RoomShortWallHeight = dimDef.DefaultRoomShortWall;
            this.RoomOpeningHeight = dimDef.DefaultRoomOpeningHeight;
            this.RoomDistanceToPeak = dimDef.DefaultPeakDistance;
            this.RoomPeakHeight = dimDef.DefaultRoomPeakHeight;
            this.RoomDistanceToOpening = dimDef.DefaultRoomDistToOpening;
            this.RoomDistanceToRecess = dimDef.DefaultRoomDistToRecess;

            // Sides A to D get 7620, which is 60 × 127, for both metric and imperial hosts,
            // because they do not come from dimDef.
            this.LengthA = 7620;
            this.LengthB = 7620;
            this.LengthC = 7620;
            this.LengthD = 7620;

            // Initialize the speech interface also.
            InitializeSpeechInterface();
        }

        /// <summary>
        /// Called from Initialize and from EnableSpeech(true) when no engine exists yet. It
        /// refreshes _speech from the workspace each time. If terminal services are in use or
        /// speech is off, no engine is created and _speechInterface keeps its prior value.
        /// </summary>
        private void InitializeSpeechInterface() {
            _speech = _iHost.Workspace.Speech;

            if (!ApplicationData.IsTerminalServices && _speech) {
                _speechInterface = new SpeechInterface();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The length of the room to be displayed in the dialog
        /// </summary>

        public double RoomLength {
            // Plain auto-property with no backing logic or notification. Initialize fills it with
            // dimDef.DefaultRoomLength.
            get;
            set;
        }

        /// <summary>
        /// The width of the room to be displayed in the dialog
        /// </summary>

        public double RoomWidth {
            get;
            set;
        }

        /// <summary>
        /// The height of the room to be displayed in the dialog
        /// </summary>

        public virtual double RoomHeight {
            // Virtual, so a subclass can replace the storage or add side effects. Initialize
            // assigns it through the override.
            get;
            set;
        }

        /// <summary>
        /// The height of the tall walls of the room to be displayed in the dialog
        /// </summary>

        public double RoomTallWallHeight {
            get;
            set;
        }

        /// <summary>
        /// The height of the short walls of the room to be displayed in the dialog
        /// </summary>

        public double RoomShortWallHeight {
            get;
            set;
        }

        /// <summary>
        /// The height of the opening of the room to be displayed in the dialog
        /// </summary>

        public double RoomOpeningHeight {
            get;
            set;
        }

        /// <summary>
        /// The distance to the peak of the room to be displayed in the dialog
        /// </summary>

        public double RoomDistanceToPeak {
            get;
            set;
        }

        /// <summary>
        /// The height of the peak of the room to be displayed in the dialog
        /// </summary>

        public double RoomPeakHeight {
            get;
            set;
        }

        /// <summary>
        /// The distance of the room from the near wall to the opening to be displayed in the dialog
        /// </summary>

        public double RoomDistanceToOpening {
            get;
            set;
        }

        /// <summary>
        /// Filled by Initialize from DefaultRoomDistToRecess. Like the others, it is unchecked
        /// against the spinner's 0 to 152400 range.
        /// </summary>
        public double RoomDistanceToRecess {
            get;
            set;
        }

        /// <summary>
        /// LengthA to LengthD are plain auto-properties. Initialize sets all four to 7620.
        /// </summary>
        public double LengthA {
            get;
            set;
        }

        public double LengthB {
            get;
            set;
        }

        public double LengthC {
            get;
            set;
        }

        public double LengthD {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the connection held here and then in each SketchUnitUpDown that is a direct child
        /// of CustomRoot. Spinners nested deeper inside another panel keep their connection.
        /// </summary>
        protected void DistoCleanUp() {
            this._distoConnection = null;

            foreach (var child in CustomRoot.Children) {
                if (child is SketchUnitUpDown)
                    ((SketchUnitUpDown)child).DistoConnection = null;
            }
        }

        /// <summary>
        /// Mirrors DistoCleanUp: it walks the same direct children of CustomRoot. Passing null has
        /// the same effect as DistoCleanUp.
        /// </summary>
        public void SetDistoConnection(DistoConnection distoConnection) {
            _distoConnection = distoConnection;

            foreach (var child in CustomRoot.Children) {
                if (child is SketchUnitUpDown)
                    ((SketchUnitUpDown)child).DistoConnection = _distoConnection;
            }
        }

        /// <summary>
        /// Method to notify UI controls of data binding changes
        /// </summary>

        protected void NotifyPropertyChanged(String info) {
            // The null check means a call with no subscribers does nothing instead of throwing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// The base version accepts no field and returns false. RecognitionEvent calls it with each
        /// property name recognized under the COMMANDS rule, so subclasses override it to move
        /// focus.
        /// </summary>
        public virtual bool SetFieldFocus(string propName) {
            return false;
        }

        /// <summary>
        /// _image comes from the XAML part. The cast throws if RC returns an object that is not an
        /// ImageSource.
        /// </summary>
        protected void SetImage(string imgID) {
            _image.Source = (ImageSource)RC.GetImageResource(imgID);
        }

        /// <summary>
        /// Empty hook for subclasses; nothing in this class calls it.
        /// </summary>
        protected virtual void InitFields() {
        }

        /// <summary>
        /// Empty hook for subclasses to push edited values back; the base does nothing.
        /// </summary>
        public virtual void CommitChanges() {
        }

        /// <summary>
        /// Empty hook for subclasses to release resources; the base does nothing.
        /// </summary>
        public virtual void CleanUp() {
        }

        #endregion

        #region SpeechMethods

        /// <summary>
        /// The order of checks matters. _waitOnError drops the whole result, a null property list
        /// ends processing, and then each property is filtered by _mute. Only results whose rule
        /// name is COMMANDS reach SetFieldFocus, one call per property in list order.
        /// </summary>
        protected void RecognitionEvent(SpeechInterface.Result result) {
            if (_waitOnError) {
                return;
            }

            // The confidence is captured once per result and applied to every property in it.
            SpeechInterface.SpeechEngineConfidence conf = result.confidence;

            if (result.properties == null)
                return;

            // Get the current preferences.
            UserPreferences prefs = new UserPreferences();
            // Requires Initialize to have run, since _iHost.StateVars is dereferenced here.
            prefs.SetAll(_iHost.StateVars.UserPrefs);

            // Test the name of the grammar rule of the recognized elements. If it has a rule name then it is a text command. 
            // Otherwise it will contain a list of property and property value pairs.
            string ruleName = result.ruleName;

            // Now sort through the recognized elements.
            for (int i = 0; i < result.properties.Count; i++) {
                SpeechInterface.PhraseProperty phraseProperty = result.properties[i];

                String propName = phraseProperty.propName;

                // A SPEECH_ENABLE property passes this filter even while muted, but it still goes
                // only to SetFieldFocus.
                if (_mute && propName != SPEECH_ENABLE)
                    continue;

                // Make sure the confidence is not too low.
                if ((int)conf >= 0) {
                    // Results from other rules, such as the room name or shape type rules, are
                    // ignored here.
                    if (ruleName == "COMMANDS") {
                        SetFieldFocus(propName);
                    }
                }
            }
        }

        protected void SpeakValue(double value) {
            // Nothing is spoken unless an engine exists and EnableSpeech(true) was called. Either
            // condition alone is not enough.
            if (_speechInterface != null && _speechEnabled) {
                // The value is spoken in inches whatever the display units are. The blanks are removed
                // the spaces from the text before it is spoken.
                UnitConvert convert = new UnitConvert();
                convert.ConvertUnits = SketchDimensionUnit.Inch;

                string strVal = convert.MakeString(value, UnitConvert.ConvertFormat.Inches).Replace(" ", string.Empty);
                // The async flag makes Speak return without waiting for playback, so several calls
                // in a row may queue or overlap.
                _speechInterface.Speak(strVal, SpeechInterface.SpeechVoiceSpeakFlags.SVSFIsNotXML | SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }

        /// <summary>
        /// Disabling only clears the flag and keeps any engine. Enabling creates the engine lazily,
        /// but it can still stay null under terminal services or when workspace speech is off, and
        /// it needs _iHost to be set.
        /// </summary>
        public virtual void EnableSpeech(bool enabled) {
            _speechEnabled = enabled;
            if (enabled) {
                if (_speechInterface == null)
                    InitializeSpeechInterface();
            }
        }

        #endregion
    }
}
