namespace Ixrerio.Busi.Search.NexTag
{
	/// <summary>
	/// An error of a drill-down search, handed to the drill-down's error callback (NexTagDrillDownError is
	/// one); callers test for the concrete type to read its code and message.
	/// </summary>
	public interface IDrillDownError
	{
	}
}
