/*
 * Holds the state behind a unit-price dialog. The constructor keeps the EDPL reference and the
 * result of source.Clone(), then builds a UnitPriceControlModel over source itself. CreditChanged
 * and TrItemSource both read from that control model. DialogAccepted is only stored here and is
 * set by the caller.
 */
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.EWD.Model
{
  public class UnitPriceModel : IModel
  {
    #region private data fields

    EDPL _edPL;

    #endregion

    #region construction

    public UnitPriceModel([NotNull]EDPL edpl, [NotNull]TransferItemDoc source
                          , bool viewOnly, EditMode mode)
    {
      _edPL = edpl;
      // The clone is taken before the control model is created, and the control model gets source
      // rather than the clone.
      TrItemClone = source.Clone();
      this.UnitPriceControlModel = new UnitPriceControlModel(edpl, source, viewOnly, false, mode);
    }

    #endregion

    #region internal properties

    internal Ixrerio.Interface.ITables.Translator Translator
    {
      get { return _edPL.Translator; }
    }

    #endregion

    #region public properties

    public TransferItemDoc TrItemClone { get; private set; }

    public bool DialogAccepted { get; set; }

    // to get pass / fail for credit changes
    internal UnitPriceControlModel UnitPriceControlModel { get; set; }

    public bool CreditChanged
    {
      get { return UnitPriceControlModel.CreditChanged; }
    }

    #endregion
    public TransferItemDoc TrItemSource
    {
      get
      {
        return UnitPriceControlModel.TrItemSource;
      }
    }
  }
}
