namespace Core.MP.Model.UI.Extended {
  using Sys;
  using System.Globalization;
  using System.Text.RegularExpressions;

  /// <summary>
  /// The spinner for counts, currency and percentages, using a copy of the UI culture's number
  /// format.
  /// </summary>
  public class XactCountUpDownModel : XactNumberUpDownBaseModel {
    #region Properties

    [NotNull]
    internal string DecimalSeparator {
      get {
        // The separators follow the selected Format because the culture can use different
        // separators for currency, percent and plain numbers.
        switch (Format) {
          case NumberBoxFormat.Currency: return FormatInfo.CurrencyDecimalSeparator;
          case NumberBoxFormat.Rate: return FormatInfo.PercentDecimalSeparator;
          default: return FormatInfo.NumberDecimalSeparator;
        }
      }
    }

    internal NumberBoxFormat Format { get; set; }

    [NotNull]
    internal NumberFormatInfo FormatInfo { get; private set; }

    [NotNull]
    internal string GroupSeparator {
      get {
        switch (Format) {
          case NumberBoxFormat.Currency: return FormatInfo.CurrencyGroupSeparator;
          case NumberBoxFormat.Rate: return FormatInfo.PercentGroupSeparator;
          default: return FormatInfo.NumberGroupSeparator;
        }
      }
    }

    [NotNull]
    internal string Symbol {
      get {
        switch (Format) {
          case NumberBoxFormat.Currency: return FormatInfo.CurrencySymbol;
          case NumberBoxFormat.Rate: return FormatInfo.PercentSymbol;
          // Plain numbers have no symbol, so the pattern then adds nothing.
          default: return string.Empty;
        }
      }
    }
    #endregion Properties
    #region Producible Properties
    // This is the regex that determines allowable characters based on unit type
    //      i.e. 0-9, ., m,  c are allowable characters for Metric control.
    //      the remainder must be created when XactUpDownModel.UpdateMasking() is called while
    //      XactUnitUpDownModel.Mask is one of the three MaskTypes.
    //
    // The DynamicMaskRegex for the XactCountUpDownModel is for Number, Currency, and Percentage masking.
    [NotNull]
    protected internal override string DynamicMaskRegex {
      // The symbol and separators are escaped, so characters such as '.' or '$' are taken
      // literally inside the character class. With the en-US number format this gives [\.,0-9
      // ()\-].
      get { return string.Format(@"[{0}{1}{2}0-9 ()\-]", Regex.Escape(Symbol), Regex.Escape(DecimalSeparator), Regex.Escape(GroupSeparator)); }
    }

    #region External Properties

    #endregion External Properties
    #endregion
    #region .ctor

    public XactCountUpDownModel() {
      Increment = 1;
      Format = NumberBoxFormat.Number;
      // A clone is used so that changes to FormatInfo do not reach the shared culture object. If
      // the cast fails, the invariant-culture defaults are used.
      FormatInfo = CultureInfo.CurrentUICulture.NumberFormat.Clone() as NumberFormatInfo ?? new NumberFormatInfo();

    }

    #endregion .ctor

    #region Events
    #endregion Events
  }
}
