namespace Ixrerio.Busi.Inspections
{
	/// <summary>
	/// Describes a scope item or estimate item that has a category string, like 
	/// 'RESTORATION' or 'EXTERIOR'.
	/// </summary>
	public interface ICategory
	{
		/// <summary>
		/// Category string such as RESTORATION or EXTERIOR.
		/// </summary>
		string Cat { get; }
	}
}
