using System;

namespace Jalterel.Core.Pricelist
{
  /// <summary>
  /// Raised during price list import when a code collides. It carries the codes needed to resolve
  /// the clash, and no message is passed to the base.
  /// </summary>
  public class DuplicateException : Exception
  {
    #region Constructors

    /// <summary>
    /// The division defaults to an empty string.
    /// </summary>
    public DuplicateException(string oldCode, string newCode, string alternativeCode, DuplicateType type)
        : this(oldCode, newCode, alternativeCode, type, "")
    {
    }

    public DuplicateException(string oldCode, string newCode, string alternativeCode, DuplicateType type, string div)
    {
      _oldCode = oldCode;
      _newCode = newCode;
      _alternativeCode = alternativeCode;
      _type = type;
      _div = div;
    }

    #endregion

    #region Properties

    /// <summary> The old code to be replaced in the import. </summary>
    public string OldCode
    {
      get { return _oldCode; }
      set { _oldCode = value; }
    }
    private string _oldCode = null;

    /// <summary> The new code to take the place of the old code. </summary>
    public string NewCode
    {
      get { return _newCode; }
      set { _newCode = value; }
    }
    private string _newCode = null;

    /// <summary> The division of an item. </summary>
    public string Div
    {
      get { return _div; }
      set { _div = value; }
    }
    private string _div = null;

    /// <summary> The alternative code to use in case of mismatched divisions. </summary>
    public string AlternativeCode
    {
      get { return _alternativeCode; }
      set { _alternativeCode = value; }
    }
    private string _alternativeCode = null;

    /// <summary> The type of duplicate encountered. </summary>
    public DuplicateType Type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Header is the fallback type; every constructor overwrites it.
    /// </summary>
    private DuplicateType _type = DuplicateType.Header;

    public enum DuplicateType
    {
      Header,
      Item,
      Category,
      Component,
      SupportingEvent,
      BurdenTax,
      Jurisdiction,
      SalesTax,
      SalesTaxItemList,
      TaxableDefaults,
      Exception,
      ExceptionItem,
      LaborMinGroup
    }

    #endregion
  }
}
