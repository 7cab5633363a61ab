namespace Ixrerio.Models.Users {
  /// <summary>
  /// Defines a user's preferences within an IXRERIO instance.
  /// </summary>
  public class InstanceUserPreferences {
  }
}
