namespace Jalterel.Core.Calculations
{
  /// <summary>
  /// Different formats for displaying and parsing numbers.
  /// 
  /// c0 - currency with 0 decimals
  /// c2 - currency with 2 decimals
  /// c3 - currency with 3 decimals
  /// p0 - percent with 0 decimals
  /// p1 - percent with 1 decimal
  /// p2 - percent with 2 decimals
  /// p3 - percent with 3 decimals
  /// n0 - number with 0 decimals
  /// n1 - number with 1 decimal
  /// n2 - number with 2 decimals
  /// n3 - number with 3 decimals
  /// n4 - number with 4 decimals
  /// 
  /// </summary>
  public class NumberFormatConstants
  {
    /// <summary>
    /// Standard .NET numeric format specifiers. The letter is the kind and the digit is the number
    /// of decimals.
    /// </summary>
    public const string CURRENCY = "c";
    public const string CURRENCY_0DEC = "c0";
    public const string CURRENCY_2DEC = "c2";
    public const string CURRENCY_3DEC = "c3";

    public const string PERCENT = "p";
    public const string PERCENT_0DEC = "p0";
    public const string PERCENT_1DEC = "p1";
    public const string PERCENT_2DEC = "p2";
    public const string PERCENT_3DEC = "p3";

    public const string NUMBER = "n";
    public const string NUMBER_0DEC = "n0";
    public const string NUMBER_1DEC = "n1";
    public const string NUMBER_2DEC = "n2";
    public const string NUMBER_3DEC = "n3";
    public const string NUMBER_4DEC = "n4";

    /// <summary>
    /// Five decimals. The summary list stops at n4.
    /// </summary>
    public const string NUMBER_5DEC = "n5";

    /// <summary>
    /// Custom format that pads to at least two integer digits with no decimals, so 5 becomes "05".
    /// </summary>
    public const string NUMBER_2DIG_0DEC = "00";// Special custom format
  }
}
