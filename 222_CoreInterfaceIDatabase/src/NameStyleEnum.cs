namespace Core.Interface.IDatabase
{
	/// <summary>
	/// The form of a table or database name GetName returns.
	/// </summary>
	public enum NameStyleEnum
	{
		CodeConstant, // Code names
		Database, // Code names -wrapped in escape characters
		Display,  // Display name
		DataSet,  // Name in the dataset
		Comparison, // Used for comparing names
		Filename, // Table names suitable for use as file names
	}
}
