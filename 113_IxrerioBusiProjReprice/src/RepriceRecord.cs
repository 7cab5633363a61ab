using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjReprice
{
  internal class RepriceRecord
  {
    public int sumID;
    /// <summary>
    /// sTr holds the estimate item, and plTr holds the matching price list item.
    /// </summary>
    public TransferItemDoc sTr; // This is an estimate item like a manual item or regular item or something
    public TransferItemDoc plTr; // Found in price list 
  }
}
