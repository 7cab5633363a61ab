/*
 * Table data for group codes, built empty, from another GroupCodeData through LoadFrom, or from a
 * selection item through the base constructor. LoadFrom passes the work to the base class and adds
 * no fields of its own.
 */
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Data class for the GroupCode table.
	/// </summary>
	public class GroupCodeData : GroupCodeSelectionItem, ITableData
	{
		//////////////////////////////
		public GroupCodeData()
		{
		}

		//////////////////////////////
		public GroupCodeData(GroupCodeData peer)
		{
			// LoadFrom is virtual, so an override in a subclass runs here, before that subclass's
			// constructor body.
			LoadFrom(peer);
		} // GroupCodeData()

		//////////////////////////////
		public GroupCodeData(GroupCodeSelectionItem item) : base(item)
		{
		} // GroupCodeData()

		//////////////////////////////
		public virtual void LoadFrom(ITableData item)
		{
			base.LoadFrom(item);

			var otherItem = item as GroupCodeData;
		} // LoadFrom()
	} // GroupCodeData
}
