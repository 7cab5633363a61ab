namespace Core.Data.Res
{
  /// <summary>
  /// The members of RS that Core.Data's LogClass reads and that no copy of this class declares.
  /// Keyed by their own names, as the other accessors are; the strings table holds no text for them.
  /// </summary>
  public static partial class RS
  {
    [Core.Sys.NotNull] public static string COULD_NOT_OPEN_LOG_FILE_IN_DIRECTORY_REASON([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) { return RC.GetStr("COULD_NOT_OPEN_LOG_FILE_IN_DIRECTORY_REASON", new object[] { arg0, arg1, arg2 }); }
    [Core.Sys.NotNull] public static string UNKNOWN_LOGOPTION_MODEENUM_VALUE { get { return RC.GetStr("UNKNOWN_LOGOPTION_MODEENUM_VALUE"); } }
    [Core.Sys.NotNull] public static string UNKNOWN_LOGOPTION_OUTPUTENUM_VALUE { get { return RC.GetStr("UNKNOWN_LOGOPTION_OUTPUTENUM_VALUE"); } }
  }
}
