/*
 * Pairs a policy type value with a display label, which is resolved once in the constructor
 * through the static mapper below; the mapper can also be called on its own.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
  public class PolicyTypeItem
  {
    #region Constructor

    public PolicyTypeItem(CovLossInfoDoc.PolicyTypeEnum policyType)
    {
      Value = policyType;
      // Both setters are private, so the label stays fixed even if the mapping's results vary
      // later.
      DisplayValue = PolicyTypeEnumToDisplayString(policyType);
    }

    #endregion

    #region Public Properties

    public CovLossInfoDoc.PolicyTypeEnum Value { get; private set; }

    public string DisplayValue { get; private set; }

    #endregion

    #region Public Methods

    public static string PolicyTypeEnumToDisplayString(CovLossInfoDoc.PolicyTypeEnum policyType)
    {
      switch (policyType)
      {
        case CovLossInfoDoc.PolicyTypeEnum.Homeowners:
          return RS.EDPL_HOMEOWNER;
        case CovLossInfoDoc.PolicyTypeEnum.Commercial:
          return RS.COMMERCIAL;
        case CovLossInfoDoc.PolicyTypeEnum.Dwelling:
          return RS.COV_DWELLING;
        case CovLossInfoDoc.PolicyTypeEnum.Automobile:
          return RS.CLMDOC_GEN_PROP;
      }

      // Unmatched values fall back to the enum name, or to digits for an undefined numeric value.
      return policyType.ToString();
    }
    
    #endregion
  }
}
