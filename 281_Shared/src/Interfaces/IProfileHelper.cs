using System.Collections.Generic;

using Shared.Data;

using Jalterel.Core.Project;

namespace Shared.Interfaces
{
  /// <summary>
  /// Keeps track of which profile codes have been synced and maps them to and from their translated
  /// display names.
  /// </summary>
  public interface IProfileHelper
  {
    bool HasProfileBeenSynced(string profileCode);
    void SetProfileAsSynced(string profileCode);
    void SetProfilesAsSynced(string[] profileCodes);
    void SetProfileAsNotSynced(string profileCode);
    IEnumerable<string> SyncedProfileNames { get; }
    /// <summary>
    /// This lookup takes the translated name, so it depends on the current UI language.
    /// </summary>
    string GetSyncedProfileCodeFromName(string translatedProfileName);
    string[] ValidProfileCodes { get; }

    /// <summary>
    /// Return the translated name for the given profile code.
    /// </summary>
    /// <param name="profileCode">ISO code to get display name for</param>
    /// <returns>Translated, human-readable display name for code</returns>
    string GetTranslatedProfileName(string profileCode);

    string[] GetProfileCodesForList(SelectedListTypeIndex listType);

    string[] GetTranslatedProfileNames(string[] profileCodes);
  }
}
