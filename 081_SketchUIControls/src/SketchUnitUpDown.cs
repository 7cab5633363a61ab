/*
 * A numeric up-down field for lengths that turns typed or device-supplied measurements into
 * values, and values back into text in the chosen display units. While the field has focus it
 * listens to a DistoConnection measurement event. Readings arrive on a background thread, are
 * moved to the UI thread, range-checked by formatting them and parsing the text back, then stored
 * in Value, spoken if speech is on, and reported through ReceivedDistoMeasurementEvent. Losing
 * focus or calling CleanUp unsubscribes again. Parsing appends a unit suffix to bare numbers
 * according to DefaultUnits, so "12" reads as 12 feet in the default mode.
 */
using Core.UI;
using Core.UI.Extended;
using Sketch.Sys;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Speech;
using Core.Sys;

namespace Sketch.UI.Controls
{
    public class SketchUnitUpDown : XactUnitUpDown
    {
        private DistoConnection _distoConnection = null;
        /// <summary>
        /// True only while this control's handler is attached to _distoConnection, so repeated
        /// focus changes subscribe at most once and unsubscribe only what was added.
        /// </summary>
        private bool _addedConnectEvent = false;

        private UnitConvert _convert = new UnitConvert();  // converts units to inches

        private SketchDimensionUnit _defaultUnits = SketchDimensionUnit.kFeetAndInches;

        protected SpeechInterface _speechInterface = null;
        protected bool _speechEnabled = false;

        public delegate void ReceivedDistoMeasurementDelegate(bool valid);
        public event ReceivedDistoMeasurementDelegate ReceivedDistoMeasurementEvent;

        /**
         *********************************************************************
         *
         * @brief 
         *  Initialization
         *
         * @returns
         *  
         *********************************************************************
        */
        /// <summary>
        /// SketchUnitUpDown constructor
        /// </summary>
        public SketchUnitUpDown()
        {
            GotFocus += this._field_GotFocus;
            LostFocus += this._field_LostFocus;

            // These settings are made once here, and every later MakeString, MakeUnit and
            // MakeMetricUnit call on _convert uses them.
            _convert.Rounding = UnitConvert.InchRoundingEnum.Sixteenth;
            _convert.ConvertUnits = SketchDimensionUnit.Coordinate;

            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Detaches everything the constructor and focus handling attached; without it
        /// _distoConnection keeps a reference to this control through its event.
        /// </summary>
        protected void CleanUp()
        {
            if (null != _distoConnection && _addedConnectEvent)
            {
                _distoConnection.ReceivedMeasurementEvent -= this.ReceivedMeasurementEvent;
                _addedConnectEvent = false;
            }

            GotFocus -= this._field_GotFocus;
            LostFocus -= this._field_LostFocus;
        }

        [System.ComponentModel.DefaultValue(SketchDimensionUnit.kFeetAndInches)]
        public SketchDimensionUnit DefaultUnits
        {
            get
            {
                return _defaultUnits;
            }
            set
            {
                // Only Inch and Meter are kept as given; any other value, Foot included, is stored
                // as kFeetAndInches.
                if ((value == SketchDimensionUnit.Inch) || (value == SketchDimensionUnit.Meter))
                {
                    _defaultUnits = value;
                }
                else
                    _defaultUnits = SketchDimensionUnit.kFeetAndInches; // inital loaded control value always feet and inches
            }
        }


        [System.ComponentModel.Browsable(false)]
        public SpeechInterface SpeechInterface
        {
            get
            {
                return _speechInterface;
            }
            set
            {
                _speechInterface = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string TextValue
        {
            get
            {
                // Uses the same unit formatting as ReadText, so the spoken and returned text
                // match.
                return ConvertValueToText(this.Value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool SpeechEnabled
        {
            get
            {
                return _speechEnabled;
            }
            set
            {
                _speechEnabled = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public DistoConnection DistoConnection
        {
            get
            {
                return _distoConnection;
            }
            set
            {
                _distoConnection = value;
            }
        }

        /// <summary>
        /// Selects and focuses this field, then takes whichever element holds focus in parent's
        /// focus scope and moves focus to the next element from there.
        /// </summary>
        public void SetFocusAndHighlightText(DependencyObject parent)
        {
            SelectAll();
            Focus();
            IInputElement ie = FocusManager.GetFocusedElement(parent);
            if (ie is UIElement)
            {
                UIElement elem = (UIElement)ie;

                FocusNavigationDirection focusDirection = FocusNavigationDirection.Next;
                TraversalRequest request = new TraversalRequest(focusDirection);

                elem.MoveFocus(request);
            }
        }

        // This event is fired on the background thread from DistoConnection, so have to Invoke with the dispatcher to call it on the UI thread
        private void ReceivedMeasurementEvent(object sender, DistoConnection.ConnectEventArgs e)
        {
            // CheckAccess is true when already on the dispatcher thread, so the handler runs
            // directly instead of queuing itself.
            if (Dispatcher.CheckAccess())
            {
                ReceivedMeasurement(e);
            }
            else
            {
                // Invoke blocks the background thread until ReceivedMeasurement has finished on
                // the UI thread.
                Dispatcher.Invoke(new Action(() => ReceivedMeasurement(e)));
            }
        }

        /// <summary>
        /// The raw reading is formatted and re-parsed so it passes the same unit and range rules as
        /// typed text. Value changes only when the reading is valid, but subscribers are told
        /// either way through the flag.
        /// </summary>
        private void ReceivedMeasurement(DistoConnection.ConnectEventArgs e)
        {
            int measurement = e.Measurement;
            bool valid = false;

            string measurementText = ConvertValueToText(measurement);

            if (ValidateText(measurementText))
            {
                Value = measurement;
                valid = true;
                // Runs after Value is set, so the new measurement is the one spoken.
                ReadText();
            }

            if (null != ReceivedDistoMeasurementEvent)
            {
                ReceivedDistoMeasurementEvent.Invoke(valid);
            }
        }



        protected string ConvertValueToText(double value)
        {
            string text;

            UnitConvert.ConvertFormat unitConvertFormat;
            // kFeetAndInches and any unlisted unit fall to the default FtInch format.
            switch (_defaultUnits)
            {
                case SketchDimensionUnit.Inch:
                    unitConvertFormat = UnitConvert.ConvertFormat.Inches;
                    break;
                case SketchDimensionUnit.Meter:
                    unitConvertFormat = UnitConvert.ConvertFormat.Meters;
                    break;
                case SketchDimensionUnit.Foot:
                    unitConvertFormat = UnitConvert.ConvertFormat.DecFt;
                    break;
                default:
                    unitConvertFormat = UnitConvert.ConvertFormat.FtInch;
                    break;
            }

            text = _convert.MakeString(value, unitConvertFormat);

            return text;
        }

        /// <summary>
        /// Returns true only when the text parses under the current units and the result lies
        /// within Minimum and Maximum inclusive. Any exception during parsing yields false.
        /// </summary>
        protected bool ValidateText(string text)
        {
            try
            {
                int intMeasurement = 0; // requires int
                double dblMeasurement = 0; // require double

                CheckDefaultUnits(ref text, _defaultUnits);

                if (SketchDimensionUnit.Meter == _defaultUnits)
                {
                    if (_convert.MakeMetricUnit(text, ref dblMeasurement))
                    {
                        // The checked cast truncates toward zero, so 12.9 becomes 12 before the
                        // range test. A value beyond the int range throws OverflowException, which
                        // the catch below turns into false.
                        intMeasurement = checked((int)dblMeasurement);
                        if (intMeasurement >= Minimum && intMeasurement <= Maximum)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // The non-metric path parses straight to an int, so fractional inputs depend
                    // on how MakeUnit rounds.
                    if (_convert.MakeUnit(text, ref intMeasurement))
                        if (intMeasurement >= Minimum && intMeasurement <= Maximum)
                        {
                            return true;
                        }
                }
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// The parse results are not checked, so the returned value is whatever the parser leaves
        /// in dbValue, which starts at 0.
        /// </summary>
        protected double ConvertTextToValue(string text)
        {
            double dbValue = 0;

            CheckDefaultUnits(ref text, _defaultUnits);

            if (SketchDimensionUnit.Meter == _defaultUnits)
            {
                _convert.MakeMetricUnit(text, ref dbValue);
            }
            else
            {
                _convert.MakeUnit(text, ref dbValue);
            }

            return dbValue;
        }

        static private void CheckDefaultUnits(ref string buffer, SketchDimensionUnit defaultUnits)
        {
            // if we are only using one type of unit we need to add the units for the controls to work

            if (buffer.Length > 0 && buffer.IndexOf(',') == -1 && buffer.IndexOf('\'') == -1 && buffer.IndexOf('"') == -1 && buffer.IndexOf('m') == -1)
            {
                switch (defaultUnits)
                {
                    case SketchDimensionUnit.Meter:
                        buffer += " m"; // metric

                        break;
                    case SketchDimensionUnit.kFeetAndInches:
                        buffer += '\'';
                        break;
                    case SketchDimensionUnit.Inch:
                        buffer += '\"';
                        break;
                    default:
                        break;
                }
            }
        }

        // Say the text
        public void ReadText()
        {
            // The text is built even when speech is off, and nothing is spoken unless an interface
            // is set and _speechEnabled is true.
            string text = ConvertValueToText(this.Value);
 
            if (null != _speechInterface && _speechEnabled)
            {
                _speechInterface.Speak(text, SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            }
        }

        private void _field_GotFocus(object sender, EventArgs e)
        {
            // The connection must already be set when focus arrives. Assigning DistoConnection
            // while focused has no effect until the next focus.
            if (_distoConnection != null && !_addedConnectEvent)
            {
                _distoConnection.ReceivedMeasurementEvent += new DistoConnection.ReceivedMeasurementDelegate(this.ReceivedMeasurementEvent);
                // Runs only after the handler is attached, so any reading raised from this call is
                // not missed.
                _distoConnection.CheckStatus();
                _addedConnectEvent = true;
            }
        }

        private void _field_LostFocus(object sender, EventArgs e)
        {
            if (_distoConnection != null && _addedConnectEvent)
            {
                _distoConnection.ReceivedMeasurementEvent -= this.ReceivedMeasurementEvent;
                // Called only when this control had subscribed, paired with the subscription made
                // on focus.
                _distoConnection.StopDisconnectionTimer();
                _addedConnectEvent = false;
            }
        }
    }
} 
