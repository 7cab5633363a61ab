namespace Core.Db.Tables
{
	
	/// <summary>
	/// Names the process that holds table locks.
	/// </summary>
	public interface ILocksTableProcessID
	{
		/// <summary>
		/// Retrieves the current process
		/// </summary>
		string GetCurrentProcess();
	}
}
