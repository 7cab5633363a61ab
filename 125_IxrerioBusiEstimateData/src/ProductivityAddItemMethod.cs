/*
 * Declares ProductivityAddItemMethod, with three values: Collaboration, Excel and Other.
 */
using Core.Data;
using Core.Sys;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Sketch.Interface;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
  public enum ProductivityAddItemMethod { Collaboration, Excel, Other }
}
