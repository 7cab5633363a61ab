namespace Core.Interface.IDatabase
{
	/// <summary>
	/// Whether an update covers profile tables: include them, leave them out, or update only them.
	/// </summary>
	public enum UpdateProfileTables
	{
		Yes,
		No,
		Only,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		Global = 3,
		Normal = 4,
		Profile = 5
    }
}
