namespace Xceed.FileSystem
{
	#region public enum ItemExceptionAction
	/// <summary>
	/// An enumeration that specifies an action to take during an
	/// <see cref="Xceed.FileSystem.ItemExceptionEventHandler"/> event.
	/// </summary>
	public enum ItemExceptionAction
	{
		/// <summary>
		/// Indicates that the attempted action should be aborted.
		/// </summary>
		Abort = 0,

		/// <summary>
		/// Indicates that the attempted action should be retried again.
		/// </summary>
		Retry = 1,

		/// <summary>
		/// Indicates that the attempted action should be ignored and
		/// execution should continue.
		/// </summary>
		Ignore = 2
	}
	#endregion
}
