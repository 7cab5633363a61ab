/*
 * Keeps an hour-and-minute value in a model and edits it from keyboard input on three fields:
 * hour, minute and the AM/PM half. AdjustTime handles each key press and changes Hours, Minutes or
 * AmPm. Whenever the time changes, it raises SetTimeSpanValue with the new TimeSpan. Hours holds
 * the 24-hour value, and when MilitaryTime is off AdjustDisplayHours derives DisplayHours and AmPm
 * from it. A digit typed within two seconds of the previous key is appended to the field, so
 * _lastKeyDown is refreshed after every key.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class TimeOnlyPresenter : Presenter<TimeOnlyModel>
    {
        public delegate void SetValueDelegate(TimeSpan ts);
        public event SetValueDelegate SetTimeSpanValue;

        public enum TimeOnlyControlType
        {
            Hour,
            Minute,
            Half
        }

        private const int MAX_HOUR = 23; //Hours ranging 00 to 23. 
        private const int MAX_MIN = 59;  //Minutes ranging 0 to 59
        /// <summary>
        /// Measured in seconds since _lastKeyDown.
        /// </summary>
        private const double CONTINUATION_TIME = 2; //Allowed elapsed time to be consider a continuation of the user's time update

        /// <summary>
        /// Read once when the type is first used, so the AM/PM texts follow the UI culture at that
        /// moment; every AmPm comparison below relies on these exact strings.
        /// </summary>
        private static readonly DateTimeFormatInfo _dateTimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
        private static string amText = _dateTimeFormat.AMDesignator;
        private static string pmText = _dateTimeFormat.PMDesignator;
        private TimeOnlyControlType _curSelType;
        private bool _militaryTime;
        private DateTime _lastKeyDown;
        private bool _changed;

        public TimeOnlyPresenter(TimeOnlyModel model)
            : base(model)
        {
            // A digit typed within two seconds of construction counts as a continuation.
            _lastKeyDown = DateTime.Now;
            AmPm = amText;
            Changed = false;
        }

        public override void Initialized()
        {
            TestEvents();
        }

        private void TestEvents()
        {
            TestEventList(SetTimeSpanValue);
        }

        public TimeOnlyControlType CurrentSelectType
        {
            get { return _curSelType; }
            set { _curSelType = value; }
        }

        public XWDateTime Time 
        { 
            get { return _model.Time; } 
            set
            {
                // Unlike Hours and Minutes, assigning Time always raises the event and sets
                // Changed, even when the value is the same.
                _model.Time = value;
                AdjustDisplayHours();
                if (SetTimeSpanValue != null)
                    SetTimeSpanValue(new TimeSpan(Hours, Minutes, 0));

                Changed = true;
            }
        }

        public bool Changed 
        {
            get { return _changed; } 
            set
            {
                _changed = value;
                OnChange("Changed");
            }
        }

        public int Hours
        {
            get { return _model.Hours; }
            set
            {
                // Equal values are ignored, so no event fires and Changed is left as it was; a
                // real change recomputes DisplayHours and AmPm before the event is raised.
                if (_model.Hours != value)
                {
                    _model.Hours = value;
                    AdjustDisplayHours();
                    if (SetTimeSpanValue != null)
                        SetTimeSpanValue(new TimeSpan(Hours, Minutes, 0));

                    Changed = true;
                }
            }
        }

// Hours range from 0- 23 so change it to correct value.
        public int DisplayHours
        {
            get;
            private set;
        }

        public int Minutes
        {
            get { return _model.Minutes; }
            set
            {
                if (_model.Minutes != value)
                {
                    // Minutes affect neither DisplayHours nor AmPm, so no adjustment is needed
                    // here.
                    _model.Minutes = value;
                    if (SetTimeSpanValue != null)
                        SetTimeSpanValue(new TimeSpan(Hours, Minutes, 0));

                    Changed = true;
                }
            }
        }

        public string AmPm
        {
            get { return _model.AmPm; }
            set { _model.AmPm = value; }
        }


        public bool MilitaryTime
        {
            get { return _militaryTime; }
            set { _militaryTime = value; }
        }

        /// <summary>
        /// Handles one key press for the field named by type. Up and Down step the field with
        /// wraparound, digits type into it, and A or P set the half; routedEvent decides whether
        /// these keys mark handled. Any other key except Tab and the Shift keys is swallowed by
        /// setting handled, so the field accepts only time input.
        /// </summary>
        public void AdjustTime(TimeOnlyControlType type, Key key, bool routedEvent, ref bool handled)
        {
            bool timeChanged = false;
            bool isWithinTime;

            if (key == Key.Up || key == Key.Down)
            {
                switch (type)
                {
                    case TimeOnlyControlType.Minute:
                        if (key == Key.Up)
                        {
                            if (Minutes + 1 > MAX_MIN)
                            {
                                Minutes = 0;
                                // Rolling the minutes from 59 to 0 falls into the hour case, which
                                // steps the hour the same way, e.g. 10:59 with Up gives 11:00.
                                goto case TimeOnlyControlType.Hour;
                            }
                            else
                            {
                                Minutes = Minutes + 1;
                            }
                        }
                        else if (key == Key.Down)
                        {
                            if (Minutes - 1 < 0)
                            {
                                Minutes = MAX_MIN;
                                // Likewise 11:00 with Down gives 10:59.
                                goto case TimeOnlyControlType.Hour;
                            }
                            Minutes = Minutes - 1;
                        }
                        break;
                    case TimeOnlyControlType.Hour:
                        if (key == Key.Up)
                        {
                            // 23 wraps to 0, and 0 wraps to 23.
                            Hours = (Hours + 1) > MAX_HOUR ? 0 : (Hours + 1);
                        }
                        else if (key == Key.Down)
                        {
                            Hours = (Hours - 1) < 0 ? MAX_HOUR : (Hours - 1);
                        }
                        break;
                    case TimeOnlyControlType.Half:
                        // Up or Down on the half field toggles between AM and PM, and the hour is
                        // shifted by 12 to match.
                        AdjustActualHours(AmPm == amText ? pmText : amText);
                        break;
                    default:
                        break;
                }
                if (routedEvent)
                    handled = true;

                // AmPm is recomputed from the 24-hour value, e.g. Hours 13 gives PM.
                if (!MilitaryTime)
                    AmPm = (Hours - 12) >= 0 ? pmText : amText;

                timeChanged = true;
            }
            else if ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9))
            {
                int keyInt = (int) key;
                // Subtracts the base of whichever digit row was used, so both D0–D9 and
                // NumPad0–NumPad9 yield 0–9.
                int number = keyInt -
                             (keyInt >= (int) Key.D0 && keyInt <= (int) Key.D9 ? (int) Key.D0 : (int) Key.NumPad0);
                isWithinTime = (DateTime.Now - this._lastKeyDown).TotalSeconds < CONTINUATION_TIME;
                switch (type)
                {
                    case TimeOnlyControlType.Minute:
                        // Within the window the new digit becomes the ones place: Minutes 5 then 3
                        // gives 53, but Minutes 7 then 3 gives 73, which is out of range, so only
                        // 3 is kept.
                        if (isWithinTime)
                        {
                            number += (Minutes*10); //append to the number.
                            if (number < 0 || number >= 60) //if number is invalid, clear out.
                                number -= (Minutes*10);
                        }
                        Minutes = number;
                        break;
                    case TimeOnlyControlType.Hour:
                        if (isWithinTime)
                        {
                            // Hour digits build on DisplayHours, not Hours, so in 12-hour mode the
                            // typed value is the clock-face hour.
                            number += (DisplayHours * 10); //append to the number.
                            if (MilitaryTime)
                            {
                                if (number < 0 || number > MAX_HOUR) //if number is invalid, clear out.
                                    number -= (DisplayHours * 10);
                            }
                            else
                            {
                                if (number < 0 || number > 12) //if number is invalid, clear out.
                                    number -= (DisplayHours * 10);
                            }
                        }
                        if (!MilitaryTime) //need to add 12 hours
                        {
                            // Converts the 12-hour entry to 24 hours, with 12 meaning the start of
                            // the half: typing 1 then 2 in PM gives 12, then 0, then 12, while 12
                            // in AM gives 0.
                            number = number == 12 ? 0 : number;
                            number += (AmPm == amText ? 0 : 12);
                        }
                        
                        Hours = number;
                        
                        break;
                    default:
                        break;
                }
                if (routedEvent)
                    handled = true;
                timeChanged = true;
            }
            else if (key == Key.A || key == Key.P)
            {
                // A and P act only on the half field; on other fields timeChanged stays false and
                // the key is swallowed below.
                if (type == TimeOnlyControlType.Half)
                {
                    AdjustActualHours(key == Key.A ? amText : pmText);

                    if (routedEvent)
                        handled = true;

                    timeChanged = true;
                }
            }

            if (timeChanged)
            {
                if (SetTimeSpanValue != null)
                    SetTimeSpanValue(new TimeSpan(Hours, Minutes, 0));
            }
            else
            {
                // Tab and the Shift keys pass through so focus can still move between fields.
                switch (key)
                {
                    case Key.Tab:
                    case Key.LeftShift:
                    case Key.RightShift:
                        break;
                    default:
                        handled = true;
                        break;
                }
            }

            // Updated after every key, including ignored ones, so the two-second window always
            // counts from the last key.
            _lastKeyDown = DateTime.Now;
        }

        public void ResetLastKeyDownTime()
        {
            // MinValue makes the next elapsed time far exceed two seconds, so the next digit
            // starts a fresh value instead of appending.
            _lastKeyDown = DateTime.MinValue;
        }

        /// <summary>
        /// Sets the half and moves Hours by 12 to match, e.g. 3 with PM gives 15 and 15 with AM
        /// gives 3; in military time nothing changes.
        /// </summary>
        private void AdjustActualHours(string halfDayStr)
        {
            if (!MilitaryTime)
            {
                AmPm = halfDayStr;
                if ((AmPm == amText && Hours >= 12))
                    Hours -= 12;
                else if (AmPm == pmText && Hours < 12)
                    Hours += 12;
            }
        }

        private void AdjustDisplayHours()
        {
            int tmpHours = Hours;
            if (!MilitaryTime)
            {
                // Maps 24-hour values to clock-face hours: 0 and 12 both show as 12, and 13 shows
                // as 1.
                tmpHours %= 12;
                tmpHours = tmpHours > 0 ? tmpHours : 12;
            }
            DisplayHours = tmpHours;
            if (!MilitaryTime)
                AmPm = (Hours - 12) >= 0 ? pmText : amText;
        }
    }
}
