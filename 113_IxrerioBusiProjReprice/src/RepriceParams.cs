using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjReprice
{
  /// <summary>
  /// This class is used to store all reprice parameters set by the user, these params
  /// serve as input for RepriceEstimate class
  /// </summary>
  public class RepriceParams
  {
    private EDPL.EDPL _edPL;
    protected RepriceParams() { }

    public RepriceParams(EDPL.EDPL edPL)
    {
      // Xm8State always follows the EDPL it was taken from, here and in the EdPL setter.
      Xm8State = edPL.ED.Xm8State;
      _edPL = edPL;
      OrigPLCode = string.Empty;
      PLCode = edPL.PL != null ? edPL.PL.PLDoc.PLInfo.Name : string.Empty ; // will take whatever pricelist we currently have...
      // Repricing on a differing description is on by default, and it takes precedence over
      // pausing on a differing description.
      RepriceDescDiffers = true; // default value
    }

    public EDPL.EDPL EdPL
    {
      get { return _edPL; }
      set
      {
        _edPL = value;
        Xm8State = _edPL.ED.Xm8State;
      }
    }

    public IXm8State Xm8State { get; protected set; }

    /// <summary>
    /// This getter is the only member that does not directly affect any property. Instead
    /// it is meant primarily to notify all reprice option checkboxes to update after a new currentPLCode
    /// has been set.
    /// </summary>
    public bool UseCurrentPlCode { get { return PLCode == OrigPLCode || PLCode == null; } }

    public bool RepricePriceDiffers { get; set; }

    public bool PausePriceDiffers { get; set; }

    public bool RepriceDescDiffers { get; set; }

    public bool PauseDescDiffers { get; set; }

    public bool SkipDescDiffers { get; set; }

    public bool PauseNotExist { get; set; }

    public bool SkipNotExist { get; set; }


    public int PercentDiff { get; set; }  // For Price Differs when price diff over a certain %

    public string PLCode { get; set; }

    /// <summary>
    /// This property indicates the pricelist set by the reprice function
    /// </summary>
    public PriceList NewPl { get; set; }

    /// <summary>
    /// this property indicates the current pricelist this estimate is based on
    /// </summary>
    public string OrigPLCode { get; set; }

    public string Jurisdiction { get; set; }

    public bool RepriceGQ { get; set; }

    public bool RepriceMIL { get; set; }

    public bool RepricePL { get; set; }

    public bool FromMIL { get; set; }

    public double EstTotalBefore { get; set; }

    public double EstChange { get; set; }

    /// <summary>
    /// A null or empty list means no category filter, so every category is included.
    /// </summary>
    public List<string> Categories { get; set; } // Array - All True: empty or null; Some categories true: actual array; Else: array filled with ""
    
    public string NewCurSym { get; set; }
  }
}
