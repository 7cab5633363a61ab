/*
 * Gives claim-manager code the estimate data, a change flag and a read-only check.
 */
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
  public interface IClaimManagerEWD
  {
    [NotNull]
    EstData ED { get; }

    bool ClaimHasBeenModified { set; }

    void SetChanged(bool changed);

    bool IsReadOnly();
  }
}
