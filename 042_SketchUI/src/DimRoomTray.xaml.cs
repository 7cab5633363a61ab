/*
 * Shows a room property tray with six labelled spinner fields: length, width, height, opening
 * height, distance to opening and distance to recess. The constructor lays out the grid.
 * Initialize attaches one shared focus handler to every spinner and then calls InitFields, which
 * sets units, ranges and speech from the host. When a spinner gets focus, the illustration changes
 * and, if speech is on, the field name is spoken. CommitChanges copies spinner values into the
 * base room properties, and CleanUp detaches the handlers and drops the spinners.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RC = Sketch.Data.Res.RC;

namespace Sketch.UI
{
    public class DimRoomTray : BaseRoomControl
    {

        /// <summary>
        /// Labels go in column 0 and spinners in column 1, and the same row index (0 to 5) pairs
        /// each label with its spinner. Only the height label gets its text here.
        /// </summary>
        public void InitializeComponent()
        {
            _lblHeight.Content = RC.GetStr(HEIGHT) + ":";


            CustomRoot.Children.Add(_lblLength);
            Grid.SetColumn(_lblLength, 0);
            Grid.SetRow(_lblLength, 0);

            CustomRoot.Children.Add(_lblWidth);
            Grid.SetColumn(_lblWidth, 0);
            Grid.SetRow(_lblWidth, 1);

            CustomRoot.Children.Add(_lblHeight);
            Grid.SetColumn(_lblHeight, 0);
            Grid.SetRow(_lblHeight, 2);

            CustomRoot.Children.Add(_lblOpeningHeight);
            Grid.SetColumn(_lblOpeningHeight, 0);
            Grid.SetRow(_lblOpeningHeight, 3);

            CustomRoot.Children.Add(_lblDistToOpening);
            Grid.SetColumn(_lblDistToOpening, 0);
            Grid.SetRow(_lblDistToOpening, 4);

            CustomRoot.Children.Add(_lblDistToRecess);
            Grid.SetColumn(_lblDistToRecess, 0);
            Grid.SetRow(_lblDistToRecess, 5);

            CustomRoot.Children.Add(_spLength);
            Grid.SetColumn(_spLength, 1);
            Grid.SetRow(_spLength, 0);

            CustomRoot.Children.Add(_spWidth);
            Grid.SetColumn(_spWidth, 1);
            Grid.SetRow(_spWidth, 1);

            CustomRoot.Children.Add(_spHeight);
            Grid.SetColumn(_spHeight, 1);
            Grid.SetRow(_spHeight, 2);

            CustomRoot.Children.Add(_spOpeningHeight);
            Grid.SetColumn(_spOpeningHeight, 1);
            Grid.SetRow(_spOpeningHeight, 3);

            CustomRoot.Children.Add(_spDistToOpening);
            Grid.SetColumn(_spDistToOpening, 1);
            Grid.SetRow(_spDistToOpening, 4);

            CustomRoot.Children.Add(_spDistToRecess);
            Grid.SetColumn(_spDistToRecess, 1);
            Grid.SetRow(_spDistToRecess, 5);
        }

        public DimRoomTray()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the children just added to CustomRoot are in
            // place when Replace is called.
            Core.UI.LanguageReplacer.Replace(this);
        }

        public override void Initialize(Sketch.Interface.IHost host)
        {
            base.Initialize(host);
            // All six spinners share SpinnerEnter, which tells them apart by comparing the sender
            // with each field.
            _spLength.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spOpeningHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spDistToOpening.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spDistToRecess.GotFocus += new RoutedEventHandler(SpinnerEnter);

            // InitFields runs last, after base.Initialize(host) and the handler wiring, and it
            // reads _iHost.
            InitFields();
        }

        protected override void InitFields()
        {
            // The metric feature picks both the DimDefs table and whether the spinners switch to
            // centimetres. In the non-metric case the units are left as they are.
            bool isMetric = _iHost.HasFeature(Sketch.Interface.ClientFeature.Metric);
            Sketch.Interface.DimDefs dimDefs = Sketch.Interface.DimDefs.GetDimDef(isMetric);

            // set up metric stuff
            if (isMetric)
            {
                _spHeight.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
                _spLength.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
                _spWidth.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
                _spOpeningHeight.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
                _spDistToOpening.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
                _spDistToRecess.Unit = Core.Sys.SketchDimensionUnit.Centimeter;
            }

            // Only height takes its default value and its range from dimDefs. Width, opening
            // height and the two distances keep whatever limits they already had.
            _spHeight.Value = dimDefs.DefaultCeilingHeight;
            _spHeight.Maximum = dimDefs.MaxCeilingHeight;
            _spHeight.Minimum = dimDefs.MinCeilingHeight;

            // Limits are in millimetres: 500 × 12 × 2.54 × 10 = 152400 mm (500 ft), and the
            // minimum is 60 in × 25.4 = 1524 mm (5 ft).
            _spLength.Maximum = 500 * 12 * 2.54 * 10; // 500 feet maximum length
            _spLength.Minimum = 60 * 2.54 * 10;

            _spLength.SpeechInterface = _speechInterface;
            _spWidth.SpeechInterface = _speechInterface;
            _spHeight.SpeechInterface = _speechInterface;
            _spOpeningHeight.SpeechInterface = _speechInterface;
            _spDistToOpening.SpeechInterface = _speechInterface;
            _spDistToRecess.SpeechInterface = _speechInterface;

            // Speech starts off for the tray and all spinners; a later EnableSpeech(true) call
            // turns it on.
            EnableSpeech(false);

            SetImage("illus.propctray.jpg");
        }
        /// <summary>
        /// Force to set/unset speech listeners (updown) while focus may be still on this tab
        /// </summary>
        /// <param name="enabled"></param>
        public override void EnableSpeech(bool enabled)
        {
            base.EnableSpeech(enabled);
            
            // The base call handles the tray's own flag, but each spinner keeps its own
            // SpeechEnabled, so all six must be set to keep them in step.
            _spHeight.SpeechEnabled = enabled;
            _spLength.SpeechEnabled = enabled;
            _spWidth.SpeechEnabled = enabled;
            _spOpeningHeight.SpeechEnabled = enabled;
            _spDistToOpening.SpeechEnabled = enabled;
            _spDistToRecess.SpeechEnabled = enabled;
        }

        public override void CommitChanges()
        {
            // Values are copied before base.CommitChanges so that the base sees the edited room
            // dimensions.
            RoomLength = _spLength.Value;
            RoomWidth = _spWidth.Value;
            RoomHeight = _spHeight.Value;
            RoomOpeningHeight = _spOpeningHeight.Value;
            RoomDistanceToOpening = _spDistToOpening.Value;
            RoomDistanceToRecess = _spDistToRecess.Value;

            base.CommitChanges();
        }

        public override void CleanUp()
        {
            // Removing a freshly built delegate works because delegate equality compares target
            // and method. After the first call each field is null, so a repeated CleanUp skips it.
            if (_spLength != null)
            {
                _spLength.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spLength = null;
            }
            if (_spWidth != null)
            {
                _spWidth.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spWidth = null;
            }
            if (_spHeight != null)
            {
                _spHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spHeight = null;
            }
            if (_spOpeningHeight != null)
            {
                _spOpeningHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spOpeningHeight = null;
            }
            if (_spDistToOpening != null)
            {
                _spDistToOpening.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spDistToOpening = null;
            }
            if (_spDistToRecess != null)
            {
                _spDistToRecess.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spDistToRecess = null;
            }

            base.CleanUp();
        }

        public override bool SetFieldFocus(string propName)
        {
            // Any name that matches no field returns false and leaves focus where it was.
            bool ret = false;
            if (propName == LENGTH)
            {
                _spLength.Focus();
                ret = true;
            }
            else if (propName == WIDTH)
            {
                _spWidth.Focus();
                ret = true;
            }
            else if (propName == HEIGHT)
            {
                _spHeight.Focus();
                ret = true;
            }
            else if (propName == OPENING_HEIGHT)
            {
                _spOpeningHeight.Focus();
                ret = true;
            }
            else if (propName == DISTANCE_TO_OPENING)
            {
                _spDistToOpening.Focus();
                ret = true;
            }
            else if (propName == DISTANCE_TO_RECESS)
            {
                _spDistToRecess.Focus();
                ret = true;
            }
            return ret;
        }

        private void SpinnerEnter(object sender, RoutedEventArgs e)
        {
            // txt stays empty if the sender matches no spinner; in that case only the general
            // illustration is shown.
            string txt = "";
            if (sender == _spLength)
            {
                txt = RC.GetStr(LENGTH);
                SetImage("illus.propctray_length.jpg");
            }
            else if (sender == _spWidth)
            {
                txt = RC.GetStr(WIDTH);
                SetImage("illus.propctray_width.jpg");
            }
            else if (sender == _spHeight)
            {
                txt = RC.GetStr(HEIGHT);
                SetImage("illus.propctray_height.jpg");
            }
            else if (sender == _spOpeningHeight)
            {
                txt = RC.GetStr(OPENING_HEIGHT);
                SetImage("illus.propctray_open_height.jpg");
            }
            else if (sender == _spDistToOpening)
            {
                // These two fields use literal resource keys rather than the shared property-name
                // constants.
                txt = RC.GetStr("SKPROPDEF_DIST_TO_OPENING");
                SetImage("illus.propctray_opening.png");
            }
            else if (sender == _spDistToRecess)
            {
                txt = RC.GetStr("SKPROPDEF_DIST_TO_RECESS");
                SetImage("illus.propctray_recess.png");
            }
            else
            {
                SetImage("illus.propctray.jpg");
            }
            
            // Async with purge, so focusing another field cuts off the previous announcement
            // instead of queuing behind it.
            if (_speechInterface != null && _speechEnabled)
            {
                _speechInterface.Speak(txt, Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            }
        }
    }
}
