namespace Shared.Interfaces
{
	/// <summary>
	/// Tracks which carrier profiles have been synced and maps between profile codes and translated
	/// names.
	/// </summary>
	public interface IProfileHelper
	{
		bool HasProfileBeenSynced (string profileCode);
		void SetProfileAsSynced (string profileCode);
		/// <summary>
		/// Marks several profiles at once, so callers do not have to mark them one at a time.
		/// </summary>
		void SetProfilesAsSynced (string[] profileCodes);
		void SetProfileAsNotSynced (string profileCode);

		/// <summary>
		/// Returns the names of all profiles the user has synced.
		/// Important: these are purely carrier names, without any bases.  if
		/// the profile "Sample Carrier (27)" is synced, "Sample Carrier" will be returned.
		/// </summary>
		System.Collections.Generic.IEnumerable<string> SyncedProfileNames { get; }

		/// <summary>
		/// Returns the profile code for a profile name synced by the user.
		/// Important: Only returns profiles the user has synced.  If the user has not synced
		/// this profile the code returned will be null.
		/// </summary>
		/// <param name="translatedProfileName">The carrier name to search for</param>
		string GetSyncedProfileCodeFromName (string translatedProfileName);

		string[] ValidProfileCodes { get; }
		string GetTranslatedProfileName (string profileCode);
		string[] GetProfileCodesForList (Shared.Data.SelectedListTypeIndex listType);
		string[] GetTranslatedProfileNames (string[] profileCodes);
	}
}
