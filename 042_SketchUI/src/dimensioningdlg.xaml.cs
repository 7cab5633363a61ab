#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Estimation;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Controls;
using Sketch.UI.Logic;
using Speech;
using Telerik.Windows.Controls;

#endregion

namespace Sketch.UI {
    /// <summary>
    ///     Home base for Dimensioned room entry.
    ///     This class handles all common responsibilities between the different
    ///     room types such as speech recognition.
    ///     It also allows the user to select the type of room shape to draw and
    ///     each room shape has one DimRoom object that handles all UI responsibilities
    ///     for that room shape.
    /// </summary>
    public partial class DimensioningDlg : UIWindowBase {
        /// <summary>
        /// Must equal the length of _shapes and the number of controls created in InitRoomTypes, or
        /// the indexing by _cbShape.SelectedIndex goes out of range.
        /// </summary>
        private const int NUM_ROOM_TYPES = 6;
        private bool _close = true;
        private bool _speech = true;

        /// <summary>
        /// The order of this array must match the _baseRoom slots in InitRoomTypes and _shapeOf.
        /// The selected index is used as an index into _baseRoom and _shapeOf.
        /// </summary>
        private readonly string[] _shapes = {
            RC.GetStr( "CEILING_TYPE_0" ),
            RC.GetStr( "CEILING_TYPE_2" ),
            RC.GetStr( "CEILING_TYPE_4" ),
            RC.GetStr( "CEILING_TYPE_5" ),
            RC.GetStr( "ANGLED_ROOM" ),
            RC.GetStr( "L_SHAPED_ROOM" )
        };

        /// <summary>
        /// The AutoAddShape of each _shapes entry (Sketch.Busi's AutoAddShape has an attic shape between tray and
        /// angled, so the combo index is not the enum value).
        /// </summary>
        private static readonly AutoAddShape[] _shapeOf = {
            AutoAddShape.Flat, AutoAddShape.Sloped, AutoAddShape.Peaked,
            AutoAddShape.Tray, AutoAddShape.Angled, AutoAddShape.LShaped
        };

        private WorkspaceController _wc;
        private IHost               _iHost;
        private DistoConnection     _distoConnection;
        private SpeechInterface     _speechInterface;
        private bool                _mute;
        private bool                _speechEnabled;

        private bool _waitOnError;
        private bool _cancelClicked;
        private bool _initializing;
        private bool _processing;

        private readonly DispatcherTimer _timer = new DispatcherTimer();

        private int           _numRoomsAdded;
        private BaseRoomControl[] _baseRoom;
        private int           _previousSelectedShape;

        public DimensioningDlg() {
            InitializeComponent();

            Title = RC.GetStr( "DIMENSION_ROOM" );

            _distoConnection = DistoConnectionHolder.DistoConnection;

            _cbRoomType.InternalComboBox.SelectionChanged += _cbRoomType_SelectedIndexChanged;
            Closing += DimensioningDlg_Closing;
        }

        #region Initialization

        public void Initialize(WorkspaceController wc, DocumentPreferences prefs) {
            _wc    = wc;
            _iHost = _wc.IHost;

            Initialize( prefs );

            // Takes one undo snapshot before any room is added. Cancelling calls Undo once to roll
            // back all rooms added while the dialog was open.
            _wc.AddUndo();

            // Local tab navigation keeps Tab and the laser meter's left and right keys cycling
            // within each group.
            KeyboardNavigation.SetTabNavigation( _cbRoomType.Parent, KeyboardNavigationMode.Local );
            KeyboardNavigation.SetTabNavigation( _cbRoomType, KeyboardNavigationMode.Local );
            KeyboardNavigation.SetTabNavigation( dimensionsGroupBox, KeyboardNavigationMode.Local );
            KeyboardNavigation.SetTabNavigation( _btnAddRoom.Parent, KeyboardNavigationMode.Local );

            _checkboxSpeech.Visibility = _wc.SkMode == SketchMode.Roof
                                             ? Visibility.Collapsed
                                             : Visibility.Visible;

            // Subscribed here and not in the constructor, because the holder's connection may have
            // been set by now. CleanUp removes the handler.
            _distoConnection = DistoConnectionHolder.DistoConnection;
            _distoConnection.ReceivedMeasurementEvent += ReceivedEnterEvent;
        }

        public void Initialize( DocumentPreferences prefs ) {
            // Suppresses spoken feedback from selection changes raised while the combo boxes are
            // being filled. Cleared at the end of this method.
            _initializing = true;


            // Key events are subscribed only when a connection already exists. The measurement
            // handler in the caller is added without that check.
            if ( _distoConnection != null ) {
                _distoConnection.ReceivedKeyEvent += ReceivedKeyEvent;
            }

            _speech = _iHost.Workspace.Speech;

            // Under Terminal Services the speech engine is never started and the checkbox is
            // disabled.
            if ( ApplicationData.IsTerminalServices ) {
                _checkboxSpeech.IsEnabled = false;
            }
            else if ( _speech ) {
                InitializeSpeechInterface();
            }

            _checkboxSpeech.IsChecked = _speech;
            _speechEnabled            = _speech;

            if ( ApplicationData.IsTerminalServices ) {
                _checkboxSpeech.IsEnabled = false;
            }

            _baseRoom = new BaseRoomControl[NUM_ROOM_TYPES];

            InitRoomTypes();
            PopulateRoomTypes();
            PopulateShapeTypes();
            InitializeFromPrefs( prefs );

            _btnDone.IsEnabled = false;

            _timer.Interval =  TimeSpan.FromMilliseconds( 200 );
            _timer.Tick     += timer_Tick;

            _initializing = false;
        }

        private void InitRoomTypes() {
            // Slot i must be the control for shape i in _shapes. All six are created up front and
            // kept hidden, so each shape keeps its entered values when the user switches shapes.
            _baseRoom[0] = new DimRoom();
            _baseRoom[1] = new DimRoomSloped();
            _baseRoom[2] = new DimRoomPeaked();
            _baseRoom[3] = new DimRoomTray();
            _baseRoom[4] = new DimRoomAngled();
            _baseRoom[5] = new DimRoomLShaped();
            
            for ( int i = 0; i < NUM_ROOM_TYPES; i++ ) {
                _baseRoom[i].Initialize( _iHost );
                RoomTypePlaceHolder.Children.Add( _baseRoom[i] );
                _baseRoom[i].Visibility = Visibility.Hidden;
                _baseRoom[i].SetDistoConnection( _distoConnection );
                _baseRoom[i].EnableSpeech( _speechEnabled );
            }
        }

        #endregion

        #region Methods

        public DistoConnection DistoConnection {
            set { _distoConnection = value; }
        }

        public double RoomLength {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomLength; }
        }

        public double RoomWidth {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomWidth; }
        }

        public double RoomHeight {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomHeight; }
        }

        public double RoomTallWallHeight {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomTallWallHeight; }
        }

        public double RoomShortWallHeight {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomShortWallHeight; }
        }

        public double RoomOpeningHeight {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomOpeningHeight; }
        }

        public double RoomDistanceToPeak {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomDistanceToPeak; }
        }

        public double RoomPeakHeight {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomPeakHeight; }
        }

        public double RoomDistanceToOpening {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomDistanceToOpening; }
        }

        public double RoomDistanceToRecess {
            get { return _baseRoom[_cbShape.SelectedIndex].RoomDistanceToRecess; }
        }

        public double LengthA {
            get { return _baseRoom[_cbShape.SelectedIndex].LengthA; }
        }

        public double LengthB {
            get { return _baseRoom[_cbShape.SelectedIndex].LengthB; }
        }

        public double LengthC {
            get { return _baseRoom[_cbShape.SelectedIndex].LengthC; }
        }

        public double LengthD {
            get { return _baseRoom[_cbShape.SelectedIndex].LengthD; }
        }

        /// <summary>
        ///     To be called on exit, clean up any outstanding stuff like event handlers
        /// </summary>
        public void CleanUp() {
            if ( _distoConnection != null ) {
                _distoConnection.ReceivedKeyEvent         -= ReceivedKeyEvent;
                _distoConnection.ReceivedMeasurementEvent -= ReceivedEnterEvent;
            }

            if ( _speechInterface != null ) {
                // Speaking an empty string with the purge flag cuts off any speech still queued.
                _speechInterface.Speak( "", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                _speechInterface.RecognitionEvent -= RecognitionEvent;
            }

            if ( _cbRoomType != null && _cbRoomType.InternalComboBox != null ) {
                _cbRoomType.InternalComboBox.SelectionChanged -= _cbRoomType_SelectedIndexChanged;
            }

            // Unhooks everything this dialog subscribed to, so a closed dialog no longer receives
            // laser-meter or speech events.
            Closing -= DimensioningDlg_Closing;
        }

        /// <summary>
        ///     Add the room to the drawing.
        /// </summary>
        protected Result AddRoom() {
            // Pushes the values being edited into the shape control before the Room* properties
            // below read them.
            _baseRoom[_cbShape.SelectedIndex].CommitChanges();

            // Sloped and peaked shapes pass the short-wall height as the room height. Every other
            // shape passes the plain room height.
            var height = RoomHeight;
            if ( _shapeOf[_cbShape.SelectedIndex] == AutoAddShape.Sloped
                 || _shapeOf[_cbShape.SelectedIndex] == AutoAddShape.Peaked ) {
                height = RoomShortWallHeight;
            }

            // The selected shape is passed as its AutoAddShape value (_shapeOf).
            return _wc.AutoAddRoom( (int) _shapeOf[_cbShape.SelectedIndex], height,
                                   RoomLength, RoomWidth, RoomTallWallHeight, RoomPeakHeight, RoomDistanceToPeak,
                                   RoomOpeningHeight, RoomDistanceToOpening, RoomDistanceToRecess, LengthA, LengthB, LengthC, LengthD,
                                   GetCeilingType(),
                                   GetGroupingType(),
                                   _cbRoomType.MaskedText,
                                   true );
        }

        /// <summary>
        ///     Called on exit if the exit is commit, otherwise perform any cleanup
        /// </summary>
        protected void FormExit( bool commit ) {
            if ( !commit ) {
                _wc.Undo();

                var gec = new GroupingElementCollection();
                _iHost.SetCurrentlySelected( gec );
            }

            if ( _baseRoom != null ) {
                foreach ( var br in _baseRoom ) {
                    if ( br != null ) {
                        br.CleanUp();
                    }
                }

                // The panels are cleaned up and dropped once. Any later access through
                // _cbShape.SelectedIndex would find _baseRoom null.
                _baseRoom = null;
            }
        }

        /// <summary>
        ///     Subclasses wishing to validate the data enter an XactDoublebox myBox should use th emethod
        /// </summary>
        protected virtual bool FormValidate( bool complain ) {
            return true;
        }

        /// <summary>
        /// Returns None only for an index outside the six known shapes. The angled and L-shaped
        /// rooms use a flat ceiling.
        /// </summary>
        private CeilingTypeID GetCeilingType() {
            var defaultCeilingType = CeilingTypeID.None;
            var shape              = _cbShape.SelectedIndex >= 0 && _cbShape.SelectedIndex < _shapeOf.Length ? _shapeOf[_cbShape.SelectedIndex] : AutoAddShape.Unknown;
            switch ( shape ) {
                case AutoAddShape.Flat:
                    defaultCeilingType = CeilingTypeID.FLAT_CEILING;
                    break;
                case AutoAddShape.Sloped:
                    defaultCeilingType = CeilingTypeID.SLOPED_CEILING;
                    break;
                case AutoAddShape.Peaked:
                    defaultCeilingType = CeilingTypeID.PEAKED_CEILING;
                    break;
                case AutoAddShape.Tray:
                    defaultCeilingType = CeilingTypeID.TRAY_CEILING;
                    break;
                case AutoAddShape.Angled:
                case AutoAddShape.LShaped:
                    defaultCeilingType = CeilingTypeID.FLAT_CEILING;
                    break;
            }
            return defaultCeilingType;
        }

        private SktGroupingType GetGroupingType() {
            var names = _iHost.GetGroupDisplayNames();
            var selectedString = _cbRoomType.MaskedText;
            object groupValue = null;

            if ( names != null ) {
                var de = (IDictionaryEnumerator) names.GetEnumerator();
                while ( de.MoveNext() ) {
                    var displayName = de.Key.ToString();
                    // Matches the typed name against the host's display names ignoring case. When
                    // nothing matches, including a name the user typed freely, the group type
                    // falls back to Room.
                    if ( string.Compare( displayName, selectedString, StringComparison.InvariantCultureIgnoreCase ) == 0 ) {
                        groupValue = de.Value;
                        break;
                    }
                }
            }

            // The dictionary value is converted through Int32 before the cast, so any boxed
            // integral type is accepted.
            return groupValue == null ? SktGroupingType.Room : (SktGroupingType) Convert.ToInt32( groupValue );
        }

        private void InitializeFromPrefs(DocumentPreferences prefs) {
            for ( int i = 0; i < NUM_ROOM_TYPES; i++ ) {
                // Every shape starts with the document's ceiling height.
                _baseRoom[i].RoomHeight = prefs.CeilingHeight;
            }
        }

        private void PopulateRoomTypes() {
            _wc.GetRoomNamesAsync( PopulateRoomTypesCallback );
        }

        /// <summary>
        /// Runs when GetRoomNamesAsync completes. Elevation and Area groups are left out of the
        /// dropdown.
        /// </summary>
        private void PopulateRoomTypesCallback( [NotNull] Dictionary<string, SktGroupingType> displayNames ) {
            string selectedItem = "";
            var taggedStr = RC.GetStr( "SKROOM_ROOM" );
            bool foundDefaultRoomName = false;

            var roomTypes = new List<string>();

            var de = (IDictionaryEnumerator) displayNames.GetEnumerator();
            while ( de.MoveNext() ) {
                var type = (SktGroupingType) de.Value;
                switch ( type ) {
                    case SktGroupingType.Elevation:
                    case SktGroupingType.Area:
                        // these types are not to be shown in the dropdown
                        break;
                    default:
                        var databaseName = de.Key.ToString();
                        var translatedDisplayName = _iHost.TranslateGroupNameToDisplay( databaseName );

                        // For Room-type groups, the selection follows each Room entry until one
                        // matches the default room name ignoring case. After that match the
                        // selection stays fixed. If none matches, the last Room entry seen is
                        // selected.
                        if ( !foundDefaultRoomName && type == SktGroupingType.Room ) {
                            if ( string.Compare( databaseName, taggedStr, StringComparison.InvariantCultureIgnoreCase ) == 0 ) {
                                foundDefaultRoomName = true;
                            }
                            selectedItem = translatedDisplayName;
                        }

                        if ( !_cbRoomType.Items.Contains( translatedDisplayName ) ) {
                            _cbRoomType.Items.Add( new RadComboBoxItem { Content = translatedDisplayName } );
                        }
                        break;
                }
            }

            // Try to select the correct item
            if ( selectedItem.Length > 0 ) {
                // First throws if no item's content equals selectedItem. selectedItem comes from
                // the same translated names that are added above.
                _cbRoomType.SelectedItem = _cbRoomType.Items.Cast<RadComboBoxItem>().First( i => i.Content.Equals( selectedItem ) );
            }
            else if ( _cbRoomType.Items.Count > 0 ) {
                _cbRoomType.SelectedItem = _cbRoomType.Items[0];
            }


            // Get a list of all the values that can go in the channel, and add them to the speech engine
            foreach ( var item in _cbRoomType.Items ) {
                if ( item is RadComboBoxItem ) {
                    var content = ( item as RadComboBoxItem ).Content.ToString();
                    roomTypes.Add( content );
                }
            }

            // The speech grammar gets the same list the dropdown shows. Recognised ROOM_NAMES and
            // SHAPE_TYPES results are then compared by index against the combo box items.
            if ( _speechInterface != null ) {
                var roomNameArray = roomTypes.ToArray();
                _speechInterface.SetRule( "ROOM_NAMES", roomNameArray );
            }
        }

        /// <summary>
        ///     Set up the shape selection combo box
        /// </summary>
        private void PopulateShapeTypes() {
            foreach ( var s in _shapes ) {
                _cbShape.Items.Add( s );
            }

            // Selecting the first shape raises SelectionChanged while _initializing is still true.
            // This shows panel 0 without announcing it by voice.
            _cbShape.SelectedItem = _shapes[0]; // prime the pump

            if ( _speechInterface != null ) {
                _speechInterface.SetRule( "SHAPE_TYPES", _shapes );
            }
        }

        private void UpdateControls() {
            _baseRoom[_cbShape.SelectedIndex].Visibility = Visibility.Visible;
        }

        /// <summary>
        ///     The room title must be typed in.
        /// </summary>
        private bool ValidateRoomName() {
            // The room name is required. With speech on, the message is spoken, then focus returns
            // to the name box; otherwise an alert is shown.
            if ( string.IsNullOrEmpty( _cbRoomType.MaskedText ) ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( RC.GetStr( "ROOM_NAME_REQUIRED" ),
                                            SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak
                    );
                    // A timeout of -1 waits until speaking has finished.
                    _speechInterface.WaitUntilDone( -1 );
                    _cbRoomType.Focus();

                    return false;
                }
                RadWindow.Alert( RC.GetStr( "ROOM_NAME_REQUIRED" ) );
                return false;
            }

            return true;
        }

        #endregion

        #region Events

        private void ReceivedEnterEvent( object sender, DistoConnection.ConnectEventArgs e ) {
            if ( Dispatcher.CheckAccess() ) {
                HandleEnterEvent();
            } else {
                // Laser-meter events can arrive off the UI thread, so the work is marshalled to
                // the dispatcher synchronously before any control is touched.
                Dispatcher.Invoke( new Action( () => HandleEnterEvent() ) );
            }
        }

        private void ReceivedKeyEvent( object sender, DistoConnection.KeyEventArgs e ) {
            if ( _waitOnError ) {
                return;
            }

            var key = e.Key;

            if ( Dispatcher.CheckAccess() ) {
                HandleKeyEvent( key );
            } else {
                Dispatcher.Invoke( new Action( () => HandleKeyEvent( key ) ) );
            }
        }

        /// <summary>
        /// Enter from the laser meter acts as a click only when a RadButton has focus. For any
        /// other focused element it does nothing.
        /// </summary>
        private void HandleEnterEvent() {
            // Find out which button has focus and trigger it's click event
            var element = FocusManager.GetFocusedElement( this );

            var button = element as RadButton;
            if (button != null) {
                button.RaiseEvent( new System.Windows.RoutedEventArgs( Button.ClickEvent ) );
            }
        }

        private void HandleKeyEvent( int key ) {
#if false // The laser meter's arrow-key codes (DistoConnection.KEY_UP/DOWN/LEFT/RIGHT_ARROW) are in no part: 288's DistoConnection passes the device's raw key number.
            var element = FocusManager.GetFocusedElement( this );

            if ( !( element is UIElement ) ) {
                return;
            }

            if ( key == DistoConnection.KEY_UP_ARROW || key == DistoConnection.KEY_DOWN_ARROW ) {
                var parent = (DependencyObject) element;
                var count  = 0;
                // Walks up at most about a dozen visual parents from the focused element to find
                // the SketchUnitUpDown that contains it. It stops early at the root.
                do {
                    parent = VisualTreeHelper.GetParent( parent );
                } while ( count++ <= 10 && !( parent is SketchUnitUpDown ) && parent != null );

                var numberUpDown = parent as SketchUnitUpDown;
                if ( numberUpDown != null ) {
                    if ( key == DistoConnection.KEY_UP_ARROW ) {
                        numberUpDown.Value += numberUpDown.Increment;
                    } else {
                        numberUpDown.Value -= numberUpDown.Increment;
                    }
                }
            } else {
                if ( key == DistoConnection.KEY_RIGHT_ARROW || key == DistoConnection.KEY_LEFT_ARROW ) {
                    // Right and left keys move keyboard focus to the next or previous control in
                    // tab order. Any other key code is ignored.
                    var request = new TraversalRequest( key == DistoConnection.KEY_RIGHT_ARROW
                                                            ? FocusNavigationDirection.Next
                                                            : FocusNavigationDirection.Previous );
                    ( (UIElement) element ).MoveFocus( request );
                }
            }
#endif
        }

        private void timer_Tick( object sender, EventArgs e ) {
            ( sender as DispatcherTimer ).Stop();
            _processing = false;
        }

        private void _cbShape_SelectionChanged( object sender, SelectionChangedEventArgs changedEventArgs ) {
            // Hides the previous shape's panel before the new one is shown. Only one panel is
            // visible at a time, and all of them share the same grid cell.
            _baseRoom[_previousSelectedShape].Visibility = Visibility.Hidden;

            if ( !_initializing && _speechEnabled && _speechInterface != null ) {
                _speechInterface.Speak( "", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                _speechInterface.Speak( _cbShape.Items[_cbShape.SelectedIndex].ToString(), SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }

            // Records the current index so the next change knows which panel to hide. It starts at
            // 0, which matches the first selection in PopulateShapeTypes.
            _previousSelectedShape = _cbShape.SelectedIndex;

            UpdateControls();
        }

        private void _cbRoomType_SelectedIndexChanged( object sender, EventArgs e ) {
            if ( !_initializing && _speechEnabled && _speechInterface != null ) {
                _speechInterface.Speak( _cbRoomType.MaskedText, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }
        }

        // The name and shape boxes' focus handlers named in the XAML: entering a box speaks its current value, as the
        // buttons' GotFocus do; leaving it does nothing.
        private void _cbRoomType_GotFocus( object sender, RoutedEventArgs e ) {
            if ( !_initializing && _speechEnabled && _speechInterface != null ) {
                _speechInterface.Speak( _cbRoomType.MaskedText, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }
        }

        private void _cbRoomType_LostFocus( object sender, RoutedEventArgs e ) {
        }

        private void _cbShape_GotFocus( object sender, RoutedEventArgs e ) {
            if ( !_initializing && _speechEnabled && _speechInterface != null && _cbShape.SelectedItem != null ) {
                _speechInterface.Speak( _cbShape.SelectedItem.ToString(), SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }
        }

        private void _cbShape_LostFocus( object sender, RoutedEventArgs e ) {
        }

        private void _btnAddRoom_GotFocus( object sender, RoutedEventArgs e ) {
            if ( _speechEnabled && _speechInterface != null ) {
                var buttonText = RC.GetStr( "SPEECH_ADD_ROOM" );

                _speechInterface.Speak( buttonText, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }

            UpdateControls();
        }

        private void _btnAddRoom_Click( object sender, RoutedEventArgs e ) {
            if ( !ValidateRoomName() ) {
                return;
            }

            // A second click within 200 ms of the last one restarts the timer and is ignored. This
            // keeps a button press, Enter from the laser meter and a voice command from adding the
            // same room twice.
            if ( _processing ) {
                _timer.Stop();
                _timer.Start();
                return;
            }

            // Set before AddRoom runs. The timer tick clears it, so clicks are accepted again 200
            // ms after the most recent one.
            _processing = true;
            _timer.Start();

            var ret = AddRoom();

            // Only RC_OK counts as added. The count decides whether Cancel asks for
            // confirmation, and Done becomes available after the first room.
            if ( ret.Code == ResultCodes.RC_OK ) {
                // okay
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( "Room Added", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                }

                ++_numRoomsAdded;
                _btnDone.IsEnabled = true;
            } else {
                // error
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( ret.Desc, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                    // Blocks until the error has been spoken, so the next utterance does not cut
                    // it off.
                    _speechInterface.WaitUntilDone( -1 );
                } else {
                    RadWindow.Alert( ret.Desc );
                }
            }
        }

        private void _btnDone_GotFocus( object sender, RoutedEventArgs e ) {
            if ( _speechEnabled && _speechInterface != null ) {
                var buttonText = RC.GetStr( "SPEECH_OK" );

                _speechInterface.Speak( buttonText, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }

            UpdateControls();
        }

        private void _btnDone_Click( object sender, RoutedEventArgs e ) {
            if ( _speechEnabled && _speechInterface != null ) {
                _speechInterface.Speak( "Good Bye", SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }

            // Setting DialogResult on a modal WPF window closes it, which raises Closing.
            DialogResult = true;

            if ( !FormValidate( true ) ) {
                return;
            }

            Close();
        }

        private void _btnCancel_GotFocus( object sender, RoutedEventArgs e ) {
            if ( _speechEnabled && !_cancelClicked && _speechInterface != null ) {
                var buttonText = RC.GetStr( "CANCEL_INITIAL_CAPS" );

                _speechInterface.Speak( buttonText, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }

            UpdateControls();
        }

        private void _btnCancel_Click( object sender, RoutedEventArgs e ) {
            _cancelClicked = true;
            Close();
        }

        /// <summary>
        ///     Called when the speech checkbox is clicked.  Turn the speech engine on or off.
        /// </summary>
        private void _speechCbx_Clicked( object sender, RoutedEventArgs e ) {
            // IsChecked is null only for a three-state checkbox. In that case nothing changes.
            if ( _checkboxSpeech.IsChecked != null ) {
                var ok = true;

                // The engine is created only when speech is first switched on. If it fails to
                // start, the checkbox reverts to unchecked and the workspace setting is not saved.
                if ( _checkboxSpeech.IsChecked.Value && _speechInterface == null ) {
                    ok = InitializeSpeechInterface();
                }

                if ( ok ) {
                    // Saves the choice to the workspace, so the next dialog starts with the same
                    // setting.
                    _iHost.Workspace.Speech = (bool) _checkboxSpeech.IsChecked;
                    EnableSpeech( (bool) _checkboxSpeech.IsChecked );
                } else {
                    _checkboxSpeech.IsChecked = false;
                }
            }
        }

        /// <summary>
        ///     Standard speech method, gets invoked when speech is recognized
        /// </summary>
        /// <summary>
        /// Creates the speech engine, as BaseRoomControl's InitializeSpeechInterface does, and hooks its recognition
        /// event (unhooked when the dialog closes). False under Terminal Services, where no engine is started.
        /// </summary>
        private bool InitializeSpeechInterface() {
            if ( ApplicationData.IsTerminalServices ) {
                return false;
            }
            _speechInterface = new SpeechInterface();
            _speechInterface.RecognitionEvent += RecognitionEvent;
            return true;
        }

        private void RecognitionEvent( SpeechInterface.Result result ) {
            if ( _waitOnError ) {
                return;
            }

            if ( result.properties == null ) {
                return;
            }

            // The preferences object is filled from the host's current preferences for each
            // recognition result.
            var userPrefs = new UserPreferences();
            userPrefs.SetAll( _iHost.StateVars.UserPrefs );

            var ruleName = result.ruleName;
            var confidence = result.confidence;

            for ( var i = 0; i < result.properties.Count; i++ ) {
                var p      = result.properties[i];
                var index  = p.id;
                var phrase = p.propName;

                // While muted, every phrase except SPEECH_ENABLE is dropped, so only that command
                // can unmute.
                if ( _mute && phrase != "SPEECH_ENABLE" ) {
                    continue;
                }

                // Low-confidence recognitions are ignored.
                if ( confidence == SpeechInterface.SpeechEngineConfidence.EcLow ) {
                    continue;
                }

                if ( ruleName == "ROOM_NAMES" || ruleName == "SHAPE_TYPES" ) {
                    // user utterance
                    if ( ruleName == "ROOM_NAMES" && _cbRoomType.IsFocused && phrase.CompareTo( ( (RadComboBoxItem) _cbRoomType.Items[index] ).Content.ToString() ) == 0 ) {
                        // The user spoke a Room Name and had clicked inside the room name combobox
                        _cbRoomType.SelectedItem = _cbRoomType.Items[index];
                    } else if ( ruleName == "SHAPE_TYPES" && _cbShape.IsFocused && phrase.CompareTo( _cbShape.Items[index].ToString() ) == 0 ) {
                        // The user spoke a Room Shape and had clicked inside the room shape combobox
                        _cbShape.SelectedIndex = index;
                    }
                } else if ( ruleName == "COMMANDS" ) {
                    // user speech command
                    if ( SetFieldFocus( phrase ) ) {
                        continue;
                    }

                    foreach ( var room in _baseRoom ) {
                        if ( room.SetFieldFocus( phrase ) ) {
                            break;
                        }
                    }
                }
            }
        }

        private void DimensioningDlg_Closing( object sender, System.ComponentModel.CancelEventArgs e ) {
            if ( !_close ) {
                e.Cancel = true;
            }

            // The Cancel path routes through FormClose(false), which may ask the user to confirm
            // undoing the added rooms; a false return keeps the window open.
            if ( _cancelClicked && !FormClose( false ) ) {
                e.Cancel = true;
            }

            if ( _speechInterface != null ) {
                _speechInterface.Speak( "", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
            }
            
            // Resets to allow closing, so a close vetoed once does not block the next attempt.
            _close = true;
        }

        #endregion

        #region Speech

        public bool SetFieldFocus( string propName ) {
            var retVal = false;

            // The current shape control always gets the phrase first, even when it turns out to be
            // a dialog-level command.
            _baseRoom[_cbShape.SelectedIndex].SetFieldFocus( propName );

            if ( propName == "SHAPE" ) {
                _cbShape.Focus();
                retVal = true;
            } else if ( propName == "ROOM_NAME" ) {
                _cbRoomType.InternalComboBox.Focus();
                retVal = true;
            } else if ( propName == "DONE_COMMAND" ) {
                // Voice commands call the click handlers directly with null arguments. The
                // handlers must not rely on sender or e.
                _btnDone_Click( null, null );
                retVal = true;
            } else if ( propName == "INSERT_COMMAND" ) {
                _btnAddRoom_Click( null, null );
                retVal = true;
            } else if ( propName == "CANCEL_COMMAND" ) {
                _btnCancel_Click( null, null );
                retVal = true;
            } else if ( propName == "LIST_SHAPES_COMMAND" ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    // Queued without purging, so every shape name is spoken in turn.
                    foreach ( string s in _cbShape.Items ) {
                        _speechInterface.Speak( s, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync );
                    }
                }

                retVal = true;
            } else if ( propName == "LIST_ROOMS_COMMAND" ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    foreach ( RadComboBoxItem item in _cbRoomType.Items ) {
                        _speechInterface.Speak( item.Content.ToString(),
                                                SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync );
                    }
                }

                retVal = true;
            } else if ( propName == "MEASUREMENT" ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( "Measuring", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                }

                if ( _distoConnection != null ) {
                    // Each command sent to the laser meter is a single character followed by
                    // carriage return and line feed.
                    var bCmd = new byte[3];
                    bCmd[0] = Convert.ToByte( 'G' );
                    bCmd[1] = 13;
                    bCmd[2] = 10;

                    _distoConnection.SendCommand( bCmd, false );
                }

                retVal = true;
            } else if ( propName == "LASER_ON" ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( "Turning Lazer On", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                }

                if ( _distoConnection != null ) {
                    var bCmd = new byte[3];
                    bCmd[0] = Convert.ToByte( 'o' );
                    bCmd[1] = 13;
                    bCmd[2] = 10;

                    _distoConnection.SendCommand( bCmd, false );
                }

                retVal = true;
            } else if ( propName == "LASER_OFF" ) {
                if ( _speechEnabled && _speechInterface != null ) {
                    _speechInterface.Speak( "Turning Lazer Off", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                }

                if ( _distoConnection != null ) {
                    var bCmd = new byte[3];
                    bCmd[0] = Convert.ToByte( 'p' );
                    bCmd[1] = 13;
                    bCmd[2] = 10;

                    _distoConnection.SendCommand( bCmd, false );
                }

                retVal = true;
            } else if ( propName == "SPEECH_MUTE" ) {
                if ( !_mute ) {
                    if ( _speechEnabled && _speechInterface != null ) {
                        _speechInterface.Speak( "Muting Input", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                    }

                    _mute = true;
                }

                retVal = true;
            } else if ( propName == "SPEECH_ENABLE" ) {
                if ( _mute ) {
                    if ( _speechEnabled && _speechInterface != null ) {
                        _speechInterface.Speak( "Enabling Speech", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                    }

                    _mute = false;
                }

                retVal = true;
            } else if ( propName == "NEXT_COMMAND" ) {
                // Next and Previous reuse the laser meter's arrow-key handling, so they are
                // ignored while _waitOnError is set.
#if false // the laser meter's arrow-key codes are in no part (288's DistoConnection passes the raw key number).
                ReceivedKeyEvent( null, new DistoConnection.KeyEventArgs( DistoConnection.KEY_RIGHT_ARROW ) );
#endif
                retVal = true;
            } else if ( propName == "PREVIOUS_COMMAND" ) {
#if false // the laser meter's arrow-key codes are in no part (288's DistoConnection passes the raw key number).
                ReceivedKeyEvent( null, new DistoConnection.KeyEventArgs( DistoConnection.KEY_LEFT_ARROW ) );
#endif
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        ///     Called when user hits cancel
        /// </summary>
        private bool FormClose( bool commit ) {
            // Starts out allowing the close; only a declined confirmation or a failed validation
            // sets _close back to false, and the Closing handler reads it to veto the close.
            _close = true;
            if ( _cancelClicked ) {
                // Blocks laser-meter key events and speech recognition while the confirmation
                // prompt is open, so input meant for the prompt does not drive this dialog behind
                // it.
                _waitOnError = true;
                _cancelClicked = false;

                // The prompt appears only when at least one room was added; with zero rooms,
                // cancelling goes straight to FormExit and undoes the single snapshot taken in
                // Initialize.
                if ( _numRoomsAdded > 0 ) {
                    var message = RC.GetStr( "CONFIRM_DELETE_DIMENSIONED_ROOMS" );
                    if ( _speechEnabled && _speechInterface != null ) {
                        _speechInterface.Speak( message, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                    }

                    using ( var sem = new SketchErrorMessage() ) {
                        if ( _speechInterface != null ) {
                            // Unhooked while the message box has its own speech handling, so a
                            // spoken answer is not also read as a command here. It is re-hooked
                            // only if the user declines.
                            _speechInterface.RecognitionEvent -= RecognitionEvent;
                        }

                        sem.Initialize( _iHost, _distoConnection, _speechInterface, message, _speechEnabled );
                        var dr = sem.ShowDialog( this );

                        var userOk = dr == System.Windows.Forms.DialogResult.Yes;
                        if ( _speechEnabled && _speechInterface != null ) {
                            _speechInterface.Speak( "", SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak );
                        }

                        if ( userOk ) {
                            _cancelClicked = false;
                            // user wants to abort
                        } else {
                            // The user declined, so input is enabled again and the dialog stays
                            // open, with the added rooms kept.
                            _waitOnError   = false;
                            _close         = false;
                            if ( _speechInterface != null ) {
                                _speechInterface.RecognitionEvent += RecognitionEvent;
                            }

                            return false;
                            // the user changed their mind
                        }
                    }
                }

                _waitOnError = false;
            }

            if ( commit && !FormValidate( true ) ) {
                _close = false;
                return false;
            }
            // When commit is false, FormExit undoes back to the snapshot taken in Initialize,
            // which removes every room added in this session in one step.
            FormExit( commit );
            return true;
        }

        private void EnableSpeech( bool enabled ) {
            _speechEnabled = enabled;

            for ( var i = 0; i < NUM_ROOM_TYPES; i++ ) {
                _baseRoom[i].EnableSpeech( enabled );
            }
        }

        #endregion
    }
}
