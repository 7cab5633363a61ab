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
    }
}
