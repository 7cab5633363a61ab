/*
 * Settings for a time spinner, read from the current UI culture's short time pattern: which field
 * holds hours, which holds minutes, and whether hours are 24-hour.
 */
namespace Core.MP.Model.UI.Extended {
  using System;
  using System.Globalization;

  public class XactTimeUpDownModel : XactUpDownBaseModel {
    #region Properties

    internal bool AllowEmpty { get; set; }
    internal DateTimeFormatInfo DateTimeFormat { get; private set; }
    internal int HourPos { get; private set; }
    internal bool MilitaryTime { get; set; }
    internal int MinPos { get; private set; }
    internal int MinuteIncrement { get; set; }

    #endregion Properties

    #region .ctor

    internal XactTimeUpDownModel() {
      DateTimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
      SetTimePositions();
    }

    #endregion .ctor

    #region Methods

    private void SetTimePositions() {
      // The culture's time separator string is read, and its
      // characters are used to split the pattern.
      var formatSplitter = DateTimeFormat.TimeSeparator;
      // Splits on each separator character; for example "h:mm tt" with ":" gives "h" and "mm tt",
      // so HourPos is 0, MilitaryTime false and MinPos 1.
      var formatParts = DateTimeFormat.ShortTimePattern.Split(formatSplitter.ToCharArray());
      var numFormatParts = formatParts.Length;
      for (var i = 0; i < numFormatParts; ++i) {
        // Only a part's first character is checked; parts starting with anything else leave the
        // positions at 0.
        switch (formatParts[i][0]) {
          case 'H':
            HourPos = i;
            MilitaryTime = true;
            break;

          case 'h':
            HourPos = i;
            MilitaryTime = false;
            break;

          case 'm':
            MinPos = i;
            break;
        }
      }
    }

    #endregion Methods
  }
}
