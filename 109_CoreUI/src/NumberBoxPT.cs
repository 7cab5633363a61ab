using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Core.UI
{
  // A WPF number box that, when a Format is set, checks its value against MinValue and MaxValue
  // itself and marks an out-of-range entry as invalid by giving it a red border.

  public class NumberBoxPT : NumberBoxWPF // the WPF version 
  {
    // ---------------------------------------------------------------------------
    // Override to show an out-of-range value by colouring the border red
    // and to restore the original border once the value is valid again.
    // ---------------------------------------------------------------------------

    System.Windows.Media.Brush _originalBorderBrush;
    System.Windows.Thickness _thickness;
    bool _origSaved;
    System.Windows.Thickness _margin;

    /// <summary>
    /// Acts only on a change of validity; calling it with the same state twice does nothing.
    /// </summary>
    private void ValidChanged(bool was, bool nowIs)
    {
      if ( !was && nowIs )
      {
        this.BorderBrush = _origSaved
          ? _originalBorderBrush
          : this.BorderBrush;
        this.BorderThickness = _origSaved
          ? _thickness
          : this.BorderThickness;
        this.Margin = _origSaved
          ? _margin
          : this.Margin;
      }
      else if ( was && !nowIs )
      {
        // The original look is captured only on the first switch to invalid and kept afterwards,
        // so the red border is never saved as the original.
        _originalBorderBrush = _origSaved
          ? _originalBorderBrush
          : this.BorderBrush;
        _thickness = _origSaved
          ? _thickness
          : this.BorderThickness;
        _margin = _origSaved
          ? _margin
          : this.Margin;
        _origSaved = true;
        this.BorderBrush = new SolidColorBrush(Colors.Red);
        this.BorderThickness = new System.Windows.Thickness(2.0);
        // Pulls each margin edge out by 2 to make room for the 2-pixel border, e.g. a left margin
        // of 5 becomes 3.
        this.Margin = new System.Windows.Thickness(
          this.Margin.Left - 2.0,
          this.Margin.Top - 2.0,
          this.Margin.Right - 2.0,
          this.Margin.Bottom - 2.0);
      }
    }

    /// <summary>
    /// Does its own range check only when a Format is set. It returns true either way, and the
    /// outcome is carried by IsValid.
    /// </summary>
    protected override bool InValidRange(ref double val, bool rateIsInDecimalForm, bool allowedToModifyVal = false)
    {
      if ( Core.Sys.NumberBoxFormat.NONE == this.Format )
      {
        return base.InValidRange(ref val, rateIsInDecimalForm, allowedToModifyVal); // use system validation in NumberBoxWPF
      }

      // next use my own range checking:
      if ( val > this.MaxValue || val < this.MinValue )
      {
        // Must run before IsValid is set, because it compares the old state with the new one.
        this.ValidChanged(this.IsValid, false);
        this.IsValid = false;
        if ( this.CausesValidation )
        {
          this.OnValidationError(val.ToString(), 0);
        }
        return true;
      }
      this.ValidChanged(this.IsValid, true);
      this.IsValid = true;

      if ( !this.IsValid && this.CausesValidation )
      {
        this.OnValidationError(val.ToString(), 0);
      }
      return true;
    }
  }
}
