namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
	/// <summary>
	/// An interface for looking up inventory rows.
	/// </summary>
	public interface VelroFenContentsSelectedItemProvider
	{
		/// <summary>
		/// Return the currently selected inventory.
		/// </summary>
		InventoryGridRow GetSelectedItem();
	}
}
