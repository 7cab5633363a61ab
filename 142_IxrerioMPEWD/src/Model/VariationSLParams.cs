/*
 * Inputs and outputs for VariationSLModel: search keys and estimate context go in, and OK writes
 * the chosen item into TrItem and sets FromPL.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.EWD.Model
{
  public class VariationSLParams
  {
    public EDPL EdPL;
    public string Cat;
    public string Sel;
    public string Act;
    public string PlName;
    public decimal MilItemID;
    public TransferItemDoc TrItem;
    public int GrpID;
    public bool FromComponent;
    public string CmpCode;
    public string Div;
    public bool FromPL;
  }
}
