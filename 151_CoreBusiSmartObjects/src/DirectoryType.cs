namespace Core.Busi.SmartObjects
{
	/// <summary>
	/// The directory type.
	/// </summary>
	public enum DirectoryType
	{
		/// <summary>
		/// The inbox.
		/// </summary>
		Inbox = 0x0, 
		/// <summary>
		/// The outbox.
		/// </summary>
		Outbox,
		/// <summary>
		/// The auto.
		/// </summary>
		Auto, 
		/// <summary>
		/// The feedback.
		/// </summary>
		Feedback, 
		/// <summary>
		/// The collect.
		/// </summary>
		Collect, 
		/// <summary>
		/// The pending.
		/// </summary>
		Pending, 
		/// <summary>
		/// The admin.
		/// </summary>
		Admin, 
		/// <summary>
		/// The quick req.
		/// </summary>
		QuickReq, 
		/// <summary>
		/// The altabex.
		/// </summary>
		AltaBex
	}
}
