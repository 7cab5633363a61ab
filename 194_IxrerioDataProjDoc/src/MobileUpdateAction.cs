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
		SyncProjectUpdatesNoClientChange = 4
        
    }
}
