namespace Core.Sys
{
	/// <summary>
	/// Describes the storage style of a database
	/// </summary>
	public enum ServerStyle
	{
		/// <summary>
		/// The data is stored in a file(s)
		/// </summary>
		Container = 0,

		/// <summary>
		/// The data is stored in individual files
		/// </summary>
		Files,

		/// <summary>
		/// The data is managed by a server
		/// </summary>
		DBMS
	}
}
