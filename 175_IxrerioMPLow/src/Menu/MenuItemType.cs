/*
 * Numbers each kind of menu item; MenuItemBase keeps the value in its MenuItemType property.
 */
namespace Ixrerio.MP.Low.Menu
{
  public enum MenuItemType
  {
    /// <summary>
    /// Zero is the enum default, so an unset value reads as Unknown, which is also MenuItemData's
    /// default type.
    /// </summary>
    Unknown = 0,
    Information = 101,
    Splitter = 102,
    EstimateWriter = 103,
    Exit = 104,

    /// <summary>
    /// Each area has its own numeric block, started by a TypeGroup member at a round number, and
    /// its items take the following values. For example, ClaimInfo 1001 sits under
    /// TypeGroupClaimInfo 1000.
    /// </summary>
    TypeGroupClaimInfo = 1000,
    ClaimInfo = 1001,
    ActivityReport = 1002,
    AssignmentReferral = 1003,
    CovLoss = 1004,
    ValbenixProperty = 1005,
    InsuredInfo = 1006,
    IsoClaimSearch = 1007,
    LossRecap = 1008,
    Parameters = 1009,
    PrevLoss = 1010,

    TypeGroupDocuments = 2000,
    Documents = 2001,
    Forms = 2002,
    ReportManagement = 2003,
    Reports = 2004,

    /// <summary>
    /// The estimate area splits into hundreds blocks below 3000: sketch at 3100, estimate items at
    /// 3200 and contents at 3300, each with its own TypeGroup member.
    /// </summary>
    TypeGroupEstimate = 3000,
    Estimate = 3001,

    TypeGroupSketch = 3100,
    Sketch = 3101,
    AerialSketch = 3102,
    ValbenixItems = 3103,
    SketchAnnotation = 3104,
    SketchDebug = 3105,
    SketchImage = 3106,
    SketchOptions = 3107,
    SketchTools = 3108,

    TypeGroupEstimateItems = 3200,
    EstimateItems = 3201,
    EstItemsSub = 3202,
    BaseServiceCharge = 3203,
    ComponentsSub = 3204,
    LaborMinimums = 3205,
    LaborSummary = 3206,
    PriceAdjustments = 3207,
    SupportingEvents = 3208,

    TypeGroupXactContents = 3300,
    XactContents = 3301,
    CatSelReview = 3302,
    Interview = 3303,
    Inventory = 3304,
    Pricing = 3305,

    TypeGroupPhotos = 4000,
    Photos = 4001,

    TypeGroupRequired = 5000,
    Required = 5001,

    TypeGroupTools = 6000,
    Tools = 6001,
    ContentsCollab = 6002,
    CopyFromProject = 6003,
    GrandTotalAdjustment = 6004,
    LanneraSubmit = 6005,
    PaymentTracker = 6007,
    ReferralAssignment = 6008,
    UnderwritingChecklist = 6009,
    VendorExchange = 6010,
    VideoCollab = 6011,
    WorkOrder = 6012,
    // Named by 136 (Ixrerio.UI.EW: the estimate writer's side menu), which no version of the enum held; added at the end, no number moved.
    EstimateSideMenu = 6013
  }
}
