/*
 * Edits a price range as two text fields, parsing each into a nullable decimal and exposing
 * validation through IDataErrorInfo for data binding. A null price marks text that could not be
 * parsed, and zero marks an empty field or no upper bound. Setting either text raises change
 * notifications for both fields, so the binding re-checks both validations, because the high price
 * is checked against the low price.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using GalaSoft.MvvmLight;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
  public sealed class PriceRangeViewModel : ViewModelBase, IDataErrorInfo, IEquatable< PriceRangeViewModel>
  {
    const string PROP_LOW_PRICE = "LowPriceText";
    const string PROP_HIGH_PRICE = "HighPriceText";
    decimal? _lowPrice;
    decimal? _highPrice;
    string _lowPriceText;
    string _highPriceText;

    public PriceRangeViewModel() : this(0, 0)
    { }
    /// <summary>
    /// Null inputs become 0, and a zero price starts with empty text rather than "0".
    /// </summary>
    public PriceRangeViewModel(decimal? low, decimal? high)
    {
      _lowPrice = low ?? 0;
      _lowPriceText = _lowPrice == 0 ? "" : _lowPrice.ToString();

      _highPrice = high ?? 0;
      _highPriceText = _highPrice == 0 ? "" : _highPrice.ToString();

      RaisePropertyChanged(PROP_LOW_PRICE);
      RaisePropertyChanged(PROP_HIGH_PRICE);
    }

    public string LowPriceText
    {
      get { return _lowPriceText; }
      set
      {
        _lowPriceText = value;
        _lowPrice = ParseInput(value);
        RaisePropertyChanged(PROP_LOW_PRICE);

        RaisePropertyChanged(PROP_HIGH_PRICE);
      }
    }

    public string HighPriceText
    {
      get { return _highPriceText; }
      set
      {
        _highPriceText = value;
        _highPrice = ParseInput(value);
        RaisePropertyChanged(PROP_LOW_PRICE);
        RaisePropertyChanged(PROP_HIGH_PRICE);
      }
    }

    public decimal? LowPrice
    {
      get { return _lowPrice; }
    }

    public decimal? HighPrice
    {
      get { return _highPrice; }
    }

    public string RangeAsString
    {
      get
      {
        // A positive low price with no upper bound shows as an open range, so low 10 and high 0
        // give "$10.00+" under a US culture. Every other case shows both ends.
        if (LowPrice > 0 && LowPrice != null && (HighPrice == null || HighPrice == 0))
          return string.Format("{0:c}+", LowPrice);

        return string.Format("{0:c} - {1:c}", LowPrice, HighPrice);
      }
    }
    public bool IsValid
    {
      get { return LowPriceIsValid() && HighPriceIsValid(); }
    }
    private bool HighPriceIsValid()
    {
      string error;
      return HighPriceIsValid(out error);
    }
    private bool LowPriceIsValid()
    {
      string error;
      return LowPriceIsValid(out error);
    }
    /// <summary>
    /// The checks run in order, and a later match overwrites the earlier message. High -5 with low
    /// 10 reports the negative-price message, not the less-than-low one. High 0 passes as no upper
    /// bound.
    /// </summary>
    private bool HighPriceIsValid(out string error)
    {
      error = null;
      if (HighPrice == null)
        error = "The high price must be a number.";
      if (HighPrice < LowPrice && LowPrice != null && HighPrice != 0 && HighPrice != null)
        error = "The high price cannot be less than the low price.";
      if (HighPrice < 0 && HighPrice != null)
        error = "The high price cannot be less than 0.";
      return error == null;
    }
    private bool LowPriceIsValid(out string error)
    {
      error = null;
      if (LowPrice == null)
        error = "The low price must be a number.";
      if (LowPrice < 0 && LowPrice != null)
        error = "The low price cannot be less than 0.";
      return error == null;
    }

    public string this[string name]
    {
      get
      {
        string error = null;
        if (name == PROP_LOW_PRICE)
        {
          LowPriceIsValid(out error);
        }
        if (name == PROP_HIGH_PRICE)
        {
          HighPriceIsValid(out error);
        }

        // Error holds the message of whichever property was queried last, not a combined result.
        Error = error;
        return error;
      }
    }

    public string Error
    {
      get;
      private set;
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as PriceRangeViewModel);
    }
    public bool Equals([CanBeNull] PriceRangeViewModel other)
    {
      if ((object) other == null) return false;

      // This compares the parsed values, so the texts "5" and "5.00" count as equal.
      return HighPrice == other.HighPrice && LowPrice == other.LowPrice;

    }
    public override int GetHashCode()
    {
      return LowPrice.GetHashCode() ^ HighPrice.GetHashCode();
    }


    private decimal? ParseInput(string text)
    {
      // An empty field or a lone decimal point counts as 0. Text that fails to parse returns null,
      // which validation reports as not a number, and values above int.MaxValue are clamped to it.
      if (string.IsNullOrEmpty(text) || text == ".") return 0;

      decimal val;
      if (decimal.TryParse(text, out val))
      {
        if (val > int.MaxValue)
         val = int.MaxValue;
        return val;
      }
      
      return null;
    }
  }
}
