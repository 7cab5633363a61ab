namespace Ixrerio.MP.Low.Menu
{
  /// <summary>
  /// Says how a menu item gets its content when it is navigated to.
  /// </summary>
  public enum MenuItemInitType
  {
    /// <summary>
    /// GetDataContext(), invokes Refresh() but assumes an existing context.
    /// </summary>
    DataContext,

    /// <summary>
    /// Constructs a new Data Context
    /// </summary>
    Initialize,

    /// <summary>
    /// Construct a new View to Go To
    /// </summary>
    View,
    /// <summary>
    /// Members without a comment have no stated meaning here. Their order sets their int values, so
    /// new members go at the end.
    /// </summary>
    NavDataContext,
    NavInitialize,
    NavView,
    None,
    // Named by 157 (Ixrerio.UI.Low's NavigationControl) for members this enum holds under other names; added at the
    // end as the same numbers, no number moved.
    NoInit = DataContext,
    NewInit = Initialize,
    NewInitWithKeys = View,
    NavHeaderNoInit = NavDataContext,
    NavHeaderNewInit = NavInitialize,
    NavHeaderNewInitWithKeys = NavView,
    // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end after None (6), no number moved.
    ChHor = 7,
    ChHorMar = 8,
    InitAllways = 9,
    InitIfConstraintAreMet = 10,
    InitOnce = 11,
    Load = 12,
    OnActivated = 13,
    OnSelect = 14,
    // Named by 136 (Ixrerio.UI.EW: the estimate writer's side menu), which no version of the enum held; added at the end, no number moved.
    EstimateWriter = 15,
    // Named by 144 (DataMigrationTool's menu items, which OR the two together), which no version of the enum held;
    // added at the end, no number moved (own bits, so the pair stays apart from the members above).
    VerifyResources = 16,
    FontAwesome = 32
  }
}
