namespace Core.Data.Res
{
  /// <summary>
  /// The members of RS that Core.Data and Core.Interface.ITables read and that only the other copy of
  /// this class declares (237_CoreDataRes/src/RS.cs, kept out of the build). Same keys and forms as there.
  /// </summary>
  public static partial class RS
  {
    [Core.Sys.NotNull] public static string DATA_MODIFIED_OUTSIDE_APPLICATION { get { return RC.GetStr("DATA_MODIFIED_OUTSIDE_APPLICATION"); } }
    [Core.Sys.NotNull] public static string PRIV_MODIFY_SHARED_DATA { get { return RC.GetStr("PRIV_MODIFY_SHARED_DATA"); } }
    [Core.Sys.NotNull] public static string SHARED { get { return RC.GetStr("SHARED"); } }
    [Core.Sys.NotNull] public static string TMPLT_TYPE_FORMS { get { return RC.GetStr("TMPLT_TYPE_FORMS"); } }
    [Core.Sys.NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD_NON_XCO { get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_NON_XCO"); } }
    [Core.Sys.NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD_ONLY_XCO { get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_ONLY_XCO"); } }
    [Core.Sys.NotNull] public static string TMPLT_TYPE_WM { get { return RC.GetStr("TMPLT_TYPE_WM"); } }
    [Core.Sys.NotNull] public static string TMPLT_TYPE_WM_SD { get { return RC.GetStr("TMPLT_TYPE_WM_SD"); } }
    // Named by Core.Interface.ITables' Translator (the display text of the FLOOR COVERING category); no copy declares it.
    [Core.Sys.NotNull] public static string FLOOR_COVERING { get { return RC.GetStr("FLOOR_COVERING"); } }
    // Named by Core.MP's ClientPresenter (178; the update-available question), written there as VELMERO_ like the other
    // XACTNET_ strings it names; no copy declares them.
    [Core.Sys.NotNull] public static string XACTNET_SCHEDULE_NOW_QUESTION { get { return RC.GetStr("XACTNET_SCHEDULE_NOW_QUESTION"); } }
    [Core.Sys.NotNull] public static string XACTNET_SCHEDULE_NOW_OR_LATER_QUESTION { get { return RC.GetStr("XACTNET_SCHEDULE_NOW_OR_LATER_QUESTION"); } }
    // Named by Core.UI (109: ButtonList, the busy indicators, MaterialFolderBrowser, SmartFieldSearch); no copy declares them.
    [Core.Sys.NotNull] public static string EDIT { get { return RC.GetStr("EDIT"); } }
    [Core.Sys.NotNull] public static string INVALID_PATH { get { return RC.GetStr("INVALID_PATH"); } }
    [Core.Sys.NotNull] public static string LOADING { get { return RC.GetStr("LOADING"); } }
    [Core.Sys.NotNull] public static string RSP_MULTIPLE { get { return RC.GetStr("RSP_MULTIPLE"); } }
    // Named by the menu items' title status (175 MenuItemBase, set by 136's EstimateWriterMenuCreator); no copy declares it.
    [Core.Sys.NotNull] public static string SAVED { get { return RC.GetStr("SAVED"); } }
    // Named by Ixrerio.MP.Global (130: the e-mail subscription labels of the user info dialog); no copy declares them.
    [Core.Sys.NotNull] public static string EMAIL_SUBSCRIPTION { get { return RC.GetStr("EMAIL_SUBSCRIPTION"); } }
    [Core.Sys.NotNull] public static string NEW_RELEASE_COMMA_TIPS_AND_TRICKS_NOTIFICATIONS { get { return RC.GetStr("NEW_RELEASE_COMMA_TIPS_AND_TRICKS_NOTIFICATIONS"); } }
    [Core.Sys.NotNull] public static string DOWNTIME_AND_SYSTEM_ALERTS { get { return RC.GetStr("DOWNTIME_AND_SYSTEM_ALERTS"); } }
    // Named by Ixrerio.MP.EWD (142: the custom forms tabs' load and display failures); no copy declares them.
    [Core.Sys.NotNull] public static string COULD_NOT_LOAD_INFORMATION_FROM_DB([Core.Sys.NotNull] object arg0) { return RC.GetStr("COULD_NOT_LOAD_INFORMATION_FROM_DB", arg0); }
    [Core.Sys.NotNull] public static string COULD_NOT_DISPLAY_FORM([Core.Sys.NotNull] object arg0) { return RC.GetStr("COULD_NOT_DISPLAY_FORM", arg0); }
  }
}
