namespace Ixrerio.Interface.ITables
{
  /// <summary>Indicated user Contact names can be sorted by when retrieived from the database.</summary>
  public enum ContactOrderByEnum
  {
    /// <summary>The user has chosen to sort Contacts by the Name.</summary>
    Name,
    /// <summary>The user has chosen to sort Contacts by the Contact Code.</summary>
    Code,
    /// <summary>The user has chosen to sort Contacts by Network Address.</summary>
    XactNetAddress,
    /// <summary>The user has chosen to sort Contacts by Phone</summary>
    Phone,
    /// <summary>The user has chosen to sort Contacts by Company Code</summary>
    Company,
    /// <summary>The user has chosen to sort Contacts by Position</summary>
    Position,
    // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
    NameOrLocation,
    TypeAndFileName,
  }

  /// <summary>Indicated the type of the contact. NOTE: Entries should only be added to the end of the enum and types should never change.</summary>
  public enum ContactTypeEnum
  {
    /// <summary>
    /// These values are stored by their ordinal, so the order must stay fixed. New types go only at
    /// the end, after SalesRep.
    /// </summary>
    Unknown,
    ClaimRep,
    Contact,
    Estimator,
    SalesRep,
    // Named by 115, which no version of the enum held; added at the end, no number moved.
    AuthorityHavingJurisdiction,
    CommercialOnly,
    // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
    Adjuster = 7,
    ClaimRepManager = 8,
    ContactInfo = 9,
    Home = 10,
    Ra = 11,
    Xfr = 12,
    Referral = 13,
    // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
    All = 14,
    CLAIMS = 15,
    COMPANY = 16,
    Claim = 17,
    Client = 18,
    Estimate = 19,
    Other = 20,
    REAL = 21,
    REFERENCE = 22,
    St0 = 23,
    // Named by 002 (Ixrerio.UI.Global's tag filter editor), which no version of the enum held; added at the end, no number moved.
    Administrative = 24,
    // Named by 041, which no version of the enum held; added at the end, no number moved.
    EMPLOYEE = 25,
    // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
    Agency = 26,
    Claimant = 27,
    Contractor = 28,
    Primary = 29,
    TradeContractor = 30,
    // Named by 074 (XV.UI: the valuation writer's owner, property, parameter and writer pages), which no version of the enum held; added at the end, no number moved.
    ADMIN_ASSIGNER_DESC = 31,
  }
}
