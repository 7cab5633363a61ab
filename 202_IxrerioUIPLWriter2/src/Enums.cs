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
		Undo,
		// Named by 202's own ScreenChange (a navigation that keeps the forward list), which no version of the enum held;
		// added at the end, no number moved.
		Hold
	};
}
