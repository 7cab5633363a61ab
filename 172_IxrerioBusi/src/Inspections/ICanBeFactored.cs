namespace Ixrerio.Busi.Inspections
{
	/// <summary>
	/// Describes an object that can tell whether it can be factored.
	/// </summary>
	public interface ICanBeFactored
	{
		/// <summary>
		/// Whether the object may be factored.
		/// </summary>
		bool CanBeFactored();
	}
}
