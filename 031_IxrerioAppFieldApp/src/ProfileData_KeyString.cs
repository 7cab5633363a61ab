// Written from its caller (MigrateEngine's price-list migration, which stamps a price list that has no
// profile state with the settings profile's key when the profile-code feature is off): no part holds it.
// The key is the system profile's code ("00", the code SharedProfilesRecord.IsSystemProfile tests), a guess.
namespace Ixrerio.App.FieldApp
{
  internal static class ProfileData_KeyString
  {
    internal const string SettingsProfile = "00";
  }
}
