namespace Ixrerio.UI.PLWriter2
{
	/// <summary>
	/// Values count from 0 in declaration order, so reordering renumbers them.
	/// </summary>
	internal enum QCmds
	{
		LinkNav,
		TreeNav,
		SaveData,
		RefreshAll,
	};

	internal enum NavType
	{
		Back,
		Forward,
		Link,
		Tree,
		Undo
	};
}
