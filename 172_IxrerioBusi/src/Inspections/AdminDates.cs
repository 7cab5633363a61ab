/*
 * Two inspection checks on an AdmDoc. Each reports a failure only when collaboration was performed
 * but a required value is still zero.
 */
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Inspections
{
  public static class AdminDates
  {
    #region Methods (2)

    // Public Methods (2)

    public static bool CollaboratedEstimatesNotOK(AdmDoc admDoc)
    {
      // The rule always passes when no collaboration was performed. With collaboration and
      // CollaboratedEstimates of 0, it fails, so the method returns true.
      var collabEstRulePassing = (admDoc.CollaborationPerformed && admDoc.CollaboratedEstimates != 0u)
        || !admDoc.CollaborationPerformed;
      return !collabEstRulePassing;
    }

    public static bool EstimationChannelNotOK(AdmDoc admDoc)
    {
      var estimationChannelPassing = (admDoc.CollaborationPerformed && admDoc.EstimationChannel != 0u)
        || !admDoc.CollaborationPerformed;
      return !estimationChannelPassing;
    }

    #endregion Methods
  }
}
