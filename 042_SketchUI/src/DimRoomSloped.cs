/*
 * Edits the dimensions of a sloped room through four spinners: length, width, tall wall height and
 * short wall height. The constructor lays out the label and spinner pairs and applies language
 * replacement. Initialize attaches one shared focus handler and calls InitFields to set units,
 * ceiling-height bounds and speech. As focus moves, SpinnerEnter swaps the illustration and may
 * speak the field name. CommitChanges writes the four values into the room properties before the
 * base commit, and CleanUp detaches the handlers and clears the references.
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
    public class DimRoomSloped : BaseRoomControl
    {

        /// <summary>
        /// Labels sit in column 0 and spinners in column 1, with rows ordered length, width, tall
        /// wall, short wall.
        /// </summary>
        public void InitializeComponent()
        {
            CustomRoot.Children.Add(_lblLength);
            System.Windows.Controls.Grid.SetColumn(_lblLength, 0);
            System.Windows.Controls.Grid.SetRow(_lblLength, 0);
            CustomRoot.Children.Add(_lblWidth);
            System.Windows.Controls.Grid.SetColumn(_lblWidth, 0);
            System.Windows.Controls.Grid.SetRow(_lblWidth, 1);
            CustomRoot.Children.Add(_lblTallWallHeight);
            System.Windows.Controls.Grid.SetColumn(_lblTallWallHeight, 0);
            System.Windows.Controls.Grid.SetRow(_lblTallWallHeight, 2);
            CustomRoot.Children.Add(_lblShortWallHeight);
            System.Windows.Controls.Grid.SetColumn(_lblShortWallHeight, 0);
            System.Windows.Controls.Grid.SetRow(_lblShortWallHeight, 3);
            CustomRoot.Children.Add(_spLength);
            System.Windows.Controls.Grid.SetColumn(_spLength, 1);
            System.Windows.Controls.Grid.SetRow(_spLength, 0);
            CustomRoot.Children.Add(_spWidth);
            System.Windows.Controls.Grid.SetColumn(_spWidth, 1);
            System.Windows.Controls.Grid.SetRow(_spWidth, 1);
            CustomRoot.Children.Add(_spTallWallHeight);
            System.Windows.Controls.Grid.SetColumn(_spTallWallHeight, 1);
            System.Windows.Controls.Grid.SetRow(_spTallWallHeight, 2);
            CustomRoot.Children.Add(_spShortWallHeight);
            System.Windows.Controls.Grid.SetColumn(_spShortWallHeight, 1);
            System.Windows.Controls.Grid.SetRow(_spShortWallHeight, 3);
        }

        public DimRoomSloped()
        {
            InitializeComponent();            
    
            // Called after the layout is built, so the labels and spinners are already children of
            // this control.
            LanguageReplacer.Replace(this);
        }

        public override void Initialize(IHost host)
        {   
            base.Initialize(host);

            // One handler serves all four spinners; SpinnerEnter identifies the field by comparing
            // the sender.
            _spLength.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);            
            _spTallWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            _spShortWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);

            // Runs after the base initialization with the host, because InitFields reads _iHost
            // and _speechInterface.
            InitFields();
        }

        protected override void InitFields()
        {            
            bool inch = _iHost.HasFeature(ClientFeature.INCH);
            DimDefs iface = DimDefs.GetDimDef(inch);

            // Only the inch case changes the unit; otherwise each spinner keeps its existing unit.
            if (inch)
            {
                _spLength.Unit = SketchDimensionUnit.Inch;
                _spWidth.Unit = SketchDimensionUnit.Inch;
                _spShortWallHeight.Unit = SketchDimensionUnit.Inch;
                _spTallWallHeight.Unit = SketchDimensionUnit.Inch;
            }

            // Both wall heights use the ceiling-height range from the DimDefs picked by the same
            // INCH flag.
            _spTallWallHeight.Maximum = iface.MaxCeilingHeight;
            _spTallWallHeight.Minimum = iface.MinCeilingHeight;

            _spShortWallHeight.Maximum = iface.MaxCeilingHeight;
            _spShortWallHeight.Minimum = iface.MinCeilingHeight;

            _spTallWallHeight.Maximum = iface.MaxCeilingHeight;

            // The fixed length bounds do not depend on the chosen DimDefs table.
            _spLength.Maximum = 152400d;
            _spLength.Minimum = 1524d;

            _spLength.SpeechInterface = _speechInterface;
            _spWidth.SpeechInterface = _speechInterface;
            _spTallWallHeight.SpeechInterface = _speechInterface;
            _spShortWallHeight.SpeechInterface = _speechInterface;

            // Speech starts disabled; EnableSpeech forwards the flag to the base and to each
            // spinner.
            EnableSpeech(false);

            SetImage("illus.propcsl.jpg");
        }

        public override void EnableSpeech(bool enabled)
        {
            base.EnableSpeech(enabled);
            
            _spLength.SpeechEnabled = enabled;
            _spWidth.SpeechEnabled = enabled;
            _spShortWallHeight.SpeechEnabled = enabled;
            _spTallWallHeight.SpeechEnabled = enabled;
        }

        public override void CommitChanges()
        {
            // Values are copied into the room properties before base.CommitChanges, so the base
            // commit works on the edited values.
            RoomLength = _spLength.Value;
            RoomWidth = _spWidth.Value;            
            RoomTallWallHeight = _spTallWallHeight.Value;
            RoomShortWallHeight = _spShortWallHeight.Value;

            base.CommitChanges();
        }

        public override void CleanUp()
        {

            // Removing a new delegate for the same method and instance detaches the Initialize
            // handler; the null checks make a repeated CleanUp harmless.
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

            base.CleanUp();
        }

        public override bool SetFieldFocus(string propName)
        {
            // Stays false unless propName equals one of the four constants, in which case that
            // spinner takes focus.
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
            else if (propName == TALL_WALL_HEIGHT)
            {
                _spTallWallHeight.Focus();
                ret = true;
            }
            else if (propName == SHORT_WALL_HEIGHT)
            {
                _spShortWallHeight.Focus();
                ret = true;
            }
            
            return ret;
        }


        /// <summary>
        /// Sets the illustration and the spoken label for the focused field; the wall labels
        /// combine the wall resource string, a space and the height string.
        /// </summary>
        private void SpinnerEnter(object sender, RoutedEventArgs e)
        {
            string txt = "";

            if (sender == _spLength)
            {
                txt = RC.GetStr(LENGTH);
                SetImage("illus.propcsl5.jpg");
            }
            else if (sender == _spWidth)
            {
                txt = RC.GetStr(WIDTH);
                SetImage("illus.propcsl6.jpg");
            }
            
            
            else if (sender == _spShortWallHeight)
            {
                txt = RC.GetStr("SKPROPDEF_SHORT_WALL");
                txt += " ";
                txt += RC.GetStr(HEIGHT);
                SetImage("illus.propcsl3.jpg");
            }
            else if (sender == _spTallWallHeight)
            {
                txt = RC.GetStr("SKPROPDEF_TALL_WALL");
                txt += " ";
                txt += RC.GetStr(HEIGHT);
                SetImage("illus.propcsl4.jpg");
            }            
            else
            {
                // An unmatched sender restores the general picture and leaves txt empty.
                SetImage("illus.propcsl.jpg");
            }
            
            // Speaks only with an interface present and speech enabled; async returns at once, and
            // purge-before-speak cancels earlier pending text so only the latest field is read.
            if (_speechInterface != null && _speechEnabled) _speechInterface.Speak(txt, SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }
    }    
}
