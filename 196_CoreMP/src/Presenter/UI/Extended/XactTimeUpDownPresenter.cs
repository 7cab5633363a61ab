using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
	public class XactTimeUpDownPresenter : XactUpDownBasePresenter<XactTimeUpDownModel>
	{
		private const int AMPM_POS = 2;

		#region Constructors

		public XactTimeUpDownPresenter()
			: base(new XactTimeUpDownModel())
		{

		}

		#endregion

		public override void DoScroll(bool up, Func<TextBoxData> getData, Action<TextBoxData> setData)
		{
			TextBoxData data = SysFunc.RunFunc(getData, (TextBoxData) null);

			XWDateTime t = GetTimeFromField(data.Text);

			if(t.SavesTime)
			{
				int incrementer = up ? 1 : -1;

				// Caret positions 0–2 select the hour, 3–5 the minutes, and anything later the
				// AM/PM part.
				int n = SelectionIndexToPartIndex(data.Start);

				if(n == _model.HourPos)
				{
					t = t.AddHours(incrementer);
				}
				else if(n == _model.MinPos)
				{
					// The minute step applies only when it is between 1 and 59; otherwise minutes
					// move by 1.
					if(_model.MinuteIncrement > 0 && _model.MinuteIncrement < 60)
					{
						incrementer *= _model.MinuteIncrement;
					}
					t = t.AddMinutes(incrementer);
				}
				else
				{
					// Stepping the AM/PM part flips the half-day by adding or subtracting 12
					// hours.
					t = t.AddHours(12*incrementer);
				}

				data.Text = GetFieldFromTime(t);
					// should take care of min fields and am-pm designations like "am"
				data.Start = PartIndexToSelectionIndex(n);
				// Hour and minute parts select two characters; the AM/PM part selects from its
				// position to the enterable limit.
				data.Length = (n != AMPM_POS) ? 2 : (MaxEnterableChars - n);
			}
			else
			{
				// A field with no time is reset to today at midnight, with the hour selected.
				t = new XWDateTime(DateTime.Today, t.SavesTimeZone ? SaveFormat.TimeZone : SaveFormat.DateTime);
				data.Text = GetFieldFromTime(t);
				data.Start = 0;
				data.Length = 2;
			}

			SysAction.RunAction(setData, data);
		}

		public override void Initialized()
		{

		}

		public override void KeyPressed(Key key, Func<TextBoxData> getData, Action<TextBoxData> setData)
		{
			// With Ctrl, Command or Alt held, letters are not read as AM/PM keys.
			if(PlatformHelpers.IsControlOrCommandPressed() || Keyboard.Modifiers == ModifierKeys.Alt)
			{
				base.KeyPressed(key, getData, setData);
				return;
			}

			if(_model.MilitaryTime == false)
			{
				var keyString = key.ToString();
				string ampm = string.Empty;
				if(keyString.Equals(_model.DateTimeFormat.PMDesignator[0].ToString(), StringComparison.CurrentCultureIgnoreCase))
				{
					ampm = _model.DateTimeFormat.PMDesignator;
				}
				else if(keyString.Equals(_model.DateTimeFormat.AMDesignator[0].ToString(), StringComparison.CurrentCultureIgnoreCase))
				{
					ampm = _model.DateTimeFormat.AMDesignator;
				}

				if(string.IsNullOrEmpty(ampm) == false)
				{
					TextBoxData data = SysFunc.RunFunc(getData, (TextBoxData)null);

					// The first four characters (hhmm) are kept, padded with '0' when short, and
					// the whole designator is appended; "9" with P becomes "0900PM" before the
					// hours and minutes are checked.
					string newText = data.Text.PadRight(4, '0').Substring(0, 4) + ampm;

					CompleteHours(ref newText);
					CompleteMinutes(ref newText);
					data.Text = newText;

					SysAction.RunAction(setData, data);
				}
			}

			base.KeyPressed(key, getData, setData);
		}

		public override void SetupMask([NotNull] Func<string, bool, char> getDynamicMaskChar)
		{
			string timeSep = string.Format(_model.DateTimeFormat, "{0}", ":");

			var maskStrings = new string[2];
			maskStrings[_model.HourPos] = "2n";
			maskStrings[_model.MinPos] = "2n";

			// The mask is two "2n" parts joined by the culture's time separator, escaped and
			// enclosed in ':' delimiters.
			string mask = string.Join((':'+"").ToString() + '\\' + timeSep.ToString() + ':', maskStrings);

			if(_model.MilitaryTime == false)
			{
				mask += ':' + " " + ':';

				string am = _model.DateTimeFormat.AMDesignator;
				string pm = _model.DateTimeFormat.PMDesignator;

				int amLength = am.Length;
				int pmLength = pm.Length;

				// Each designator position becomes a mask character accepting the lowercase AM or
				// PM letter at that position, and upper case is used if either letter is upper
				// case.
				for(int i = 0, j = 0; i < amLength || j < pmLength; i++, j++)
				{
					string c = string.Empty;
					string p = string.Empty;
					bool bUpper = false;
					if(i < amLength)
					{
						c = am[i].ToString().ToLower();
						bUpper = Char.IsUpper(am[i]);
					}
					if(j < pmLength)
					{
						p = pm[i].ToString().ToLower();
						bUpper = bUpper || Char.IsUpper(pm[i]);
					}
					string test = "[" + c + p + "]";
					char makeChar = SysFunc.RunFunc(getDynamicMaskChar, test, bUpper, (char)0);
					mask += makeChar;
				}
			}

			Mask = mask;
		}

		private void CompleteAMPM(ref string text)
		{
			string ampm = GetAMPM(text);
			int ampmCount = ampm.Length;
			string morning = _model.DateTimeFormat.AMDesignator;
			string afternoon = _model.DateTimeFormat.PMDesignator;

			if(string.IsNullOrEmpty(ampm))
			{
				DateTime dt;
				if(DateTime.TryParse(UnMaskedTextToDateText(text), out dt))
				{
					// With no designator typed, the parsed hour decides AM (0–11) or PM (12–23).
					text = dt.Hour.ToString("D2") + text.Substring(2, text.Length-(ampmCount+2)) + (dt.Hour > 11 ? afternoon : morning);
				}
				return;
			}

			// if ampm is a w.c. substring of afternoon, add the rest of afternoon
			if(afternoon.StartsWith(ampm) && ampmCount != afternoon.Length)
			{
				text = text.Substring(0, text.Length - ampmCount) + afternoon;
				return;
			}

			// if ampm is a w.c. substring of morning, add the rest of morning
			if(morning.StartsWith(ampm) && ampmCount != morning.Length)
			{
				text = text.Substring(0, text.Length - ampmCount) + morning;
				return;
			}
		}

		private void CompleteHours([NotNull] ref string text)
		{
			// HH placeholder for hours to be filled in
			string ampm = GetAMPM(text);
			string hh;

			if(text.StartsWith("  "))
			{
				// Blank hours become 12 in 12-hour mode when a designator is present, and 00
				// otherwise.
				hh = (ampm.Trim().Length > 0 && _model.MilitaryTime == false) ? "12" : "00";
			}
			else
			{
				hh = Regex.Replace(text.Substring(0, 2), "[^0-9]", "0");
			}

			// Hours are limited to 23 or 12 and minutes to 59; non-digits are read as 0, so "1x"
			// becomes "10".
			hh = Math.Min(StringToInt(hh), (_model.MilitaryTime ? 23 : 12)).ToString("D2");
			text = hh + text.Substring(2);
		}

		private static void CompleteMinutes([NotNull] ref string text)
		{
			// MM placeholder for minutes to filled in
			string mm = Regex.Replace(text.Substring(2, 2), "[^0-9]", "0");
			mm = Math.Min(StringToInt(mm), 59).ToString("D2");

			text = text.Substring(0, 2) + mm + text.Substring(4);
		}

		private string GetAMPM([NotNull] string text)
		{
			string acceptableChars = _model.DateTimeFormat.AMDesignator + _model.DateTimeFormat.PMDesignator;
			if(string.IsNullOrEmpty(acceptableChars))
			{
				return string.Empty;
			}
			// Keeps only characters found in either designator; in 24-hour mode the result is
			// always empty.
			string removePattern = "[^" + acceptableChars + "]";
			string ret = Regex.Replace(text, removePattern, string.Empty);
			return _model.MilitaryTime ? string.Empty : ret;
				// if in military time, ditch am/pm designation
		}

		private static int StringToInt([NotNull] string text)
		{
			int i;
			return SysConvert.StringToInt(text, out i) ? i : -1;
		}

		private string UnMaskedTextToDateText(string text)
		{
			string timeSep = string.Format(_model.DateTimeFormat, "{0}", ":");
			return text.Substring(0, 2) + timeSep + text.Substring(2, 2) + " " + text.Substring(4);
		}

		private void ValidateText(ref string text)
		{
			string checkText = text.Trim();

			bool clearTextCheck = checkText == ":";

			// Padding to four digits plus the longer designator lets the fixed Substring calls
			// that follow stay in range.
			text = text.PadRight(4 + Math.Max(_model.DateTimeFormat.AMDesignator.Length, _model.DateTimeFormat.PMDesignator.Length));

			CompleteHours(ref text);

			CompleteMinutes(ref text);

			if(_model.MilitaryTime == false)
			{
				CompleteAMPM(ref text);
			}

			if(AllowEmpty && clearTextCheck)
			{
				return;
			}

			text = string.Format(_model.DateTimeFormat, text.TrimEnd());
		}

		#region Properties

		public bool MilitaryTime
		{
			get { return _model.MilitaryTime; }
			set { _model.MilitaryTime = value; }
		}

		//changes amount the mins field changes
		public int MinuteIncrement
		{
			get { return _model.MinuteIncrement; }
			set { _model.MinuteIncrement = value; }
		}

		public bool AllowEmpty
		{
			get { return _model.AllowEmpty; }
			set { _model.AllowEmpty = value; }
		}

		#endregion

		/// <summary>
		/// This returns a string that can be entered in the view's interactive quote element... 
		/// and/or it returns the current value of the mask, which is close to a required value.
		/// </summary>
		public string GetFieldFromTime([NotNull] XWDateTime time)
		{
			// 9 => "hh:mm am";

			if(time.SavesTime == false || time.IsEmpty)
			{
				return string.Empty;
			}

			DateTime t = time.DateTime;

			var stringArray = new string[2];
			stringArray[_model.HourPos] = _model.MilitaryTime ? t.ToString("HH") : t.ToString("hh");
			stringArray[_model.MinPos] = t.ToString("mm");

			string result = string.Join("", stringArray);

			if(_model.MilitaryTime == false)
			{
				result += (t.Hour > 11) ? _model.DateTimeFormat.PMDesignator : _model.DateTimeFormat.AMDesignator;
			}

			return result;
		}

		public string GetMilitaryTimeFromStandardTime(string standardTime)
		{
			string ampm = GetAMPM(standardTime);
			string pm = _model.DateTimeFormat.PMDesignator;
			string time = Regex.Replace(standardTime, "[^0-9]", string.Empty).PadRight(4);
			if((string.IsNullOrEmpty(ampm) == false) && (pm.StartsWith(ampm)))
			{
				int num = StringToInt(time.Substring(0, 2));
				// 12 is added to the PM hours 1 to 11; "1230PM" stays hour 12.
				if(num < 12)
					num += 12;
				time = num.ToString("D2") + time.Substring(2);
			}

			return time;
		}

		public string GetStandardTimeFromMilitaryTime(string militaryTime)
		{
			string time = militaryTime.PadRight(4);
			int num = StringToInt(time.Substring(0, 2));
			if(num < 0)
			{
				return string.Empty;
			}
			string am = _model.DateTimeFormat.AMDesignator;
			// Hours from 12 on are PM; above 12 they count again from 1, so 12 is 12 PM. 00 stays 00.
			if(num >= 12)
			{
				am = _model.DateTimeFormat.PMDesignator;
				if(num > 12)
					num = num % 12;
			}

			return num.ToString("D2") + time.Substring(2, 2) + am;
		}

		/// <summary>
		/// This takes values from the current state of the mask, which contain hours and minutes as two single
		/// numbers and the format designator, as well as the current state of the mask. It returns the parsed value.
		/// </summary>
		public XWDateTime GetTimeFromField(string text)
		{
			// Empty text gives an empty, invisible time instead of midnight.
			var outTime = new XWDateTime(DateTime.MinValue, SaveFormat.Date);
			// read in the field value to generate a DateTime value that will be feed to time.
			// This field can also be explicitly set to an empty time.
			if(string.IsNullOrEmpty(text))
			{
				return outTime;
			}

			ValidateText(ref text);

			DateTime t;
			if(DateTime.TryParse(UnMaskedTextToDateText(text), out t))
			{
				outTime = new XWDateTime(t,
					outTime.SavesTimeZone ? SaveFormat.TimeZone : SaveFormat.DateTime);
			}

			return outTime;
		}

		public static int SelectionIndexToPartIndex(int sel)
		{
			// there are 9 selection indexes
			// the hour field is defined by the first three
			// the minute field is defined by the second three
			// the am-pm field is defined by selIndex 6

			if(sel >= 0 && sel <= 2)
			{
				return 0;
			}
			if(sel >= 3 && sel <= 5)
			{
				return 1;
			}

			return 2;
		}

		public static int PartIndexToSelectionIndex(int part)
		{
			// there are three fields which are defined by three index clutches:
			// the hour field occupies the first three
			// the minute field occupies the second three
			// the ampm field is located at the last index
			switch(part)
			{
				case 0:
					return 0;
				case 1:
					return 3;
				default:
					return 6;
			}
		}
	}
}
