namespace Core.Data.Res
{
  /// <summary>
  /// The members of RS that Core.Data.ThirdPartyApps (JobViewCom) reads and that no copy of this class
  /// declares. Same form as the others: the key is the member's name.
  /// </summary>
  public static partial class RS
  {
    [Core.Sys.NotNull] public static string JOB_VIEW_ERROR_INVALID_DATA { get { return RC.GetStr("JOB_VIEW_ERROR_INVALID_DATA"); } }
    [Core.Sys.NotNull] public static string JOB_VIEW_TIMED_OUT { get { return RC.GetStr("JOB_VIEW_TIMED_OUT"); } }
  }
}
