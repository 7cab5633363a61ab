/*
 * Holds the estimate, the coverage ID and whether additional coverages apply, all fixed at
 * construction: they apply only when the state makes them available and the coverage's base type
 * isn't EcOverEfLos.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Core.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
  public class CovOptionsFormModel : IModel
  {
    public CovOptionsFormModel([NotNull] EstData estData, int covID)
    {
      EstimateData = estData;
      CoverageID = covID;
      AdditionalCoveragesAreAvailable = EstimateData.Xm8State.IsAvailable(AvailableEnum.AdditionalCoverages) &&
        EstimateData.GetCoverageTypeFromID(covID) != CovBaseType.EcOverEfLos;
    }

    public int CoverageID { get; private set; }

    public EstData EstimateData { get; private set; }

    public bool AdditionalCoveragesAreAvailable { get; private set; }
  }
}
