/*
 * Holds five running double amounts as public mutable fields that start at zero and have no
 * behavior of their own.
 */
using Sketch;
using Sketch.Interface;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
  public class SFTradeSummaryInstance
  {
    public double rcv = 0;
    public double acv = 0;
    public double nonRecDepr = 0;
    public double maxAddlAmt = 0;
    public double addons = 0;
  }
}
