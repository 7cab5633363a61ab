namespace Core.MP.Model.UI.Extended {
  /// <summary>
  /// Numeric spinner limits. Derived classes provide the set of characters that input may contain.
  /// </summary>
  public abstract class XactNumberUpDownBaseModel : XactUpDownBaseModel {
    #region Properties

    internal double Increment { get; set; }
    internal double Maximum { get; set; }
    internal int MaxLength { get; set; }
    internal double Minimum { get; set; }

    #endregion

    #region Producible Properties
    // Returns the dynamic Mask Regex for the MaskType of the object controller instantiating the model.
    // i.e. The UnitUpDown produces model with a unit-styled regex,
    //      while the picture produces the model with picture-styled regex.
    protected internal abstract string DynamicMaskRegex { get; }

    #endregion

    #region .ctor

    protected XactNumberUpDownBaseModel() {
      // The default range is ±999999999.99. Its longest form, "-999,999,999.99" with group
      // separators, is 15 characters, within the MaxLength of 17.
      Maximum = 999999999.99;
      Minimum = -999999999.99;
      MaxLength = 17;
    }

    #endregion .ctor

    #region Events
    #endregion Events
  }
}
