/*
 * Price rows for the print page. PriceInfo keeps a current and an original amount, exposes both
 * plus their difference as currency strings, and raises PropertyChanged whenever an amount or the
 * label changes. PriceInfoLine is an empty second row type sharing the marker interface.
 */
using System.ComponentModel;
using System.Globalization;
using Core.Sys;

namespace Ixrerio.MP.WorkOrder.Model
{
  /// <summary>
  /// Empty marker interface, so PriceInfo and PriceInfoLine can be handled as one row type.
  /// </summary>
  public interface IPriceInfoRow
  {}

  // Example place holder
public class PriceInfoLine : IPriceInfoRow
{
  public PriceInfoLine ()
  {

  }
}


// Holds information for current & original prices on both
// Subtotal and MM/Addons prices
public class PriceInfo : IPriceInfoRow, INotifyPropertyChanged
{
  private double _currentValue;
  private readonly NumberFormatInfo _numberFormatInfo;
  private double _originalValue;
  private string _variableName;

  public PriceInfo ()
  {
    // The culture's format is cloned so that setting CurrencyNegativePattern to 1 (sign before
    // symbol, as -$n) changes only this instance, not the current culture.
    _numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
    if (_numberFormatInfo != null)
      _numberFormatInfo.CurrencyNegativePattern = 1;
  }


#region Properties

  [NotNull]
  public string Change
  {
    get { return string.Format (_numberFormatInfo, "{0:C2}", ChangeValue); }
  }

  public double ChangeValue
  {
    // Worked example: current 120 and original 100 give 20, shown by Change as $20.00 in a US
    // culture.
    get { return _currentValue - _originalValue; }
  }

  [NotNull]
  public string Current
  {
    get { return string.Format (_numberFormatInfo, "{0:C2}", CurrentValue); }
  }

  public double CurrentValue
  {
    get { return _currentValue; }
    set
    {
      _currentValue = value;
      // Notifications name the formatted properties, and Change is raised too because it is
      // derived from both amounts.
      OnChange ("Current");
      OnChange ("Change");
    }
  }

  [NotNull]
  public string Original
  {
    get { return string.Format (_numberFormatInfo, "{0:C2}", OriginalValue); }
  }

  public double OriginalValue
  {
    get { return _originalValue; }
    set
    {
      _originalValue = value;
      OnChange ("Original");
      OnChange ("Change");
    }
  }

  [NotNull]
  public string VariableName
  {
    get { return _variableName; }
    set
    {
      _variableName = value;
      OnChange ("VariableName");
    }
  }

#endregion

  public event PropertyChangedEventHandler PropertyChanged;


  private void OnChange ([NotNull] string name)
  {
    PropertyChangedEventHandler handler = PropertyChanged;
    if (handler != null)
      handler (this, new PropertyChangedEventArgs (name));
  }
}

}
