namespace Core.Sys {
  /// <summary>
  /// This clas is used as c list key. It will uppercase the given code/id.
  /// </summary>
  public class UpperStringList {
    public static string UpperString(string value) {
      return value == null ? null : value.ToUpper();
    }

  }
}
