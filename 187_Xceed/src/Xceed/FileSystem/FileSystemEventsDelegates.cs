namespace Xceed.FileSystem
{
	#region public delegate void ScanningFolderEventHandler
	/// <summary>
	/// A delegate type for hooking up <see cref="Xceed.FileSystem.FileSystemEvents.ScanningFolder"/> notifications.
	/// </summary>
	public delegate void ScanningFolderEventHandler( object sender, ScanningFolderEventArgs e );
	#endregion

	#region public delegate void ItemProgressionEventHandler
	/// <summary>
	/// Signature for handlers of item progression notifications. The e argument carries an
	/// ItemProgressionEventArgs.
	/// </summary>
	public delegate void ItemProgressionEventHandler( object sender, ItemProgressionEventArgs e );
	#endregion

	#region public delegate void ItemExceptionEventHandler
	/// <summary>
	/// A delegate type for hooking up <see cref="Xceed.FileSystem.FileSystemEvents.ItemException"/> notifications.
	/// </summary>
	public delegate void ItemExceptionEventHandler( object sender, ItemExceptionEventArgs e );
	#endregion

	#region public delegate void ByteProgressionEventHandler
	/// <summary>
	/// Signature for handlers of byte progression notifications. The e argument carries a
	/// ByteProgressionEventArgs.
	/// </summary>
	public delegate void ByteProgressionEventHandler( object sender, ByteProgressionEventArgs e );
	#endregion
}
