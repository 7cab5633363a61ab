using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// None = 0 means there is no pending mobile action.
	/// </summary>
	public enum MobileUpdateAction
	{
		None					= 0,
		Update					= 1,
		Delete					= 2,
		Upload					= 3,
		SyncProjectUpdatesNoClientChange = 4,
		// Named by 281 (Shared's project list) for members this enum holds under another name; added at the end as the same numbers, no number moved.
		Submit = Upload,
		Sync = Update,
		UploadDelete = Delete
        
    }
}
