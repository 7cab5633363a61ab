namespace Jalterel.Core.Project.Busi
{
	/// <summary>
	/// Event data for a change in the number of items of a group.
	/// </summary>
	public class ItemsChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Both values are write-only through private setters, so consumers cannot read them back
		/// from this object.
		/// </summary>
		private int _itemCountChange;
		private int _groupId;

		public ItemsChangedEventArgs(int groupId, int itemCountChange)
		{
			GroupId = groupId;
			ItemCountChange = itemCountChange;
		}

		private int ItemCountChange
		{
			set => _itemCountChange = value;
		}

		private int GroupId
		{
			set => _groupId = value;
		}
	}
}
