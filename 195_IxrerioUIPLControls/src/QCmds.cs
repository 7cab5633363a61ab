namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Constants for the QueueCmd method for commands that update the Price List UI.
	/// </summary>
	internal enum QCmds
	{
		/// <summary>
		/// Primary, secondary and tertiary each have add, delete and refresh commands.
		/// </summary>
		AddPrimary,
		DelPrimary,
		RefreshPrimary,
		AddSecondary,
		DelSecondary,
		RefreshSecondary,
		AddTertiary,
		DelTertiary,
		RefreshTertiary,
		RefreshEditPad,
		CmdIEdit,
		Navigate,
		SaveData,
		RefreshAll,
		Init
	}
}
