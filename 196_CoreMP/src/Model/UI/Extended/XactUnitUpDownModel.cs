using System;
using System.Linq;

namespace Core.MP.Model.UI.Extended {
  using Core.Sys;

  /// <summary>
  /// The spinner for lengths with units. It converts to metres, rounds inches to sixteenths, and
  /// steps by Increment.
  /// </summary>
  public class XactUnitUpDownModel : XactNumberUpDownBaseModel {
    #region Properties

    [NotNull]
    internal UnitConvert Converter { get; private set; }

    /// <summary>
    /// Smaller unit is the "unit" of a DimDataUnit. 
    /// For example, in Metric a Miller is considered smaller than a Meter
    /// In Imperial, an eighth of an inch is considered smaller than a foot.
    /// Some controls may want to set whether they default to the Metric/Imperial units or the smaller
    /// units. Some native systems favor larger or smaller units.
    /// 
    /// When typing in an UpDown control the proper convert scale is determined by looking at which unit type iss found:
    ///     * Smaller unit (m for Meter, for example) 
    ///     * Comparison Unit (' for feet, for example)
    ///     * ConvertTo Unit ("Metric" for Meter, ' for Feet The Unit that the control edits in*
    ///   (These are the three units that DimData is aware of).
    ///   
    /// Based on which units are found, the scale + (value) is determined and applied to the value
    /// The Convert process will convert the value from the smaller/comparison unit into what is set
    /// by the DefaultToSmallerUnit property.
    /// </summary>
    internal bool DefaultToSmallerUnit { get; set; }

    // The increment value that determines how much the UpDown control changes by if no increment in the Input or any Unit found.
    //  Typically it's done in millimeters.
    //  If you are increasing the metric scale by mm's (not meters) it would look like this:
    //    XactUnitUpDown.Increment = 1.0
    //  To increase the scale incremented by meter (or a 1000 millimeters) it would look like this
    //    XactUnitUpDown.Increment = 1000.00

    //
    // Dim Unit Vars
    #region DimSymbolConverter Vars

    #endregion DimSymbolConverter Vars

    #region External Properties
    #endregion
    #endregion Properties

    #region Producible Properties
    // This is the regex that determines allowable characters based on unit type
    //      i.e. 0-9, ., m,  c are allowable characters for Metric control.
    //      the remainder must be created when XactUpDownModel.UpdateMasking() is called while
    //      XactUnitUpDownModel.Mask is one of the three MaskTypes.
    //
    // The DynamicMaskRegex for the XactUnitUpDownModel is for metric and imperial units.
    [NotNull]
    protected internal override string DynamicMaskRegex {
      get {
        // The allowed characters are digits, '.', ',', 'c', 'm', '"', an apostrophe, space, '/',
        // parentheses and '-'. This set covers forms such as 1.5m, 12cm, 5' 3" and 3/8.
        return "[0-9\\.\\,cm\"' /()\\-]";
      }
    }

    #endregion

    #region .ctor

    public XactUnitUpDownModel() {
      Converter = new UnitConvert();
      // These settings decide how typed values are converted and rounded, so a change here changes
      // what stored values mean.
      Converter.ConvertUnits = SketchDimensionUnit.Meter;

      Converter.Rounding = UnitConvert.InchRoundingEnum.Sixteenth;
      Converter.MetricRounding = UnitConvert.MetricRoundingEnum.Thousandths;

      // The step is 127 in the control's base unit. If that unit is millimetres, as the note above
      // says is typical, one step is 127 mm, which is exactly 5 inches.
      Increment = 127;
    }

    #endregion .ctor

    #region Events
    #endregion Events

  }
}
