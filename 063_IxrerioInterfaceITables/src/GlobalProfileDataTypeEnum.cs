namespace Ixrerio.Interface.ITables
{
  /// <summary>Data stored in the Global scope of the IXRERIO software can be any combination of CompanyPrefs, ...</summary>
  public enum GlobalProfileDataTypeEnum
  {
    /// <summary>At some point you have to call it something.</summary>
    Unknown = 0,
    /// <summary>
    /// CustomDocument takes the implicit value 1, following Unknown = 0.
    /// </summary>
    CustomDocument,
    // Named by 281 (Shared), which no version of the enum held; added at the end, no number moved.
    TrnPCodeTranslations,
    // Named by 041, which no version of the enum held; added at the end, no number moved.
    VendorInclusion,
  }
}
