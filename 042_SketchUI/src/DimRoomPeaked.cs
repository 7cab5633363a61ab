/*
 * Edits the dimensions of a peaked room through six spinners, each paired with a label in a
 * two-column grid. The constructor lays out the controls and applies language replacement.
 * Initialize then hooks every spinner's focus event to SpinnerEnter and calls InitFields, which
 * sets units, bounds and the speech interface. While the user edits, SpinnerEnter swaps the
 * illustration and may speak the field's name. CommitChanges copies the six spinner values into
 * the room properties before the base commit, and CleanUp detaches the handlers and drops the
 * spinner references.
 */
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI.Extended;
using Core.UI;
using Sketch.Busi.Data;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.UI.Controls;
using Sketch.UI.Logic;
using static Speech.SpeechInterface;
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Sketch.UI
{
    public class DimRoomPeaked : BaseRoomControl
    {

        /// <summary>
        /// Labels go in column 0 and their spinners in column 1 of CustomRoot, one row per
        /// dimension in this order: length, width, peak height, short wall, tall wall, distance to
        /// peak.
        /// </summary>
        public void InitializeComponent()
        {
            CustomRoot.Children.Add(_lblLength);
            System.Windows.Controls.Grid.SetColumn(_lblLength, 0);
            System.Windows.Controls.Grid.SetRow(_lblLength, 0);
            CustomRoot.Children.Add(_lblWidth);
            System.Windows.Controls.Grid.SetColumn(_lblWidth, 0);
            System.Windows.Controls.Grid.SetRow(_lblWidth, 1);
            CustomRoot.Children.Add(_lblPeakHeight);
            System.Windows.Controls.Grid.SetColumn(_lblPeakHeight, 0);
            System.Windows.Controls.Grid.SetRow(_lblPeakHeight, 2);
            CustomRoot.Children.Add(_lblShortWallHeight);
            System.Windows.Controls.Grid.SetColumn(_lblShortWallHeight, 0);
            System.Windows.Controls.Grid.SetRow(_lblShortWallHeight, 3);
            CustomRoot.Children.Add(_lblTallWallHeight);
            System.Windows.Controls.Grid.SetColumn(_lblTallWallHeight, 0);
            System.Windows.Controls.Grid.SetRow(_lblTallWallHeight, 4);
            CustomRoot.Children.Add(_lblDistanceToPeak);
            System.Windows.Controls.Grid.SetColumn(_lblDistanceToPeak, 0);
            System.Windows.Controls.Grid.SetRow(_lblDistanceToPeak, 5);
            CustomRoot.Children.Add(_spLength);
            System.Windows.Controls.Grid.SetColumn(_spLength, 1);
            System.Windows.Controls.Grid.SetRow(_spLength, 0);
            CustomRoot.Children.Add(_spWidth);
            System.Windows.Controls.Grid.SetColumn(_spWidth, 1);
            System.Windows.Controls.Grid.SetRow(_spWidth, 1);
            CustomRoot.Children.Add(_spPeakHeight);
            System.Windows.Controls.Grid.SetColumn(_spPeakHeight, 1);
            System.Windows.Controls.Grid.SetRow(_spPeakHeight, 2);
            CustomRoot.Children.Add(_spShortWallHeight);
            System.Windows.Controls.Grid.SetColumn(_spShortWallHeight, 1);
            System.Windows.Controls.Grid.SetRow(_spShortWallHeight, 3);
            CustomRoot.Children.Add(_spTallWallHeight);
            System.Windows.Controls.Grid.SetColumn(_spTallWallHeight, 1);
            System.Windows.Controls.Grid.SetRow(_spTallWallHeight, 4);
            CustomRoot.Children.Add(_spDistanceToPeak);
            System.Windows.Controls.Grid.SetColumn(_spDistanceToPeak, 1);
            System.Windows.Controls.Grid.SetRow(_spDistanceToPeak, 5);
        }

        public DimRoomPeaked()
        {
            InitializeComponent();            
    
            // Runs after the layout is built, so every label and spinner is already a child of
            // this control when it is passed in.
            LanguageReplacer.Replace(this);
        }

        public override void Initialize(IHost host)
        {   
            base.Initialize(host);

            // All six spinners share one focus handler; SpinnerEnter tells them apart by comparing
            // the sender against each field.
            _spLength.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);           
            _spShortWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spTallWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spDistanceToPeak.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spPeakHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            

            // InitFields runs last, after the base has received the host, because it reads _iHost
            // and _speechInterface.
            InitFields();
        }

        protected override void InitFields()
        {            
            // The same INCH flag picks both the display unit and the bounds table, so units and
            // limits stay in step.
            bool inch = _iHost.HasFeature(ClientFeature.INCH);
            DimDefs iface = DimDefs.GetDimDef(inch);

            // Without the feature the spinners keep the unit they already had; only the inch case
            // is set here.
            if (inch)
            {
                _spLength.Unit = SketchDimensionUnit.Inch;
                _spWidth.Unit = SketchDimensionUnit.Inch;
                _spShortWallHeight.Unit = SketchDimensionUnit.Inch;
                _spTallWallHeight.Unit = SketchDimensionUnit.Inch;
                _spPeakHeight.Unit = SketchDimensionUnit.Inch;
                _spDistanceToPeak.Unit = SketchDimensionUnit.Inch;
            }

            // Both wall heights take the ceiling-height range from the chosen DimDefs.
            _spShortWallHeight.Maximum = iface.MaxCeilingHeight;
            _spShortWallHeight.Minimum = iface.MinCeilingHeight;

            _spTallWallHeight.Maximum = iface.MaxCeilingHeight;
            _spTallWallHeight.Minimum = iface.MinCeilingHeight;


            // Only a maximum is set for the peak height here.
            _spPeakHeight.Maximum = iface.MaxCeilingHeight;

            // Derived from the length value at the moment InitFields runs: a length of 6000 gives
            // a limit of 6000 - 1524 = 4476.
            _spDistanceToPeak.Maximum = _spLength.Value - 1524d;  

            _spTallWallHeight.Maximum = iface.MaxCeilingHeight;

            // The length bounds are fixed numbers rather than DimDefs values, so they are the same
            // whichever table was chosen.
            _spLength.Maximum = 152400d;
            _spLength.Minimum = 1524d;

            _spLength.SpeechInterface = _speechInterface;
            _spWidth.SpeechInterface = _speechInterface;
            _spShortWallHeight.SpeechInterface = _speechInterface;
            _spTallWallHeight.SpeechInterface = _speechInterface;
            _spDistanceToPeak.SpeechInterface = _speechInterface;
            _spPeakHeight.SpeechInterface = _speechInterface;

            // Speech starts off; the override below passes the flag both to the base and to every
            // spinner.
            EnableSpeech(false);

            // Shows the general illustration; SpinnerEnter replaces it with a per-field picture
            // when a spinner gains focus.
            SetImage("illus.propcpk.jpg");
        }

        public override void EnableSpeech(bool enabled)
        {
            base.EnableSpeech(enabled);
            
            _spLength.SpeechEnabled = enabled;
            _spWidth.SpeechEnabled = enabled;
            _spShortWallHeight.SpeechEnabled = enabled;
            _spTallWallHeight.SpeechEnabled = enabled;
            _spPeakHeight.SpeechEnabled = enabled;
            _spDistanceToPeak.SpeechEnabled = enabled;
        }

        public override void CommitChanges()
        {
            // The spinner values are written into the room properties before the base commit runs,
            // so the base sees the edited values.
            RoomLength = _spLength.Value;
            RoomWidth = _spWidth.Value;
            RoomPeakHeight = _spPeakHeight.Value;
            RoomShortWallHeight = _spShortWallHeight.Value;
            RoomTallWallHeight = _spTallWallHeight.Value;
            RoomDistanceToPeak = _spDistanceToPeak.Value;

            base.CommitChanges();
        }

        public override void CleanUp()
        {

            // A new delegate for the same method and instance compares equal to the one added in
            // Initialize, so this removes that handler. The null checks let CleanUp run more than
            // once without failing.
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


            if (_spShortWallHeight != null)
            {
                _spShortWallHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spShortWallHeight = null;
            }

            if (_spTallWallHeight != null)
            {
                _spTallWallHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spTallWallHeight = null;
            }

            if (_spDistanceToPeak != null)
            {
                _spDistanceToPeak.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spDistanceToPeak = null;
            }

            if (_spPeakHeight != null)
            {
                _spPeakHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                _spPeakHeight = null;
            }

            base.CleanUp();
        }

        public override bool SetFieldFocus(string propName)
        {
            // Returns true only when propName matches one of the six constants; any other name,
            // null included, moves no focus and returns false.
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
            else if (propName == SHORT_WALL_HEIGHT)
            {
                _spShortWallHeight.Focus();
                ret = true;
            }
            else if (propName == TALL_WALL_HEIGHT)
            {
                _spTallWallHeight.Focus();
                ret = true;
            }
            
            else if (propName == PEAK_HEIGHT)
            {
                _spPeakHeight.Focus();
                ret = true;
            }
            else if (propName == DISTANCE_TO_PEAK)
            {
                _spDistanceToPeak.Focus();
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Picks the spoken text and the illustration for the focused spinner. Wall heights are
        /// spoken as two resource strings joined by a space, the wall text followed by the height
        /// text.
        /// </summary>
        private void SpinnerEnter(object sender, RoutedEventArgs e)
        {
            string txt = "";

            if (sender == _spLength)
            {
                txt = RC.GetStr(LENGTH);
                SetImage("illus.propcpk5.jpg");
            }
            else if (sender == _spWidth)
            {
                txt = RC.GetStr(WIDTH);
                SetImage("illus.propcpk6.jpg");
            }
            
            
            else if (sender == _spShortWallHeight)
            {
                txt = RC.GetStr("SKPROPDEF_SHORT_WALL");
                txt += " ";
                txt += RC.GetStr(HEIGHT);
                SetImage("illus.propcpk1.jpg");
            }
            else if (sender == _spTallWallHeight)
            {
                txt = RC.GetStr("SKPROPDEF_TALL_WALL");
                txt += " ";
                txt += RC.GetStr(HEIGHT);
                SetImage("illus.propcpk2.jpg");
            }
            
            else if (sender == _spDistanceToPeak)
            {
                txt = RC.GetStr("SKPROPDEF_DIST_TO_PEAK");
                SetImage("illus.propcpk4.jpg");
            }
            else if (sender == _spPeakHeight)
            {
                txt = RC.GetStr("SKPROPDEF_PEAK_HEIGHT");
                SetImage("illus.propcpk3.jpg");
            }
            else
            {
                // A sender that matches no spinner restores the general illustration and leaves
                // txt empty.
                SetImage("illus.propcpk.jpg");
            }

            // Speaks only when an interface exists and speech is enabled. The async flag returns
            // without waiting, and purge-before-speak drops any earlier text still being read, so
            // moving quickly between fields voices only the latest one.
            if (_speechInterface != null && _speechEnabled) _speechInterface.Speak(txt, SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }
    }    
}
